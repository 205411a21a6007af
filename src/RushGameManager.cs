using UnityEngine;

/// <summary>
/// Game-wide state: the star thresholds, the save data and the chapter and branch being played.
/// </summary>
public class RushGameManager : MonoBehaviour
{
    public static RushGameManager instance;

    public FractionSetting FractionSetting;
    public RushCatSaveData SaveData = new RushCatSaveData();

    [Sirenix.OdinInspector.BoxGroup("目前關卡"), SerializeField]
    private int GameChapter = 1;
    [Sirenix.OdinInspector.BoxGroup("目前關卡"), SerializeField]
    private int GameBranch = 1;

    public int GetGameChapter { get { return GameChapter; } }
    public int GetGameBranch { get { return GameBranch; } }

    void Awake()
    {
        instance = this;
    }
}
