/*
 * Moves a sprite rightward while it is within 20 units horizontally of Cat_Player, until
 * EagleStart swaps its sprite, detaches it and tweens it to a fixed point.
 */
using DG.Tweening;
using UnityEngine;

public class Eagle : MonoBehaviour
{
    [SerializeField]
    private Sprite Eagle2;

    private Transform CatPos;
    private float distance;
    private LevelSetting levelSetting;

    private void Awake()
    {
        CatPos = GameObject.Find("Cat_Player").transform;
        transform.position = new Vector2(transform.position.x + 4, transform.position.y);
    }

    private void Start()
    {
        levelSetting = LevelSetting.Instance;
    }

    private void Update()
    {
        // Only the x coordinates count, since both points are placed at y = 0.
        distance = Vector2.Distance(new Vector2(CatPos.position.x, 0), new Vector2(transform.position.x, 0));
        if (distance <= 20)
        {
            if (isMove)
            {
                // Speed is the level's MoveSpeed scaled by 2/7.5, so a MoveSpeed of 7.5 gives 2
                // units per second.
                transform.position = new Vector2(transform.position.x + (levelSetting.MoveSpeed / 7.5f) * 2 * Time.deltaTime, transform.position.y);
            }
        }
    }

    private bool isMove = true;

    public void EagleStart()
    {
        isMove = false;
        var spr = gameObject.GetComponent<SpriteRenderer>();
        spr.sprite = Eagle2;
        spr.sortingLayerName = "Player";
        spr.sortingOrder = -1;
        gameObject.transform.parent = null;
        // The duration is distance over 8, which gives a constant speed of 8 units per second
        // toward (-4.2, 10).
        var distance = Vector2.Distance(transform.position, new Vector2(-4.2f, 10f));
        gameObject.transform.DOMove(new Vector2(-4.2f, 10f), distance / 8, false);
    }
}
