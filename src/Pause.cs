using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the level, which waits paused, and ends it with the clear panel.
/// </summary>
public class Pause : MonoBehaviour
{
    public static Pause Instance;

    [Header("過關面板, 顯示星等")]
    [SerializeField]
    private Image ClearPanel;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        LevelSetting.Instance.isPause = false;
    }

    public void GameClear()
    {
        CatManager.Instance.GameStop();
        ClearPanel.gameObject.SetActive(true);
        var rushGameManager = RushGameManager.instance;
        ClearPanel.sprite = rushGameManager.FractionSetting.SetCheckpointScoreSprite(rushGameManager.GetGameChapter, rushGameManager.GetGameBranch, LevelSetting.Instance.GetGameScore);
    }
}
