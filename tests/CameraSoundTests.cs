/*
 * Drives the camera rig, the Town3 level scripts, SoundManager and AchivementManager by setting
 * Input.touches and stepping frames. It then reads the rig's yaw, the orthographic size, the
 * camera's components, Time.timeScale, the alarm color, the audio sources and the saved prefs.
 * Swipe spends two frames and Pinch one, so an assert right after them sees only what those frames
 * did.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class CameraSoundTests
{
    /// <summary>
    /// A 3 by 3 grid of plain cells, loaded with the start at 0,0 and the goal at 2,2.
    /// </summary>
    static readonly string[] Square = { "...", "...", "..." };

    /// <summary>
    /// One touch begins and, a frame later, ends dx across and 10 up, while a second touch holds
    /// still, so both frames see two touches.
    /// </summary>
    static void Swipe(float dx)
    {
        Touch other = new Touch { position = new Vector2(500, 500), phase = TouchPhase.Stationary };
        Input.touches = new[] { new Touch { position = new Vector2(300, 300), phase = TouchPhase.Began }, other };
        Engine.Frame(Program.FrameSeconds);
        Input.touches = new[] { new Touch { position = new Vector2(300 + dx, 310), phase = TouchPhase.Ended }, other };
        Engine.Frame(Program.FrameSeconds);
    }

    /// <summary>
    /// One frame in which the gap between the fingers grows from the first argument to the second;
    /// 100 to 200 doubles it.
    /// </summary>
    static void Pinch(float from, float to)
    {
        Input.touches = new[] {
            new Touch { position = new Vector2(0, 0), phase = TouchPhase.Stationary },
            new Touch { position = new Vector2(to, 0), deltaPosition = new Vector2(to - from, 0), phase = TouchPhase.Moved } };
        Engine.Frame(Program.FrameSeconds);
    }

    [Fact]
    public void SwipesTurnTheRigAndPinchesZoomWithinLimits()
    {
        Play.Level(Square, new Vector2(0, 0), new Vector2(2, 2));
        Transform rig = Camera.main.transform.parent;
        Swipe(200);
        Swipe(-200);
        Play.Frames(1);
        // A right swipe then a left one leaves the yaw at 135; the two further left swipes reach
        // 315, which is 90 degrees each.
        Assert.Equal(135, rig.eulerAngles.y);
        Swipe(-200);
        Play.Frames(1);
        Swipe(-200);
        Play.Frames(1);
        Assert.Equal(315, rig.eulerAngles.y);

        Pinch(100, 200);
        // A doubling pinch gives size 4, while repeated pinches stop at 2 and at 10, which are the
        // zoom limits these asserts pin.
        Assert.Equal(4f, Camera.main.orthographicSize, 3);
        for (int i = 0; i < 5; i++) Pinch(100, 300);
        Assert.Equal(2f, Camera.main.orthographicSize);
        for (int i = 0; i < 5; i++) Pinch(300, 100);
        Assert.Equal(10f, Camera.main.orthographicSize);
    }

    [Fact]
    public void Town3LevelsChangeTheView()
    {
        Play.Level(Square, new Vector2(0, 0), new Vector2(2, 2));
        Camera.main.gameObject.AddComponent<ScreenOverlay>();
        new GameObject("Australia").AddComponent<Town3_Level3_Australia>();
        Engine.Frame(Program.FrameSeconds);
        // The Australia script makes the size negative and removes the ScreenOverlay; the same
        // pinch then gives -4, the mirror of the 4 above.
        Assert.Equal(-5f, Camera.main.orthographicSize);
        Assert.Null(Camera.main.GetComponent<ScreenOverlay>());
        Pinch(100, 200);
        Assert.Equal(-4f, Camera.main.orthographicSize, 3);

        new GameObject("TimeSpace").AddComponent<Town3_Level2_timeSpace>();
        Engine.Frame(Program.FrameSeconds);
        Assert.Equal(90, Camera.main.GetComponent<Vortex>().angle);
        Assert.Equal(1.5f, Time.timeScale);
        // Time.timeScale is shared static state, so it is set back before the TopDown part.
        Time.timeScale = 1;

        Image alarm = new GameObject("Alarm").AddComponent<Image>();
        Town3_Level4_TopDown topDown = new GameObject("TopDown").AddComponent<Town3_Level4_TopDown>();
        Layout.Set(topDown, "UI_Alarm", alarm);
        Engine.Frame(0.5f);
        Assert.Equal(new Vector3(90, 45, 0), Camera.main.transform.eulerAngles);
        Assert.Equal(0, Camera.main.transform.parent.eulerAngles.y);
        Color black = new Color(0, 0, 0, 0.2f), red = new Color(0.5f, 0, 0, 0.2f);
        Color[] seen = new Color[4];
        // Each one-second frame flips the alarm between black and dark red, both at alpha 0.2,
        // starting on black.
        for (int i = 0; i < 4; i++) { Engine.Frame(1f); seen[i] = alarm.color; }
        Assert.Equal(new[] { black, red, black, red }, seen);
    }

    [Fact]
    public void SoundsOverlapOnTheirOwnSourcesAndAchievementCountsAreSaved()
    {
        Play.NewSave();
        Engine.Clear();
        Engine.Play();
        Resources.Register("Sounds/Beep", AudioClip.Create("Beep", 44100, 1, 44100, false));
        GameObject speaker = new GameObject("Speaker");
        SoundManager.Play("Beep", speaker, 1.5f);
        SoundManager.Play("Beep", speaker);
        List<AudioSource> sources = (List<AudioSource>)typeof(MultiAudioChannel).GetField("sources", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(speaker.GetComponent<MultiAudioChannel>());
        Assert.Equal(2, sources.Count);
        Assert.Equal(1.5f, sources[0].pitch);
        Assert.True(sources[0].isPlaying && sources[1].isPlaying);
        Assert.Equal("Beep", sources[1].clip.name);
        Engine.Frame(0.7f);
        // The clip is 44100 samples at 44100 Hz, one second long; at pitch 1.5 the first beep ends
        // near 0.67 s, and the asserts expect this beep to reuse sources[0] at pitch 2 without
        // adding a third source.
        SoundManager.Play("Beep", speaker, 2f);
        Assert.Equal(2, sources.Count);
        Assert.Equal(2f, sources[0].pitch);

        string save = PlayerPrefs.path;
        AchivementManager.DeliverPizza();
        AchivementManager.SaveProgress();
        AchivementManager.Busted();
        AchivementManager.SaveProgress();
        // Prefs are read back after the path is assigned again; SaveProgress ran twice, yet each
        // counter reads 1, so the second save does not count the delivery again.
        PlayerPrefs.path = save;
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement_Deliveries"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement_Busted"));
    }
}
