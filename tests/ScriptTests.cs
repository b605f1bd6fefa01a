/*
 * Unit tests for scripts that need no scene. Each test builds GameObjects with components, sets
 * their public fields, advances the engine with Engine.Frame or Run, and then checks forces,
 * rotations, audio state, PlayerPrefs values or flags. The constructor resets the engine and
 * deletes PlayerPrefs before every test, so no test sees another's leftovers. That only holds
 * because parallel runs are turned off.
 */
using System.Collections.Generic;
using System.Reflection;
using RptEngine;
using UnityEngine;
using Xunit;

// The game keeps static state (PlayerPrefs, the frame loop), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scripts that need no scene, each driven through the stand-in's frame loop.
public class ScriptTests
{
    public ScriptTests()
    {
        // Both resets run for each new test instance. The LevelManeger test also calls Reset
        // partway through without clearing PlayerPrefs.
        Engine.Reset();
        PlayerPrefs.DeleteAll();
    }

    static void Run(float seconds)
    {
        // The loop stops once the summed float t reaches seconds, so rounding in the sum can add
        // or drop one frame. The 1.1 s runs leave a margin past whole seconds for this.
        for (float t = 0; t < seconds; t += 0.05f) Engine.Frame(0.05f);
    }

    static T Nesne<T>(string name) where T : Component, new()
    {
        // Each call makes a new GameObject, so transform and gameObject are reached through the
        // returned component.
        return new GameObject(name).AddComponent<T>();
    }

    [Fact]
    public void AntiRollBar_pushes_the_compressed_side_up_and_only_at_grounded_wheels()
    {
        AntiRollBar bar = Nesne<AntiRollBar>("PlayerOto");
        Rigidbody body = bar.gameObject.AddComponent<Rigidbody>();
        bar.WheelL = Nesne<WheelCollider>("L");
        bar.WheelR = Nesne<WheelCollider>("R");
        bar.WheelL.transform.position = new Vector3(-1, 0.5f + 0.09f, 0);   // travel 0.3
        bar.WheelR.transform.position = new Vector3(1, 0.5f + 0.15f, 0);    // travel 0.5
        // One 0.02 s frame lets the bar act once on the Rigidbody at the origin.
        Engine.Frame(0.02f);
        // (0.3 - 0.5) x 5000 = -1000: left up 1000, right down 1000, so only a torque is left.
        Assert.Equal(0, body.force.y, 2);
        // Torque about z is x times Fy, summed over the wheels: (-1)(1000) + (1)(-1000) = -2000.
        Assert.Equal(-2000, body.torque.z, 0);

        // At y = 2 the right wheel no longer counts as grounded, so only the left wheel's travel
        // is used.
        bar.WheelR.transform.position = new Vector3(1, 2, 0);                // off the ground
        Engine.Frame(0.02f);
        Assert.Equal(3500, body.force.y, 0);                                 // (0.3 - 1) x 5000 at the left only
    }

