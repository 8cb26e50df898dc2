/*
 * Persists across scenes, keeps the screen awake and handles device input: in Android mode it
 * quits on Escape or Home, otherwise it follows the device between the two landscape orientations.
 * Start picks the mode from PlayerPrefs a frame after launch. Each LateUpdate, if both banner keys
 * exist, the main and HUD cameras begin 8% up from the bottom when either flag is 1 and are
 * restored when both are 0.
 */
using UnityEngine;
using System.Collections;

public class UpdateDeviceOrientation : MonoBehaviour 
{
	private bool isAndroid;
	Camera camera_HUD;
	
	// Awake
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	// Start
	private IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if(PlayerPrefs.GetInt("_kUseMobileControls") == 0)
		{
			isAndroid = false;
			Destroy(gameObject);
			
			yield return new WaitForEndOfFrame();
		}
		else if(PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1)
		{
			isAndroid = true;
		}
		else
		{
			isAndroid = false;
		}
		
		System.GC.Collect();
		
		yield return new WaitForEndOfFrame();
	}
	
	// OnLevelWasLoaded
	private void OnLevelWasLoaded(int currentLevel)
	{	
		// Looked up again on every scene load, because this object outlives the scenes that own
		// the HUD camera.
		if(GameObject.Find("CameraHUD"))
		{
			camera_HUD = GameObject.Find("CameraHUD").camera;
		}
		else
		{
			camera_HUD = null;
		}
	}
	
	// Update
	private void Update()
	{
		if(isAndroid)
		{
			// Back Key
			if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Home))
			{
				Application.Quit();
				return;
			}
		}
		else
		{
			if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			{
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
		}
	}
	
	//LateUpdate
	private void LateUpdate()
	{
		// If either key is missing, the camera rects are left unchanged.
		if(PlayerPrefs.HasKey("_kiAdIsVisible") && PlayerPrefs.HasKey("_kAdmobIphoneIsVisible"))
		{
			if((PlayerPrefs.GetInt("_kiAdIsVisible") == 1) || (PlayerPrefs.GetInt("_kAdmobIphoneIsVisible") == 1))
			{
				ResizeDownCameraRects();
			}
			else
			{
				RestoreCameraRects();
			}
		}		
	}
	
	private void ResizeDownCameraRects()
	{
		Camera.main.rect = new Rect(0.0f,0.08f,1f,1f);
		if(camera_HUD)
		{
			camera_HUD.rect = new Rect(0.0f,0.08f,1.0f,1f);
		}
	}
	
	private void RestoreCameraRects()
	{
		Camera.main.rect = new Rect(0.0f,0.0f,1f,1f);
		if(camera_HUD)
		{
			camera_HUD.rect = new Rect(0.0f,0.0f,1.0f,1f);
		}
	}
}
