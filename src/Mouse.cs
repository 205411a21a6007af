/*
 * Follows the pointer in world space and raises a bump in a Ferr2D terrain at the Collider's x
 * while the left button is held after touching a Floor trigger. The bump's peak follows the
 * pointer between 4 and 8, and releasing the button tweens it back to 4.
 */
using DG.Tweening;
using UnityEngine;

public class Mouse : MonoBehaviour
{
    public Ferr2DT_PathTerrain _terrain;

    private bool isMouseDown;

    private bool isClicked = false;
    public Transform Player;
    public Transform Collider;

    private void Update()
    {
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        // 按下滑鼠左鍵
        isMouseDown = Input.GetMouseButton(0);
        // On release after a drag, the tween starts from the collider's current height.
        if (isMouseDown == false && isClicked)
        {
            isClicked = false;
            Change(Collider.transform.position.y, 4f, false);
            Collider.transform.position = new Vector2(Collider.transform.position.x, 4f);
        }
        // The peak stays between 4 and 8, where 4 is the ground height the outer points use.
        var PeakY = Mathf.Clamp(transform.position.y, 4f, 8f);
        if (isClicked)
        {
            Collider.transform.position = new Vector2(Collider.transform.position.x, PeakY);

            // Since PeakY is at least 4, ShoulderY always comes out 4, keeping the shoulder points at
            // ground level.
            var ShoulderY = Mathf.Min((PeakY + 4f) / 2f, 4f);
            // Points 2 and 6 lie 8 units either side at ground height, points 3 and 5 lie 4 units
            // either side, and point 4 is the peak.
            _terrain.PathData[2] = new Vector2(Collider.transform.position.x + 8f, 4f);
            _terrain.PathData[3] = new Vector2(Collider.transform.position.x + 4f, ShoulderY);
            _terrain.PathData[4] = new Vector2(Collider.transform.position.x, PeakY);
            _terrain.PathData[5] = new Vector2(Collider.transform.position.x - 4f, ShoulderY);
            _terrain.PathData[6] = new Vector2(Collider.transform.position.x - 8f, 4f);
        }
        _terrain.Build(false);
        // This runs every frame, so the collider tracks the pointer's x even when no drag is
        // active.
        Collider.transform.position = new Vector2(transform.position.x, PeakY);
    }

    private void Change(float Before, float End, bool isUp)
    {
        var TimeBegin = 0f;
        if (isUp)
        {
            TimeBegin = 0.25f;
        }
        else
        {
            TimeBegin = 0.3f;
        }
        // The lambdas capture Before, so the tween drives that local variable and OnUpdate reads
        // its latest value.
        var MouseTween = DOTween.To(() => {
            return Before;
        }, x => Before = x, End, TimeBegin);
        // SetUpdate(true) runs the tween on unscaled time, so it ignores Time.timeScale.
        MouseTween.SetUpdate(true);
        MouseTween.OnUpdate(() => { UpdateTween(Before, isUp); });
    }

    private void UpdateTween(float value, bool isUP)
    {
        SetPointPosition(value);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // isMouseDown comes from the latest Update, so a drag starts only while the button is held
        // over a Floor collider.
        if (isMouseDown && other.gameObject.tag == "Floor")
        {
            isClicked = true;
        }
    }

    private void SetPointPosition(float PointY)
    {
        var ShoulderY = Mathf.Min((PointY + 4f) / 2f, 4f);
        _terrain.PathData[2] = new Vector2(Collider.transform.position.x + 8f, 4f);
        _terrain.PathData[3] = new Vector2(Collider.transform.position.x + 4f, ShoulderY);
        _terrain.PathData[4] = new Vector2(Collider.transform.position.x, PointY);
        _terrain.PathData[5] = new Vector2(Collider.transform.position.x - 4f, ShoulderY);
        _terrain.PathData[6] = new Vector2(Collider.transform.position.x - 8f, 4f);
    }
}
