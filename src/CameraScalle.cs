/*
 * Fits the attached camera's orthographic size to the screen's aspect ratio in Awake.
 */
using UnityEngine;

public class CameraScalle : MonoBehaviour
{
    [Header("實際Size")]
    [SerializeField]
    private float newOrthographicSize;

    public float baseWidth = 1920f;
    public float baseHeight = 1080f;

    // 輸入一個你想要的 OrthographicSize 值
    public float baseOrthographicSize = 5f;

    private void Awake()
    {
        // Example: a 1080x2400 screen gives 2400/1080 * 1920/1080 * 5 ≈ 19.75, while screens wider
        // than 16:9 fall back to the base size.
        newOrthographicSize = (float)Screen.height / Screen.width * baseWidth / baseHeight * baseOrthographicSize;
        gameObject.GetComponent<Camera>().orthographicSize = Mathf.Max(newOrthographicSize, baseOrthographicSize);
    }
}
