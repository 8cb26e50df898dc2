// Stand-in for the RevMob ad SDK: no network and no real ad; its callbacks go to the listener object by name.
using System.Collections.Generic;
using UnityEngine;

public interface IRevMobListener
{
	void AdDidReceive(string revMobAdType);
	void AdDidFail(string revMobAdType);
	void AdDisplayed(string revMobAdType);
	void UserClickedInTheAd(string revMobAdType);
	void UserClosedTheAd(string revMobAdType);
	void InstallDidReceive(string message);
	void InstallDidFail(string message);
}

public class RevMob
{
	public enum Test { Disabled, WithAds, WithoutAds }

	private string _listener;

	// Start
	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
	{
		Debug.Log("RevMob: started");
		return new RevMob { _listener = gameObjectName };
	}

	// SetTestingMode
	public void SetTestingMode(Test mode)
	{
		Debug.Log("RevMob: testing mode " + mode);
	}

	// CreateFullscreen: its ad arrives at the next frame
	public RevMobFullscreen CreateFullscreen()
	{
		Engine.Later(() => Callback(_listener, "AdDidReceive"));
		return new RevMobFullscreen { listener = _listener };
	}

	// Callback: as the SDK calls back
	internal static void Callback(string listener, string message)
	{
		GameObject.Find(listener)?.SendMessage(message, "Fullscreen");
	}
}

public class RevMobFullscreen
{
	internal string listener;

	// Show
	public void Show()
	{
		Debug.Log("RevMob: fullscreen ad shown");
		RevMob.Callback(listener, "AdDisplayed");
	}
}
