/*
 * Loads one persistent ad controller at startup and limits how often an ad may be shown. Before
 * any scene loads, a prefab named AdManager is instantiated from Resources. Its Awake claims the
 * static instance, keeps the object alive across scene changes and initializes the ads service.
 * Callers use the static CanShow and ShowAd, which pass the call to the instance and return false
 * when none exists. Every ShowAd call counts as a check. When an ad is shown, the target scene is
 * stored so HandleShowResult can load it after the ad closes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    [Sirenix.OdinInspector.BoxGroup("Setting"), SerializeField]
    private bool TestMode;

    [Sirenix.OdinInspector.BoxGroup("Setting"), SerializeField]
    [Header("GameID")] private string GameID = "YOUR_GAME_ID";
    [Sirenix.OdinInspector.BoxGroup("Setting"), SerializeField]
    [Header("隔幾次才能顯示廣告")] private int RestartGameCount = 10;

    [Sirenix.OdinInspector.BoxGroup("Ad Count"), SerializeField]
    public int AdCheckCount;
    [Sirenix.OdinInspector.BoxGroup("Ad Count"), SerializeField]
    public int AdShowCount;
    [Sirenix.OdinInspector.BoxGroup("Ad Count"), Sirenix.OdinInspector.ReadOnly]
    public int MaxTotalAdShow = 25;
    string SceneName = string.Empty;
    public static AdManager instance;

    [RuntimeInitializeOnLoadMethod]
    static void OnRuntimeMethodLoad()
    {
        if (instance == null)
        {
            Debug.Log("<color=green>AutoLoad Ad System</color>");
            Instantiate(Resources.Load("AdManager", typeof(GameObject)));
        }
    }

    void Awake()
    {
        // A second copy, such as one already placed in a scene, destroys itself so that instance
        // keeps pointing at the first one.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
        AdShowCount = 0;
        Advertisement.Initialize(GameID, TestMode);
    }

    public static bool CanShow
    {
        get
        {
            if (instance == null) return false;
            return instance._CanShow;
        }
    }
    /// <summary>
    /// The first ad is always allowed and none are allowed once 25 have been shown. Otherwise an ad
    /// is allowed only when the check count is a multiple of RestartGameCount. With
    /// RestartGameCount 10, checks 10, 20 and 30 pass and check 11 fails.
    /// </summary>
    bool _CanShow
    {
        get
        {
            if (AdShowCount == 0) return true;
            if (AdShowCount >= 25) return false;
            if (AdCheckCount % RestartGameCount == 0) return true;
            return false;
        }
    }

    public static bool ShowAd(string _SceneName = "")
    {
        if (instance == null) return false;
        return instance._ShowAd(_SceneName);
    }

    [Sirenix.OdinInspector.Button("ShowAdTest", Sirenix.OdinInspector.ButtonSizes.Medium)]
    bool _ShowAd(string _SceneName = "")
    {
        bool initialized = Advertisement.isInitialized;
        var options = new ShowOptions { resultCallback = HandleShowResult };

        bool _Condition = initialized && CanShow;

        if (_Condition)
        {
            Advertisement.Show(options);
            AdShowCount++;
            SceneName = _SceneName;
            Debug.Log("Show Advertisment!");
        }

        // The check is counted whether or not an ad played, so the modulo test in _CanShow moves
        // forward on every call.
        AdCheckCount++;
        return _Condition;
    }

    void HandleShowResult(ShowResult result)
    {
        // This runs for every result, so the stored scene (or the current level when none was
        // given) loads after finished, skipped and failed ads alike. Clearing SceneName afterwards
        // keeps a later ad from reusing it.
        if (SceneName != string.Empty)
            Loading.Instance.StartLoadGame(SceneName, true);
        else
            Application.LoadLevel(Application.loadedLevel);

        SceneName = string.Empty;

        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }



}
