/*
 * Builds a whole scene of GameObjects in code, attaches the game's scripts, fills their public
 * fields and runs one frame so every script gets Awake and Start. Komut then turns each text
 * command into a script call, a trigger message or an input axis, advances the frame loop and
 * returns Hud's summary of the UI texts and active panels. The readonly fields and the car
 * collider are the state that both the constructor and the command handlers use. Engine keeps its
 * objects in global lists, so building a new scene resets the loop first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene that the scripts expect, with their public fields wired
/// as a scene would hold them, and plays the player's commands through the frame loop.
/// </summary>
public class GameScene
{
    /// <summary>
    /// At 0.05 s a frame the loop runs 20 frames per simulated second, so "wait 1" plays 20 frames.
    /// </summary>
    const float kare = 0.05f;                   // one frame, in seconds

    public readonly Hedef hedef;
    public readonly MainMenu menu;
    public readonly KameraManeger kamera;
    public readonly SoundController ses;
    public readonly MusicBox muzik;
    public readonly GameData gameData;
    public readonly AntiRollBar antiRoll;
    readonly Collider araba;

    /// <summary>bolum above 0 jumps to that level (LevelManeger.bolumAtla); sifirla erases the progress.</summary>
    public GameScene(int bolum = 0, bool sifirla = false)
    {
        // GameObject's constructor registers each object with Engine, so the reset must come
        // first, or an earlier scene's objects and coroutines would keep being called in the same
        // frames.
        Engine.Reset();
        // First, so that its Start erases the progress before the other scripts read it.
        LevelManeger level = Ekle<LevelManeger>("LevelManeger");
        level.bolumAtla = bolum > 0;
        level.atlanilacakBolum = bolum;
        level.sifirla = sifirla;

        araba = Ekle<Collider>("PlayerOto");
        araba.tag = "Player";
        // The Rigidbody goes on the car object because AntiRollBar's rigidbody property looks it
        // up on its own object; the wheels command prints its force and torque.
        araba.gameObject.AddComponent<Rigidbody>();
        CarMain carMain = araba.gameObject.AddComponent<CarMain>();
        carMain.direksiyonMu = true;
        antiRoll = araba.gameObject.AddComponent<AntiRollBar>();
        antiRoll.WheelL = Ekle<WheelCollider>("TekerSol");
        antiRoll.WheelR = Ekle<WheelCollider>("TekerSag");

        // ses must be assigned before Ses is called, because Ses adds the AudioSources to its
        // object.
        ses = Ekle<SoundController>("SoundController");
        ses.coinSesi = Ses("coin");
        ses.zaferSesi = Ses("zafer");
        ses.clickSesi = Ses("click");

        hedef = Ekle<Hedef>("Hedef");
        hedef.carMain = carMain;
        hedef.mesafeText = Ekle<Text>("MesafeText");
        hedef.zamanText = Ekle<Text>("ZamanText");
        hedef.missionText = Ekle<Text>("MissionText");
        hedef.paraText = Ekle<Text>("ParaText");
        hedef.timeText = Ekle<Text>("TimeText");
        hedef.durumText = Ekle<Text>("DurumText");
        hedef.butunParaText = Ekle<Text>("ButunParaText");
        hedef.FR = Ekle<ParkKontrol>("FR");
        hedef.FL = Ekle<ParkKontrol>("FL");
        hedef.RR = Ekle<ParkKontrol>("RR");
        hedef.RL = Ekle<ParkKontrol>("RL");
        hedef.yolcuFR = Ekle<ParkKontrol>("YolcuFR");
        hedef.yolcuFL = Ekle<ParkKontrol>("YolcuFL");
        hedef.yolcuRR = Ekle<ParkKontrol>("YolcuRR");
        hedef.yolcuRL = Ekle<ParkKontrol>("YolcuRL");
        // Slot i: the car starts at (10i, 0, 0), the passenger waits at (10i, 0, 50) and the
        // destination is at (10i, 0, 100 + 25i), so level 1 allows 100 / 5 + 70 = 90 s.
        hedef.oyuncuPozisyonlari = Nesneler("OyuncuPoz", 15, i => new Vector3(10 * i, 0, 0));
        hedef.yolcuPozisyonlari = Nesneler("YolcuPoz", 15, i => new Vector3(10 * i, 0, 50));
        hedef.hedefPozisyonlari = Nesneler("HedefPoz", 15, i => new Vector3(10 * i, 0, 100 + 25 * i));
        hedef.yollar = Nesneler("YolOku", 15, null);
        hedef.yolcular = Nesneler("Yolcular", 4, null);
        hedef.hedefYolcular = Nesneler("HedefYolcular", 15, null);
        hedef.yolcu = new GameObject("Yolcu");
        hedef.hedef = new GameObject("HedefNoktasi");
        hedef.yolcuGosterge = new GameObject("YolcuGosterge");
        hedef.hedefGosterge = new GameObject("HedefGosterge");
        hedef.miniMapPanel = new GameObject("MiniMapPanel");
        hedef.gorevTamamPaneli = new GameObject("GorevTamamPaneli");
        // Starts hidden; Hud adds its second line only while this panel is active.
        hedef.gorevTamamPaneli.SetActive(false);
        hedef.next = new GameObject("Next");
        hedef.restart = new GameObject("Restart");

        gameData = Ekle<GameData>("GameData");
        gameData.paraText = Ekle<Text>("ParaHud");

        kamera = Ekle<KameraManeger>("KameraManeger");
        kamera.mainKamera = Kamera("MainKamera", out kamera.mainKameraListen);
        // The main camera carries both follow scripts, and Gorunum tells the two views apart by
        // CamFixTo.enabled. The loop calls LateUpdate in the order the components were added, so
        // CamFixTo runs after CamSmoothFollow, and its position wins while both are enabled.
        kamera.mainKamera.gameObject.AddComponent<CamSmoothFollow>().target = araba.transform;
        kamera.mainKamera.gameObject.AddComponent<CamFixTo>().target = araba.transform;
        kamera.yakinKamera = Kamera("YakinKamera", out kamera.yakinKameraListen);
        kamera.yakinKamera.gameObject.AddComponent<MouseLook>();
        kamera.tepeKamera = Kamera("TepeKamera", out kamera.tepeKameraListen);
        kamera.arkaAyna = Kamera("ArkaAyna", out kamera.arkaKameraListen);
        kamera.arkaAynaScript = Ekle<UIControl>("ArkaAynaButon");

        menu = Ekle<MainMenu>("MainMenu");
        menu.menuPanel = new GameObject("MenuPanel");
        menu.shopEkrani = new GameObject("ShopEkrani");
        menu.shopEkrani.SetActive(false);
        menu.camereAListener = kamera.mainKameraListen;
        menu.arabaMaterial = new Material { name = "Govde" };
        menu.carMain = carMain;
        menu.hedefScript = hedef;

        muzik = Ekle<MusicBox>("MusicBox");
        muzik.Mode = MusicBox.PlayMode.Normal;
        muzik.Tracklist = new List<AudioClip> { Klip("Track 1", 30), Klip("Track 2", 25), Klip("Track 3", 20) };

        Ekle<Rpt>("Rpt");
        // This first frame runs Awake, then Start, then the first Update of every component on an
        // active object, so the HUD printed right after construction already shows what the
        // scripts wrote in Start.
        Engine.Frame(kare);
    }

    static T Ekle<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Makes sayi objects named name plus index, e.g. "OyuncuPoz0" to "OyuncuPoz14" for 15, and
    /// places object i at yer(i) when a callback is given; otherwise the objects stay at the
    /// origin.
    /// </summary>
    static GameObject[] Nesneler(string name, int sayi, Func<int, Vector3> yer)
    {
        GameObject[] nesneler = new GameObject[sayi];
        for (int i = 0; i < sayi; i++)
        {
            nesneler[i] = new GameObject(name + i);
            if (yer != null) nesneler[i].transform.position = yer(i);
        }
        return nesneler;
    }

    static AudioClip Klip(string name, int saniye)
    {
        return AudioClip.Create(name, saniye * 44100, 1, 44100, false);
    }

    AudioSource Ses(string name)
    {
        AudioSource source = ses.gameObject.AddComponent<AudioSource>();
        source.clip = Klip(name, 1);
        return source;
    }

    static Camera Kamera(string name, out AudioListener listener)
    {
        Camera camera = Ekle<Camera>(name);
        listener = camera.gameObject.AddComponent<AudioListener>();
        return camera;
    }

    /// <summary>
    /// Both arrays list the corners as FR, FL, RR, RL, and Sur enters the first n, so "park 2"
    /// enters only FR and FL.
    /// </summary>
    ParkKontrol[] YolcuKoseleri { get { return new[] { hedef.yolcuFR, hedef.yolcuFL, hedef.yolcuRR, hedef.yolcuRL }; } }
    ParkKontrol[] ParkKoseleri { get { return new[] { hedef.FR, hedef.FL, hedef.RR, hedef.RL }; } }

    /// <summary>Plays one command line, then one frame, and answers with the HUD.</summary>
    public string Komut(string satir)
    {
        // A null separator array splits on any whitespace, and dropping empty entries ignores
        // extra spaces; a blank line yields no words and takes the empty case, which only plays a
        // frame.
        string[] k = satir.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        float a, b;
        try
        {
            switch (k.Length == 0 ? "" : k[0])
            {
                case "": break;
                case "play": menu.Play(); break;
                case "exit": menu.Exit(); break;
                case "review": menu.Review(); break;
                case "facebook": menu.Facebook(); break;
                case "twitter": menu.Twitter(); break;
                case "garage": menu.Garage(); break;
                case "camera": kamera.KameraDegistir(); break;
                case "mirror": kamera.arkaAynaScript.OnPointerDown(new PointerEventData()); break;
                case "release": kamera.arkaAynaScript.OnPointerUp(new PointerEventData()); break;
                // Without a count the car enters all four corners; a count that is not a number
                // gives "bad command".
                case "pickup": Sur(hedef.yolcu, YolcuKoseleri, k.Length > 1 ? int.Parse(k[1]) : 4); break;
                case "park": Sur(hedef.hedef, ParkKoseleri, k.Length > 1 ? int.Parse(k[1]) : 4); break;
                case "leave": Sur(null, ParkKoseleri, 0); break;
                case "wait":
                    // Stopping at half a frame absorbs float drift: "wait 1" runs 20 frames, and
                    // "wait 0.06" runs one (0.06, then 0.01, which is under 0.025). wait returns
                    // here, without the extra frame that follows the other commands.
                    for (float t = Sayi(k[1]); t > kare / 2; t -= kare) Engine.Frame(kare);
                    return Hud();
                case "mouse":
                    a = Sayi(k[1]);
                    b = Sayi(k[2]);
                    // The axes hold their values for this one frame only and are then zeroed, so
                    // the look script turns once per command.
                    Input.SetAxis("Mouse X", a);
                    Input.SetAxis("Mouse Y", b);
                    Engine.Frame(kare);
                    Input.SetAxis("Mouse X", 0);
                    Input.SetAxis("Mouse Y", 0);
                    return "near camera " + kamera.yakinKamera.transform.localEulerAngles + "\n" + Hud();
                case "wheels":
                    a = Sayi(k[1]);
                    b = Sayi(k[2]);
                    // Wheel heights a and b are relative to the car; with the car at y = 0, a
                    // wheel counts as grounded up to its radius plus suspension travel, 0.8 by
                    // default.
                    antiRoll.WheelL.transform.position = araba.transform.position + new Vector3(-1, a, 0);
                    antiRoll.WheelR.transform.position = araba.transform.position + new Vector3(1, b, 0);
                    Engine.Frame(kare);
                    // The rigidbody's sums are cleared before each physics step, so these values
                    // are what this one frame applied.
                    return "anti-roll force " + antiRoll.rigidbody.force + ", torque " + antiRoll.rigidbody.torque + "\n" + Hud();
                case "music": Muzik(k); break;
                case "buy": GameData.ArabaSatinAl(int.Parse(k[1])); break;
                default: return "unknown command: " + satir;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            return "bad command: " + satir;
        }
        // This frame lets the scripts react before the HUD is read; wait, mouse and wheels run
        // their own frames and have already returned.
        Engine.Frame(kare);
        return Hud();
    }

    static float Sayi(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>Drives out of every corner, to the spot if one is given, and into n of its corners.</summary>
    void Sur(GameObject yer, ParkKontrol[] koseler, int n)
    {
        if (n < 0 || n > 4) throw new ArgumentException();
        foreach (ParkKontrol kose in YolcuKoseleri) kose.gameObject.SendMessage("OnTriggerExit", araba);
        foreach (ParkKontrol kose in ParkKoseleri) kose.gameObject.SendMessage("OnTriggerExit", araba);
        if (yer) araba.transform.position = yer.transform.position;
        for (int i = 0; i < n; i++) koseler[i].gameObject.SendMessage("OnTriggerEnter", araba);
    }

    void Muzik(string[] k)
    {
        // A missing sub-command or value indexes past the end of k and gives "bad command"; an
        // unknown sub-command throws ArgumentException, with the same result.
        switch (k[1])
        {
            case "next": muzik.NextTrack(); break;
            case "toggle": muzik.Toggle(); break;
            case "volume": muzik.Volume = Sayi(k[2]); break;
            case "crossfade": muzik.Crossfade = int.Parse(k[2]); break;
            case "mode": muzik.Mode = (MusicBox.PlayMode)Enum.Parse(typeof(MusicBox.PlayMode), k[2], true); break;
            default: throw new ArgumentException();
        }
    }

    /// <summary>
    /// The checks run in a fixed order, so an enabled mirror camera gives "mirror" whatever else is
    /// on; when none of the other three cameras is enabled, the main camera's CamFixTo decides
    /// between fixed and follow.
    /// </summary>
    string Gorunum()
    {
        if (kamera.arkaAyna.enabled) return "mirror";
        if (kamera.yakinKamera.enabled) return "2 near";
        if (kamera.tepeKamera.enabled) return "4 top";
        return kamera.mainKamera.GetComponent<CamFixTo>().enabled ? "3 fixed" : "1 follow";
    }

    public string Hud()
    {
        string hud = string.Format("{0}lvl {1} | coins {2} | time {3} | {4} | marker {5} | camera {6} | music {7} {8}/{9} s",
            menu.menuPanel.activeSelf ? "menu | " : "", GameData.AnlikGorev(), gameData.paraText.text, hedef.zamanText.text,
            hedef.mesafeText.text, hedef.yolcuGosterge.activeSelf ? "pickup" : "destination", Gorunum(),
            muzik.Title, muzik.TrackTime, muzik.TrackTotal);
        // The second line appears only while gorevTamamPaneli is active; it says next when the
        // next object is active, else restart.
        if (hedef.gorevTamamPaneli.activeSelf)
            hud += string.Format("\n{0}: time {1}, pay {2}, total {3}, mission {4}; {5} shown", hedef.durumText.text,
                hedef.timeText.text, hedef.paraText.text, hedef.butunParaText.text, hedef.missionText.text,
                hedef.next.activeSelf ? "next" : "restart");
        return hud;
    }
}
