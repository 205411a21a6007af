/*
 * Scrolls every background object sideways at half the shared level move speed while the level is
 * not paused. Any object that passes x = -20 jumps forward by 57.6 units, so the tiles loop.
 */
using UnityEngine;

public class BGManager : MonoBehaviour
{
    public GameObject[] Bg;
    LevelSetting LevelManager;

    void Start ()
    {
    	LevelManager = LevelSetting.Instance;
    }
	
    void Update()
    {
        if (LevelManager.isPause) return;
        for (int i = 0; i < Bg.Length; i++)
        {
            Bg[i].transform.position = new Vector3(Bg[i].transform.position.x + LevelManager.MoveSpeed / 2 * Time.deltaTime, Bg[i].transform.position.y, 0.5f);

            if (Bg[i].gameObject.transform.position.x <= -20)
            {
                Bg[i].gameObject.transform.position += (Vector3.right * 57.6f);
            }
        }
	}
}
