using UnityEngine;

public class SkaterControllerComplete : MonoBehaviour 
{
	// Joystick Steering, set by MyJoystickEventListener
	public float JoyStick_SteerLR_Value;
	
	// Update
	private void Update()
	{
		transform.RotateAround(Vector3.up, JoyStick_SteerLR_Value * Time.deltaTime);
	}
}
