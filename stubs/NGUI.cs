// Stand-in for the NGUI widgets that the menu and the timer use: their values only, nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;
	private bool _isChecked;

	// isChecked: checking one unchecks the others with the same radioButtonRoot
	public bool isChecked
	{
		get
		{
			return _isChecked;
		}
		set
		{
			foreach (GameObject obj in Engine.Objects)
			{
				UICheckbox other = obj.GetComponent<UICheckbox>();
				if (value && radioButtonRoot && other && other.radioButtonRoot == radioButtonRoot)
				{
					other._isChecked = false;
				}
			}
			_isChecked = value;
		}
	}
}
