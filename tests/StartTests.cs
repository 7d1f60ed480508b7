/*
 * Writes a 500 by 300 greyscale PNG from three text rows, runs Program.Run on it in French and
 * checks the printed transcript, then checks that a start outside the map throws
 * ArgumentException.
 */
using System.IO;
using StbImageWriteSharp;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheExamplePlaysAMapToTheGoalAndReturnsToMain()
    {
        Play.NewSave();
        string[] rows = { "_____", "_#.#_", "_...." };
        byte[] pixels = new byte[500 * 300 * 3];
        for (int i = 0; i < 500 * 300; i++)
        {
            // Each 100 by 100 block takes one row character: pixel x=250, y=150 gives i=75250, row
            // 75250/500/100=1 and column 250/100=2, so it uses rows[1][2].
            char c = rows[i / 500 / 100][i % 500 / 100];
            pixels[3 * i] = pixels[3 * i + 1] = pixels[3 * i + 2] = (byte)(c == '#' ? 0 : c == '_' ? 127 : 92);
        }
        string png = Path.Combine(Path.GetTempPath(), "start-map.png");
        using (FileStream file = File.Create(png))
            new ImageWriter().WritePng(pixels, 500, 300, ColorComponents.RedGreenBlue, file);
        StringWriter output = new StringWriter();

        Assert.Equal(0, Program.Run(new[] { png, "--start", "4,0", "--goal", "0,2", "--tap", "0,2", "--lang", "fr" }, output));

        string text = output.ToString();
        Assert.StartsWith("Main: Choisi une ville | Jouer", text);
        Assert.Contains("Loading Town1_Level1", text);
        Assert.Contains("Turn 6: player 0,2, mood 100", text);
        Assert.Contains("Victory: mood 100, turns 6, score 1.94$", text);
        Assert.Contains("Back on Main", text);
        // Column 9 lies outside the five map columns.
        Assert.Throws<System.ArgumentException>(() => Program.Run(new[] { png, "--start", "9,0", "--goal", "0,2" }, output));
    }
}
