using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: opens on Main, plays the level on the map given, then is back on Main.
/// </summary>
public static class Program
{
    public const string Usage = "usage: example MAP.png --start X,Y --goal X,Y --tap X,Y [--tap X,Y ...] [--lang en|fr] [--town N] [--level N] "
        + "[--car X,Y/X,Y[/X,Y...] (cell, then waypoints)] [--cop] [--rival X,Y@TURN] [--collect X,Y]";
    public const float FrameSeconds = 0.05f;

    public static int Main(string[] args)
    {
        try { return Run(args, Console.Out); }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            Console.Error.WriteLine(Usage);
            return 2;
        }
    }

    static Vector2 Cell(string text)
    {
        string[] parts = text.Split(',');
        if (parts.Length != 2 || !int.TryParse(parts[0], out int x) || !int.TryParse(parts[1], out int y))
            throw new ArgumentException("not a cell: " + text);
        return new Vector2(x, y);
    }

    public static int Run(string[] args, TextWriter output)
    {
        if (args.Length == 0 || !File.Exists(args[0])) throw new ArgumentException(args.Length == 0 ? "no map given" : "no such file: " + args[0]);
        Dictionary<string, List<string>> options = new Dictionary<string, List<string>>();
        for (int i = 1; i < args.Length; i++)
        {
            if (!args[i].StartsWith("--")) throw new ArgumentException("unexpected argument: " + args[i]);
            if (!options.ContainsKey(args[i])) options[args[i]] = new List<string>();
            if (args[i] != "--cop")
            {
                if (i + 1 >= args.Length) throw new ArgumentException(args[i] + " needs a value");
                options[args[i]].Add(args[++i]);
            }
        }
        string One(string key, string fallback) { return options.TryGetValue(key, out List<string> v) ? v[0] : fallback ?? throw new ArgumentException("missing " + key); }
        Texture2D map = new Texture2D(1, 1);
        if (!map.LoadImage(File.ReadAllBytes(args[0]))) throw new ArgumentException("not a PNG: " + args[0]);
        Vector2 size = new Vector2(map.width / Layout.CellPixels, map.height / Layout.CellPixels);
        Vector2 Inside(Vector2 c)
        {
            if (c.x < 0 || c.y < 0 || c.x >= size.x || c.y >= size.y) throw new ArgumentException("cell outside the " + size.x + "x" + size.y + " grid: " + c.x + "," + c.y);
            return c;
        }
        Vector2 start = Inside(Cell(One("--start", null))), goal = Inside(Cell(One("--goal", null)));
        List<Vector2> taps = options.TryGetValue("--tap", out List<string> t) ? t.Select(s => Inside(Cell(s))).ToList() : new List<Vector2>();
        if (!int.TryParse(One("--town", "1"), out int town) || town < 1 || town > 4) throw new ArgumentException("--town takes 1 to 4");
        if (!int.TryParse(One("--level", "1"), out int level) || level < 1 || level > 4) throw new ArgumentException("--level takes 1 to 4");

        MainMenu menu = Layout.MainScene();
        menu.SetLanguage(One("--lang", "en") == "fr" ? 1 : 0);
        if (town > 1)
        {
            menu.SelectTown(town - 1);
            while (menu.carIsMovingCantClickOnTown) Engine.Frame(FrameSeconds);
        }
        PrintMenu(output);
        menu.PlayLevel(level);
        string scene = Application.TakeRequestedScene();
        output.WriteLine("Loading " + scene);

        MapGrid mapGrid = Layout.LevelScene(map, start, goal);
        mapGrid.Town_ = town;
        mapGrid.Level_ = level;
        if (options.ContainsKey("--rival"))
        {
            string[] rival = One("--rival", null).Split('@');
            if (rival.Length != 2 || !int.TryParse(rival[1], out mapGrid.TurnBeforeRival)) throw new ArgumentException("--rival takes X,Y@TURN");
            mapGrid.StartPosRival = Inside(Cell(rival[0]));
            mapGrid.BreakForXTurns = 2;
            mapGrid.BreakEachXTurns = 4;
        }
        if (options.ContainsKey("--car"))
        {
            List<Vector2> cells = One("--car", null).Split('/').Select(c => Inside(Cell(c))).ToList();
            Layout.Agent("car", cells[0], Overworld_AI.EnumType.Car, Overworld_AI.EnumMouvement.LinearPatrol, cells.Skip(1).ToList()).isACop = options.ContainsKey("--cop");
        }
        if (options.ContainsKey("--collect"))
            Layout.Collectable(Inside(Cell(One("--collect", null))), 0, Collectable.EnumTypeEquip.Shirt);
        Engine.Play();
        Engine.Frame(FrameSeconds);

        GameplayManager gm = Camera.main.GetComponent<GameplayManager>();
        foreach (Vector2 tap in taps)
        {
            if (gm.Grid[(int)tap.x, (int)tap.y] == null) throw new ArgumentException("no cell to tap at " + tap.x + "," + tap.y + " (an obstacle)");
            gm.TapGrid(gm.Grid[(int)tap.x, (int)tap.y]);
        }
        output.WriteLine("Route: " + gm.ListMovePlayer.Count + " cells");
        PrintTurn(output, gm);
        gm.Go();
        int turn = 0;
        for (int frames = 0; frames < 20000 && scene != "Main"; frames++)
        {
            Engine.Frame(FrameSeconds);
            if (gm.Turn != turn) PrintTurn(output, gm);
            turn = gm.Turn;
            scene = Application.TakeRequestedScene();
            if (Layout.Find("Defeat") != null || (gm.ListMovePlayer.Count == 0 && !gm.accesMouvementPlayer.isMoving && Layout.Find("Victory") == null)) break;
        }
        if (scene == "Main")
            output.WriteLine("Victory: mood " + Text("MoodScore") + ", turns " + Text("TimeScore") + ", score " + Text("FinalScore"));
        else if (Layout.Find("Defeat") != null)
            output.WriteLine(Text("Defeat") + " on turn " + gm.Turn);
        else
            output.WriteLine("The route ended before the goal.");

        Layout.MainScene();
        output.WriteLine("Back on Main");
        PrintMenu(output);
        return 0;
    }

    static string Text(string name) { return Layout.Find(name).GetComponent<Text>().text; }

    static void PrintMenu(TextWriter output)
    {
        output.WriteLine("Main: " + string.Join(" | ", Layout.MenuLabels.Select(l => Text(l))));
    }

    /// <summary>The turn, the player's cell, the mood, and the grid as the map image shows it.</summary>
    static void PrintTurn(TextWriter output, GameplayManager gm)
    {
        Vector2 p = gm.accesMouvementPlayer.Pos;
        output.WriteLine("Turn " + gm.Turn + ": player " + p.x + "," + p.y + ", mood " + gm.accesPlayer.Mood);
        for (int y = gm.Grid.GetLength(1) - 1; y >= 0; y--)
        {
            string row = "";
            for (int x = gm.Grid.GetLength(0) - 1; x >= 0; x--)
            {
                GameObject cell = gm.Grid[x, y];
                GridInfo info = cell == null ? null : cell.GetComponent<GridInfo>();
                GameObject on = info == null ? null : info.OnTheGrid;
                row += info == null ? '#'
                    : on != null && on.CompareTag("Player") ? 'P'
                    : on != null && on.GetComponent<Rival_AI>() != null ? 'R'
                    : on != null && on.GetComponent<Overworld_AI>() != null ? 'C'
                    : on != null && on.GetComponent<Collectable>() != null ? '*'
                    : info.EndGoal ? 'G'
                    : info.TileSet == GridInfo.EnumTileset.Blocked ? 'X'
                    : info.TileSet == GridInfo.EnumTileset.SideWalk ? '_' : '.';
            }
            output.WriteLine("  " + row);
        }
    }
}
