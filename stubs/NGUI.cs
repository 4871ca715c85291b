// Stand-in for NGUI's UISprite: an empty component.
using UnityEngine;

public class UISprite : MonoBehaviour
{
}
