/*
 * Holds shared per-level state: the score, the pause flag, the scroll speed and the effect timers
 * that CatManager and BGManager read and change. Start reads the chapter and branch from
 * RushGameManager and looks up the one-star and three-star thresholds. It also sizes the distance
 * slider to the x gap between the Player-tagged and EndPoint-tagged objects. Awake sets Instance
 * so that other components can fetch it in their Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSetting : MonoBehaviour
{
    #region Paramenter

    public static LevelSetting Instance;
    private RushGameManager _RushGameManager;
    private RushCatSaveData SaveData;

    [Sirenix.OdinInspector.BoxGroup("目前分數"), SerializeField]
    private int GameScore;

    [Sirenix.OdinInspector.BoxGroup("目前分數"), SerializeField]
    [Header("目前得分")] private Text GameScoreText;

    [Sirenix.OdinInspector.BoxGroup("預設分數"), SerializeField]
    [Header("過關分數")] private int DefaultGameScore;

    [Sirenix.OdinInspector.BoxGroup("預設分數"), SerializeField]
    [Header("最高分數")] private int TotalGameScore;
    [Sirenix.OdinInspector.BoxGroup("故事模式"), Header("初始點"),SerializeField]
    private Transform StartPoint;
    [Sirenix.OdinInspector.BoxGroup("故事模式"), Header("終點"), SerializeField]
    private Transform EndPoint;
    [Sirenix.OdinInspector.BoxGroup("故事模式"), Header("距離條"), SerializeField]
    private Slider DistanceSlider;
    [Sirenix.OdinInspector.BoxGroup("故事模式"), Header("距離條貓咪圖片"), SerializeField]
    private Image HandleImage;

    /// <summary>
    /// Starts as true; components that check this flag skip their per-frame work until it is
    /// cleared.
    /// </summary>
    [Header("是否暫停")] public bool isPause = true;
    /// <summary>
    /// The shared scroll speed; negative values move the background left.
    /// </summary>
    [Sirenix.OdinInspector.BoxGroup("效果"), Header("移動速度")]public float MoveSpeed = -4f;
    [Sirenix.OdinInspector.BoxGroup("效果"), Header("移動速度效果時間")]public float MoveSpeedTime;
    [Sirenix.OdinInspector.BoxGroup("效果"), Header("重力效果時間")]public float GravityTime;
    [Sirenix.OdinInspector.BoxGroup("效果"), Header("變大效果時間")]public float BiggerTime;

    CatManager catManager;

    public int GetGameScore { get { return GameScore; } }
    #endregion


    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        _RushGameManager = RushGameManager.instance;
        catManager = CatManager.Instance;
        SaveData = _RushGameManager.SaveData;
        int Chapter = _RushGameManager.GetGameChapter;
        int Branch = _RushGameManager.GetGameBranch;

        TotalGameScore = _RushGameManager.FractionSetting.GetLevelStarScore(Chapter, Branch, 3);
        DefaultGameScore = _RushGameManager.FractionSetting.GetLevelStarScore(Chapter, Branch, 1);
        StartPoint = GameObject.FindGameObjectWithTag("Player").transform;
        EndPoint = GameObject.FindGameObjectWithTag("EndPoint").transform;
        GameScoreText.text = "<color=#F2A34AFF>0</color><color=#FF0000> / " + DefaultGameScore + "</color>";

        // Only x is measured, so jumps do not change the distance. The slider maximum is truncated
        // to whole units.
        float MaxValue = Vector2.Distance(new Vector2(StartPoint.position.x, 0), new Vector2(EndPoint.position.x, 0));
        DistanceSlider.maxValue = (int)MaxValue;
    }


    #region MyMethod
    public void ChangeGameScore(int Count)
    {
        // Mathf.Max keeps the score from dropping below 0 on negative changes. The target turns
        // green once the one-star threshold is reached, for example at 20 / 20.
        GameScore = Mathf.Max(0, GameScore + Count);
        if (GameScore >= DefaultGameScore)
        {
            GameScoreText.text = "<color=#F2A34AFF>" + GameScore + "</color><color=#00D800FF> / " + DefaultGameScore + "</color>";
        }
        else
        {
            GameScoreText.text = "<color=#F2A34AFF>" + GameScore + "</color><color=#FF0000> / " + DefaultGameScore + "</color>";
        }
    }


    void Update()
    {
        // As the gap between the player and the end point shrinks, the slider value falls toward
        // 0.
        float CurrentValue = Vector2.Distance(new Vector2(StartPoint.position.x, 0), new Vector2(EndPoint.position.x, 0));
        DistanceSlider.value = (int)CurrentValue;
    }

    #endregion
}
