/*
 * Drives a nitro boost. A press with the gauge at 0.15 or more sets Boost_Is_Press, plays a sound
 * and starts a three-second timer. While the flag is set, Update drains the gauge and raises the
 * motion blur; afterward it eases the blur back to 0.1. When the timer ends, the gauge is emptied.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Boost_Click : MonoBehaviour {

	public GameObject Player;
	public GameObject Blur_Handler;
	public bool Boost_Is_Press;
	
	public Image Nitro_Value;
	
	private float Temp_Time;
	private float Blur_Val;
	private float Next_Time = 0.1f;
	public AudioClip Nitro_Sound;

	public UISprite Sprite_Color;

	// Use this for initialization
	void Start () 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
		if(Boost_Is_Press)
		{
			Nitro_Value.fillAmount -=0.01f;
			// At 0.35 per second, blur climbs from 0.1 to 0.75 in about 1.9 seconds.
			Blur_Handler.GetComponent<MotionBlur>().blurAmount = Mathf.MoveTowards(Blur_Handler.GetComponent<MotionBlur>().blurAmount, 0.75f, Time.deltaTime*0.35f);
		}
		else if(Blur_Handler.GetComponent<MotionBlur>().blurAmount > 0.1f)
		{
			Blur_Handler.GetComponent<MotionBlur>().blurAmount = Mathf.MoveTowards(Blur_Handler.GetComponent<MotionBlur>().blurAmount, 0.1f, Time.deltaTime*0.35f);
		}
	}
	
	void OnClick()
	{
		
	}
	void OnPress(bool is_press)
	{
		// A gauge below 0.15 gives neither the boost nor the sound.
		if (is_press && Nitro_Value.fillAmount >= 0.15) {
			
			Boost_Is_Press = true;
			// Each qualifying press starts its own timer, so an earlier timer can clear the flag
			// before a later one's three seconds end.
			StartCoroutine (Make_It_False (3f));
			AudioSource.PlayClipAtPoint (Nitro_Sound, Camera.main.transform.position);
		}
		print ("is press : " + is_press);
	}
	public void prssedState(bool is_press)
	{
		if (is_press && Nitro_Value.fillAmount >= 0.15) {
			
			Boost_Is_Press = true;
			StartCoroutine (Make_It_False (3f));
			AudioSource.PlayClipAtPoint (Nitro_Sound, Camera.main.transform.position);
		}
	}
	public void diableState()
	{
	}
	IEnumerator Make_It_False(float sec)
	{
		yield return new WaitForSeconds(sec);
		Boost_Is_Press = false;
		Nitro_Value.fillAmount = 0;
	}
}
