/*
 * Builds the Block map as a level scene and checks the cells, houses and markers made before play.
 * It then checks what the GameplayManager on the main camera sets up once Engine.Play runs. The
 * second test taps out a route and steps turns, then runs frames until the Main scene is
 * requested, and finally reads the score labels and saved prefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    // x counts from the right edge, y from the bottom: "#" at column 1 of the middle row is cell 3,1.
    static readonly string[] Block = { "...#.", ".#=##", "_...." };

    [Fact]
    public void ButtonGenerateBuildsTheCellsAndPlayRebuildsTheLevel()
    {
        Play.NewSave();
        MapGrid map = Layout.LevelScene(Layout.Map(Block), new Vector2(5, 0), new Vector2(2, 2));
        Transform cells = map.GridNull.transform;
        // Fifteen characters minus the four "#" cells, which get no cell object.
        Assert.Equal(11, cells.childCount);
        Assert.Contains(cells.Cast<Transform>(), t => t.name == "x:3/y:0" && t.GetChild(0).GetComponent<TextMesh>().text == "3-0");
        Assert.DoesNotContain(cells.Cast<Transform>(), t => t.name == "x:3/y:1");
        Assert.Equal(GridInfo.EnumTileset.SideWalk, map.Grid[4, 0].GetComponent<GridInfo>().TileSet);
        Assert.Equal(GridInfo.EnumTileset.Road, map.Grid[0, 0].GetComponent<GridInfo>().TileSet);
        Assert.Equal(GridInfo.EnumTileset.CrossLine, map.Grid[2, 1].GetComponent<GridInfo>().TileSet);
        Assert.Equal(new Vector2(3, 0), map.Grid[3, 0].GetComponent<GridInfo>().GridPosition);
        // Grid y maps to world z, and cells sit just below zero.
        Assert.Equal(new Vector3(3, -0.01f, 0), map.Grid[3, 0].transform.position);
        Transform house = Layout.Find("House_3_1").transform.GetChild(0);
        Assert.Equal("House", house.name);
        Assert.Equal(new Vector3(3, 0, 1), house.position);
        Assert.Equal(4, Layout.Find("Markers").transform.Cast<Transform>().Count(m => m.childCount == 1));
        Assert.Equal(new Vector2(5, 3), map.GridSize);
        Assert.Equal(new Vector2(2, 2), map.EndGoal);
        Assert.Null(Layout.Find("ButtonCreateGrid"));
        // Before play, the build button is gone and no main camera exists yet.
        Assert.Null(Camera.main);

        Engine.Play();
        GameplayManager gm = Camera.main.GetComponent<GameplayManager>();
        Assert.Same(map, gm.accesMapGrid);
        Assert.Same(map.Grid[3, 0], gm.Grid[3, 0]);
        Assert.Null(gm.Grid[3, 1]);
        Assert.Null(gm.GridTest(-1, 0));
        // The map is five cells wide, so x values of -1 and 5 fall outside it.
        Assert.Null(gm.GridTest(5, 0));
        Assert.Equal(0, gm.Grid[3, 0].transform.childCount);
        Assert.Equal(0, gm.Grid[3, 0].GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(gm.Grid[4, 0].transform.position, gm.accesPlayer.transform.position);
        Assert.Equal(new Vector2(4, 0), gm.accesMouvementPlayer.Pos);
        Assert.Same(gm.accesPlayer.gameObject, gm.Grid[4, 0].GetComponent<GridInfo>().OnTheGrid);
        Assert.Equal(gm.Grid[2, 2].transform.position, gm.EndGoalObject.transform.position);
        Assert.True(gm.Grid[2, 2].GetComponent<GridInfo>().EndGoal);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ADeliveryWalksTheRouteAndTheVictorySavesTheScore()
    {
        GameplayManager gm = Play.Level(Block, new Vector2(4, 0), new Vector2(2, 2));
        PlayerPrefs.SetFloat("Town1_Level1_Score", 1.5f);
        gm.Tap(0, 2);
        Assert.Empty(gm.ListMovePlayer);
        gm.Tap(4, 2);
        gm.Tap(2, 2);
        // The tap at 0,2 adds no steps, while taps at 4,2 and then 2,2 chain into one four-cell
        // route from the start at 4,0.
        Assert.Equal(new[] { "x:4/y:1", "x:4/y:2", "x:3/y:2", "x:2/y:2" }, gm.ListMovePlayer.Select(t => t.name));
        // A search from another start leaves none of the last one's links in its path.
        Assert.Equal(new[] { "x:4/y:2", "x:3/y:2" }, gm.GetComponent<Pathfinder>().StartPathFinder(new Vector2(4, 1), new Vector2(2, 2)).Select(t => t.name));
        Play.Frames(0.3f);
        Assert.True(gm.Grid[4, 2].GetComponent<SpriteRenderer>().color.a > 0.5f);
        gm.Go();
        gm.Turns(2);
        // After two turns, the player stands on the route's second cell.
        Assert.Equal(new Vector2(4, 2), gm.accesMouvementPlayer.Pos);
        Play.Until(() => Application.TakeRequestedScene() == "Main");
        Assert.Equal(4, gm.Turn);
        Assert.Equal("100", Layout.Find("MoodScore").GetComponent<Text>().text);
        Assert.Equal("4", Layout.Find("TimeScore").GetComponent<Text>().text);
        Assert.Equal("1.96$", Layout.Find("FinalScore").GetComponent<Text>().text);
        Assert.False(gm.UI_Ingame.activeSelf);
        // Four turns are scored, 1.96 replaces the stored 1.5, and the level is marked complete.
        Assert.Equal(1.96f, PlayerPrefs.GetFloat("Town1_Level1_Score"), 3);
        Assert.Equal(1, PlayerPrefs.GetInt("Town1_Level1_Complete"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement_Deliveries"));
        Assert.Empty(Engine.Errors);
    }
}
