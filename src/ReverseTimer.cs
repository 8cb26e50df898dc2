/*
 * Counts down the number of minutes chosen by the _kTimerOption PlayerPrefs key (0 to 3) on the
 * attached label as minutes, seconds and hundredths, raising the static timeOut flag at 00:00:00.
 * Start picks the minutes, Update adds frame time to an up-counting seconds value unless paused,
 * and the formatter turns that value into the time remaining. Other scripts reach the instance
 * through obj_ReverseTimer to pause and resume it.
 */
using UnityEngine;

public class ReverseTimer : MonoBehaviour 
{	
	// Object
	public static ReverseTimer obj_ReverseTimer;
	
	// Time Is Out
	[HideInInspector]
	public static bool timeOut = false;
	
	// Values
	private float minsToCount;
	private float secondsToCount;
	private bool show = false;
	private float sec;
	private float mins;
	private int ms;
	private int ms1;
	private bool _pauseTimer;
	private string minsStr;
	private string secStr;
	private string mSecStr;
	
	// Label
	private UILabel _lbl_Timer;
	
	// Awake
	private void Awake()
	{
		_lbl_Timer = GetComponent<UILabel>();
	}
	
	// Use this for initialization
	private void Start () 
	{
		obj_ReverseTimer = this;
		timeOut = false;
		_pauseTimer = false;
		
		if(PlayerPrefs.HasKey("_kTimerOption"))
		{
			int _timeChoice = PlayerPrefs.GetInt("_kTimerOption");
			
			switch(_timeChoice)
			{
			case 0:
				minsToCount = 0; 
				secondsToCount = 0;
				_lbl_Timer.text = "Timer  00:00:00";
				break;
			case 1:
				minsToCount = 1; 
				secondsToCount = 0;
				_lbl_Timer.text = "Timer  01:00:00";
				break;
			case 2:
				minsToCount = 2; 
				secondsToCount = 0;
				_lbl_Timer.text = "Timer  02:00:00";
				break;
			case 3:
				minsToCount = 3; 
				secondsToCount = 0;
				_lbl_Timer.text = "Timer  03:00:00";
				break;
			}
		}
		else
		{
			PlayerPrefs.SetInt("_kTimerOption",3); 
			_lbl_Timer.text = "03:00:00";
			minsToCount = 3; 
			secondsToCount = 0;
		}
		
		mins = minsToCount; 
		// sec counts up and is displayed as 59 minus itself; starting it at 59 makes the first
		// frame roll straight into the countdown.
		sec = 59-secondsToCount;
	}
	
	// Update
	private void Update()
	{				
		if (_pauseTimer == false)
		{
			RunTimer();	
		}
	}
	
	#region PauseTimer
	// PauseTimer
	public void PauseTimer()
	{
		_pauseTimer = true;
	}
	
	// ResumeTimer
	public void ResumeTimer()
	{
		_pauseTimer = false;
	}
	#endregion
	
	#region RunTimer
	private void RunTimer()
	{
		if (!show)
		{
			show = true;
			sec += Time.deltaTime; 
			R_Convert_Secs_To_Format_MMSSMM(sec);
		}
		else
		{
			sec += Time.deltaTime; 
			R_Convert_Secs_To_Format_MMSSMM(sec);
		} // if show false
	}
	#endregion
	
	// R_Convert_Secs_To_Format_MMSSMM
	private void R_Convert_Secs_To_Format_MMSSMM(float seconds)
	{	
		// Checking
		if (sec >= 59f && mins != 0)
		{
			// Borrows a minute once 59 seconds have elapsed: with option 1 the first frame turns
			// mins 1, sec 59 into mins 0, sec 0, which displays 00:59:00.
			mins--;
			sec = 0;
		}
		
		ms1 = (int)sec;
  		// Hundredths come from the fractional part: sec 12.25 gives ms 25, displayed as 100 - 25 =
  		// 75, next to (int)(59 - 12.25) = 46 seconds.
  		ms = Mathf.CeilToInt(100*(sec-ms1));
		
		// On the last minute sec is clamped to 59 and ms to 100, so the seconds and hundredths
		// fields both read 00.
		if (59f - sec < 0f)
		{
			sec = 59f;
			ms = 100;
		}
	
		if (mins < 10f)
		{
			minsStr= "0"+ mins.ToString("F0");
		}
		else
		{
			minsStr=mins.ToString("F0");
		}
		if ((59f - sec) < 10f)
		{
			secStr = "0" + ((int)(59f - sec)).ToString();
		}
		else 
		{
			secStr = ((int)(59f - sec)).ToString();
		}
		
		if ((100 - ms) % 100 < 10)
		{
			mSecStr = "0"+ ((100 - ms) % 100).ToString("F0");
		}
		else 
		{
			mSecStr = ((100 - ms) % 100).ToString("F0");
		}
		
		// With option 0 the minutes start at zero, so 00:00:00 is reached on the first frame.
		if (minsStr == "00" && secStr == "00" && mSecStr == "00")
		{
			timeOut = true;
		}
		
		_lbl_Timer.text = "Timer:  " + minsStr + ":" + secStr + ":" + mSecStr;
	}
}
