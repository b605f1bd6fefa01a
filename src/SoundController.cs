using UnityEngine;

/// <summary>
/// Plays the coin, victory and click sounds. Other scripts reach it through Static, which is set
/// in Awake so that it is ready before any Start plays a sound.
/// </summary>
public class SoundController : MonoBehaviour {

    public static SoundController Static;
    public AudioSource coinSesi;
    public AudioSource zaferSesi;
    public AudioSource clickSesi;

    void Awake () {
        Static = this;
    }

    public void playCoinHit()
    {
        coinSesi.Play();
    }

    public void PlayZafer()
    {
        zaferSesi.Play();
    }

    public void PlayClickSound()
    {
        clickSesi.Play();
    }
}
