/*
 * Each frame copies the horizontal axis of the joystick on this object into the skater
 * controller's steering value.
 */
using UnityEngine;

public class MyJoystickEventListener : MonoBehaviour 
{
	// Joystic
	private EasyJoystick _RotationJoystick;
	
	public SkaterControllerComplete obj_SkateController;
	
	// Awake
	private void Awake()
	{
		_RotationJoystick = GetComponent<EasyJoystick>();
	}
	
	// Update
	private void Update()
	{
		obj_SkateController.JoyStick_SteerLR_Value = _RotationJoystick.JoystickAxis.x;
	}
}
