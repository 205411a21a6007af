/*
 * Steps the terrain scripts frame by frame and checks path points and colliders: the ground path
 * scrolls left and moves its last collider to the front, and a held mouse lifts the hill, which
 * eases back after release.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TerrainTests : Scene
{
    [Fact]
    public void GroundPointsMoveLeftAndThePointPastPoint11ComesBackNearPoint1WithItsCollider()
    {
        Camera();
        var ground = Host.Build("Ground");
        var path = ground.AddComponent<Ferr2DT_PathTerrain>();
        // Thirteen points: two corners at x 24, nine surface points from x 20 down to -12 at
        // indices 2 to 10, then corners at x -16.
        path.PathData.AddRange(new[] { new Vector2(24, 0), new Vector2(24, 4) }.Concat(Enumerable.Range(0, 9).Select(i => new Vector2(20 - 4 * i, 4))).Concat(new[] { new Vector2(-16, 4), new Vector2(-16, 0) }));
        var colliders = Enumerable.Range(0, 9).Select(i => Host.Build("c" + i, ground.transform).AddComponent<PolygonCollider2D>()).ToList();
        var last = colliders[8];
        var endless = Host.Build("Mouse", ground.transform).AddComponent<MouseManager>();
        Host.Set(endless, "ListCollider2D", colliders);
        Host.Set(endless, "_terrain", path);
        ground.SetActive(true);
        Frames(30);
        // Point 2 starts at x 20, so after 30 frames it has moved 2 units left, and collider 0
        // follows it.
        Assert.Equal(18, path.PathData[2].x, 3);
        Assert.Equal(18, colliders[0].transform.position.x, 3);
        Frames(31);
        Assert.Equal(new Vector2(20.5f, 4), path.PathData[2]);
        Assert.Equal(-16, path.PathData[11].x);
        // The ninth collider is now first in the list and renamed.
        Assert.Same(last, colliders[0]);
        Assert.Equal("0", last.name);
    }

    [Fact]
    public void HoldingTheMouseOverTheFloorRaisesTheHillClampedAndLettingGoEasesItBack()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        Camera();
        var hill = Host.Build("Hill");
        var path = hill.AddComponent<Ferr2DT_PathTerrain>();
        path.PathData.AddRange(Enumerable.Range(0, 7).Select(i => new Vector2(12 - 4 * i, 4)));
        var floor = Host.Build("Floor", hill.transform, "Floor");
        var mouse = Host.Build("Mouse", hill.transform);
        Host.Set(mouse.AddComponent<Mouse>(), "_terrain", path);
        Host.Set(mouse.GetComponent<Mouse>(), "Collider", floor.transform);
        hill.SetActive(true);
        Input.mouseHeld = true;
        Input.mousePosition = new Vector3(960, 1000, 0);
        Host.Frame(1 / 60f);
        mouse.SendMessage("OnTriggerStay2D", floor.AddComponent<BoxCollider2D>());
        Host.Frame(1 / 60f);
        Assert.Equal(new[] { new Vector2(8, 4), new Vector2(4, 4), new Vector2(0, 8), new Vector2(-4, 4), new Vector2(-8, 4) }, path.PathData.Skip(2));
        Input.mousePosition = new Vector3(960, 648, 0);
        Host.Frame(1 / 60f);
        // Lowering the mouse to y 648 brings point 4 from 8 down to 6 while held.
        Assert.Equal(6, path.PathData[4].y, 3);
        Input.mouseHeld = false;
        Frames(3);
        // Three frames after release, point 4 is only partway back.
        Assert.InRange(path.PathData[4].y, 4.1f, 5.9f);
        Frames(20);
        Assert.Equal(4, path.PathData[4].y);
    }
}
