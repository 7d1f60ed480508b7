/*
 * Checks MathE's colour, easing and score-tier helpers directly, then plays a one-row level to
 * check three things: mood hazards, the 0 to 100 mood clamp, and that a level ending with zero
 * mood neither scores nor saves completion.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
    [Fact]
    public void ColourCodesEasingAndScoreTiers()
    {
        Assert.Equal(new Color32(166, 233, 255, 255), MathE.HexToColor("A6E9FFFF"));
        Color32 skin = MathE.Skin_Color[1];
        Assert.Equal(skin, MathE.CodeToColor(MathE.ColorToCode(skin)));
        Assert.Equal((Color32)Color.white, MathE.CodeToColor(""));
        Assert.True(MathE.easeInOut(0, 1.99f) > 0 && MathE.easeInOut(0, 1.75f) > MathE.easeInOut(0, 1.99f));
        Assert.Equal(1f, MathE.easeInOut(0.5f, 1.99f));
        // With an amount of 0.25, stretch rises from 1 at 0 to 1.25 at 1 and comes back to 1 at 2,
        // compared to five decimals.
        Assert.Equal(1f, MathE.stretch(0, 0.25f));
        Assert.Equal(1.25f, MathE.stretch(1, 0.25f));
        Assert.Equal(1f, MathE.stretch(2, 0.25f), 5);

        GameObject text = new GameObject("Score");
        text.AddComponent<Text>();
        Assert.True(MathE.ScoreColor(1.6f, text));
        Color gold = text.GetComponent<Text>().color;
        // A score of 1.6 returns true, while 1.2 returns false but still sets a colour different
        // from the 1.6 one.
        Assert.False(MathE.ScoreColor(1.2f, text));
        Assert.NotEqual(gold, text.GetComponent<Text>().color);
        Assert.False(MathE.ScoreColor(0, text));
    }

    [Fact]
    public void HazardsCostMoodWithinZeroAndAZeroScoreDoesNotComplete()
    {
        GameplayManager gm = Play.Level(new[] { "...." }, new Vector2(0, 0), new Vector2(3, 0), map =>
            map.Grid[1, 0].AddComponent<GridAffectMood>());
        gm.Tap(3, 0);
        gm.Go();
        gm.Turns(1);
        Assert.Equal(90, gm.accesPlayer.Mood);
        Assert.NotNull(Camera.main.GetComponent<Shake>());
        // Starting from 90, a change of -95 clamps at 0 and a change of +150 clamps at 100.
        gm.ChangeMood(-95);
        Assert.Equal(0, gm.accesPlayer.Mood);
        gm.ChangeMood(150);
        Assert.Equal(100, gm.accesPlayer.Mood);
        gm.accesPlayer.Mood = 0;
        gm.Turn = 150;
        Play.Until(() => Application.TakeRequestedScene() == "Main");
        Assert.Equal("0.00$", Layout.Find("FinalScore").GetComponent<Text>().text);
        Assert.Equal(0, PlayerPrefs.GetInt("Town1_Level1_Complete"));
        Assert.Empty(Engine.Errors);
    }
}
