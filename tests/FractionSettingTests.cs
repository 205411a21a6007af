using UnityEngine;
using Xunit;

public class FractionSettingTests
{
    static FractionSetting Fraction()
    {
        var fraction = ScriptableObject.CreateInstance<FractionSetting>();
        Host.Press(fraction, "Reset Chapter");
        return fraction;
    }

    [Fact]
    public void ResetChapterGivesThreeChaptersOfTenBranchesAndTheStarScoresFollowTheirIndex()
    {
        var fraction = Fraction();
        Assert.Equal(30, fraction.SaveChapterList.Count);
        fraction.SaveChapterList[12].TwoStarScore = 77;
        Assert.Equal(77, fraction.GetLevelStarScore(2, 3, 2));
        Assert.Equal(20, fraction.GetLevelStarScore(2, 3, 1));
        Assert.Equal(100, fraction.GetLevelStarScore(2, 3, 3));
        Assert.Equal(0, fraction.GetLevelStarScore(2, 3, 4));
        Assert.Equal(0, fraction.GetLevelStarScore(2, 3, 0));
    }
}
