// The start: plays the engine's part for one level. It builds the level as its scene file would,
// then runs frames and, as the physics engine would, tells the scripts what touches what.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Screen.width = 1024;
Screen.height = 768;
Host.Asset("AdManager").AddComponent<AdManager>();
Host.Boot(typeof(AdManager).Assembly);

var camera = Host.Build("Main Camera", tag: "MainCamera");
camera.transform.position = new Vector3(0, 5, -10);
camera.AddComponent<Camera>();
camera.AddComponent<CameraScalle>();
camera.SetActive(true);

var fraction = ScriptableObject.CreateInstance<FractionSetting>();
Host.Press(fraction, "Reset Chapter");
fraction.SaveChapterList[0].OneStarScore = 3;
fraction.NoStarSprite = new Sprite { name = "no star" };
fraction.StarScoreSprite = new[] { new Sprite { name = "one star" }, new Sprite { name = "two stars" }, new Sprite { name = "three stars" } };
var game = Host.Build("RushGameManager");
Host.Set(game.AddComponent<RushGameManager>(), "FractionSetting", fraction);
game.SetActive(true);

var starBurst = Host.Asset("StarBurst");
Host.Set(starBurst.AddComponent<Star>(), "StarObj", Enumerable.Range(0, 3).Select(i => Host.Build("star", starBurst.transform).AddComponent<SpriteRenderer>()).ToArray());
var pool = Host.Build("Pool");
Host.Set(pool.AddComponent<Pool>(), "Prefab", starBurst);
pool.SetActive(true);

var sound = Host.Build("SoundManager");
var soundManager = sound.AddComponent<SoundManager>();
Host.Set(soundManager, "SfxSource", sound.AddComponent<AudioSource>());
Host.Set(soundManager, "SfxClips", Enum.GetNames<SoundItem>().Select(n => new AudioClip { name = n }).ToArray());
sound.SetActive(true);

var loading = Host.Build("Loading");
var loadingPanel = Host.Build("LoadingPanel", loading.transform);
loadingPanel.SetActive(false);
Host.Set(loading.AddComponent<Loading>(), "LoadingPanel", loadingPanel);
loading.SetActive(true);
var pause = Host.Build("Pause");
var clearPanel = Host.Build("ClearPanel", pause.transform).AddComponent<Image>();
clearPanel.gameObject.SetActive(false);
Host.Set(pause.AddComponent<Pause>(), "ClearPanel", clearPanel);
pause.SetActive(true);

var levelState = Host.Build("LevelSetting");
var level = levelState.AddComponent<LevelSetting>();
var scoreText = levelState.AddComponent<Text>();
var distanceBar = levelState.AddComponent<Slider>();
Host.Set(level, "GameScoreText", scoreText);
Host.Set(level, "DistanceSlider", distanceBar);
Host.Set(level, "HandleImage", levelState.AddComponent<Image>());
levelState.SetActive(true);

var player = Host.Build("Cat_Player", tag: "Player");
player.transform.position = new Vector3(-4.5f, 5.8f, 0);
var body = player.AddComponent<Rigidbody2D>();
var catObject = Host.Build("Cat", player.transform);
Host.Build("GravitySprite", catObject.transform).AddComponent<SpriteRenderer>();
var animator = catObject.AddComponent<Animator>();
var cat = catObject.AddComponent<CatManager>();
Host.Set(cat, "CatAnimatorController", new RuntimeAnimatorController { name = "cat" });
Host.Set(cat, "CatCupAnimatorController", new RuntimeAnimatorController { name = "cat with cup" });
player.SetActive(true);

var backgrounds = Host.Build("Backgrounds");
var pieces = new[] { Host.Build("Bg", backgrounds.transform), Host.Build("Bg", backgrounds.transform) };
pieces[1].transform.position = new Vector3(28.8f, 5, 0.5f);
Host.Set(backgrounds.AddComponent<BGManager>(), "Bg", pieces);
backgrounds.SetActive(true);

var hill = Host.Build("Hill");
var hillPath = hill.AddComponent<Ferr2DT_PathTerrain>();
hillPath.PathData.AddRange(Enumerable.Range(0, 7).Select(i => new Vector2(12 - 4 * i, 4)));
var floor = Host.Build("Floor", hill.transform, "Floor");
floor.transform.position = new Vector3(0, 4, 0);
var floorCollider = floor.AddComponent<BoxCollider2D>();
var mouse = Host.Build("Mouse", hill.transform);
var hillMouse = mouse.AddComponent<Mouse>();
Host.Set(hillMouse, "_terrain", hillPath);
Host.Set(hillMouse, "Collider", floor.transform);
Host.Set(hillMouse, "Player", player.transform);
hill.SetActive(true);

var ground = Host.Build("Ground", tag: "Ground");
var groundPath = ground.AddComponent<Ferr2DT_PathTerrain>();
groundPath.PathData.AddRange(new[] { new Vector2(24, 0), new Vector2(24, 4) }.Concat(Enumerable.Range(0, 9).Select(i => new Vector2(20 - 4 * i, 4))).Concat(new[] { new Vector2(-16, 4), new Vector2(-16, 0) }));
var groundColliders = Enumerable.Range(0, 9).Select(i => Host.Build(i.ToString(), ground.transform).AddComponent<PolygonCollider2D>()).ToList();
var endless = Host.Build("Mouse", ground.transform).AddComponent<MouseManager>();
Host.Set(endless, "_terrain", groundPath);
Host.Set(endless, "ListCollider2D", groundColliders);
ground.SetActive(true);

