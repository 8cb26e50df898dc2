/*
 * Keeps an ad SDK session alive across scene loads and shows a fullscreen ad in scene 2. The SDK
 * reports events through the listener callbacks, which set DoneReceivedFullScreen and a
 * PlayerPrefs banner flag. OnLevelWasLoaded creates a fullscreen ad when none is held; the ad is
 * shown either there or in AdDidReceive, whichever runs with scene 2 loaded and an ad received.
 * Showing drops the reference, so the next scene load creates a fresh ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyRevMobManager : MonoBehaviour, IRevMobListener
{
	private static readonly Dictionary<string, string> appIds = new Dictionary<string, string>()
	{
		{ "Android", "YOUR_REVMOB_ANDROID_APP_ID" },
		{ "IOS", "YOUR_REVMOB_IOS_APP_ID" },
	};
	
	private RevMob revmob;
	private RevMobFullscreen fullScreen;
	private bool DoneReceivedFullScreen = false;
	public bool useRevMob;
	private bool useRevMob_ios_banner_Ads;
	
	// On AddDidReceive
	public void AdDidReceive(string revMobAdType)
	{
		if(revMobAdType == "Fullscreen")
		{
			DoneReceivedFullScreen = true;
			
			// An ad arriving while scene 2 is already open is shown at once; otherwise it waits
			// for the next load of scene 2.
			if(Application.loadedLevel == 2)
			{
				fullScreen.Show();
				fullScreen = null;
			}
		}
	}
	
	// On AddDidFail
	public void AdDidFail(string revMobAdType)
	{
		if(revMobAdType == "Banner")
		{
			// Banner visibility is stored in PlayerPrefs as 0 or 1 rather than in a field.
			PlayerPrefs.SetInt("_kRevMobBannerAdIsVisible",0);
		}
		else if(revMobAdType == "Fullscreen")
		{
			DoneReceivedFullScreen = false;
		}
	}
	
	// On AdDisplayed
	public void AdDisplayed(string revMobAdType)
	{
		if(revMobAdType == "Banner")
		{
			PlayerPrefs.SetInt("_kRevMobBannerAdIsVisible",1);
		}
		else if(revMobAdType == "Fullscreen")
		{
			DoneReceivedFullScreen = false;
		}
	}
	
	public void UserClickedInTheAd(string revMobAdType)
	{
	}
	
	public void UserClosedTheAd(string revMobAdType)
	{
	}
	
	// InstallDidReceive
	public void InstallDidReceive(string message)
	{
	}
	
	// InstallDidFail
	public void InstallDidFail(string message)
	{
	}
	
	// Awake
	private void Awake()
	{
		if(!useRevMob)
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);
		
		// Starts the SDK session only once, using the platform-keyed app id table.
		if(revmob == null && useRevMob)
		{
			revmob = RevMob.Start(MyRevMobManager.appIds, "MyRevMobManager");
		}
	}
	
	// Start
	private IEnumerator Start () 
	{	
		yield return new WaitForEndOfFrame();
		
		// A missing key reads as 0, so without mobile controls enabled the manager removes itself.
		if(PlayerPrefs.GetInt("_kUseMobileControls") == 0)
		{
			Destroy(gameObject);
			yield return new WaitForEndOfFrame();
		}
		
		Debug.Log("RevMob ===>  Setting Testing Mode to Dissable");
		revmob.SetTestingMode(RevMob.Test.Disabled);
	}
	
	#region OnLevelWasLoaded
	// OnLevelWasLoaded
	private void OnLevelWasLoaded(int currentLevel)
	{
		if(revmob != null)
		{
			if(fullScreen == null)
			{
				fullScreen = revmob.CreateFullscreen();
			}
			
			if(currentLevel == 2)
			{
				if(DoneReceivedFullScreen)
				{
					fullScreen.Show();
					fullScreen = null;
				}
			}
		}
	}
	#endregion
	
	#region OnApplicationPause
	// OnApplicationPause
	private void OnApplicationPause(bool isPaused)
	{
	}
	#endregion /OnApplicationPause
}
