/*
 * Checks MapReader's pixel sampling and its mapping from color to tile, the Language tables in
 * English and French, and a set of effect components stepped with Engine.Frame.
 * Language.LanguageID is static, so the language test sets it back to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapLanguageEffectTests
{
    static GridInfo Applied(Color32 color)
    {
        GridInfo cell = new GameObject().AddComponent<GridInfo>();
        MapReader.ApplyToGrid(cell.gameObject, color);
        return cell;
    }

    [Fact]
    public void MapReaderSamplesCellsMirroredAndMakesTiles()
    {
        Play.NewSave();
        Engine.Clear();
        Texture2D map = Layout.Map(new[] { "_.", "#." });
        // A 200-pixel sprite for a 2 by 2 grid gives 100 pixels per cell; x is mirrored, so cell
        // 0,0 reads the right character of the bottom row "#." (road) and cell 1,0 reads its left
        // one (obstacle).
        MapReader.SetSize(Sprite.Create(map, new Rect(0, 0, 200, 200), Vector2.zero), new Vector2(2, 2));
        Assert.Equal(Layout.Road, MapReader.GetPixelColor(0, 0));
        Assert.Equal(Layout.Obstacle, MapReader.GetPixelColor(1, 0));
        Assert.Equal(Layout.Sidewalk, MapReader.GetPixelColor(1, 1));

        Assert.Equal(GridInfo.EnumTileset.Road, Applied(new Color32(101, 83, 92, 255)).TileSet);
        Assert.Equal(GridInfo.EnumTileset.SideWalk, Applied(Layout.Sidewalk).TileSet);
        Assert.Equal(GridInfo.EnumTileset.CrossLine, Applied(new Color32(255, 255, 255, 255)).TileSet);
        GridInfo stop = Applied(new Color32(255, 0, 0, 0));
        Assert.True(stop.isAStop);
        Assert.Equal(GridInfo.EnumTileset.Road, stop.TileSet);
        // A color close to the road's but not equal to it falls back to Grass and is not a stop.
        GridInfo other = Applied(new Color32(102, 92, 92, 255));
        Assert.Equal(GridInfo.EnumTileset.Grass, other.TileSet);
        Assert.False(other.isAStop);
    }

    [Fact]
    public void LanguageTablesInEnglishAndFrench()
    {
        Play.NewSave();
        Assert.Equal("Cold Pizza", Language.GetLevelName("Town1_Level1"));
        Assert.Equal("Cook a pizza", Language.GetLevelName("Cook Pizza"));
        // Unknown keys give an empty string, and an unknown help entry gives an empty list.
        Assert.Equal("", Language.GetLevelName("Nothing"));
        Assert.Equal("Be careful! You are loosing mood", Language.GetMessage("Honk"));
        Assert.Equal("", Language.GetMessage("Nothing"));
        Assert.Equal(new[] { "Thoses Pizzanados can suck you in, becareful!", "Oh, and they also follow you!" }, Language.GetHelp(4, 3));
        Assert.Empty(Language.GetHelp(5, 1));
        Assert.Equal(new[] { "Hero", "in", "2", "Oh, hello Boss. ", "10" }, Language.GetDialog("Town1_Level1", 0));

        Language.LanguageID = 1;
        Assert.Equal("Pizza froide", Language.GetLevelName("Town1_Level1"));
        Assert.Equal("Fait attention! Tu perds de l'humeur", Language.GetMessage("Honk"));
        Assert.Equal(new[] { "Ces pizzanades peuvent t'aspirer, soi prudent! ", "Oh, ils te suivent!" }, Language.GetHelp(4, 3));
        Assert.Equal(new[] { "Boss", "in", "1", "Et...j'ai perdu leur contrôle...Sois prudent.", "4" }, Language.GetDialog("Town3_Level4", 2));
        Language.LanguageID = 0;
    }

    static T Spawn<T>(params System.Type[] with) where T : Component
    {
        // The listed components already exist on the object before T is added.
        GameObject g = Layout.Child(null, typeof(T).Name, with);
        return g.AddComponent<T>();
    }

    [Fact]
    public void EffectsRunOverFrames()
    {
        Play.NewSave();
        Engine.Clear();
        Engine.Play();

        GameObject shaken = new GameObject("Shaken");
        shaken.transform.localPosition = new Vector3(1, 2, 3);
        shaken.AddComponent<Shake>();
        Engine.Frame(0.1f);
        Assert.NotEqual(new Vector3(1, 2, 3), shaken.transform.localPosition);
        Play.Frames(0.6f);
        // Within 0.7 s, the shake ends, restores the starting position and removes itself.
        Assert.Equal(new Vector3(1, 2, 3), shaken.transform.localPosition);
        Assert.Null(shaken.GetComponent<Shake>());

        Rotate spin = Spawn<Rotate>();
        Engine.Frame(1f);
        // The rotation runs at 35 degrees per second about z.
        Assert.Equal(35, spin.transform.localEulerAngles.z, 3);

        FadeAudio fade = Spawn<FadeAudio>(typeof(AudioSource));
        fade.GetComponent<AudioSource>().volume = 0.8f;
        Engine.Frame(5f);
        // Volume drops by 0.08 per second, from 0.8 to 0.4 in 5 s; after 11 s it is 0 and the
        // fader has removed itself.
        Assert.Equal(0.4f, fade.GetComponent<AudioSource>().volume, 3);
        Engine.Frame(6f);
        Assert.Equal(0f, fade.GetComponent<AudioSource>().volume);
        Assert.Null(fade.GetComponent<FadeAudio>());

        GridLight light = Spawn<GridLight>(typeof(SpriteRenderer));
        SpriteRenderer sprite = light.GetComponent<SpriteRenderer>();
        Assert.False(light.enabled);
        light.enabled = true;
        light.FadeInGrid();
        Engine.Frame(0.1f);
        Assert.Equal(0.2f, sprite.color.a, 3);
        Engine.Frame(0.2f);
        Engine.Frame(0.2f);
        // The fade-in gives alpha 0.2 after 0.1 s but only 0.6 after 0.5 s, not the 1.0 that a
        // steady rate of 2 per second would reach.
        Assert.Equal(0.6f, sprite.color.a, 3);
        sprite.color = new Color(1, 0, 0, 1);
        light.FadeGrid();
        Engine.Frame(0.2f);
        Assert.Equal(new Color(1, 0, 0, 0.3f).ToString(), sprite.color.ToString());
        Engine.Frame(0.4f);
        // Fading out ends on white at alpha 0, with the light disabled.
        Assert.Equal(new Color(1, 1, 1, 0), sprite.color);
        Assert.False(light.enabled);

        Gradient gradient = Spawn<Gradient>();
        VertexHelper mesh = new VertexHelper();
        foreach (float y in new[] { 10f, 0f, 5f }) mesh.AddVert(new UIVertex { position = new Vector3(0, y, 0) });
        gradient.ModifyMesh(mesh);
        List<UIVertex> colored = new List<UIVertex>();
        mesh.GetUIVertexStream(colored);
        // Red follows height between the lowest and highest vertex: y 10 gives 255, y 0 gives 0,
        // and y 5, halfway, gives 127.
        Assert.Equal(new byte[] { 255, 0, 127 }, colored.ConvertAll(v => v.color.r));

        ImageSequenceTextureArray sequence = Spawn<ImageSequenceTextureArray>(typeof(MeshRenderer));
        Texture[] textures = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        Layout.Set(sequence, "textures", textures);
        List<Texture> shown = new List<Texture>();
        for (int i = 0; i < 5; i++)
        {
            Engine.Frame(0.1f);
            shown.Add(sequence.GetComponent<MeshRenderer>().material.mainTexture);
        }
        // The first frame shows no texture; after that, each 0.1 s frame shows the next texture
        // starting from index 1, wrapping from the last back to 0.
        Assert.Equal(new Texture[] { null, textures[1], textures[2], textures[0], textures[1] }, shown);

        RandomiseIdleStance idle = Spawn<RandomiseIdleStance>(typeof(Animator));
        Engine.Frame(0.1f);
        Assert.Contains(idle.GetComponent<Animator>().currentState, new[] { "idle1", "idle2", "idle3", "idle4" });
        Assert.Empty(Engine.Errors);
    }
}
