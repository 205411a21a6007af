/*
 * Base for the test classes. Its constructor resets Host, so each test, which xUnit runs on a
 * fresh instance, starts from an empty scene. The helpers build objects inactive, set their
 * private fields through Host.Set and only then activate them, so every field is in place before
 * the object turns on. Frames steps the host at 1/60 s, so 60 frames make one second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the parts of a level that a test needs, as the level's scene holds them.
public abstract class Scene
{
    protected Scene() => Host.Reset();

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(1 / 60f);
    }

    protected static FractionSetting Fraction()
    {
        var fraction = ScriptableObject.CreateInstance<FractionSetting>();
        // Host.Press runs the asset's Reset Chapter command to fill the chapter list. The sprites
        // are new objects, so tests can compare them by identity.
        Host.Press(fraction, "Reset Chapter");
        fraction.NotOpenSprite = new Sprite();
        fraction.NoStarSprite = new Sprite();
        fraction.StarScoreSprite = new[] { new Sprite(), new Sprite(), new Sprite() };
        return fraction;
    }

    // The game manager, the level state, the end point and the cat, before their first frame.
    protected static CatManager Level(float endX = 40)
    {
        var game = Host.Build("RushGameManager");
        Host.Set(game.AddComponent<RushGameManager>(), "FractionSetting", Fraction());
        game.SetActive(true);
        var state = Host.Build("LevelSetting");
        var level = state.AddComponent<LevelSetting>();
        Host.Set(level, "GameScoreText", state.AddComponent<Text>());
        Host.Set(level, "DistanceSlider", state.AddComponent<Slider>());
        state.SetActive(true);
        Thing("EndPoint", endX).SetActive(true);
        var player = Host.Build("Cat_Player", tag: "Player");
        // The player starts at y 5.8, the height CatTests treats as a low landing.
        player.transform.position = new Vector3(-4.5f, 5.8f, 0);
        player.AddComponent<Rigidbody2D>();
        var cat = Host.Build("Cat", player.transform);
        Host.Build("GravitySprite", cat.transform);
        cat.AddComponent<Animator>();
        Host.Set(cat.AddComponent<CatManager>(), "CatCupAnimatorController", new RuntimeAnimatorController());
        player.SetActive(true);
        return cat.GetComponent<CatManager>();
    }

    // A thing the cat can touch, inactive until the test has set it up.
    protected static GameObject Thing(string tag, float x = 0)
    {
        // Things sit at y 6 with a BoxCollider2D, which Touch sends to the cat as the trigger's
        // collider.
        var thing = Host.Build(tag, tag: tag);
        thing.transform.position = new Vector3(x, 6, 0);
        thing.AddComponent<BoxCollider2D>();
        return thing;
    }

    protected static GameObject Touch(CatManager cat, GameObject thing)
    {
        // Activating first lets a test touch a thing it has just built; whether the thing is then
        // hidden is up to the cat.
        thing.SetActive(true);
        cat.gameObject.SendMessage("OnTriggerEnter2D", thing.GetComponent<Collider2D>());
        return thing;
    }

    protected static Image Pause()
    {
        var pause = Host.Build("Pause");
        var panel = Host.Build("ClearPanel", pause.transform).AddComponent<Image>();
        // The clear panel starts hidden, so a test can see the clear show it.
        panel.gameObject.SetActive(false);
        Host.Set(pause.AddComponent<global::Pause>(), "ClearPanel", panel);
        pause.SetActive(true);
        return panel;
    }

    protected static AdManager Ads()
    {
        // The AdManager asset must be registered before Host.Boot, and AdTests expects the live
        // instance to come from it.
        Host.Asset("AdManager").AddComponent<AdManager>();
        Host.Boot(typeof(AdManager).Assembly);
        return AdManager.instance;
    }

    protected static GameObject Loading()
    {
        var loading = Host.Build("Loading");
        var panel = Host.Build("LoadingPanel", loading.transform);
        panel.SetActive(false);
        Host.Set(loading.AddComponent<global::Loading>(), "LoadingPanel", panel);
        loading.SetActive(true);
        return panel;
    }

    protected static void Camera()
    {
        var camera = Host.Build("Main Camera", tag: "MainCamera");
        // Tagged MainCamera so Camera.main finds it, centred on y 5 at z -10.
        camera.transform.position = new Vector3(0, 5, -10);
        camera.AddComponent<UnityEngine.Camera>();
        camera.SetActive(true);
    }
}
