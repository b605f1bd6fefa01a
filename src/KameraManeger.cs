/*
 * Chooses which camera renders and which audio listener hears. KameraDegistir cycles through four
 * views, and while the rear-mirror button on arkaAynaScript is held, Update shows only the rear
 * camera. On release it re-applies the view that was active before. Views 1 and 3 both use
 * mainKamera and differ only in whether its CamSmoothFollow or its CamFixTo component is on.
 */
using UnityEngine;

public class KameraManeger : MonoBehaviour{

    public Camera yakinKamera;
    public AudioListener yakinKameraListen;
    public Camera mainKamera;
    public AudioListener mainKameraListen;
    public Camera tepeKamera;
    public AudioListener tepeKameraListen;
    public Camera arkaAyna;
    public AudioListener arkaKameraListen;
	public UIControl arkaAynaScript;
    /// <summary>
    /// Set while the mirror view is shown, so that the release is handled once, on the first frame
    /// the button is up.
    /// </summary>
    private bool oncekiKamera;
    /// <summary>
    /// View number from 1 to 4; it starts at 0, so the KameraDegistir call in Start selects view 1,
    /// the smooth-follow view.
    /// </summary>
    private int mevcutCamera;

    // Use this for initialization
    void Start () {
	KameraDegistir();
	}
	
	// Update is called once per frame
	void Update () {
	    if(arkaAynaScript.basili==true)
        {
            mainKameraListen.enabled = false;
            yakinKameraListen.enabled = false;
            tepeKameraListen.enabled = false;
            arkaKameraListen.enabled = true;
            arkaAyna.camera.enabled = true;
            yakinKamera.camera.enabled = false;
            tepeKamera.camera.enabled = false;
            mainKamera.camera.enabled = false;
			oncekiKamera = true;
        }
        else
        {
            arkaKameraListen.enabled = false;
            arkaAyna.camera.enabled = false;
			if(oncekiKamera)
			{
				// Steps back one so that the increment in KameraDegistir lands on the same view
				// again; e.g. view 3 goes to 2 and back to 3. This path also plays the click
				// sound.
				mevcutCamera--;
				KameraDegistir();
				oncekiKamera = false;
			}
        }
	}

    public void KameraDegistir()
    {
        SoundController.Static.PlayClickSound();
        mevcutCamera ++;
        // Wraps past view 4 back to 1. Each branch below turns on one camera and one listener and
        // turns the others off.
        if(mevcutCamera >4)
        {
            mevcutCamera = 1;
        }
        if(mevcutCamera==1)
        {
            mainKamera.camera.enabled = true;
            mainKamera.GetComponent<CamSmoothFollow>().enabled = true;
            mainKamera.GetComponent<CamFixTo>().enabled = false;
            mainKameraListen.enabled = true;
            yakinKamera.camera.enabled = false;
            tepeKamera.camera.enabled = false;
            yakinKameraListen.enabled = false;
            tepeKameraListen.enabled = false;
            arkaKameraListen.enabled = false;
        }
        else if(mevcutCamera == 2)
        {
            mainKamera.camera.enabled = false;
            yakinKamera.camera.enabled = true;
            tepeKamera.camera.enabled = false;
            mainKamera.GetComponent<CamSmoothFollow>().enabled = false;
            mainKamera.GetComponent<CamFixTo>().enabled = false;
            mainKameraListen.enabled = false;
            yakinKameraListen.enabled = true;
            tepeKameraListen.enabled = false;
            arkaKameraListen.enabled = false;
        }
        else if (mevcutCamera==4)
        {
            mainKamera.camera.enabled = false;
            yakinKamera.camera.enabled = false;
            tepeKamera.camera.enabled = true;
            mainKamera.GetComponent<CamSmoothFollow>().enabled = false;
            mainKamera.GetComponent<CamFixTo>().enabled = false;
            mainKameraListen.enabled = false;
            yakinKameraListen.enabled = false;
            tepeKameraListen.enabled = true;
            arkaKameraListen.enabled = false;
        }
        else if( mevcutCamera==3)
        {
            mainKamera.camera.enabled = true;
            mainKamera.GetComponent<CamSmoothFollow>().enabled = false;
            mainKamera.GetComponent<CamFixTo>().enabled = true;
            mainKameraListen.enabled = true;
            yakinKamera.camera.enabled = false;
            tepeKamera.camera.enabled = false;
            yakinKameraListen.enabled = false;
            tepeKameraListen.enabled = false;
            arkaKameraListen.enabled = false;
        }
    }
}
