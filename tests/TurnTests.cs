/*
 * Builds small levels with agents placed through Layout.Agent, advances them turn by turn and
 * checks how the player and the agents interact. The tests cover a car's honk and a cop's defeat,
 * each movement rule and the turn lost at a stop, and the rival's run, rests and win. Agent, Pos
 * and Distance are shorthand for placing an agent, reading its grid position and taking the
 * Manhattan distance between two cells.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Move = Overworld_AI.EnumMouvement;
using Kind = Overworld_AI.EnumType;

public class TurnTests
{
    static readonly Vector2[] None = new Vector2[0];

    static Overworld_AI Agent(string tag, float x, float y, Kind type, Move movement, params Vector2[] waypoints)
    {
        return Layout.Agent(tag, new Vector2(x, y), type, movement, waypoints.ToList());
    }

    static Vector2 Pos(Component c) { return c.GetComponent<Mouvement>().Pos; }

    static float Distance(Vector2 a, Vector2 b) { return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y); }

    [Fact]
    public void ACarHonksAtThePlayerOnTheRoadAheadAndACopEndsTheLevel()
    {
        string[] road = { "______", "......" };
        // The same road is played twice, once with an ordinary car and once with the car flagged
        // as a cop.
        foreach (bool cop in new[] { false, true })
        {
            GameplayManager gm = Play.Level(road, new Vector2(1, 0), new Vector2(0, 1), map =>
                Agent("car", 5, 0, Kind.Car, Move.LinearPatrol, new Vector2(0, 0)).isACop = cop);
            Image flash = Layout.Find("Flash").GetComponent<Image>();
            gm.Tap(2, 0);
            gm.Tap(2, 1);
            gm.Go();
            gm.Turns(1);
            Assert.Equal(90, gm.accesPlayer.Mood);
            Assert.NotNull(Camera.main.GetComponent<Shake>());
            Assert.True(flash.color.a > 0);
            if (cop)
            {
                Assert.True(Layout.Find("Defeat").activeSelf);
                Assert.False(gm.UI_Ingame.activeSelf);
                Assert.Equal(1, PlayerPrefs.GetInt("Achievement_Busted"));
                // Three more seconds leave Turn at 1, so after a defeat the turn count stops.
                Play.Frames(3);
                Assert.Equal(1, gm.Turn);
            }
            else
            {
                gm.Turns(2);
                Assert.Equal(new Vector2(2, 0), gm.accesMouvementPlayer.Pos);
                Assert.Null(Layout.Find("Defeat"));
            }
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void AgentsMoveByTheirRulesAndAStopCostsATurn()
    {
        string[] map = { "________", "........", "........" };
        Overworld_AI follow = null, free = null, noRoad = null, car = null;
        GameplayManager gm = Play.Level(map, new Vector2(7, 2), new Vector2(0, 2), level =>
        {
            // The stop at (6,0) is the car's first cell on its way from (7,0) toward (0,0).
            level.Grid[6, 0].GetComponent<GridInfo>().isAStop = true;
            car = Agent("car", 7, 0, Kind.Car, Move.LinearPatrol, new Vector2(0, 0));
            follow = Agent("Human", 0, 0, Kind.Human, Move.Follow);
            noRoad = Agent("Human", 3, 1, Kind.Human, Move.FreeNoRoad);
            free = Agent("Human", 1, 2, Kind.Human, Move.Free);
        });
        gm.Tap(6, 2);
        gm.Tap(5, 2);
        gm.Tap(4, 2);
        gm.Go();
        gm.Turns(1);
        Assert.Equal(7, Distance(Pos(follow), gm.accesMouvementPlayer.Pos));
        Assert.Equal(1, Distance(Pos(free), new Vector2(1, 2)));
        Assert.Equal(new Vector2(3, 2), Pos(noRoad));
        // The car reaches the stop on turn 1, stays there on turn 2 and moves on to (5,0) on turn
        // 3.
        Assert.Equal(new Vector2(6, 0), Pos(car));
        gm.Turns(2);
        Assert.Equal(2, Pos(noRoad).y);
        Assert.Equal(new Vector2(6, 0), Pos(car));
        gm.Turns(3);
        Assert.Equal(new Vector2(5, 0), Pos(car));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheRivalAppearsRunsRestsAndWinsIfFirst()
    {
        GameplayManager gm = Play.Level(new[] { "_______" }, new Vector2(6, 0), new Vector2(0, 0), map =>
        {
            // With these settings the rival shows up at (2,0) on turn 1. As the checks below
            // trace, it steps to (1,0) on turn 2, plays Break on turn 3, plays BreakStop on turn 4
            // without moving, and reaches the goal on turn 5.
            map.TurnBeforeRival = 1;
            map.StartPosRival = new Vector2(2, 0);
            map.BreakEachXTurns = 2;
            map.BreakForXTurns = 2;
        });
        gm.Tap(0, 0);
        gm.Go();
        Rival_AI rival = Layout.Find("LevelPack(Clone)").transform.Cast<Transform>().First(t => t.name == "Rival").GetComponent<Rival_AI>();
        Slider bar = Layout.Find("RivalBar").GetComponent<Slider>();
        gm.Turns(1);
        Assert.True(rival.gameObject.activeSelf);
        Assert.Equal(new Vector2(2, 0), Pos(rival));
        gm.Turns(2);
        Assert.Equal(2, bar.maxValue);
        Assert.Equal(1, bar.value);
        Assert.Equal(new Vector2(1, 0), Pos(rival));
        gm.Turns(3);
        Assert.Equal("Break", rival.GetComponent<Animator>().currentState);
        gm.Turns(4);
        Assert.Equal("BreakStop", rival.GetComponent<Animator>().currentState);
        Assert.Equal(new Vector2(1, 0), Pos(rival));
        gm.Turns(5);
        Assert.Equal(new Vector2(0, 0), Pos(rival));
        Assert.True(Layout.Find("Defeat").activeSelf);
        // Turn stays at 5 after three seconds, so the rival's win ends the level and no Victory
        // screen appears.
        Play.Frames(3);
        Assert.Equal(5, gm.Turn);
        Assert.Null(Layout.Find("Victory"));
        Assert.Empty(Engine.Errors);
    }
}
