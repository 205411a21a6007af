/*
 * Holds per-level star thresholds and the sprites that show a score's star rating. ResetChapter
 * fills the list with 30 entries, 10 branches for each of 3 chapters. Every lookup maps a 1-based
 * chapter and branch to the index (chapter - 1) * 10 + (branch - 1). Thresholds are checked from
 * highest to lowest, so the best rating reached is the one returned.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "FractionSetting", menuName = "ScriptableObjects/FractionSetting", order = 1)]
public class FractionSetting : ScriptableObject
{

    [Header("未開啟圖片")]
    public Sprite NotOpenSprite;

    [Header("開啟沒星星圖片")]
    public Sprite NoStarSprite;

    [Header("星星圖片")]
    public Sprite[] StarScoreSprite;


    /// <summary>
    /// Pairs a chapter and branch with a single clearance score.
    /// </summary>
    [System.Serializable]
    public class SaveStoryChapter
    {
        [Sirenix.OdinInspector.HorizontalGroup("分支"), Sirenix.OdinInspector.ReadOnly, Sirenix.OdinInspector.HideLabel]
        public int GameBranch;
        [Sirenix.OdinInspector.HorizontalGroup("章節"), Sirenix.OdinInspector.ReadOnly, Sirenix.OdinInspector.HideLabel]
        public int GameChapter = 1;
        [Sirenix.OdinInspector.HorizontalGroup("過關分數"), Sirenix.OdinInspector.HideLabel]
        public int ClearanceScore = 50;

        public SaveStoryChapter(int _GameChapter, int _GameBranch)
        {
            GameChapter = _GameChapter;
            GameBranch = _GameBranch;
        }
    }

    [System.Serializable]
    public class SaveChapter
    {
        [Sirenix.OdinInspector.HorizontalGroup("分支"), Sirenix.OdinInspector.ReadOnly, Sirenix.OdinInspector.HideLabel]
        public int GameBranch;
        [Sirenix.OdinInspector.HorizontalGroup("章節"), Sirenix.OdinInspector.ReadOnly, Sirenix.OdinInspector.HideLabel]
        public int GameChapter = 1;
        [Sirenix.OdinInspector.HorizontalGroup("一顆星分數"), Sirenix.OdinInspector.HideLabel]
        public int OneStarScore = 20;
        [Sirenix.OdinInspector.HorizontalGroup("兩顆星分數"), Sirenix.OdinInspector.HideLabel]
        public int TwoStarScore = 50;
        [Sirenix.OdinInspector.HorizontalGroup("三顆星分數"), Sirenix.OdinInspector.HideLabel]
        public int ThreeStarScore = 100;

        public SaveChapter(int _GameChapter, int _GameBranch)
        {
            GameChapter = _GameChapter;
            GameBranch = _GameBranch;
        }
    }

    [Sirenix.OdinInspector.TableList, SerializeField]
    [Sirenix.OdinInspector.LabelText("關卡列表")] public List<SaveChapter> SaveChapterList = new List<SaveChapter>();

    /// <summary>
    /// Example: chapter 2, branch 3 reads index 1 * 10 + 2 = 12. A StarAmount outside 1 to 3
    /// returns 0. An index past the end of the list throws ArgumentOutOfRangeException.
    /// </summary>
    public int GetLevelStarScore(int _GameChapter,int _GameBranch ,int StarAmount)
    {
        int Value = 0;
        switch (StarAmount)
        {
            case 1:
                Value = SaveChapterList[(_GameChapter - 1) * 10 + (_GameBranch - 1)].OneStarScore;
                break;
            case 2:
                Value = SaveChapterList[(_GameChapter - 1) * 10 + (_GameBranch - 1)].TwoStarScore;
                break;
            case 3:
                Value = SaveChapterList[(_GameChapter - 1) * 10 + (_GameBranch - 1)].ThreeStarScore;
                break;
        }
        return Value;
    }


    /// <summary>
    /// A level counts as cleared once the score reaches the one-star threshold.
    /// </summary>
    public bool CheckIsClearGame(int _GameChapter, int _GameBranch,int Score)
    {
        SaveChapter _SaveChapter = SaveChapterList[(_GameChapter - 1) * 10 + (_GameBranch - 1)];
        if (Score >= _SaveChapter.OneStarScore)
            return true;

        return false;
    }

    /// <summary>
    /// With the default thresholds of 20, 50 and 100, a score of 60 returns StarScoreSprite[1], and
    /// a score below 20 returns the not-opened sprite. StarScoreSprite needs at least three
    /// entries.
    /// </summary>
    public Sprite SetMenuScoreSprite(int _GameChapter, int _GameBranch, int Score)
    {
        SaveChapter _SaveChapter = SaveChapterList[(_GameChapter - 1) * 10 + (_GameBranch - 1)];
        if (Score >= _SaveChapter.ThreeStarScore)
            return StarScoreSprite[2];

        if (Score >= _SaveChapter.TwoStarScore)
            return StarScoreSprite[1];

        if (Score >= _SaveChapter.OneStarScore)
            return StarScoreSprite[0];

        return NotOpenSprite;
    }

    /// <summary>
    /// Uses the same thresholds as SetMenuScoreSprite. Only the fallback differs: it returns the
    /// opened-but-no-stars sprite.
    /// </summary>
    public Sprite SetCheckpointScoreSprite(int _GameChapter, int _GameBranch, int Score)
    {
        SaveChapter _SaveChapter = SaveChapterList[(_GameChapter - 1) * 10 + (_GameBranch - 1)];
        if (Score >= _SaveChapter.ThreeStarScore)
            return StarScoreSprite[2];

        if (Score >= _SaveChapter.TwoStarScore)
            return StarScoreSprite[1];

        if (Score >= _SaveChapter.OneStarScore)
            return StarScoreSprite[0];

        return NoStarSprite;
    }

    [Sirenix.OdinInspector.Button("Reset Chapter", Sirenix.OdinInspector.ButtonSizes.Medium)]
    private void ResetChapter()
    {
        SaveChapterList.Clear();
        // i runs from 1 to 3 and j from 1 to 10, so entries are added in the order that the index
        // formula expects.
        for(int i = 1; i < 4;i++)
        {
            for(int j = 1; j < 11;j++)
            {
                SaveChapterList.Add(new SaveChapter(i,j));
            }
        }
    }

}
