using UnityEngine;
using UnityEngine.UI;

public class GameData : MonoBehaviour {
	int coin;
	int lvl;
	public Text paraText;
		
	void Start () {
		coin = PlayerPrefs.GetInt("coin",0);
		lvl = PlayerPrefs.GetInt("lvl",1);
	}

	void Update () {
		// Reads the stored balance every frame so changes made through the static methods show at
		// once.
		paraText.text = ParaGoster().ToString();
	}
	//Belli Sayıda Para Eklemek 
	static public void ParaEkle(int para)
	{
		PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0)+para);
	}
	//Anlık Para Gösterme
	static public int ParaGoster()
	{
		return PlayerPrefs.GetInt("coin",0);
	}
	//Görev Assignleme
	static public void GorevAtla(int lvl)
	{
		PlayerPrefs.SetInt("lvl",lvl);
	}
	//Yolcunun spawnlandığı yerleri assignleme.
	static public void YolcuPozisyonAtla(int lvl)
	{
		// Spawn index wraps every 30 missions, e.g. mission 31 gives 1.
		PlayerPrefs.SetInt("YolcuPos", lvl % 30);
	}
	//Anlık Görev Gösterme
	static public int AnlikGorev()
	{
		return PlayerPrefs.GetInt("lvl",1);
	}
	//Araba Satın Alma
	static public void ArabaSatinAl(int para)
	{
		PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin",0)-para);
	}

}
