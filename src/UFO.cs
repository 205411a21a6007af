/*
 * When UFOStat is called, swaps the UFO's visible object for a light, extends its trigger box
 * downward, detaches it and tweens it toward (-2.5, 10.5) while it drifts right. It destroys
 * itself once DelayTime has run out.
 */
using DG.Tweening;
using UnityEngine;

public class UFO : MonoBehaviour
{
    [SerializeField]
    private GameObject UfoObj;

    [SerializeField]
    private GameObject UfoLightObj;

    private bool isStartMove = false;
    [Header("幾秒後刪除")]
    [SerializeField]
    private float DelayTime = 3f;

    private void Update()
    {
        if (isStartMove)
        {
            transform.position = new Vector2(transform.position.x + 5f * Time.deltaTime, transform.position.y);
            // The countdown runs only after UFOStat is called, and until then DelayTime keeps its
            // serialized value.
            DelayTime -= 1f * Time.deltaTime;
        }
        if (DelayTime <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D Target)
    {
        // Score and GravityUp objects that the trigger touches are deactivated, not destroyed.
        if (Target.tag == "Score" || Target.tag == "GravityUp")
        {
            Target.gameObject.SetActive(false);
        }
    }

    public void UFOStat()
    {
        UfoObj.SetActive(false);
        UfoLightObj.SetActive(true);
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, -1.5f);
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.8f, 6f);
        gameObject.transform.parent = null;
        var distance = Vector2.Distance(transform.position, new Vector2(-2.5f, 10.5f));
        // The DOMove tween and the per-frame rightward step in Update both change the position at
        // the same time.
        gameObject.transform.DOMove(new Vector2(-2.5f, 10.5f), distance / 8, false);
        isStartMove = true;
    }
}
