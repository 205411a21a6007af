using UnityEngine;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class MouseManager : MonoBehaviour
{
    public Ferr2DT_PathTerrain _terrain;
    bool isMouseDown;
    bool isClicked;
    public Transform Collider;
    public GameObject InsJumpSpoint;

    public List<PolygonCollider2D> ListCollider2D;
    void Start()
    {
    }

    void Update()
    {

        this.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + (Vector3.forward * 10f));
        isMouseDown = Input.GetMouseButton(0);

        if (!isMouseDown)
        {
            if (isClicked)
                isClicked = false;
        }

        for (int i = 0; i < _terrain.PathData.Count; i++)
        {
            if (i == 0 || i == 1 || i >= 11)
                continue;
            _terrain.PathData[i] = new Vector2(_terrain.PathData[i].x + (-4f * Time.deltaTime), _terrain.PathData[i].y);
            ListCollider2D[i-2].transform.position = _terrain.PathData[i];
            if (_terrain.PathData[i].x <= _terrain.PathData[11].x)
            {
                _terrain.AddAutoPoint(new Vector2(_terrain.PathData[1].x - 3.5f, 4), Ferr.PointType.CircleCorner);
                _terrain.PathData.RemoveAt(11);
                ListCollider2D.Insert(0, ListCollider2D[i-2]);
                ListCollider2D.RemoveAt(ListCollider2D.Count - 1);

                for(int j = 0; j < ListCollider2D.Count; j++)
                {
                    ListCollider2D[j].name = string.Empty + j;
                }
            }
        }

    }

    void OnTriggerEnter2D(Collider2D Target)
    {
        if (isMouseDown == true && Target.tag == "Floor")
        {
            isClicked = true;
            Collider = Target.transform;
        }
    }
}
