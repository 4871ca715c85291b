// Stand-in for the motion-blur image effect: it only holds the blur amount that the nitro button drives.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
    public float blurAmount;
}
