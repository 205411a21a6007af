/*
 * Checks the level's parts one frame at a time: camera size, the score text and distance bar,
 * scrolling and clearing, the chunked map, the prompt's gravity, and loading and sound. Each test
 * builds only the objects it needs through Scene and steps at 1/60 s a frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Scene
{
    /// <summary>
    /// Both cases keep at least the width a 16:9 screen shows at size 5. For 4:3 that takes 5 ×
    /// (16/9) / (4/3) ≈ 6.667, while the wider 2560 × 1080 screen keeps size 5.
    /// </summary>
    [Theory]
    [InlineData(1024, 768, 6.667f)]
    [InlineData(2560, 1080, 5f)]
    public void TheCameraShowsTheBaseWidthOrMoreHeight(int width, int height, float size)
    {
        Screen.width = width;
        Screen.height = height;
        var camera = Host.Build("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScalle>();
        camera.SetActive(true);
        Assert.Equal(size, camera.GetComponent<Camera>().orthographicSize, 3);
    }

    [Fact]
    public void TheScoreTextTurnsGreenAtOneStarNeverGoesBelowZeroAndTheBarFollowsTheGap()
    {
        Level(40);
        Host.Frame(1 / 60f);
        var level = LevelSetting.Instance;
        var text = level.GetComponent<Text>();
        var bar = level.GetComponent<Slider>();
        // With the end point at x 40 the bar's maximum is 44; after the end point moves to x 20.2,
        // the bar's value reads 24.
        Assert.Equal(44, bar.maxValue);
        level.ChangeGameScore(-5);
        Assert.Equal(0, level.GetGameScore);
        level.ChangeGameScore(19);
        // Below the one-star score of 20 the target shows in red, and from 20 it turns green.
        Assert.Equal("<color=#F2A34AFF>19</color><color=#FF0000> / 20</color>", text.text);
        level.ChangeGameScore(1);
        Assert.Equal("<color=#F2A34AFF>20</color><color=#00D800FF> / 20</color>", text.text);
        GameObject.FindGameObjectWithTag("EndPoint").transform.position = new Vector3(20.2f, 6, 0);
        Host.Frame(1 / 60f);
        Assert.Equal(24, bar.value);
    }

    [Fact]
    public void TheLevelRunsOncePauseStartsScrollsAtItsSpeedAndTheEndPointRatesIt()
    {
        var cat = Level(40);
        var root = Host.Build("Level");
        root.AddComponent<LevelScroll>();
        var end = GameObject.FindGameObjectWithTag("EndPoint");
        end.transform.parent = root.transform;
        var backgrounds = Host.Build("Backgrounds");
        var pieces = new[] { Host.Build("Bg", backgrounds.transform), Host.Build("Bg", backgrounds.transform) };
        pieces[1].transform.position = new Vector3(-19.99f, 0, 0);
        Host.Set(backgrounds.AddComponent<BGManager>(), "Bg", pieces);
        backgrounds.SetActive(true);
        root.SetActive(true);
        // Until a Pause object exists, the level stays paused and nothing scrolls.
        Frames(30);
        Assert.True(LevelSetting.Instance.isPause);
        Assert.Equal(0, root.transform.position.x);
        Assert.Equal(0, pieces[0].transform.position.x);
        var panel = Pause();
        Frames(60);
        // One second at -7.5 units per second moves the level to -7.5 and the first background
        // half as far. The second background, at -19.99 - 3.75 = -23.74, is carried forward by
        // 57.6.
        Assert.Equal(-7.5f, root.transform.position.x, 3);
        Assert.Equal(-3.75f, pieces[0].transform.position.x, 3);
        Assert.Equal(-19.99f - 3.75f + 57.6f, pieces[1].transform.position.x, 3);
        LevelSetting.Instance.ChangeGameScore(50);
        Touch(cat, end);
        // A score of 50 rates the clear at the second star sprite, as in the fraction tests.
        Assert.Same(RushGameManager.instance.FractionSetting.StarScoreSprite[1], panel.sprite);
        Assert.True(panel.gameObject.activeSelf);
        Frames(30);
        Assert.Equal(-7.5f, root.transform.position.x, 3);
    }

    [Fact]
    public void FourChunksLie50ApartAndTheFirstPastMinus75MakesWayForANewLast()
    {
        var map = Host.Build("RandomMap");
        var randomMap = map.AddComponent<RandomMapManager>();
        Host.Set(randomMap, "RandomMap", new[] { Host.Asset("Chunk") });
        Host.Set(randomMap, "NowRandomMap", new List<GameObject>());
        map.SetActive(true);
        Assert.Equal(new[] { 0f, 50, 100, 150 }, randomMap.NowRandomMap.ConvertAll(c => c.transform.position.x));
        var first = randomMap.NowRandomMap[0];
        Host.Frame(1 / 60f);
        // At -75.5 the first chunk lies past -75, so it is destroyed. The others shift with the
        // map, and a new chunk is placed 50 after the last, at 124.5.
        map.transform.position = new Vector3(-75.5f, 0, 0);
        Host.Frame(1 / 60f);
        Assert.True(first == null);
        Assert.Equal(new[] { -25.5f, 24.5f, 74.5f, 124.5f }, randomMap.NowRandomMap.ConvertAll(c => c.transform.position.x));
    }

    [Fact]
    public void PromptGravityRisesOneSecondAfterTouchingProceduralOnly()
    {
        var prompt = Host.Build("Prompt");
        var body = prompt.AddComponent<Rigidbody2D>();
        prompt.AddComponent<PromptChangRigidbody>();
        prompt.SetActive(true);
        Host.Frame(1 / 60f);
        prompt.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Host.Build("Rock") });
        Frames(70);
        Assert.Equal(1, body.gravityScale);
        prompt.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Host.Build("Procedural") });
        // After touching Procedural, gravity is still 1 at about 0.92 s and is 7.5 by about 1.02
        // s; an earlier touch on Rock changed nothing.
        Frames(55);
        Assert.Equal(1, body.gravityScale);
        Frames(6);
        Assert.Equal(7.5f, body.gravityScale);
    }

    [Fact]
    public void LoadingLoadsASceneByNameAndASoundPlaysItsItemsClip()
    {
        // With no SoundManager built yet, playing a sound still passes without error.
        SoundManager.PlaySfx(SoundItem.CupClip);
        var panel = Loading();
        // In this call the panel stays hidden and the scene loads at once, destroying the panel
        // along with the old scene.
        global::Loading.Instance.StartLoadGame("Menu", false);
        Assert.False(panel.activeSelf);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(panel == null);
        var sound = Host.Build("SoundManager");
        Host.Set(sound.AddComponent<SoundManager>(), "SfxSource", sound.AddComponent<AudioSource>());
        // Each clip is named after a SoundItem, in the enum's value order, so the printed name
        // shows which clip the item picked.
        Host.Set(sound.GetComponent<SoundManager>(), "SfxClips", Array.ConvertAll(Enum.GetNames<SoundItem>(), n => new AudioClip { name = n }));
        sound.SetActive(true);
        var output = new StringWriter();
        Console.SetOut(output);
        SoundManager.PlaySfx(SoundItem.CupClip);
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Equal("sound: CupClip", output.ToString().Trim());
    }
}
