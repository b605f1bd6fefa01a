/*
 * Runs one delivery mission per saved level. Start uses PlayerPrefs "lvl" and "YolcuPos" to place
 * the goal, the car and the passenger, sets a time limit from the distance and starts a
 * once-per-second countdown. Each frame, YolcuKontrol waits for the passenger-stop triggers to
 * hold the car, and only after the pickup does ParkKontrol wait for the goal triggers. A delivery
 * pays zaman times 10, advances the level and shows the results panel, while running out of time
 * sets kaybetti and shows the failure panel. Interstitial and banner ads come from Google Mobile
 * Ads, with interstitials limited by a cooldown.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using RptEngine;

public class Hedef : MonoBehaviour {

    private InterstitialAd interstitial;
    /// <summary>
    /// Static so the static banner methods can reach it without an instance; BannerGoster and
    /// BannerGizle assume BannerReklamCagir has already created it.
    /// </summary>
    private static BannerView banner;

    private string reklamId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private static string bannerReklamId = "YOUR_BANNER_AD_UNIT_ID";

    public GameObject player;
    public UnityEngine.UI.Text   mesafeText;
    public ParkKontrol FR;
    public ParkKontrol FL;
    public ParkKontrol RR;
    public ParkKontrol RL;
    public ParkKontrol yolcuFR;
    public ParkKontrol yolcuFL;
    public ParkKontrol yolcuRR;
    public ParkKontrol yolcuRL;
    /// <summary>
    /// Seconds left, counted down by ZamanHesapla; also the reward base.
    /// </summary>
    public int zaman;
    public float beklemeSuresi = 2;
    public float yolcubeklemeSuresi = 2;
    public float kaybetmeBeklemeSuresi = 30;
    /// <summary>
    /// Seconds until another interstitial may be shown; ReklamGoster resets it to 90 after a show.
    /// </summary>
    public float reklamBeklemeSuresi = 90;

    int yolcuZaman;
    /// <summary>
    /// Seconds elapsed while the countdown ran, shown as the time used.
    /// </summary>
    int zamanKullanilan;

    public static bool kaybetti;
    public UnityEngine.UI.Text zamanText;
    public static bool parkEdildi;
    public static bool yolcuAlindi;

    public CarMain carMain;

    public GameObject[] yollar;
    public GameObject[] hedefPozisyonlari;
    public GameObject[] oyuncuPozisyonlari;
    public GameObject[] yolcuPozisyonlari;
    public GameObject[] yolcular;
    public GameObject[] hedefYolcular;
    public GameObject gorevTamamPaneli, miniMapPanel;
    public UnityEngine.UI.Text missionText, paraText, timeText, durumText;
    public UnityEngine.UI.Text butunParaText;
    public GameObject next, restart;
    /// <summary>
    /// Gates the countdown; MainMenu clears it in Start and sets it in Play.
    /// </summary>
    public static bool zamanDevam;

    public GameObject yolcu;
    public GameObject hedef;
    public GameObject yolcuGosterge;
    public GameObject hedefGosterge;
    /// <summary>
    /// Decides which marker HedefGoster shows next: even means the passenger marker, odd means the
    /// goal marker.
    /// </summary>
    public static int hedefSayac;
    // Use this for initialization
    void Start () {
        // Order matters: YolcuYenile copies the level into YolcuPos before YolcuYerlestir reads
        // it, and the player must be found and the goal placed before the car is moved and the
        // distance is taken.
        YolcuYenile(); 
         ReklamCagir();
         BannerReklamCagir();
        HedefYerlestir();
        player = GameObject.Find("PlayerOto");
        OyuncuYerlestir();
       
        YolOklariDuzenle();
        YolcuYerlestir();
        YolcularRandom();
        
        // One second per 5 units of straight-line distance plus 70; e.g. a goal 150 units away
        // gives 30 + 70 = 100 s.
        zaman = (int)(Vector3.Distance(hedef.transform.position, player.transform.position) / 5 + 70);

        InvokeRepeating("ZamanHesapla", 1f, 1f);

        HedefGoster();
}
	
	// Update is called once per frame
	void Update () {
        // These cooldowns run on frame time whatever the mission state.
        reklamBeklemeSuresi -= Time.deltaTime;
        yolcubeklemeSuresi -= Time.deltaTime;
        kaybetmeBeklemeSuresi -= Time.deltaTime;
        ParkKontrol();
        YolcuKontrol();
        Mesafe();
    }

    /// <summary>
    /// Destroys any previous banner before making a new bottom smart banner, then loads it and
    /// hides it at once, so it appears only when BannerGoster is called.
    /// </summary>
    public static void BannerReklamCagir()
    {
        if (banner != null) banner.Destroy();
        banner = new BannerView(bannerReklamId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        banner.LoadAd(request);
        banner.Hide();
    }

    public static void BannerGoster()
    {
        banner.Show();
    }

    public static  void BannerGizle()
    {
        banner.Hide();
    }

    /// <summary>
    /// Destroys the old interstitial and requests a new one; ReklamGoster calls this after each
    /// show so that another ad is loading.
    /// </summary>
    public void ReklamCagir()
    {
        if (interstitial != null) interstitial.Destroy();
        interstitial = new InterstitialAd(reklamId);

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);


    }

    /// <summary>
    /// Waits 1 s, then shows the interstitial only if the cooldown has run out and an ad has
    /// loaded; otherwise it does nothing and leaves the cooldown as it is.
    /// </summary>
    IEnumerator ReklamGoster()
    {
        yield return new WaitForSeconds(1);
        if (reklamBeklemeSuresi < 0)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                ReklamCagir();
                reklamBeklemeSuresi = 90;
            }
        }

    }

    void ParkKontrol()
    {
        // All four corner triggers must stay occupied for a continuous 2 s, after the passenger is
        // picked up. If any corner is left, the else branch restarts the wait. parkEdildi stops the
        // payout from repeating.
        if (FR.yerlesti && FL.yerlesti && RR.yerlesti && RL.yerlesti && yolcuAlindi && !parkEdildi)
        {
            beklemeSuresi -= Time.deltaTime;
            if (beklemeSuresi < 0)
            {
                SoundController.Static.playCoinHit();
                miniMapPanel.SetActive(false);
                StartCoroutine(ReklamGoster());
                BannerGoster();
                // Runs before the level advances, so it picks the goal passenger for the level
                // just finished.
                HedefYolcularRandom();
                // Pays for the seconds left; e.g. 42 s left pays 420.
                GameData.ParaEkle(zaman * 10);
                timeText.text = zamanKullanilan + " s";
                paraText.text = "" + zaman * 10;
                butunParaText.text = "" + GameData.ParaGoster();
                missionText.text = "" + GameData.AnlikGorev();
                durumText.text = "Completed";
                
                Debug.Log("lvl" +PlayerPrefs.GetInt("lvl",1));
                // Passes the saved level plus one to GameData.GorevAtla; HedefYerlestir,
                // YolOklariDuzenle and ZamaniYenile below then read "lvl" again.
                GameData.GorevAtla(PlayerPrefs.GetInt("lvl", 1) + 1);
                Debug.Log("lvl" + PlayerPrefs.GetInt("lvl", 1));
                parkEdildi = true;
                HedefYerlestir();
                YolOklariDuzenle();
                ZamaniYenile();
                gorevTamamPaneli.SetActive(true);
                next.SetActive(true);
                restart.SetActive(false);
                HedefGoster();
                if (carMain.direksiyonMu == true)
                {
                    carMain.direksiyonMu = false;
                }
            }
        }
        else
        {
            beklemeSuresi = 2;
        }
        // Runs on every frame while kaybetti stays set, so the panel is re-applied each frame and
        // an ad is attempted each time the 30 s timer runs out.
        if (kaybetti == true)
        {
            if (kaybetmeBeklemeSuresi < 0)
            {
                StartCoroutine(ReklamGoster());
                BannerGoster();
                kaybetmeBeklemeSuresi = 30;
            }
            timeText.text = "-";
            paraText.text = "-";
            missionText.text = "" + GameData.AnlikGorev();
            durumText.text = "Failed";
            gorevTamamPaneli.SetActive(true);
            miniMapPanel.SetActive(false);
            next.SetActive(false);
            restart.SetActive(true);
            if (carMain.direksiyonMu == true)
            {
                carMain.direksiyonMu = false;
            }
        }
    }
    /// <summary>
    /// Mirrors the goal check with the passenger-stop triggers and stops once yolcuAlindi is set,
    /// which in turn unlocks ParkKontrol.
    /// </summary>
    void YolcuKontrol()
    {
        if (yolcuFL.yerlesti && yolcuFR.yerlesti && yolcuRL.yerlesti && yolcuRR.yerlesti && yolcuAlindi == false)
        {
            yolcubeklemeSuresi -= Time.deltaTime;

            if (yolcubeklemeSuresi < 0)
            {
                Debug.Log(PlayerPrefs.GetInt("YolcuPos", 1));
                // Passes the saved level plus one to GameData.YolcuPozisyonAtla; YolcuYerlestir
                // then re-reads YolcuPos to move the passenger object.
                GameData.YolcuPozisyonAtla(PlayerPrefs.GetInt("lvl", 1) + 1);
                SoundController.Static.PlayZafer();
                Debug.Log(PlayerPrefs.GetInt("YolcuPos", 1));
                timeText.text = zamanKullanilan + " s";
                yolcuAlindi = true;
                YolcuYerlestir();
                YolcularRandom();
                HedefGoster();
            }
        }
        else
        {
            yolcubeklemeSuresi = 2;
        }
        // Shows the same failure panel as ParkKontrol, but without the ad call.
        if (kaybetti == true)
        {
            if (kaybetmeBeklemeSuresi < 0)
            { kaybetmeBeklemeSuresi = 30; }
            timeText.text = "-";
            paraText.text = "-";
            missionText.text = "" + GameData.AnlikGorev();
            durumText.text = "Failed";
            gorevTamamPaneli.SetActive(true);
            next.SetActive(false);
            restart.SetActive(true);
        }
    }
    void Mesafe()
    {
        
        

        // Measures from hedef, the destination, truncated to whole units.
        mesafeText.text = "" + (int)Vector3.Distance(hedef.transform.position, player.transform.position) + " M";
    }
    /// <summary>
    /// Called once per second. The countdown moves only while zamanDevam is set, but the loss check
    /// and the label update run on every tick. From 1 the label shows 0, and on the next tick zaman
    /// becomes -1, is clamped to 0 and the mission is lost.
    /// </summary>
    void ZamanHesapla()
    {
        if (zamanDevam)
        {
            zaman -= 1;
            zamanKullanilan += 1;
        }
        if (zaman < 0)
        {
            kaybetti = true;
            zaman = 0;
        }
        
            zamanText.text = "" + zaman + "";

    }

    /// <summary>
    /// Picks the goal slot from the level mod 15: levels 1 to 14 map to slots 0 to 13, and
    /// multiples of 15 map to slot 14, so level 17 uses slot 1. A multiple of 15 needs at least 15
    /// positions.
    /// </summary>
    void HedefYerlestir()
    {
       
                for (int i=0;i< hedefPozisyonlari.Length; i++)
                {
                    if (i + 1 == PlayerPrefs.GetInt("lvl", 1) % 15)
                    {
                        hedef.transform.position = hedefPozisyonlari[i].transform.position;
                        hedef.transform.rotation = hedefPozisyonlari[i].transform.rotation;
                    }
                    if (PlayerPrefs.GetInt("lvl", 1) % 15 == 0)
                    {
                        hedef.transform.position = hedefPozisyonlari[14].transform.position;
                        hedef.transform.rotation = hedefPozisyonlari[14].transform.rotation;
                    }
                }
               

    }

    /// <summary>
    /// Same mod-15 slot mapping, keyed on YolcuPos.
    /// </summary>
    public void YolcuYerlestir()
    {

            for (int i = 0; i < yolcuPozisyonlari.Length; i++)
            {
                if (i + 1 == PlayerPrefs.GetInt("YolcuPos", 1) % 15)
                {
                    yolcu.transform.position = yolcuPozisyonlari[i].transform.position;
                    yolcu.transform.rotation = yolcuPozisyonlari[i].transform.rotation;
                }
                if (PlayerPrefs.GetInt("YolcuPos", 1) % 15 == 0)
                {
                    yolcu.transform.position = yolcuPozisyonlari[14].transform.position;
                    yolcu.transform.rotation = yolcuPozisyonlari[14].transform.rotation;
                }
            }
        
  
    }

    /// <summary>
    /// Resets the passenger position to the current level, so each run starts at that level's own
    /// stop.
    /// </summary>
    public void YolcuYenile()
    {
        PlayerPrefs.SetInt("YolcuPos", PlayerPrefs.GetInt("lvl", 1));

        Debug.Log(PlayerPrefs.GetInt("YolcuPos", 1));
    }

    /// <summary>
    /// Enables only the passenger at index level mod 4, e.g. yolcular[2] for level 6, and disables
    /// the rest.
    /// </summary>
    public void YolcularRandom()
    {
        for (int i = 0; i < yolcular.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("lvl", 1) % 4)
            {
                yolcular[i].SetActive(true);
            }
            else
            {
                yolcular[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Enables only index level - 1, with no wrap, so a level beyond the array length leaves every
    /// entry off.
    /// </summary>
    public void HedefYolcularRandom()
    {
        for (int i = 0; i < hedefYolcular.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("lvl", 1) - 1)
            {
                hedefYolcular[i].SetActive(true);
            }
            else
            {
                hedefYolcular[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same level - 1 selection as HedefYolcularRandom, for the road arrows.
    /// </summary>
    public void YolOklariDuzenle()
    {
        for (int i = 0; i < yollar.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("lvl", 1) - 1)
            {
                yollar[i].SetActive(true);
            }

            else
            {
                yollar[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same formula as in Start, taken from the newly placed goal to where the car is now.
    /// </summary>
    public void ZamaniYenile()
    {
        zaman = (int)(Vector3.Distance(hedef.transform.position, player.transform.position) / 5 + 70);
    }

    /// <summary>
    /// Uses slot (level - 1) mod 15, e.g. slot 0 for level 16 and slot 14 for level 15, so no
    /// special case is needed.
    /// </summary>
    public void OyuncuYerlestir()
    {
        for (int i = 0; i < oyuncuPozisyonlari.Length; i++)
        {
            if (i == (PlayerPrefs.GetInt("lvl", 1) - 1) % 15)
            {
                player.transform.position = oyuncuPozisyonlari[i].transform.position;
                player.transform.rotation = oyuncuPozisyonlari[i].transform.rotation;
            }
        };
    }

    /// <summary>
    /// Called at start and after each pickup and delivery; each call flips the marker and advances
    /// hedefSayac.
    /// </summary>
    public void HedefGoster()
    {
        if (hedefSayac % 2 == 0)
        {
            yolcuGosterge.SetActive(true);
            hedefGosterge.SetActive(false);
            hedefSayac++;
        }
        else
        {
            yolcuGosterge.SetActive(false);
            hedefGosterge.SetActive(true);
            hedefSayac++;
        }

    }
    /// <summary>
    /// Re-applies the marker from the last HedefGoster call without changing hedefSayac; since that
    /// call already incremented the count, the parity test is reversed.
    /// </summary>
    public void HedefGosterTekrar()
    {
        if (hedefSayac % 2 == 1)
        {
            yolcuGosterge.SetActive(true);
            hedefGosterge.SetActive(false);
        }
        else
        {
            yolcuGosterge.SetActive(false);
            hedefGosterge.SetActive(true);
        }

    }
}
