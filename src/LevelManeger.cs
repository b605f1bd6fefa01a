/*
 * Progress helper. If bolumAtla is set, Awake overwrites the saved level and passenger position
 * with atlanilacakBolum. If sifirla is set, Start then deletes every PlayerPrefs key, including
 * that jump.
 */
using UnityEngine;

public class LevelManeger : MonoBehaviour {

    public Vector3 oyuncuPozisyonu;
    public bool sifirla;
    public bool bolumAtla;
    public int atlanilacakBolum;
    void Awake()
    {
        if(bolumAtla)
        {
            PlayerPrefs.SetInt("lvl",atlanilacakBolum);
            PlayerPrefs.SetInt("YolcuPos", atlanilacakBolum);
        }
    }
	// Use this for initialization
	void Start () {
	    if(sifirla)
        {
            PlayerPrefs.DeleteAll();
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
