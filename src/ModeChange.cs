/*
 * Swaps the main texture of every material in CityMaterials between day and night sets, exposing
 * the instance through a static field set in Start.
 */
using UnityEngine;

public class ModeChange : MonoBehaviour {

	public static ModeChange _obj_ModeChange;
	
	// Public Fields
	public Material[] CityMaterials;
	
	public Texture2D[] NightTextures;
	public Texture2D[] DayTextures;
	
	private int _counter;
	
	// Use this for initialization
	private void Start () 
	{
		_obj_ModeChange = this;
	}
	
	// Set SetMode_Day
	public void SetMode_Day()
	{
		_counter = 0;
		
		foreach(Material _mat in CityMaterials)
		{
			// Materials and textures pair by index, so each texture array needs at least as many
			// entries as CityMaterials.
			_mat.mainTexture = DayTextures[_counter];
			_counter++;
		}
	}

	// Set SetMode_Night
	public void SetMode_Night()
	{
		_counter = 0;
		
		foreach(Material _mat in CityMaterials)
		{
			_mat.mainTexture = NightTextures[_counter];
			_counter++;
		}
	}}
