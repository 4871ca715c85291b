using UnityEngine;

public class Back_To_Levels : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// NGUI delivers OnClick as a message, so it needs no public modifier.
	/// </summary>
	void OnClick()
	{
		// The name must match a scene in the build settings exactly.
		Application.LoadLevel("Level_Sellection");
	}
}
