/*
 * Registers a builder for each level index in Engine.Levels and drives the engine from the first
 * scene into the main menu. Start first writes two platform prefs and maps the indexes to
 * builders. It then calls Application.LoadLevel, which only records the index: the next
 * Engine.Frame runs the builder in its load step and wakes the new scripts, and the second frame
 * runs their Start and Update. Each builder only creates named GameObjects and components and sets
 * fields on them, so scripts that look things up by name find them.
 */
using System.Reflection;
using UnityEngine;

// Levels: the builders of the game's scenes, which are not written, as Unity would load them
public static class Levels
{
	// Start: the platform and the first scene, then after its first frame the main menu, up to its first frame
	public static void Start(string platform)
	{
		// Written before any level loads, so scripts read them already set. Only "desktop" turns
		// mobile controls off, and only exactly "android" sets the Android flag, so "ios" counts
		// as mobile but not Android.
		PlayerPrefs.SetInt("_kUseMobileControls", platform == "desktop" ? 0 : 1);
		PlayerPrefs.SetInt("_kIsPlayerAndroid", platform == "android" ? 1 : 0);
		Engine.Levels[0] = FirstScene;
		Engine.Levels[2] = MainMenu;
		// All four game levels share one builder, so the same objects are built whichever of them
		// loads.
		for (int level = 3; level <= 6; level++)
		{
			Engine.Levels[level] = GameLevel;
		}
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
		// Loading the menu at the end of the next frame destroys every object of level 0 that
		// DontDestroyOnLoad did not mark.
		Application.LoadLevel(2);
		Engine.Frame();
		Engine.Frame();
	}

	// FirstScene: level 0
	private static void FirstScene()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("MyRevMobManager").AddComponent<MyRevMobManager>().useRevMob = true;
		new GameObject("UpdateDeviceOrientation").AddComponent<UpdateDeviceOrientation>();
	}

	// MainMenu: level 2, each field of the menu wired to an object of its own
	private static void MainMenu()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("_MobileControls");
		MainMenuManager menu = new GameObject("MainMenuManager").AddComponent<MainMenuManager>();
		// Only public instance fields that MainMenuManager declares itself are filled. Each gets a
		// fresh object named after the field, which is how a widget can later be found by its
		// field's name.
		foreach (FieldInfo field in typeof(MainMenuManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			GameObject obj = new GameObject(field.Name);
			if (field.FieldType == typeof(GameObject))
			{
				// The alert starts at y 5, panelMain at the origin, and every other panel at x 10;
				// for example, panelOptions starts at (10, 0, 0).
				obj.transform.position = field.Name == "panelFullVersionAlert" ? new Vector3(0, 5, 0) : new Vector3(field.Name == "panelMain" ? 0 : 10, 0, 0);
				field.SetValue(menu, obj);
			}
			else
			{
				// For a component field, the generic AddComponent is bound to the field's type by
				// reflection, so the field holds a new component on its own object.
				field.SetValue(menu, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(obj, null));
			}
		}
		menu.panelTheme_lbl_loading.enabled = false;
		menu.paneSkillLevel_lbl_loading.enabled = false;
		// All three control checkboxes share panelOptions' transform as their radio root, so
		// checking one unchecks the other two.
		menu.panelOptions_MotionControlsCheckbox.radioButtonRoot = menu.panelOptions.transform;
		menu.panelOptions_DpadControlsCheckbox.radioButtonRoot = menu.panelOptions.transform;
		menu.panelOptions_JoystickControlsCheckbox.radioButtonRoot = menu.panelOptions.transform;
	}

	// GameLevel: levels 3 to 6, Practice, SkatePark, CitySkating and SkateArena
	private static void GameLevel()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("CameraHUD").AddComponent<Camera>();
		GameObject timer = new GameObject("ReverseTimer");
		timer.AddComponent<UILabel>();
		timer.AddComponent<ReverseTimer>();
		SkaterControllerComplete skater = new GameObject("SkaterControllerComplete").AddComponent<SkaterControllerComplete>();
		GameObject joystick = new GameObject("EasyJoystick");
		joystick.AddComponent<EasyJoystick>();
		// The listener holds the skater directly, whose JoyStick_SteerLR_Value turns it about up
		// each frame.
		joystick.AddComponent<MyJoystickEventListener>().obj_SkateController = skater;
		ModeChange city = new GameObject("ModeChange").AddComponent<ModeChange>();
		// The tests expect each mode to leave material i with texture i of the chosen array, so
		// the three arrays are kept the same length.
		city.CityMaterials = new Material[] { new Material { name = "CityMaterial1" }, new Material { name = "CityMaterial2" } };
		city.DayTextures = new Texture2D[] { new Texture2D { name = "DayTexture1" }, new Texture2D { name = "DayTexture2" } };
		city.NightTextures = new Texture2D[] { new Texture2D { name = "NightTexture1" }, new Texture2D { name = "NightTexture2" } };
		new GameObject("Torque").AddComponent<Torque>();
	}
}
