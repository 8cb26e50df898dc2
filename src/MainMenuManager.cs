/*
 * Drives the main menu by sliding panels along local x (off left at -10, on screen at 0, off right
 * at +10) and the full-version alert along y (hidden at 5, shown at 0). Option widgets are filled
 * from PlayerPrefs in Awake and written back every frame in Update, which also applies the sound
 * setting to the audio listener. Play goes from skater to theme to skill level, storing the
 * character and timer option in PlayerPrefs and holding the chosen scene index in _levelToLoad
 * until a scene loads. While the alert is up, the skater and theme handlers do nothing.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour 
{
	#region Public Fields
	/// <summary>
	/// Sits off screen at local y 5 until ShowFullVersionAlert slides it to 0.
	/// </summary>
	public GameObject panelFullVersionAlert;
	public GameObject panelMain;
	public GameObject panelOptions;
	public GameObject panelInstructions_mobile,panelInstructions_Standalone;
	public GameObject panelTheme;
	public GameObject panelSkillLevel;
	public GameObject panelSkaterSelection;
	/// <summary>
	/// Loading labels, enabled just before LoadLevel from the theme panel (practice) and from the
	/// skill-level panel respectively.
	/// </summary>
	public UILabel panelTheme_lbl_loading;
	public UILabel paneSkillLevel_lbl_loading;
	
	public UISlider panelOptions_MotionSlider;
	public UICheckbox panelOptions_AllSoundsCheckbox;
	public UICheckbox panelOptions_MotionControlsCheckbox;
	public UICheckbox panelOptions_DpadControlsCheckbox;
	public UICheckbox panelOptions_JoystickControlsCheckbox;
	
	#endregion
	
	
	#region Private Fields
	/// <summary>
	/// Set once a scene load starts, so repeated taps do not call LoadLevel again; the shown code
	/// never clears it, since the load replaces this scene.
	/// </summary>
	private bool _isloadingNextLevel;
	/// <summary>
	/// Scene index used by the skill-level buttons; the theme buttons set it to 4, 5 or 6, and
	/// Start defaults it to 5.
	/// </summary>
	private int _levelToLoad;
	/// <summary>
	/// True while the full-version alert is on screen; the skater and theme handlers skip their
	/// work while it is set.
	/// </summary>
	private bool _showingFullVersionAlert;

	#endregion

	
	// Awake
	private void Awake()
	{
		// Read in Awake so the widgets hold the stored values before the first Update writes them
		// back; reading any later would let Update overwrite the saved settings with the widgets'
		// scene defaults.
		GetDataFromPlayerPrefs();
	}
	
	// Use this for initialization
	private IEnumerator Start () 
	{
		_levelToLoad = 5;
		_isloadingNextLevel = false;
		_showingFullVersionAlert = false;
		
		// Adds a full-screen fade and fades it out from fully opaque over one second, so the menu
		// fades in.
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(1.0f, 1.0f);
		
		yield return new WaitForSeconds(0.7f);
		
		// Requested after the 0.7 second wait, while the one-second fade is still running.
		AdmobAd.Instance().LoadInterstitialAd();
	}
	
	#region Disable Mobile Controls
	private void DissableMobileControls()
	{
		GameObject ControlsCamera = GameObject.Find("_MobileControls");
		
		// Camera
		ControlsCamera.transform.position = new Vector3(0.0f,9999.0f,0.0f);
	}
	#endregion
	
	// Update
	private void Update()
	{
		// Saves every option and reapplies the sound setting each frame, so a checkbox or slider
		// change takes effect without a handler of its own.
		SetDataToPlayerPrefs();
	}
	
	#region Get/Set Data from-to PlayerPrefs
	// GetDataFromPlayerPrefs
	private void GetDataFromPlayerPrefs()
	{
		// GetInt returns 0 for a missing key, so on a first run the box is unchecked and the next
		// Update mutes sound.
		if(PlayerPrefs.GetInt("_kUseAllSounds") == 1)
		{
			panelOptions_AllSoundsCheckbox.isChecked = true;
		}
		else
		{
			panelOptions_AllSoundsCheckbox.isChecked = false;
		}
		
		// Only the matching checkbox is set true; any value other than 1 or 2, including a missing
		// key, selects the joystick option.
		if(PlayerPrefs.GetInt("_kControlsSetup") == 1)
		{
			panelOptions_MotionControlsCheckbox.isChecked = true;
		}
		else if(PlayerPrefs.GetInt("_kControlsSetup") == 2)
		{
			panelOptions_DpadControlsCheckbox.isChecked = true;
		}
		else
		{
			panelOptions_JoystickControlsCheckbox.isChecked = true;
		}
		
		// A missing key reads as 0, which sets the slider value to 0.
		panelOptions_MotionSlider.sliderValue = PlayerPrefs.GetFloat("_kMotionSenstivity");
	}
	
	// SetDataToPlayerPrefs
	private void SetDataToPlayerPrefs()
	{
		PlayerPrefs.SetFloat("_kMotionSenstivity",panelOptions_MotionSlider.sliderValue);
		
		// Sound off both mutes and pauses the global audio listener; sound on restores full volume
		// and unpauses it.
		if(panelOptions_AllSoundsCheckbox.isChecked)
		{
			PlayerPrefs.SetInt("_kUseAllSounds",1);
			AudioListener.volume = 1.0f;
			AudioListener.pause = false;
		}
		else
		{
			PlayerPrefs.SetInt("_kUseAllSounds",0);
			AudioListener.volume = 0.0f;
			AudioListener.pause = true;
		}
		
		// Checked in the order motion, d-pad, joystick, so if several boxes are on the first one
		// wins; 3 is stored whenever neither of the first two is checked.
		if(panelOptions_MotionControlsCheckbox.isChecked)
		{
			PlayerPrefs.SetInt("_kControlsSetup",1);
			
		}
		else if(panelOptions_DpadControlsCheckbox.isChecked)
		{
			PlayerPrefs.SetInt("_kControlsSetup",2);
		}
		else
		{
			PlayerPrefs.SetInt("_kControlsSetup",3);
		}
	}
	#endregion /Get/Set Data from-to PlayerPrefs

	#region /Event Handlers
	
	#region Main Panel Buttons
	#region btnMainPanel_Play_Clicked
	private void btnMainPanel_Play_Clicked()
	{
		// The outgoing panel leaves to the left over 1.5 s while the incoming one arrives at 0
		// over 2 s, both easing out exponentially in local space; the other navigation handlers
		// follow the same pattern.
		iTween.MoveTo(panelMain, iTween.Hash("x", -10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		iTween.MoveTo(panelSkaterSelection, 	iTween.Hash("x", 0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
	}
	#endregion
	
	#region btnMainPanel_Options_Clicked
	private void btnMainPanel_Options_Clicked()
	{
		iTween.MoveTo(panelMain, iTween.Hash("x", -10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		iTween.MoveTo(panelOptions, 		iTween.Hash("x", 0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
	}
	#endregion
	
	#region btnMainPanel_Instructions_Clicked
	private void btnMainPanel_Instructions_Clicked()
	{
		iTween.MoveTo(panelMain, iTween.Hash("x", -10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		iTween.MoveTo(panelInstructions_mobile, iTween.Hash("x", 0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
	}
	#endregion
	
	#region btnMainPanel_Quit_Clicked
	private void btnMainPanel_Quit_Clicked()
	{
		Application.Quit();
	}
	#endregion
	#endregion /Main Panel Buttons
	
	#region FullVersion Buttons
	// ShowFullVersionAlert
	private void ShowFullVersionAlert()
	{
		// Guarded so a second call while the alert is showing does not restart its tween.
		if(!_showingFullVersionAlert)
		{
			_showingFullVersionAlert = true;
		
			iTween.MoveTo(panelFullVersionAlert, 	iTween.Hash("y", 0 ,"delay", 0.0f, "time",0.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		}
	}
	
	private void btn_BuyFullVersion_Clicked()
	{
		// Hides the alert and clears its flag first, then opens the store page.
		btn_CancelBuyFullVersion_Clicked();
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.skateboard");
	}
	
	private void btn_CancelBuyFullVersion_Clicked()
	{
		// Moves the alert back to y 5, off screen, and clears the flag that blocks the skater and
		// theme buttons.
		iTween.MoveTo(panelFullVersionAlert, 	iTween.Hash("y", 5 ,"delay", 0.0f, "time",0.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		_showingFullVersionAlert = false;
	}
	#endregion /FullVersion Buttons
	
	#region Options Panel Buttons
	#region btnOptionsPanel_Back_Clicked
	private void btnOptionsPanel_Back_Clicked()
	{
		// Reverses the slide: the main panel returns to 0 while the options panel leaves to the
		// right at +10.
		iTween.MoveTo(panelMain, 				iTween.Hash("x", 0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		iTween.MoveTo(panelOptions, 	iTween.Hash("x", 10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
	}
	#endregion
	#endregion /Options Panel Buttons

	#region Instructions Panel Buttons
	#region btnInstructionsPanel_Back_Clicked
	private void btnInstructionsPanel_Back_Clicked()
	{
		iTween.MoveTo(panelMain, 				iTween.Hash("x", 0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		iTween.MoveTo(panelInstructions_mobile, 	iTween.Hash("x", 10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
	}
	#endregion
	#endregion /Instructions  Panel Buttons

	#region SkaterCharacter Panel Buttons
	#region btnSkaterPanel_Back_Clicked
	private void btnSkaterPanel_Back_Clicked()
	{
		// While the alert is up the panels stay where they are, but the ad request below still
		// runs.
		if(!_showingFullVersionAlert)
		{
			iTween.MoveTo(panelSkaterSelection, 	iTween.Hash("x", 10 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
			iTween.MoveTo(panelMain, 				iTween.Hash("x", 0 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		}
		// Requests an interstitial ad on every press of this button.
		AdmobAd.Instance().LoadInterstitialAd();
	}
	#endregion
	
	#region btnSkaterPanel_Skater1_Ronnie_Clicked
	private void btnSkaterPanel_Skater1_Ronnie_Clicked()
	{
		// Each skater handler stores its own number, 1 to 4, as _kSelectedCharacter and slides on
		// to the theme panel; the four differ only in that number.
		if(!_showingFullVersionAlert)
		{
			// Set PlayerPref
			PlayerPrefs.SetInt("_kSelectedCharacter",1);
			
			// Animate Panels
			iTween.MoveTo(panelSkaterSelection, 	iTween.Hash("x", -10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
			iTween.MoveTo(panelTheme, 				iTween.Hash("x",  0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		}
	}
	
	private void btnSkaterPanel_Skater2_Mike_Clicked() 
	{
		if(!_showingFullVersionAlert)
		{
			// Set PlayerPref
			PlayerPrefs.SetInt("_kSelectedCharacter",2);
			
			// Animate Panels
			iTween.MoveTo(panelSkaterSelection, 	iTween.Hash("x", -10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
			iTween.MoveTo(panelTheme, 				iTween.Hash("x",  0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		}
	}
	
	private void btnSkaterPanel_Skater3_Alex_Clicked() 
	{
		if(!_showingFullVersionAlert)
		{
			// Set PlayerPref
			PlayerPrefs.SetInt("_kSelectedCharacter",3);
			
			// Animate Panels
			iTween.MoveTo(panelSkaterSelection, 	iTween.Hash("x", -10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
			iTween.MoveTo(panelTheme, 				iTween.Hash("x",  0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		}
	}
	
	private void btnSkaterPanel_Skater4_Jeni_Clicked()
	{
		if(!_showingFullVersionAlert)
		{
			// Set PlayerPref
			PlayerPrefs.SetInt("_kSelectedCharacter",4);
			
			// Animate Panels
			iTween.MoveTo(panelSkaterSelection, 	iTween.Hash("x", -10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
			iTween.MoveTo(panelTheme, 				iTween.Hash("x",  0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		}
	}
	#endregion
	#endregion /SkaterCharacter Panel Buttons

	#region SelectTheme Panel Buttons
	#region btnSelectThemePanel_Back_Clicked
	private void btnSelectThemePanel_Back_Clicked()
	{
		if(!_showingFullVersionAlert)
		{
			// Returns to the skater panel, sending the theme panel off to the right.
			iTween.MoveTo(panelTheme, 				iTween.Hash("x", +10 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
			iTween.MoveTo(panelSkaterSelection, 	iTween.Hash("x",   0 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		}
	}
	#endregion
	
	#region btnSelectThemePanel_Theme1_Practice_Clicked
	private void btnSelectThemePanel_Theme1_Practice_Clicked()
	{
		if(!_showingFullVersionAlert)
		{
			// Practice skips the skill-level panel: it loads scene 3 at once with timer option 0.
			_levelToLoad = 3;
			
			if(!_isloadingNextLevel)
			{
				_isloadingNextLevel = true;
				PlayerPrefs.SetInt("_kTimerOption",0);
				panelTheme_lbl_loading.enabled = true;
			
				Application.LoadLevel(_levelToLoad);
			}
		}
	}
	#endregion

	#region btnSelectThemePanel_Theme2_SkatePark_Clicked
	private void btnSelectThemePanel_Theme2_SkatePark_Clicked()
	{
		if(!_showingFullVersionAlert)
		{
			// The remaining themes only record their scene index (4, 5 or 6) and move on to the
			// skill-level panel, where the load happens.
			_levelToLoad = 4;
			
			// Show SkillLevel Panel
			iTween.MoveTo(panelTheme, 	iTween.Hash("x", -10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
			iTween.MoveTo(panelSkillLevel, 	iTween.Hash("x",  0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		}
	}
	#endregion

	#region btnSelectThemePanel_Theme3_CitySkating_Clicked
	private void btnSelectThemePanel_Theme3_CitySkating_Clicked()
	{
		if(!_showingFullVersionAlert)
		{
			_levelToLoad = 5;
			
			// Show SkillLevel Panel
			iTween.MoveTo(panelTheme, 	iTween.Hash("x", -10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
			iTween.MoveTo(panelSkillLevel, 	iTween.Hash("x",  0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		}
	}
	#endregion

	#region btnSelectThemePanel_Theme4_SkateArena_Clicked
	private void btnSelectThemePanel_Theme4_SkateArena_Clicked()
	{
		if(!_showingFullVersionAlert)
		{
			_levelToLoad = 6;
			
			// Show SkillLevel Panel
			iTween.MoveTo(panelTheme, 	iTween.Hash("x", -10 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
			iTween.MoveTo(panelSkillLevel, 	iTween.Hash("x",  0 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		}
	}
	#endregion

	#endregion /SelectTheme Panel Buttons

	#region SelectLevel Panel Buttons
	#region btnSkillLevelPanel_Back_Clicked
	private void btnSkillLevelPanel_Back_Clicked()
	{
		// Going back leaves _levelToLoad as it was; the next theme choice overwrites it.
		iTween.MoveTo(panelSkillLevel, 	iTween.Hash("x", +10 ,"delay", 0.0f, "time",2.0f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
		iTween.MoveTo(panelTheme, 	iTween.Hash("x",   0 ,"delay", 0.0f, "time",1.5f, "easetype",iTween.EaseType.easeOutExpo,"space",Space.Self));
	}
	#endregion
	
	#region btnSkillLevelPanel_Level1_Beginner_Clicked
	private void btnSkillLevelPanel_Level1_Beginner_Clicked()
	{
		// Unlike the theme handlers, the skill-level handlers do not check the alert flag.
		if(!_isloadingNextLevel)
		{
			_isloadingNextLevel = true;
			
			// The timer option is the countdown length in minutes, 3 for beginner, 2 for
			// intermediate and 1 for pro, matching the cases ReverseTimer reads.
			PlayerPrefs.SetInt("_kTimerOption",3);
			paneSkillLevel_lbl_loading.enabled = true;
			
			// Loads the scene stored by the theme button; if no theme has set it, the default of 5
			// from Start is used.
			Application.LoadLevel(_levelToLoad);
		}
	}
	#endregion

	#region btnSkillLevelPanel_Level2_Intermediate_Clicked
	private void btnSkillLevelPanel_Level2_Intermediate_Clicked()
	{
		if(!_isloadingNextLevel)
		{
			_isloadingNextLevel = true;
			
			PlayerPrefs.SetInt("_kTimerOption",2);
			paneSkillLevel_lbl_loading.enabled = true;
			
			Application.LoadLevel(_levelToLoad);
		}
	}
	#endregion

	#region btnSkillLevelPanel_Level3_ProSkater_Clicked
	private void btnSkillLevelPanel_Level3_ProSkater_Clicked()
	{
		if(!_isloadingNextLevel)
		{
			_isloadingNextLevel = true;
			
			PlayerPrefs.SetInt("_kTimerOption",1);
			paneSkillLevel_lbl_loading.enabled = true;
			
			Application.LoadLevel(_levelToLoad);
		}
	}
	#endregion
	#endregion /SelectLevel Panel Buttons
	#endregion /Event Handlers
}
