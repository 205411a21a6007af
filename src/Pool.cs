using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of one prefab (the star burst) instead of making a new one each time.
/// </summary>
public class Pool : MonoBehaviour
{
    public static Pool Instance;

    [SerializeField]
    private GameObject Prefab;

    private List<GameObject> PooledObjects = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public GameObject GetPooledInstance()
    {
        GameObject Obj;
        if (PooledObjects.Count > 0)
        {
            Obj = PooledObjects[PooledObjects.Count - 1];
            PooledObjects.RemoveAt(PooledObjects.Count - 1);
        }
        else
        {
            Obj = Instantiate(Prefab);
        }
        // Activated so the object's OnEnable runs on every reuse.
        Obj.SetActive(true);
        return Obj;
    }

    public void BackToPool(GameObject Obj)
    {
        Obj.SetActive(false);
        PooledObjects.Add(Obj);
    }
}
