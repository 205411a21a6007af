using UnityEngine;

/// <summary>
/// On the level's root: scrolls the level past the pinned cat at the level speed.
/// </summary>
public class LevelScroll : MonoBehaviour
{
    void Update()
    {
        if (LevelSetting.Instance.isPause) return;
        transform.position += Vector3.right * LevelSetting.Instance.MoveSpeed * Time.deltaTime;
    }
}
