/*
 * Drives the cat through the things it can touch, each one sent to it as a trigger, and times the
 * effects in frames of 1/60 s, so 60 frames make one second. Running gives the cat its first frame
 * and then lifts the level's pause, because the cat eats nothing while the level is paused. The
 * tests pin how long each buff and debuff lasts, how strong each jump is, and when the eagle and
 * the UFO leave.
 */
using UnityEngine;
using Xunit;

public class CatTests : Scene
{
    static CatManager Running()
    {
        var cat = Level();
        Host.Frame(1 / 60f);
        LevelSetting.Instance.isPause = false;
        return cat;
    }

    [Fact]
    public void AScoreIsTakenOnlyWhileRunningAndShowsAPooledStarBurst()
    {
        var prefab = Host.Asset("StarBurst");
        Host.Set(prefab.AddComponent<Star>(), "StarObj", new[] { Host.Build("star", prefab.transform).AddComponent<SpriteRenderer>() });
        var pool = Host.Build("Pool");
        Host.Set(pool.AddComponent<Pool>(), "Prefab", prefab);
        pool.SetActive(true);
        var cat = Level();
        Host.Frame(1 / 60f);
        // Touched while the level is still paused, the score is neither counted nor hidden.
        var score = Touch(cat, Thing("Score", 2));
        Assert.Equal(0, LevelSetting.Instance.GetGameScore);
        Assert.True(score.activeSelf);
        LevelSetting.Instance.isPause = false;
        Touch(cat, score);
        Assert.Equal(1, LevelSetting.Instance.GetGameScore);
        Assert.False(score.activeSelf);
        var burst = GameObject.Find("StarBurst");
        Assert.Equal(1.5f, burst.transform.position.x);
        // 55 frames are about 0.92 s and 61 frames about 1.02 s, so the burst lasts about one
        // second before it goes inactive.
        Frames(55);
        Assert.True(burst.activeSelf);
        Frames(6);
        Assert.False(burst.activeSelf);
        Touch(cat, Thing("Score"));
        // The second score reuses the same burst object instead of making a new one.
        Assert.Same(burst, GameObject.Find("StarBurst"));
    }

    [Fact]
    public void SpeedUpBiggerAndGravityUpLastTheirTime()
    {
        var cat = Running();
        var player = cat.transform.parent;
        var body = player.GetComponent<Rigidbody2D>();
        Touch(cat, Thing("SpeedUp"));
        Touch(cat, Thing("Bigger"));
        Touch(cat, Thing("GravityUp"));
        // After about 1.02 s all three effects hold: twice the -7.5 speed, four times the 1.5
        // scale, and gravity doubled with its sprite shown.
        Frames(61);
        Assert.Equal(-15, LevelSetting.Instance.MoveSpeed);
        Assert.Equal(new Vector3(6, 6, 6), player.localScale);
        Assert.Equal(2, body.gravityScale);
        Assert.True(cat.transform.GetChild(0).gameObject.activeSelf);
        Frames(40);
        Assert.Equal(-7.5f, LevelSetting.Instance.MoveSpeed);
        // The speed-up has ended by 101 frames. Gravity ends between 176 and 186 frames, about
        // 2.93 s and 3.1 s, and the size by 246 frames, about 4.1 s.
        Frames(75);
        Assert.Equal(2, body.gravityScale);
        Assert.Equal(6, player.localScale.x);
        Frames(10);
        Assert.Equal(1, body.gravityScale);
        Assert.False(cat.transform.GetChild(0).gameObject.activeSelf);
        Frames(60);
        Assert.Equal(1.5f, player.localScale.x);
    }

    [Fact]
    public void JumpsAlternateNormalAndBoostedUntilTheCatLandsLow()
    {
        var cat = Running();
        var player = cat.transform.parent;
        var body = player.GetComponent<Rigidbody2D>();
        var ground = new Collision2D { gameObject = Host.Build("Ground", tag: "Ground") };
        // Rigidbody2D.AddForce here adds force times 0.02, so a jump of 2 × 45 gives a speed of
        // 1.8 and a boosted jump of 3 × 45 gives 2.7.
        cat.CatJump(2);
        Assert.Equal(2 * 45 * 0.02f, body.velocity.y, 4);
        body.velocity = new Vector2(0, 0);
        cat.CatJump(2);
        Assert.Equal(0, body.velocity.y);
        // Landing with the player at y 7, above its starting 5.8, makes the next jump the boosted
        // one.
        player.position = new Vector3(-4.5f, 7, 0);
        cat.gameObject.SendMessage("OnCollisionEnter2D", ground);
        cat.CatJump(2);
        Assert.Equal(3 * 45 * 0.02f, body.velocity.y, 4);
        // Landing back at y 5.8 clears the Jump flag, and the next jump is normal again.
        player.position = new Vector3(-4.5f, 5.8f, 0);
        cat.gameObject.SendMessage("OnCollisionEnter2D", ground);
        Assert.False(cat.GetComponent<Animator>().GetBool("Jump"));
        cat.CatJump(2);
        Assert.Equal(2 * 45 * 0.02f, body.velocity.y, 4);
        cat.gameObject.SendMessage("OnCollisionEnter2D", ground);
        body.velocity = new Vector2(0, 0);
        // A jump right after StartBigger is refused; four frames later, about 0.07 s, it is
        // allowed.
        cat.StartBigger();
        cat.CatJump(2);
        Assert.Equal(0, body.velocity.y);
        Frames(4);
        cat.CatJump(2);
        Assert.Equal(2 * 45 * 0.02f, body.velocity.y, 4);
        cat.gameObject.SendMessage("OnCollisionEnter2D", ground);
        Touch(cat, Thing("JumpBoard"));
        // The jump board gives 400 × 0.02 = 8 upward and sets the Jump flag.
        Assert.Equal(400 * 0.02f, body.velocity.y, 4);
        Assert.True(cat.GetComponent<Animator>().GetBool("Jump"));
    }

