/*
 * Plays the game scene in xUnit facts: each fact builds a GameScene, drives it with text commands
 * through Komut, and checks the scene's objects, texts, PlayerPrefs keys and what was written to
 * the console. The constructor resets the saved ints, the static flags on Hedef and the console
 * writer, so each fact starts alike. Satirlar counts captured console lines, which is how the ad,
 * OpenURL and Quit messages are checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs that need the scene, played through the start's own scene and commands.
public class SceneTests
{
    /// <summary>
    /// Collects every Console write made after construction, including Debug.Log lines, which carry
    /// a "Debug: " prefix.
    /// </summary>
    readonly StringWriter cikti = new StringWriter();

    public SceneTests()
    {
        // Clears the saved ints in memory and deletes PlayerPrefs.txt, so a mission or money saved
        // by one fact is not read back by the next.
        PlayerPrefs.DeleteAll();
        // These flags are static and shared by every Hedef, so a finished or failed mission in one
        // fact would otherwise carry into the next.
        Hedef.kaybetti = Hedef.parkEdildi = Hedef.yolcuAlindi = false;
        Hedef.hedefSayac = 0;
        // Replaces the process-wide console writer, so output from the scene, Debug and
        // Application lands in cikti.
        Console.SetOut(cikti);
    }

    /// <summary>
    /// Counts whole lines equal to satir. Trim drops the '\r' that a "\r\n" line end leaves after
    /// splitting on '\n', so "Ad: banner hidden\r" still matches.
    /// </summary>
    int Satirlar(string satir)
    {
        return cikti.ToString().Split('\n').Count(l => l.Trim() == satir);
    }

    /// <summary>
    /// Positions are compared as Vector3 values, so two objects match when they sit on the same
    /// slot.
    /// </summary>
    static Vector3 Yer(GameObject nesne)
    {
        return nesne.transform.position;
    }

    [Fact]
    public void Mission_setup_puts_everything_on_the_level_slots()
    {
        GameScene s = new GameScene(15);                                    // 15 % 15 == 0 takes index 14
        Hedef h = s.hedef;
        Assert.Equal(Yer(h.hedefPozisyonlari[14]), Yer(h.hedef));
        Assert.Equal(Yer(h.oyuncuPozisyonlari[14]), Yer(h.player));
        Assert.Equal(Yer(h.yolcuPozisyonlari[14]), Yer(h.yolcu));
        // Only the fourth of the four passengers is shown for this level.
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 4).Where(i => h.yolcular[i].activeSelf));
        Assert.Equal(new[] { 14 }, Enumerable.Range(0, 15).Where(i => h.yollar[i].activeSelf));
        // Integer division: 450 / 5 + 70 = 90 + 70 = 160.
        Assert.Equal(450 / 5 + 70, h.zaman);
        Assert.True(h.yolcuGosterge.activeSelf);
        Assert.False(h.hedefGosterge.activeSelf);
    }

    [Fact]
    public void Countdown_is_frozen_under_the_menu_and_falls_after_play()
    {
        GameScene s = new GameScene();
        s.Komut("wait 2.5");
        // Two and a half seconds pass before play, yet the countdown stays at its start value of
        // 90.
        Assert.Equal("90", s.hedef.zamanText.text);
        s.Komut("play");
        s.Komut("wait 3");
        // After play, 3 seconds take the countdown from 90 to 87.
        Assert.Equal("87", s.hedef.zamanText.text);
    }

    [Fact]
    public void Mission_fails_when_the_countdown_passes_zero()
    {
        GameScene s = new GameScene();
        s.Komut("play");
        // After 89 seconds the countdown is still at or above zero, so no panel is up yet. The
        // next 3 seconds take it past zero.
        s.Komut("wait 89");
        Assert.False(s.hedef.gorevTamamPaneli.activeSelf);
        s.Komut("wait 3");
        Hedef h = s.hedef;
        Assert.Equal("Failed", h.durumText.text);
        Assert.Equal("-", h.timeText.text);
        Assert.Equal("-", h.paraText.text);
        Assert.True(h.gorevTamamPaneli.activeSelf && h.restart.activeSelf);
        Assert.False(h.next.activeSelf);
    }

    [Fact]
    public void Distance_is_measured_to_the_destination()
    {
        GameScene s = new GameScene(2);
        // The distance text changes from 125 to 75 once the passenger is picked up.
        Assert.Equal("125 M", s.hedef.mesafeText.text);
        s.Komut("pickup");
        Assert.Equal("75 M", s.hedef.mesafeText.text);
    }

    [Fact]
    public void Pickup_needs_all_four_corners_held()
    {
        GameScene s = new GameScene();
        s.Komut("play");
        s.Komut("pickup");
        s.Komut("wait 0.8");
        s.Komut("pickup 3");                                                // one corner left: the wait starts again
        s.Komut("pickup");
        s.Komut("wait 0.8");
        // After 0.8 s of holding, the saved passenger slot has not advanced yet. By 1.1 s it has,
        // so the hold needed lies between the two.
        Assert.Equal(1, PlayerPrefs.GetInt("YolcuPos", 0));
        s.Komut("wait 0.3");
        Assert.Equal(2, PlayerPrefs.GetInt("YolcuPos", 0));
        Assert.True(s.ses.zaferSesi.isPlaying);
        Assert.Equal(Yer(s.hedef.yolcuPozisyonlari[1]), Yer(s.hedef.yolcu));
        Assert.True(s.hedef.hedefGosterge.activeSelf);
    }

    [Fact]
    public void Parking_pays_ten_coins_a_second_left_and_opens_the_next_mission()
    {
        GameScene s = new GameScene();
        Hedef h = s.hedef;
        s.Komut("play");
        s.Komut("park");
        s.Komut("wait 2.1");
        Assert.False(h.gorevTamamPaneli.activeSelf);                        // no passenger yet
        s.Komut("pickup");
        s.Komut("wait 1.1");
        s.Komut("park");
        s.Komut("wait 2.1");
        // timeText holds the seconds used as "N s". Dropping " s" leaves the number.
        int kullanilan = int.Parse(h.timeText.text.Replace(" s", ""));
        // The pay is ten coins for each second left. For example, 4 s used gives (90 - 4) * 10 =
        // 860.
        Assert.Equal("" + (90 - kullanilan) * 10, h.paraText.text);
        Assert.Equal((90 - kullanilan) * 10, GameData.ParaGoster());
        Assert.Equal(h.paraText.text, h.butunParaText.text);
        Assert.Equal("1", h.missionText.text);
        Assert.Equal("Completed", h.durumText.text);
        Assert.Equal(2, GameData.AnlikGorev());
        Assert.True(h.gorevTamamPaneli.activeSelf && h.next.activeSelf);
        Assert.False(h.restart.activeSelf);
        Assert.True(s.ses.coinSesi.isPlaying);
        Assert.False(h.carMain.direksiyonMu);
        s.Komut("wait 3");
        Assert.Equal((90 - kullanilan) * 10, GameData.ParaGoster());          // paid once
    }

    [Fact]
    public void Ads_interstitial_at_most_once_in_90_s_and_banner_at_the_end()
    {
        GameScene s = new GameScene();
        // Building the scene already loads one interstitial and one banner and hides the banner.
        Assert.Equal(1, Satirlar("Ad: interstitial loaded"));
        Assert.Equal(1, Satirlar("Ad: banner loaded"));
        Assert.Equal(1, Satirlar("Ad: banner hidden"));
        s.Komut("play");
        Assert.Equal(2, Satirlar("Ad: banner hidden"));
        s.Komut("pickup");
        s.Komut("wait 1.1");
        s.Komut("park");
        s.Komut("wait 3");
        Assert.Equal(1, Satirlar("Ad: banner shown"));
        Assert.Equal(0, Satirlar("Ad: interstitial shown"));                // not 90 s yet
        // The next mission's countdown runs on and fails at about 80 s; from then on the failure
        // asks for an interstitial every 30 s.
        s.Komut("wait 100");
        Assert.Equal(0, Satirlar("Ad: interstitial shown"));
        s.Komut("wait 10");
        Assert.Equal(1, Satirlar("Ad: interstitial shown"));
        // A second load follows the first show, so a new interstitial is fetched after each one
        // shown.
        Assert.Equal(2, Satirlar("Ad: interstitial loaded"));
        s.Komut("wait 75");
        // Over 75 more seconds of repeated failures, no second interstitial is shown, which keeps
        // to the 90 s gap.
        Assert.Equal(1, Satirlar("Ad: interstitial shown"));
    }

    [Fact]
    public void Main_menu_buttons()
    {
        GameScene s = new GameScene();
        Assert.Equal(new Color(0.64f, 0.64f, 0f, 1f), s.menu.arabaMaterial.color);
        // Both are switched off first, so the test can see play turn them back on.
        Time.timeScale = 0;
        s.menu.camereAListener.enabled = false;
        s.Komut("play");
        Assert.Equal(2, Satirlar("Ad: banner hidden"));
        Assert.True(s.menu.shopEkrani.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(s.menu.camereAListener.enabled);
        Assert.False(s.menu.menuPanel.activeSelf);
        Assert.True(s.ses.clickSesi.isPlaying);
        s.Komut("review");
        s.Komut("facebook");
        s.Komut("twitter");
        // Each of the three social commands writes "OpenURL " followed by an https link.
        Assert.Equal(3, cikti.ToString().Split('\n').Count(l => l.StartsWith("OpenURL https://")));
        s.Komut("exit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Camera_button_cycles_four_views_with_one_listener()
    {
        GameScene s = new GameScene();
        KameraManeger k = s.kamera;
        AudioListener[] dinleyiciler = { k.mainKameraListen, k.yakinKameraListen, k.tepeKameraListen, k.arkaKameraListen };
        // These are the expected enabled camera and listener for views 0 to 3. View 2 reuses
        // mainKamera with CamFixTo in place of CamSmoothFollow.
        Camera[] kameralar = { k.mainKamera, k.yakinKamera, k.mainKamera, k.tepeKamera };
        AudioListener[] acik = { k.mainKameraListen, k.yakinKameraListen, k.mainKameraListen, k.tepeKameraListen };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(new[] { kameralar[i] }, new[] { k.mainKamera, k.yakinKamera, k.tepeKamera }.Where(c => c.enabled));
            Assert.Equal(new[] { acik[i] }, dinleyiciler.Where(l => l.enabled));
            Assert.Equal(i == 0, k.mainKamera.GetComponent<CamSmoothFollow>().enabled);
            Assert.Equal(i == 2, k.mainKamera.GetComponent<CamFixTo>().enabled);
            // The press comes after the checks, so the fourth press brings the cycle back to view
            // 0.
            s.Komut("camera");
        }
        s.Komut("mirror");                                                  // from view 1, back after 4
        Assert.True(k.arkaAyna.enabled);
        Assert.False(k.mainKamera.enabled || k.yakinKamera.enabled || k.tepeKamera.enabled);
        Assert.Equal(new[] { k.arkaKameraListen }, dinleyiciler.Where(l => l.enabled));
        // Release brings back the main camera with smooth follow and its listener, and turns the
        // mirror off.
        s.Komut("release");
        Assert.True(k.mainKamera.enabled && k.mainKamera.GetComponent<CamSmoothFollow>().enabled);
        Assert.False(k.arkaAyna.enabled);
        Assert.Equal(new[] { k.mainKameraListen }, dinleyiciler.Where(l => l.enabled));
    }

    [Fact]
    public void Sounds_play_through_SoundController_Static()
    {
        GameScene s = new GameScene();
        // The scene's sound controller is the same object as the static one, so calls through
        // Static play the scene's sources.
        Assert.Same(s.ses, SoundController.Static);
        SoundController.Static.playCoinHit();
        Assert.True(s.ses.coinSesi.isPlaying && !s.ses.zaferSesi.isPlaying);
        SoundController.Static.PlayZafer();
        Assert.True(s.ses.zaferSesi.isPlaying);
    }

    [Fact]
    public void Markers_flip_and_Tekrar_reapplies_without_counting()
    {
        GameScene s = new GameScene();
        Hedef h = s.hedef;
        h.HedefGoster();
        Assert.True(h.hedefGosterge.activeSelf && !h.yolcuGosterge.activeSelf);
        h.hedefGosterge.SetActive(false);
        // Calling Tekrar twice leaves the same state as calling it once: the destination marker
        // stays on, with no toggle.
        h.HedefGosterTekrar();
        h.HedefGosterTekrar();
        Assert.True(h.hedefGosterge.activeSelf && !h.yolcuGosterge.activeSelf);
        // HedefGoster flips the markers each time, so a second call brings the passenger marker
        // back.
        h.HedefGoster();
        Assert.True(h.yolcuGosterge.activeSelf && !h.hedefGosterge.activeSelf);
    }
}
