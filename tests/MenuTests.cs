/*
 * Builds the main menu scene on a fresh save and checks the player's starting outfit. It also
 * checks that a changed hat and hair survive a save and a scene rebuild. Finally it checks that
 * choosing a town, changing the language and playing a level update the labels and request the
 * right scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static string Label(string name) { return Layout.Find(name).GetComponent<Text>().text; }

    [Fact]
    public void ANewSaveWearsTheFreeOutfitAndTheSavedLookComesBack()
    {
        Play.NewSave();
        string save = PlayerPrefs.path;
        Layout.MainScene();
        Player_Script player = Layout.Find("Player").GetComponent<Player_Script>();
        Assert.Equal(new[] { "Skin_" + MathE.ColorToCode(MathE.Skin_Color[0]) }, player.Skin);
        Assert.Equal(new[] { "Pant_" + MathE.ColorToCode(MathE.Pant_Color[0]) }, player.Pant);
        Material[] slots = Layout.Find("Avatar").GetComponent<SkinnedMeshRenderer>().materials;
        // The avatar's material slots are 0 for hair, 1 for skin, 3 for shirt and 4 for pants.
        Assert.Equal((Color)MathE.Skin_Color[0], slots[1].color);
        Assert.Equal((Color)MathE.Hair_Color[0], slots[0].color);
        Assert.Equal((Color)MathE.Shirt_Color[0], slots[3].color);
        Assert.Equal((Color)MathE.Pant_Color[0], slots[4].color);

        Resources.Register("Equip/Hat/Cap", new GameObject("Cap"));
        player.currentHat = "Cap";
        player.currentHair = MathE.Hair_Color[2];
        player.UpdateStyle();
        player.EquipCurrent("Hat");
        Assert.Equal("Cap(Clone)", player.NullHat.GetChild(0).name);
        PlayerPrefs.Save();

        // After saving, the path is assigned again and the scene is rebuilt, so the hat and hair
        // must come back from the saved prefs.
        PlayerPrefs.path = save;
        Layout.MainScene();
        player = Layout.Find("Player").GetComponent<Player_Script>();
        Assert.Equal("Cap(Clone)", player.NullHat.GetChild(0).name);
        Assert.Equal((Color)MathE.Hair_Color[2], Layout.Find("Avatar").GetComponent<SkinnedMeshRenderer>().materials[0].color);
        // Reloading does not add a second skin entry.
        Assert.Single(player.Skin);

        player.currentHat = "None";
        player.EquipCurrent("Hat");
        // The hat is gone only after a frame has passed.
        Engine.Frame(0.1f);
        Assert.Equal(0, player.NullHat.childCount);
    }

    [Fact]
    public void TheMenuChoosesATownTranslatesAndPlaysALevel()
    {
        Play.NewSave();
        MainMenu menu = Layout.MainScene();
        Assert.Equal("Cold Pizza", Label("Town#_Level1"));
        Transform car = Layout.Find("CarIcon").transform;

        menu.SelectTown(2);
        menu.SelectTown(1);
        // SelectTown(2) followed by SelectTown(1) leaves towncpt at 2, and its labels belong to
        // Town3, as the PlayLevel call below also shows.
        Assert.Equal(2, menu.towncpt);
        Assert.Equal("Level 1", Label("Town#_Level1"));
        Assert.Equal("Australia!", Label("Town#_Level3"));
        Play.Until(() => !menu.carIsMovingCantClickOnTown);
        Assert.True(car.position.x > 4.5f && car.position.x <= 6);

        menu.SetLanguage(1);
        Assert.Equal("Jouer", Label("Play"));
        Assert.Equal("Choisi une ville", Label("SelectTown"));
        Assert.Equal("Australie!", Label("Town#_Level3"));

        menu.PlayLevel(2);
        Assert.Equal("Town3_Level2", Application.TakeRequestedScene());
        Language.LanguageID = 0;
    }
}
