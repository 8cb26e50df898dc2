// Stand-in for the EasyJoystick plug-in: the axis is set by the host, as a finger on the touch screen would.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public Vector2 JoystickAxis;
}
