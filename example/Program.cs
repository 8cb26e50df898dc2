/*
 * Runs the game from a console. Levels.Start builds the menu; then each typed line becomes one
 * change to the game, one frame runs, and every live object is printed. A line that throws,
 * through a missing word, an unknown object or a bad number, prints a notice and still gets its
 * frame. Held keys are cleared after each frame. The loop ends at end of input or once the game
 * calls Application.Quit, and the prefs are saved on the way out.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Program: the start, which does Unity's part: builds the levels, runs the frames and takes typed commands
public static class Program
{
	// Main: dotnet run --project example [android|ios|desktop]
	public static void Main(string[] args)
	{
		// With no argument, the platform is android.
		Levels.Start(args.Length > 0 ? args[0] : "android");
		Show();
		string line;
		while (!Engine.QuitAsked && (line = Console.ReadLine()) != null)
		{
			try
			{
				// Empty pieces are dropped, so extra spaces are harmless; a blank line leaves no
				// words, and words[0] throws into the catch.
				Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception)
			{
				Console.WriteLine("Can't follow: " + line);
			}
			// The frame runs even after a failed command, and "wait 1" gives 61 frames in all: 60
			// from Run (1 / (1/60)) plus this one.
			Engine.Frame();
			// A key typed on a line is therefore seen by that line's frames only.
			Input.keysHeld.Clear();
			Show();
		}
		// Saving here too keeps the prefs when input ends without Application.Quit.
		PlayerPrefs.Save();
	}

	// Command: one typed line
	private static void Command(string[] words)
	{
		switch (words[0])
		{
		case "wait":
			Engine.Run(Number(words[1]));
			break;
		case "check":
			// Anything other than exactly "on" unchecks, and setting the property runs the
			// radio-group unchecking.
			Find(words[1]).GetComponent<UICheckbox>().isChecked = words[2] == "on";
			break;
		case "slide":
			Find(words[1]).GetComponent<UISlider>().sliderValue = Number(words[2]);
			break;
		case "stick":
			Find("EasyJoystick").GetComponent<EasyJoystick>().JoystickAxis = new Vector2(Number(words[1]), Number(words[2]));
			break;
		case "key":
			// Enum.Parse is case-sensitive here, so only None, Escape or Home are accepted.
			Input.keysHeld.Add(Enum.Parse<KeyCode>(words[1]));
			break;
		case "turn":
			Input.deviceOrientation = Enum.Parse<DeviceOrientation>(words[1]);
			break;
		case "pref":
			PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
			break;
		default:
			// Any other first word names an object; the second word is the message, and an
			// optional third word is passed as its string argument.
			Find(words[0]).SendMessage(words[1], words.Length > 2 ? words[2] : null);
			break;
		}
	}

	// Find: the object named, or it can't be followed
	private static GameObject Find(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException(name);
	}

	// Number
	private static float Number(string word)
	{
		// Invariant culture, so "0.5" parses the same whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// Show: what a player would see, briefly
	private static void Show()
	{
		Console.WriteLine("Level " + Application.loadedLevel);
		foreach (GameObject obj in Engine.Objects)
		{
			string line = "  " + obj.name;
			// A zero position or rotation is left out to keep each line short.
			line += obj.transform.position.Equals(new Vector3()) ? "" : " at " + obj.transform.position;
			line += obj.transform.eulerAngles.Equals(new Vector3()) ? "" : " turned " + obj.transform.eulerAngles;
			UILabel label = obj.GetComponent<UILabel>();
			line += label && label.enabled ? " \"" + label.text + "\"" : "";
			UICheckbox checkbox = obj.GetComponent<UICheckbox>();
			line += checkbox ? (checkbox.isChecked ? " [x]" : " [ ]") : "";
			UISlider slider = obj.GetComponent<UISlider>();
			line += slider ? " " + slider.sliderValue.ToString(CultureInfo.InvariantCulture) : "";
			line += obj.camera ? " rect " + obj.camera.rect : "";
			ModeChange city = obj.GetComponent<ModeChange>();
			// Each material is shown with its texture's name, which is blank while no texture is
			// set.
			line += city ? " " + string.Join(", ", city.CityMaterials.Select(m => m.name + " " + m.mainTexture?.name)) : "";
			Console.WriteLine(line);
		}
		Console.WriteLine("  Sound " + AudioListener.volume + (AudioListener.pause ? " paused" : "") + ", screen " + Screen.orientation
			+ (Engine.OpenedURL != null ? ", opened " + Engine.OpenedURL : "") + (Engine.QuitAsked ? ", quit" : ""));
	}
}
