// Stand-in for the touch-look script the player carries; the game only turns it on and off.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
}
