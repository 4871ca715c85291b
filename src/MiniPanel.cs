/*
 * Holds the Text that shows the mini panel's message.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniPanel : MonoBehaviour
{
    public Text ref_message;
}
