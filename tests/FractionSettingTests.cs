/*
 * Checks the star thresholds that FractionSetting gives each level, and how a score maps to a
 * clear and to a star sprite.
 */
using UnityEngine;
using Xunit;

public class FractionSettingTests : Scene
{
    [Fact]
    public void ResetChapterGivesThreeChaptersOfTenBranchesAndTheStarScoresFollowTheirIndex()
    {
        var fraction = Fraction();
        Assert.Equal(30, fraction.SaveChapterList.Count);
        fraction.SaveChapterList[12].TwoStarScore = 77;
        // Entry 12 answers for 2 and 3, as (2 − 1) × 10 + (3 − 1) = 12. Star counts 1 and 3 read
        // the thresholds 20 and 100, and any other count gives 0.
        Assert.Equal(77, fraction.GetLevelStarScore(2, 3, 2));
        Assert.Equal(20, fraction.GetLevelStarScore(2, 3, 1));
        Assert.Equal(100, fraction.GetLevelStarScore(2, 3, 3));
        Assert.Equal(0, fraction.GetLevelStarScore(2, 3, 4));
        Assert.Equal(0, fraction.GetLevelStarScore(2, 3, 0));
    }

    [Fact]
    public void ALevelClearsAtOneStarAndIsRatedByTheHighestThresholdReached()
    {
        var fraction = Fraction();
        Assert.False(fraction.CheckIsClearGame(1, 1, 19));
        Assert.True(fraction.CheckIsClearGame(1, 1, 20));
        Assert.Same(fraction.NotOpenSprite, fraction.SetMenuScoreSprite(1, 1, 19));
        Assert.Same(fraction.NoStarSprite, fraction.SetCheckpointScoreSprite(1, 1, 19));
        // From 20 a level is cleared; 50 and 100 move it up to the second and third star sprite.
        foreach (var (score, stars) in new[] { (20, 0), (49, 0), (50, 1), (99, 1), (100, 2) })
        {
            Assert.Same(fraction.StarScoreSprite[stars], fraction.SetMenuScoreSprite(1, 1, score));
            Assert.Same(fraction.StarScoreSprite[stars], fraction.SetCheckpointScoreSprite(1, 1, score));
        }
    }
}