    [Fact]
    public void MouseLook_turns_on_its_axes_and_clamps_the_pitch()
    {
        MouseLook both = Nesne<MouseLook>("both");
        MouseLook x = Nesne<MouseLook>("x");
        MouseLook y = Nesne<MouseLook>("y");
        x.axes = MouseLook.RotationAxes.MouseX;
        y.axes = MouseLook.RotationAxes.MouseY;
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", 1);
        Engine.Frame(0.02f);
        // With both axes at 1, one frame turns each axis by 15 degrees. Yaw reads 15, and pitch
        // -15 reads back as 345.
        Assert.Equal(new Vector3(345, 15, 0), both.transform.localEulerAngles);
        Assert.Equal(new Vector3(0, 15, 0), x.transform.localEulerAngles);
        Assert.Equal(new Vector3(345, 0, 0), y.transform.localEulerAngles);

        // This makes 11 frames in all: yaw reaches 11 x 15 = 165, while pitch stops at -60, which
        // reads back as 300.
        for (int i = 0; i < 10; i++) Engine.Frame(0.02f);
        Assert.Equal(300, both.transform.localEulerAngles.x);                // pitch held at maximumY 60
        Assert.Equal(165, both.transform.localEulerAngles.y);
        Assert.Equal(300, y.transform.localEulerAngles.x);
        // Input is static, so the axes are set back to 0 to keep them from leaking into later
        // tests.
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);
    }

    static MusicBox Muzik(MusicBox.PlayMode mode)
    {
        MusicBox box = Nesne<MusicBox>("MusicBox");
        box.Mode = mode;
        box.Tracklist = new List<AudioClip> { Parca("A"), Parca("B"), Parca("C") };
        return box;
    }

    static AudioClip Parca(string name)
    {
        // Length is samples over frequency: 300 / 100 = 3 s. The clip is mono and not streamed.
        return AudioClip.Create(name, 300, 1, 100, false);                  // 3 s
    }

    [Fact]
    public void MusicBox_plays_in_order_and_moves_on_before_the_end()
    {
        MusicBox box = Muzik(MusicBox.PlayMode.Normal);
        Run(1.1f);
        Assert.Equal("A", box.Title);
        Assert.Equal(1, box.TrackTime);
        Assert.Equal(3, box.TrackTotal);
        Run(1);                                                              // 2 s = 3 s - fade_time 1
        Assert.Equal("B", box.Title);
        // Ending at 6.1 s: B started at 2 s, C at 4 s, and A again at 6 s.
        Run(4);
        Assert.Equal("A", box.Title);                                        // C, then back to the start

        // Neither assignment replaces the A-B-C list, so NextTrack still moves from A to B.
        box.Tracklist = null;
        box.Tracklist = new List<AudioClip>();
        box.NextTrack();
        Run(1.1f);                                                           // after the running crossfade
        Assert.Equal("B", box.Title);                                        // null and empty were ignored
        // A one-clip list is taken, and NextTrack plays its only clip, D.
        box.Tracklist = new List<AudioClip> { Parca("D") };
        box.NextTrack();
        Run(1.1f);
        Assert.Equal("D", box.Title);
    }

    [Fact]
    public void MusicBox_shuffle_never_repeats_and_loop_does()
    {
        MusicBox box = Muzik(MusicBox.PlayMode.Shuffle);
        List<string> titles = new List<string>();
        for (int i = 0; i < 30; i++)
        {
            Run(2);
            titles.Add(box.Title);
        }
        // Neighbouring samples never share a title, and all three clips show up within the 30
        // samples.
        for (int i = 1; i < titles.Count; i++) Assert.NotEqual(titles[i - 1], titles[i]);
        Assert.Equal(3, new HashSet<string>(titles).Count);

        box.Mode = MusicBox.PlayMode.Loop;
        string now = box.Title;
        // Six seconds is two full clip lengths, yet Loop keeps the same clip.
        Run(6);
        Assert.Equal(now, box.Title);
    }

    [Fact]
    public void MusicBox_toggle_volume_and_crossfade_limits()
    {
        MusicBox box = Muzik(MusicBox.PlayMode.Normal);
        Run(1.1f);
        // Toggle returns false when it pauses and true when it resumes.
        Assert.False(box.Toggle());
        Run(1);
        Assert.Equal(1, box.TrackTime);                                      // paused
        Assert.False(box.isPlaying);
        Assert.True(box.Toggle());
        Run(0.5f);
        Assert.Equal("A", box.Title);

        box.Volume = 0.5f;
        // The volume reaches every internal source, which is read back through reflection.
        Assert.All(Kaynaklar(box), s => Assert.Equal(0.5f, s.volume));
        box.Crossfade = 20;
        // Crossfade is held within 0 to 10, so 20 becomes 10 and -3 becomes 0.
        Assert.Equal(10, box.Crossfade);
        box.Crossfade = -3;
        Assert.Equal(0, box.Crossfade);
    }

    static AudioSource[] Kaynaklar(MusicBox box)
    {
        // If the private field sources is renamed, GetField returns null and GetValue throws.
        return (AudioSource[])typeof(MusicBox).GetField("sources", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
    }

    [Fact]
    public void MusicBox_crossfade_raises_the_new_track_as_the_old_one_falls()
    {
        MusicBox box = Muzik(MusicBox.PlayMode.Normal);
        box.Volume = 0.5f;
        Run(2.55f);                                                          // half of the 1 s fade to B
        AudioSource[] sources = Kaynaklar(box);
        Assert.Equal("B", box.Title);
        // Here sources[0] is the rising new track. After the fade it holds the full 0.5.
        Assert.InRange(sources[0].volume, 0.2f, 0.3f);
        // While the fade runs, the two volumes always add up to Volume.
        Assert.Equal(0.5f, sources[0].volume + sources[1].volume, 3);
        Run(1);
        Assert.Equal(0.5f, sources[0].volume, 3);
        // Once the fade ends, the old source has stopped playing.
        Assert.False(sources[1].isPlaying);
    }

    [Fact]
    public void GameData_wallet_shows_the_stored_coins()
    {
        GameData data = Nesne<GameData>("GameData");
        data.paraText = Nesne<UnityEngine.UI.Text>("para");
        // 500 added minus 200 spent shows as "300", but only after a frame updates the text.
        GameData.ParaEkle(500);
        GameData.ArabaSatinAl(200);
        Engine.Frame(0.02f);
        Assert.Equal("300", data.paraText.text);
        GameData.GorevAtla(5);
        Assert.Equal(5, GameData.AnlikGorev());
        // The stored value is not the argument: 31 is kept as 1.
        GameData.YolcuPozisyonAtla(31);
        Assert.Equal(1, PlayerPrefs.GetInt("YolcuPos", 0));
    }

    [Fact]
    public void LevelManeger_jumps_in_Awake_and_reset_erases_the_jump()
    {
        LevelManeger level = Nesne<LevelManeger>("LevelManeger");
        level.bolumAtla = true;
        level.atlanilacakBolum = 7;
        // One frame runs Awake, which writes the jump target 7 to both lvl and YolcuPos.
        Engine.Frame(0.02f);
        Assert.Equal(7, PlayerPrefs.GetInt("lvl", 1));
        Assert.Equal(7, PlayerPrefs.GetInt("YolcuPos", 1));

        // PlayerPrefs survive this Reset, so lvl 7 and the 50 coins are still stored when sifirla
        // runs. It brings them back to 1 and 0.
        Engine.Reset();
        GameData.ParaEkle(50);
        level = Nesne<LevelManeger>("LevelManeger");
        level.bolumAtla = level.sifirla = true;
        level.atlanilacakBolum = 7;
        Engine.Frame(0.02f);
        Assert.Equal(1, GameData.AnlikGorev());
        Assert.Equal(0, GameData.ParaGoster());
    }

    [Fact]
    public void ParkKontrol_follows_the_player_and_ignores_other_tags()
    {
        ParkKontrol zone = Nesne<ParkKontrol>("FR");
        Collider player = Nesne<Collider>("PlayerOto");
        player.tag = "Player";
        Collider other = Nesne<Collider>("Yaya");
        // SendMessage calls the trigger handlers directly. Only the collider tagged Player changes
        // yerlesti, and an exit by another tag leaves it set.
        zone.gameObject.SendMessage("OnTriggerEnter", other);
        Assert.False(zone.yerlesti);
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        zone.gameObject.SendMessage("OnTriggerExit", other);
        Assert.True(zone.yerlesti);
        zone.gameObject.SendMessage("OnTriggerExit", player);
        Assert.False(zone.yerlesti);
    }

    [Fact]
    public void Rpt_forwards_Start_once_and_Update_every_frame()
    {
        // These counters are static and can hold counts from earlier tests, so the test compares
        // differences.
        int starts = Rpt1.starts, updates = Rpt1.updates;
        Nesne<Rpt>("Rpt");
        for (int i = 0; i < 3; i++) Engine.Frame(0.02f);
        // Three frames give one Start but three Updates.
        Assert.Equal(starts + 1, Rpt1.starts);
        Assert.Equal(updates + 3, Rpt1.updates);
    }
}