var root = Host.Build("Level");
root.AddComponent<LevelScroll>();
var map = Host.Build("RandomMap", root.transform);
var randomMap = map.AddComponent<RandomMapManager>();
Host.Set(randomMap, "RandomMap", new[] { Host.Asset("Chunk A"), Host.Asset("Chunk B") });
Host.Set(randomMap, "NowRandomMap", new List<GameObject>());
// Each thing the cat can touch, by its tag and its place in the level.
var touchables = new List<GameObject>();
foreach (var (tag, x) in new[] { ("Score", 3f), ("SpeedUp", 8f), ("Score", 14f), ("Bigger", 24f), ("Score", 30f), ("GravityUp", 36f), ("JumpBoard", 42f), ("UFO", 50f), ("Cup", 56f), ("Score", 62f), ("Eagle", 84f), ("Score", 115f), ("EndPoint", 125f) })
{
    var thing = Host.Build(tag, root.transform, tag);
    thing.transform.position = new Vector3(x, tag == "Eagle" ? 8 : 6, 0);
    thing.AddComponent<BoxCollider2D>();
    if (tag == "Eagle")
    {
        thing.AddComponent<SpriteRenderer>();
        Host.Set(thing.AddComponent<Eagle>(), "Eagle2", new Sprite { name = "eagle diving" });
    }
    if (tag == "UFO")
    {
        var ufo = thing.AddComponent<UFO>();
        Host.Set(ufo, "UfoObj", Host.Build("Ship", thing.transform));
        Host.Set(ufo, "UfoLightObj", Host.Build("Light", thing.transform));
        thing.transform.GetChild(1).gameObject.SetActive(false);
    }
    touchables.Add(thing);
}
root.SetActive(true);

var procedural = Host.Build("Procedural");
procedural.SetActive(true);
var prompt = Host.Build("Prompt");
prompt.transform.position = new Vector3(30, 1.5f, 0);
var promptBody = prompt.AddComponent<Rigidbody2D>();
prompt.AddComponent<PromptChangRigidbody>();
prompt.SetActive(true);

string State() => $"score {scoreText.text}, speed {level.MoveSpeed}, cat at {player.transform.position} scale {player.transform.localScale.x:F2} gravity {body.gravityScale}, distance {distanceBar.value}/{distanceBar.maxValue}, star burst showing {GameObject.Find("StarBurst") != null}";
var firstChunk = randomMap.NowRandomMap[0];
var firstCollider = groundColliders[0];
var touched = new List<GameObject>();
bool airborne = false, prompted = false;
float promptGravity = promptBody.gravityScale;
for (int frame = 1; !clearPanel.gameObject.activeSelf; frame++)
{
    if (frame > 3600) throw new Exception("the level did not clear in a minute");
    Input.mouseHeld = frame >= 30 && frame < 90;
    Input.mousePosition = new Vector3(512, 700, 0);
    Host.Frame(1 / 60f);
    if (frame == 1) Console.WriteLine($"ad system loaded: {AdManager.instance != null}, ready: {UnityEngine.Advertisements.Advertisement.isInitialized}; camera size {camera.GetComponent<Camera>().orthographicSize:F2}; level starts: {State()}");
    if (Input.mouseHeld) mouse.SendMessage("OnTriggerStay2D", floorCollider);
    if (frame == 89 || frame == 120) Console.WriteLine($"hill peak {hillPath.PathData[4].y:F2} (mouse held: {Input.mouseHeld})");
    if (frame % 60 == 0) Console.WriteLine($"{frame / 60} s: {State()}, background at {pieces[0].transform.position.x:F1}");
    foreach (var thing in touchables.Where(t => t != null && t.activeInHierarchy && t.transform.position.x <= player.transform.position.x).ToList())
    {
        touchables.Remove(thing);
        touched.Add(thing);
        Console.WriteLine($"cat touches {thing.tag}");
        catObject.SendMessage("OnTriggerEnter2D", thing.GetComponent<Collider2D>());
        Console.WriteLine($"  {thing.tag} still shown {thing.activeSelf}; {State()}");
    }
    foreach (var thing in touched.Where(t => t == null).ToList())
    {
        touched.Remove(thing);
        Console.WriteLine($"{thing.name} is gone; {State()}");
    }
    if (airborne && player.transform.position.y <= 5.8f)
    {
        catObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ground });
        Console.WriteLine($"cat lands: jumping {animator.GetBool("Jump")}");
    }
    airborne = player.transform.position.y > 5.81f;
    if (!prompted && prompt.transform.position.y <= 1)
    {
        prompted = true;
        prompt.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = procedural });
        Console.WriteLine("prompt touches Procedural");
    }
    if (promptBody.gravityScale != promptGravity)
        Console.WriteLine($"prompt gravity {promptGravity = promptBody.gravityScale}");
    if (randomMap.NowRandomMap[0] != firstChunk)
    {
        firstChunk = randomMap.NowRandomMap[0];
        Console.WriteLine($"map: chunk passed, next chunks at {string.Join(", ", randomMap.NowRandomMap.Select(c => c.transform.position.x.ToString("F0")))}");
    }
    if (endless.ListCollider2D[0] != firstCollider)
    {
        firstCollider = endless.ListCollider2D[0];
        Console.WriteLine($"ground: a point reached the end and came back at x {groundPath.PathData[2].x:F1}");
    }
}
Console.WriteLine($"level clear: {State()}, rating {clearPanel.sprite.name}");
