/*
 * Plays the button-click clip at the main camera's position.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioClip ButtonClick;

    public void PlayButtonClick()
    {
        AudioSource.PlayClipAtPoint(ButtonClick, Camera.main.transform.position);
    }
}
