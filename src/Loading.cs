using UnityEngine;

/// <summary>
/// Loads a scene by name, showing the loading panel when asked.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading Instance;

    [SerializeField]
    private GameObject LoadingPanel;

    void Awake()
    {
        Instance = this;
    }

    public void StartLoadGame(string SceneName, bool isShowLoading)
    {
        if (isShowLoading)
            LoadingPanel.SetActive(true);
        Application.LoadLevel(SceneName);
    }
}
