/*
 * Keeps four randomly picked map segments alive as children of this object, placed 50 units apart.
 * When the first segment's world x passes -75, it is destroyed and a new random segment is added
 * after the last one. InsNum only ever grows, so the next offset is always InsNum * 50.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomMapManager : MonoBehaviour
{
    public GameObject[] RandomMap;
    public List<GameObject> NowRandomMap;
    public int InsNum;

    // Use this for initialization
    void Awake ()
    {
        for (int i = 0; i < 4; i++)
        {
            int RandomNumber = Random.Range(0, RandomMap.Length);
            NowRandomMap.Add(InsRandomMap());
            InsNum++;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(NowRandomMap[0].transform.position.x < -75)
        {
            Destroy(NowRandomMap[0]);
            NowRandomMap.RemoveAt(0);
            NowRandomMap.Add(InsRandomMap());
            InsNum++;
        }
    }

    GameObject InsRandomMap()
    {
        int RandomNumber = Random.Range(0, RandomMap.Length);
        GameObject InsMap = Instantiate(RandomMap[RandomNumber]);
        InsMap.transform.parent = gameObject.transform;
        InsMap.transform.localPosition = new Vector2(InsNum * 50, 0);
        return InsMap;
    }
}
