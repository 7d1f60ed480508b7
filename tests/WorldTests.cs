/*
 * Checks world features through played levels. A train warns, closes and reopens a level crossing
 * while a light group switches on a timer. A collectable is saved once picked up and left out when
 * the level loads again. UFO and drone hovers cost mood, and an action grid opens and closes its
 * cell only from next to the player. Each test sets up its objects in the Level setup callback,
 * before Engine.Play, so they exist when the level starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    [Fact]
    public void ATrainClosesTheCrossingAndALightGroupSwitches()
    {
        Circulation_Train train = null;
        Circulation_Light light = null;
        // Indexes 0, 1 and 2 hold the green, red and yellow sprites that the light checks below
        // compare by reference.
        Sprite[] sprites = { Resources.Load<Sprite>("Green"), Resources.Load<Sprite>("Red"), Resources.Load<Sprite>("Yellow") };
        GameplayManager gm = Play.Level(new[] { "........", "________" }, new Vector2(0, 0), new Vector2(7, 0), map =>
        {
            CirculationManager circulation = map.GetComponent<CirculationManager>();
            Layout.Set(circulation, "Lights", sprites);
            GameObject signal = Layout.Child(null, "Signal", typeof(MeshRenderer));
            signal.GetComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
            // The train patrols row 1 from (0,1) to (7,1). As the checks show, the signal lights
            // on turn 1, the gate closes and blocks (4,0) by turn 3, and both reopen by turn 6.
            train = new Circulation_Train
            {
                Train = Layout.Agent("Untagged", new Vector2(0, 1), Overworld_AI.EnumType.Train, Overworld_AI.EnumMouvement.LinearPatrol, new[] { new Vector2(7, 1) }.ToList()).gameObject,
                AnimationBlock = new[] { Layout.Child(null, "Gate", typeof(Animator)).GetComponent<Animator>() },
                SignalLightGameobject = new[] { signal },
                OpenLightWarningGrid = new Vector2(1, 1), CloseGateGrid = new Vector2(3, 1), OpenGateGrid = new Vector2(5, 1),
                GridToBlock = new[] { new Vector2(4, 0) }, GridSound = new[] { new Vector2(4, 0) },
            };
            circulation.ListTrain.Add(train);
            light = new Circulation_Light
            {
                TurnUntilChange = 5, LightGroupA = true,
                GroupA = new[] { Layout.Child(null, "LightA", typeof(SpriteRenderer)) }, GroupB = new[] { Layout.Child(null, "LightB", typeof(SpriteRenderer)) },
                GridGroupA = new[] { new Vector2(6, 1) }, GridGroupB = new[] { new Vector2(7, 1) },
            };
            circulation.ListLight.Add(light);
        });
        GridInfo crossing = gm.Grid[4, 0].GetComponent<GridInfo>();
        for (int x = 1; x <= 7; x++) gm.Tap(x, 0);
        gm.Go();
        // Right after Go, with LightGroupA true, group A shows red and group B shows green.
        Assert.Same(sprites[1], light.GroupA[0].GetComponent<SpriteRenderer>().sprite);
        Assert.Same(sprites[0], light.GroupB[0].GetComponent<SpriteRenderer>().sprite);
        gm.Turns(1);
        Assert.Equal(new Color(1, 156 / 255f, 156 / 255f, 1).ToString(), train.SignalLightGameobject[0].GetComponent<MeshRenderer>().materials[1].color.ToString());
        Assert.Same(sprites[2], light.GroupB[0].GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(GridInfo.EnumTileset.Grass, gm.Grid[7, 1].GetComponent<GridInfo>().TileSet);
        gm.Turns(3);
        Assert.Equal("close", train.AnimationBlock[0].currentState);
        Assert.Equal(GridInfo.EnumTileset.Blocked, crossing.TileSet);
        gm.Turns(5);
        // By turn 5 the player has waited at (3,0) in front of the closed crossing, and with
        // TurnUntilChange at 5 the lights have swapped groups.
        Assert.Equal(new Vector2(3, 0), gm.accesMouvementPlayer.Pos);
        Assert.False(light.LightGroupA);
        Assert.Same(sprites[0], light.GroupA[0].GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(GridInfo.EnumTileset.Road, gm.Grid[6, 1].GetComponent<GridInfo>().TileSet);
        Assert.Equal(GridInfo.EnumTileset.Grass, gm.Grid[7, 1].GetComponent<GridInfo>().TileSet);
        gm.Turns(6);
        Assert.Equal("open", train.AnimationBlock[0].currentState);
        Assert.Equal(GridInfo.EnumTileset.Road, crossing.TileSet);
        Assert.Equal(Color.black, train.SignalLightGameobject[0].GetComponent<MeshRenderer>().materials[1].color);
        Assert.Same(sprites[2], light.GroupA[0].GetComponent<SpriteRenderer>().sprite);
        gm.Turns(7);
        Assert.Equal(new Vector2(4, 0), gm.accesMouvementPlayer.Pos);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ACollectableOnTheRouteIsSavedAndGoneNextTime()
    {
        string[] rows = { "...#.", ".#.##", "_...." };
        GameplayManager gm = Play.Level(rows, new Vector2(4, 0), new Vector2(2, 2), map =>
        {
            Layout.Collectable(new Vector2(3, 2), 1, Collectable.EnumTypeEquip.Shirt);
            // A passer-by walks over the shirt and off it before the player comes.
            Layout.Agent("Human", new Vector2(2, 2), Overworld_AI.EnumType.Human, Overworld_AI.EnumMouvement.LinearPatrol, new[] { new Vector2(3, 2), new Vector2(2, 1) }.ToList());
        });
        // The shirt object is named from the code of the first shirt colour, and the save stores
        // that same name.
        string shirt = "Shirt_" + MathE.ColorToCode(MathE.Shirt_Color[0]);
        Assert.Equal(shirt, Layout.Find(shirt).name);
        gm.Tap(4, 2);
        gm.Tap(2, 2);
        gm.Go();
        gm.Turns(3);
        Assert.Null(Layout.Find(shirt));
        Assert.Single(gm.accesPlayer.ListCollectable);
        Play.Until(() => Application.TakeRequestedScene() == "Main");
        // Reaching Main saves the level's collect flag, the shirt under Equip_Shirt_0 and a shirt
        // count of 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Town1_Level1_Collect_1"));
        Assert.Equal(shirt, PlayerPrefs.GetString("Equip_Shirt_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Equip_Shirt_Count"));
        Assert.True(Layout.Find("Slot1").transform.GetChild(0).gameObject.activeSelf);

        // The level is built again without NewSave, so the prefs written above are kept and the
        // shirt placed at (3,2) is left out.
        MapGrid again = Layout.LevelScene(Layout.Map(rows), new Vector2(4, 0), new Vector2(2, 2));
        again.Town_ = again.Level_ = 1;
        Layout.Collectable(new Vector2(3, 2), 1, Collectable.EnumTypeEquip.Shirt);
        Engine.Play();
        Engine.Frame(Program.FrameSeconds);
        Assert.Null(Layout.Find(shirt));
        Assert.Null(again.Grid[3, 2].GetComponent<GridInfo>().OnTheGrid);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Puts a UFO or a drone at (2,0), patrolling toward the player at (0,0), and has the player
    /// step back and forth between (0,1) and (0,0) for two turns.
    /// </summary>
    static GameplayManager Hovered(Overworld_AI.EnumType type)
    {
        GameplayManager gm = Play.Level(new[] { "....", "...." }, new Vector2(0, 0), new Vector2(3, 1), map =>
            Layout.Agent(type.ToString(), new Vector2(2, 0), type, Overworld_AI.EnumMouvement.LinearPatrol, new[] { new Vector2(0, 0) }.ToList()));
        gm.Tap(0, 1);
        gm.Tap(0, 0);
        gm.Tap(0, 1);
        gm.Tap(0, 0);
        gm.Go();
        gm.Turns(2);
        return gm;
    }

    [Fact]
    public void AUfoFreezesAndSpinsThePlayerAndADroneSoundsFiveAlarms()
    {
        GameplayManager gm = Hovered(Overworld_AI.EnumType.UFO);
        Assert.Equal(90, gm.accesPlayer.Mood);
        // The UFO leaves the player with 5 frozen turns, 10 less mood and only the (0,0) cell
        // still queued.
        Assert.Equal(5, gm.accesMouvementPlayer.FreezeTurn);
        Assert.Equal(new[] { "x:0/y:0" }, gm.ListMovePlayer.Select(t => t.name));
        Assert.NotNull(gm.accesPlayer.GetComponent<Rotate>());
        Assert.False(Layout.Find("UFO").transform.GetChild(1).gameObject.activeSelf);
        Play.Frames(2.5f);
        Assert.Null(gm.accesPlayer.GetComponent<Rotate>());
        gm.Turns(8);
        Play.Frames(3);
        // Turn stays at 8 after three seconds, with the queue empty and the player on (0,0).
        Assert.Equal(8, gm.Turn);
        Assert.Empty(gm.ListMovePlayer);
        Assert.Equal(new Vector2(0, 0), gm.accesMouvementPlayer.Pos);

        gm = Hovered(Overworld_AI.EnumType.Drone);
        Assert.Equal(95, gm.accesPlayer.Mood);
        Play.Frames(1.5f);
        // Mood goes from 95 to 75 within 1.5 seconds and the player is not frozen; from a start of
        // 100 that is five drops of 5.
        Assert.Equal(75, gm.accesPlayer.Mood);
        Assert.Equal(0, gm.accesMouvementPlayer.FreezeTurn);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnActionGridNextToThePlayerOpensAndClosesItsCell()
    {
        GridAction door = null;
        GameplayManager gm = Play.Level(new[] { "____" }, new Vector2(0, 0), new Vector2(3, 0), map =>
        {
            door = Layout.Child(null, "Door", typeof(GridAction)).GetComponent<GridAction>();
            door.ObjectGrid = new Vector2(2, 0);
            door.ActionNameTrue = "Open";
            door.ActionNameFalse = "Close";
        });
        Engine.Frame(Program.FrameSeconds);
        GridInfo cell = gm.Grid[2, 0].GetComponent<GridInfo>();
        Text label = Layout.Find("ActionLabel").GetComponent<Text>();
        Assert.Equal(GridInfo.EnumTileset.Blocked, cell.TileSet);
        // From (0,0) the door is not next to the player, so the tap neither toggles it nor queues
        // a move.
        gm.Tap(2, 0);
        Assert.False(door.isOpen);
        Assert.Empty(gm.ListMovePlayer);
        gm.Tap(1, 0);
        gm.Go();
        gm.Turns(1);
        // Once the player stands on (1,0), each tap toggles the door. Opening sets the cell to
        // Grass and the label to ActionNameFalse, and closing puts back Blocked and
        // ActionNameTrue.
        gm.Tap(2, 0);
        Assert.True(door.isOpen);
        Assert.Equal(GridInfo.EnumTileset.Grass, cell.TileSet);
        Assert.Equal("Close", label.text);
        gm.Tap(2, 0);
        Assert.False(door.isOpen);
        Assert.Equal(GridInfo.EnumTileset.Blocked, cell.TileSet);
        Assert.Equal("Open", label.text);
        Assert.Empty(Engine.Errors);
    }
}
