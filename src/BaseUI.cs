/*
 * Menu actions for a paused game: each one sets Time.timeScale back to 1 before hiding this object
 * or loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseUI : MonoBehaviour {



	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		
	}

	public void resume()
	{
		Time.timeScale = 1;
		gameObject.SetActive (false);
	}

	public void mainmenu()
	{
		Time.timeScale = 1;
		
		GameObject ad = GameObject.FindGameObjectWithTag("Admob");
		int ads_bought = PlayerPrefs.GetInt("AddsBought", 0);
		// An interstitial is requested only when an object tagged Admob exists and the AddsBought
		// pref is still 0, its default.
		if(ad != null && ads_bought == 0)
		{
			ad.SendMessage("ShowInterstitial");
		}
		
		SceneManager.LoadScene("MainMenu");
	}

	public void restart()
	{
		Time.timeScale = 1;
		GameObject ad = GameObject.FindGameObjectWithTag("Admob");
		int ads_bought = PlayerPrefs.GetInt("AddsBought", 0);
		if(ad != null && ads_bought == 0)
		{
			ad.SendMessage("ShowInterstitial");
		}
		SceneManager.LoadScene("level2");
	}
}
