/*
 * Main menu buttons. Start stops the Hedef countdown and tints the car material. Play hides the
 * banner, opens the shop screen, restores normal time and lets the countdown run. The other
 * buttons play a click and either quit or open external web pages.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public GameObject menuPanel;
    public GameObject oyunIciPanel;
    public AudioListener camereAListener;
    public GameObject MiniMapPanel;
    public GameObject oyuncuGosterge;
    public GameObject yolcuGosterge;
    public GameObject hedefGosterge;
    public GameObject oyunIciUI;
    public Material arabaMaterial;
    public CarMain carMain;
    public GameObject shopEkrani;
    public Hedef hedefScript;

    public GameObject reklamAPP1;
    public GameObject reklamAPP2;

    public GameObject reviewParasi, reviewParasi2;

	// Use this for initialization
	void Start () {
        Hedef.zamanDevam = false;
        // Dark yellow: red and green at 0.64 with no blue. It is applied on every menu load.
        arabaMaterial.color = new Color(0.64f, 0.64f, 0f, 1f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Play()
    {
       
        Hedef.BannerGizle();
       shopEkrani.SetActive(true);
        SoundController.Static.PlayClickSound();
        // Makes the game run at normal speed even if time was stopped before.
        Time.timeScale = 1;
        camereAListener.enabled = true;
        menuPanel.SetActive(false);
        // The menu is closed, so the countdown runs.
        Hedef.zamanDevam = true;
    }

    public void Exit()
    {
        SoundController.Static.PlayClickSound();
        Application.Quit();
   
    }

    public void Review()
    {
    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bussimulator");
        SoundController.Static.PlayClickSound();
    }

    public void Facebook()
    {
        SoundController.Static.PlayClickSound();
        Application.OpenURL("https://www.facebook.com/examplegames");
    }

    public void Twitter()
    {
        SoundController.Static.PlayClickSound();
        Application.OpenURL("https://twitter.com/ExampleGames?lang=tr");
    }

    public void Garage()
    {	
		
	}
}
