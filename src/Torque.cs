/*
 * Spins this object about the world up axis by a fixed angle each frame.
 */
using UnityEngine;

public class Torque : MonoBehaviour {

	private Transform _thisTransform;
	private float _speed = 0.055f;
	
	// Use this for initialization
	private void Start () 
	{
		_thisTransform = transform;
	}
	
	// Update
	private void Update()
	{
		_thisTransform.RotateAround(Vector3.up, _speed);
	}
}
