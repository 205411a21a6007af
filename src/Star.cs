/*
 * Each time the pooled object is enabled, every star sprite resets to opaque, centred and zero
 * scale. Over one second each one then fades out, drifts to a random offset and grows to 1.25,
 * after which the object returns to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Star : MonoBehaviour
{
    public SpriteRenderer[] StarObj;

    private LevelSetting LevelManager;

    private void Awake()
    {
        LevelManager = LevelSetting.Instance;
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        StartCoroutine(DelayBackToPool());
        for (int i = 0; i < StarObj.Length; i++)
        {
            StarObj[i].color = new Color(1, 1, 1, 1);
            StarObj[i].DOColor(new Color(1, 1, 1, 0), 1f).SetEase(Ease.InQuart);
            StarObj[i].transform.localPosition = new Vector2(0, 0);
            // Each star gets its own offset, drawn from -1.5 to 1.5 on each axis.
            StarObj[i].gameObject.transform.DOLocalMove(new Vector2(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f)), 1f).SetEase(Ease.OutQuad);
            StarObj[i].gameObject.transform.localScale = new Vector2(0, 0);
            StarObj[i].gameObject.transform.DOScale(new Vector2(1.25f, 1.25f), 1f);
        }
    }

    private IEnumerator DelayBackToPool()
    {
        yield return new WaitForSeconds(1f);
        Pool.Instance.BackToPool(this.gameObject);
    }
}