    [Fact]
    public void TheCupBlocksEatingForThreeSecondsButTheEndPointStillClears()
    {
        var cat = Running();
        var panel = Pause();
        Touch(cat, Thing("Cup"));
        // With the cup taken, the score stays active because it is not eaten.
        var score = Touch(cat, Thing("Score"));
        Assert.True(score.activeSelf);
        // The end point still clears the level: the clear panel shows, the pause is set and the
        // speed drops to 0.
        Touch(cat, GameObject.FindGameObjectWithTag("EndPoint"));
        Assert.True(panel.gameObject.activeSelf);
        Assert.True(LevelSetting.Instance.isPause);
        Assert.Equal(0, LevelSetting.Instance.MoveSpeed);
        Frames(185);
        // After 185 frames, about 3.08 s, the animator has no controller again, as it had none
        // when Level built it.
        Assert.True(cat.GetComponent<Animator>().runtimeAnimatorController == null);
    }

    [Fact]
    public void AnEagleDriftsNearTheCatThenCarriesItForThreeSecondsAndIsGone()
    {
        var cat = Running();
        var eagle = Thing("Eagle", 30);
        eagle.AddComponent<SpriteRenderer>();
        eagle.AddComponent<Eagle>();
        eagle.SetActive(true);
        // Far from the cat, the eagle goes from x 30 to 34 in half a second; placed at x 15, it
        // goes to 14 in the next half second.
        Frames(30);
        Assert.Equal(34, eagle.transform.position.x);
        eagle.transform.position = new Vector3(15, 8, 0);
        Frames(30);
        Assert.Equal(14, eagle.transform.position.x, 2);
        Touch(cat, eagle);
        // About 2.3 s into the carry the eagle holds at (-4.2, 10) with the player 1.15 below it,
        // and a speed-up touched then is not eaten.
        Frames(140);
        Assert.Equal(new Vector3(-4.2f, 10, 0), eagle.transform.position);
        Assert.Equal(10 - 1.15f, cat.transform.parent.position.y, 3);
        Assert.True(Touch(cat, Thing("SpeedUp")).activeSelf);
        // By 181 frames, about 3.02 s, the eagle is destroyed and the cat eats again.
        Frames(41);
        Assert.True(eagle == null);
        Assert.False(Touch(cat, Thing("SpeedUp")).activeSelf);
    }

    [Fact]
    public void AUfoBeamsAwayScoresAndGravityUpsOnlyThenLeaves()
    {
        var cat = Running();
        var ufo = Thing("UFO", 3);
        var ship = Host.Build("Ship", ufo.transform);
        var light = Host.Build("Light", ufo.transform);
        light.SetActive(false);
        Host.Set(ufo.AddComponent<UFO>(), "UfoObj", ship);
        Host.Set(ufo.GetComponent<UFO>(), "UfoLightObj", light);
        Touch(cat, ufo);
        Assert.False(ship.activeSelf);
        Assert.True(light.activeSelf);
        // Of the things entering the UFO's own trigger, Score and GravityUp are hidden and SpeedUp
        // stays.
        foreach (var (tag, beamed) in new[] { ("Score", true), ("GravityUp", true), ("SpeedUp", false) })
        {
            var thing = Thing(tag);
            thing.SetActive(true);
            ufo.SendMessage("OnTriggerEnter2D", thing.GetComponent<Collider2D>());
            Assert.Equal(beamed, !thing.activeSelf);
        }
        // The UFO is destroyed between about 2.92 s and 3.08 s.
        Frames(175);
        Assert.True(ufo != null);
        Frames(10);
        Assert.True(ufo == null);
    }

    [Fact]
    public void ClearAllDeBuffEndsGravityAndCupAndGameStopHaltsTheLevel()
    {
        var cat = Running();
        Touch(cat, Thing("GravityUp"));
        Touch(cat, Thing("Cup"));
        cat.ClearAllDeBuff();
        Assert.Equal(1, cat.transform.parent.GetComponent<Rigidbody2D>().gravityScale);
        Assert.False(cat.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(cat.GetComponent<Animator>().runtimeAnimatorController == null);
        // Once the debuffs are cleared, the cat eats a speed-up again.
        Assert.False(Touch(cat, Thing("SpeedUp")).activeSelf);
        cat.GameStop();
        Assert.True(LevelSetting.Instance.isPause);
        Assert.Equal(0, LevelSetting.Instance.MoveSpeed);
    }
}
