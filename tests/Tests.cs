/*
 * Drives the menu and level scripts through the same entry as the console host. Each test calls
 * Levels.Start or Play, then sends button messages or sets widgets and input. It runs frames with
 * Engine.Frame or Engine.Run, then asserts on positions, prefs, engine fields and the captured
 * console log. Engine, prefs and input are static, which is why everything stays in one class: by
 * xUnit's default, tests in one class do not run in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Tests: one a job, on the levels that the start builds, driven as the start drives them; one class, so they run one at a time
public class Tests
{
	/// <summary>
	/// Collects everything written to the console, Debug.Log included, for the log assertions.
	/// </summary>
	private readonly StringWriter _log = new StringWriter();

	// Tests: each from an empty engine and PlayerPrefs
	public Tests()
	{
		// Engine.Reset clears the objects, levels, queued calls, coroutines and device state.
		// DeleteAll replaces the in-memory prefs without touching the file, and because they are
		// then no longer null, the file is never read afterward.
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Console.SetOut(_log);
	}

	// Helpers
	private static GameObject Find(string name) => GameObject.Find(name);
	private static UICheckbox Box(string name) => Find(name).GetComponent<UICheckbox>();
	private static float X(string name) => Find(name).transform.position.x;
	/// <summary>
	/// Click runs no frame, so only what the handler does at once is visible until frames run.
	/// </summary>
	private static void Click(string handler) => Find("MainMenuManager").SendMessage(handler);

	// Press: a click, and time for the panels to slide
	private static void Press(string handler)
	{
		Click(handler);
		// 2.1 s is 126 frames at 1/60 s; the exact position asserts need every slide finished by
		// then, when the ease snaps to its target.
		Engine.Run(2.1f);
	}

	// Play: the Practice level from the menu
	private static void Play(string platform = "android")
	{
		Levels.Start(platform);
		Click("btnSelectThemePanel_Theme1_Practice_Clicked");
		// One frame builds and wakes level 3, which the click asked for.
		Engine.Frame();
	}

	[Fact]
	public void MenuReadsTheSavedOptionsFadesInAndAsksForAnAd()
	{
		// Saved before the menu loads, so the menu's scripts read these values when they wake.
		PlayerPrefs.SetInt("_kUseAllSounds", 1);
		PlayerPrefs.SetInt("_kControlsSetup", 2);
		PlayerPrefs.SetFloat("_kMotionSenstivity", 0.4f);
		Levels.Start("android");
		Assert.True(Box("panelOptions_AllSoundsCheckbox").isChecked);
		Assert.True(Box("panelOptions_DpadControlsCheckbox").isChecked);
		Assert.False(Box("panelOptions_JoystickControlsCheckbox").isChecked);
		Assert.Equal(0.4f, Find("panelOptions_MotionSlider").GetComponent<UISlider>().sliderValue);
		// At 0.6 s the fade alpha must be small but above zero, with no interstitial requested
		// yet; 0.5 s later both the request and a zero alpha are expected.
		Engine.Run(0.6f);
		Assert.InRange(iTween.cameraFade.GetComponent<iTween>().alpha, 0.001f, 0.1f);
		Assert.DoesNotContain("interstitial", _log.ToString());
		Engine.Run(0.5f);
		Assert.Contains("AdMob: interstitial ad requested", _log.ToString());
		Assert.Equal(0.0f, iTween.cameraFade.GetComponent<iTween>().alpha);
	}

	[Fact]
	public void MenuButtonsSlideThePanelsAndQuitAsksToQuit()
	{
		Levels.Start("android");
		Press("btnMainPanel_Play_Clicked");
		Assert.Equal((-10, 0), (X("panelMain"), X("panelSkaterSelection")));
		Press("btnMainPanel_Options_Clicked");
		Assert.Equal(0, X("panelOptions"));
		Press("btnOptionsPanel_Back_Clicked");
		Assert.Equal((0, 10), (X("panelMain"), X("panelOptions")));
		Press("btnMainPanel_Instructions_Clicked");
		Assert.Equal((-10, 0), (X("panelMain"), X("panelInstructions_mobile")));
		Press("btnInstructionsPanel_Back_Clicked");
		Assert.Equal((0, 10), (X("panelMain"), X("panelInstructions_mobile")));
		Click("btnMainPanel_Quit_Clicked");
		Assert.True(Engine.QuitAsked);
	}

	[Fact]
	public void SkaterButtonsSaveTheSkaterAndSlideToTheThemes()
	{
		Levels.Start("android");
		// Skater i is saved as i + 1, so Ronnie is 1 and Jeni is 4.
		string[] skaters = { "Skater1_Ronnie", "Skater2_Mike", "Skater3_Alex", "Skater4_Jeni" };
		for (int i = 0; i < skaters.Length; i++)
		{
			Press("btnSkaterPanel_" + skaters[i] + "_Clicked");
			Assert.Equal(i + 1, PlayerPrefs.GetInt("_kSelectedCharacter"));
			Assert.Equal((-10, 0), (X("panelSkaterSelection"), X("panelTheme")));
			Press("btnSelectThemePanel_Back_Clicked");
			Assert.Equal((0, 10), (X("panelSkaterSelection"), X("panelTheme")));
		}
		Press("btnSkaterPanel_Back_Clicked");
		Assert.Equal((0, 10), (X("panelMain"), X("panelSkaterSelection")));
	}

	/// <summary>
	/// Practice loads straight from the theme panel and leaves the timer option at 0; the skill
	/// levels save 3, 2 and 1 from Beginner to ProSkater.
	/// </summary>
	[Theory]
	[InlineData("Theme1_Practice", null, 3, 0)]
	[InlineData("Theme2_SkatePark", "Level1_Beginner", 4, 3)]
	[InlineData("Theme3_CitySkating", "Level2_Intermediate", 5, 2)]
	[InlineData("Theme4_SkateArena", "Level3_ProSkater", 6, 1)]
	public void ThemeAndSkillLevelSaveTheTimerAndLoadTheLevel(string theme, string skill, int level, int timerOption)
	{
		Levels.Start("android");
		string loading = skill == null ? "panelTheme_lbl_loading" : "paneSkillLevel_lbl_loading";
		if (skill != null)
		{
			Press("btnSelectThemePanel_" + theme + "_Clicked");
			Press("btnSkillLevelPanel_Back_Clicked");
			Assert.Equal((0, 10), (X("panelTheme"), X("panelSkillLevel")));
			Press("btnSelectThemePanel_" + theme + "_Clicked");
			Assert.Equal((-10, 0), (X("panelTheme"), X("panelSkillLevel")));
		}
		// The loading label must show on the click itself, before any frame runs.
		Click(skill == null ? "btnSelectThemePanel_" + theme + "_Clicked" : "btnSkillLevelPanel_" + skill + "_Clicked");
		Assert.True(Find(loading).GetComponent<UILabel>().enabled);
		Engine.Frame();
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(timerOption, PlayerPrefs.GetInt("_kTimerOption"));
	}

	[Fact]
	public void ALevelAskedForTwiceWhileLoadingLoadsOnce()
	{
		Levels.Start("android");
		Press("btnSelectThemePanel_Theme2_SkatePark_Clicked");
		// Two choices come before the load frame, and the expected option 3 belongs to the first,
		// so the second choice must have no effect.
		Click("btnSkillLevelPanel_Level1_Beginner_Clicked");
		Click("btnSkillLevelPanel_Level3_ProSkater_Clicked");
		Engine.Frame();
		Assert.Equal(3, PlayerPrefs.GetInt("_kTimerOption"));
	}

	[Fact]
	public void OptionsStartAtJoystickAndSoundOffAreSavedAndReadBack()
	{
		Levels.Start("android");
		Assert.True(Box("panelOptions_JoystickControlsCheckbox").isChecked);
		Assert.False(Box("panelOptions_AllSoundsCheckbox").isChecked);
		// Sound starts off, which one frame turns into volume 0 and a paused listener.
		Engine.Frame();
		Assert.Equal((0.0f, true), (AudioListener.volume, AudioListener.pause));
		Box("panelOptions_AllSoundsCheckbox").isChecked = true;
		Engine.Frame();
		Assert.Equal((1, 1.0f, false), (PlayerPrefs.GetInt("_kUseAllSounds"), AudioListener.volume, AudioListener.pause));
		string[] controls = { "Motion", "Dpad", "Joystick" };
		for (int i = 0; i < controls.Length; i++)
		{
			// Checking Motion, Dpad and Joystick in turn saves 1, 2 and 3.
			Box("panelOptions_" + controls[i] + "ControlsCheckbox").isChecked = true;
			Engine.Frame();
			Assert.Equal(i + 1, PlayerPrefs.GetInt("_kControlsSetup"));
		}
		Box("panelOptions_MotionControlsCheckbox").isChecked = true;
		Find("panelOptions_MotionSlider").GetComponent<UISlider>().sliderValue = 0.7f;
		Engine.Frame();
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("_kMotionSenstivity"));
		// Reset leaves the in-memory prefs, so the second Start reads back what was just saved.
		Engine.Reset();
		Levels.Start("android");
		Assert.True(Box("panelOptions_AllSoundsCheckbox").isChecked);
		Assert.True(Box("panelOptions_MotionControlsCheckbox").isChecked);
		Assert.Equal(0.7f, Find("panelOptions_MotionSlider").GetComponent<UISlider>().sliderValue);
	}

	[Fact]
	public void FullVersionAlertHoldsTheSkaterAndThemeButtonsUntilBuyOrCancel()
	{
		Levels.Start("android");
		// With the alert up at y 0, the skater and theme buttons must save no skater, slide no
		// panel and load no level.
		Press("ShowFullVersionAlert");
		Assert.Equal(0, Find("panelFullVersionAlert").transform.position.y);
		Press("btnSkaterPanel_Skater1_Ronnie_Clicked");
		Press("btnSelectThemePanel_Theme2_SkatePark_Clicked");
		Press("btnSelectThemePanel_Theme1_Practice_Clicked");
		Assert.False(PlayerPrefs.HasKey("_kSelectedCharacter"));
		Assert.Equal((10, 10, 2), (X("panelTheme"), X("panelSkillLevel"), Application.loadedLevel));
		Press("btn_CancelBuyFullVersion_Clicked");
		Assert.Equal(5, Find("panelFullVersionAlert").transform.position.y);
		Press("ShowFullVersionAlert");
		Press("btn_BuyFullVersion_Clicked");
		Assert.Equal(5, Find("panelFullVersionAlert").transform.position.y);
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.skateboard", Engine.OpenedURL);
		Press("btnSkaterPanel_Skater1_Ronnie_Clicked");
		Assert.Equal(1, PlayerPrefs.GetInt("_kSelectedCharacter"));
	}

	[Fact]
	public void TimerCountsDownTheChosenMinutePausesResumesAndTimesOut()
	{
		Levels.Start("android");
		Press("btnSelectThemePanel_Theme4_SkateArena_Clicked");
		Click("btnSkillLevelPanel_Level3_ProSkater_Clicked");
		Engine.Frame();
		UILabel timer = Find("ReverseTimer").GetComponent<UILabel>();
		// SkateArena at ProSkater is expected to count down one minute. After 10 s it reads 00:4x;
		// 48 more running seconds leave it short of zero, and 2 more end it. The 5 paused seconds
		// do not count.
		Engine.Run(10);
		Assert.StartsWith("Timer:  00:4", timer.text);
		string paused = timer.text;
		Find("ReverseTimer").SendMessage("PauseTimer");
		Engine.Run(5);
		Assert.Equal(paused, timer.text);
		Find("ReverseTimer").SendMessage("ResumeTimer");
		Engine.Run(48);
		Assert.False(ReverseTimer.timeOut);
		Engine.Run(2);
		Assert.True(ReverseTimer.timeOut);
		Assert.Equal("Timer:  00:00:00", timer.text);
	}

	[Fact]
	public void NightAndDayPutTheirTexturesOnTheCity()
	{
		Play();
		ModeChange city = Find("ModeChange").GetComponent<ModeChange>();
		Find("ModeChange").SendMessage("SetMode_Night");
		Assert.Equal<object>(city.NightTextures, city.CityMaterials.Select(m => m.mainTexture));
		Find("ModeChange").SendMessage("SetMode_Day");
		Assert.Equal<object>(city.DayTextures, city.CityMaterials.Select(m => m.mainTexture));
	}

	[Fact]
	public void JoystickSteersTheSkaterBothWays()
	{
		Play();
		Transform skater = Find("SkaterControllerComplete").transform;
		Find("EasyJoystick").GetComponent<EasyJoystick>().JoystickAxis = new Vector2(1, 0);
		// The ranges fit a steering rate of axis x radians a second: 1 s at 1 gives 57.3 degrees,
		// then 4 s at -0.5 subtracts 114.6, ending near -57.3.
		Engine.Run(1);
		Assert.InRange(skater.eulerAngles.y, 50, 60);
		Find("EasyJoystick").GetComponent<EasyJoystick>().JoystickAxis = new Vector2(-0.5f, 0);
		Engine.Run(4);
		Assert.InRange(skater.eulerAngles.y, -65, -50);
	}

	[Fact]
	public void TorqueSpinsItsObjectAboutUpEveryFrame()
	{
		Play();
		Transform spinner = Find("Torque").transform;
		float before = spinner.eulerAngles.y;
		Engine.Frame();
		// 0.055 radians a frame is 3.151 degrees, compared to three decimals.
		Assert.Equal(0.055 * 180 / Math.PI, spinner.eulerAngles.y - before, 3);
		Assert.Equal((0, 0), (spinner.eulerAngles.x, spinner.eulerAngles.z));
	}

	[Fact]
	public void AndroidMakesRoomForBannersAndQuitsOnTheBackKey()
	{
		Play();
		Assert.NotNull(Find("UpdateDeviceOrientation"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		PlayerPrefs.SetInt("_kiAdIsVisible", 0);
		PlayerPrefs.SetInt("_kAdmobIphoneIsVisible", 1);
		Engine.Frame();
		// With the second ad flag on, both cameras are expected to start 0.08 up the screen;
		// clearing it puts both back at 0.
		Assert.Equal((0.08f, 0.08f), (Camera.main.rect.y, Find("CameraHUD").camera.rect.y));
		PlayerPrefs.SetInt("_kAdmobIphoneIsVisible", 0);
		Engine.Frame();
		Assert.Equal((0.0f, 0.0f), (Camera.main.rect.y, Find("CameraHUD").camera.rect.y));
		// On Android, Home is expected to quit; the iOS test holds Escape and expects no quit.
		Input.keysHeld.Add(KeyCode.Home);
		Engine.Frame();
		Assert.True(Engine.QuitAsked);
	}

	[Fact]
	public void IosScreenFollowsThePhoneToLandscape()
	{
		Levels.Start("ios");
		Input.keysHeld.Add(KeyCode.Escape);
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		Engine.Frame();
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Input.deviceOrientation = DeviceOrientation.LandscapeRight;
		Engine.Frame();
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		Assert.False(Engine.QuitAsked);
	}

	[Fact]
	public void RevMobShowsTheFullscreenAdOnTheMenuOnlyAndRecordsTheBanner()
	{
		Levels.Start("android");
		// The four frames of Start are enough for one fullscreen ad, and a second of Practice must
		// not add another.
		Assert.Contains("RevMob: fullscreen ad shown", _log.ToString());
		Click("btnSelectThemePanel_Theme1_Practice_Clicked");
		Engine.Run(1);
		Assert.Single(Regex.Matches(_log.ToString(), "fullscreen ad shown"));
		Find("MyRevMobManager").SendMessage("AdDisplayed", "Banner");
		Assert.Equal(1, PlayerPrefs.GetInt("_kRevMobBannerAdIsVisible"));
		Find("MyRevMobManager").SendMessage("AdDidFail", "Banner");
		Assert.Equal(0, PlayerPrefs.GetInt("_kRevMobBannerAdIsVisible"));
	}

	[Fact]
	public void DesktopOrRevMobOffRemovesTheDeviceAndAdManagers()
	{
		// Desktop turns mobile controls off, and both managers are expected gone. A manager added
		// later with the pref on and useRevMob unset is still expected gone within Run(0.1f)'s 6
		// frames.
		Levels.Start("desktop");
		Assert.Null(Find("UpdateDeviceOrientation"));
		Assert.Null(Find("MyRevMobManager"));
		PlayerPrefs.SetInt("_kUseMobileControls", 1);
		new GameObject("MyRevMobManager").AddComponent<MyRevMobManager>();
		Engine.Run(0.1f);
		Assert.Null(Find("MyRevMobManager"));
	}
}
