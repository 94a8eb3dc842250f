/*
 * Keeps display and input settings in PlayerPrefs. Screen mode is an int flag, resolution is two
 * ints, a default key table is stored under "Def_" keys and the active key set under plain names.
 * DetectKey returns the first KeyCode held this frame.
 */
using System;
using UnityEngine;

public class Settings : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void SaveScreenMode(int fullscreen)
	{
		// Stored as an int; LoadResolution treats any value above 0 as fullscreen.
		PlayerPrefs.SetInt("FullScreen",fullscreen);
	}

	private void SaveResolution(int x, int y)
	{
		PlayerPrefs.SetInt("Res_X",x);
		PlayerPrefs.SetInt("Res_Y",y);
	}

	/// <summary>
	/// The parameters are not read; the size comes from the saved keys, and PlayerPrefs.GetInt
	/// returns 0 for a missing key.
	/// </summary>
	private void LoadResolution(int x, int y)
	{
		bool fullscreen;
		if(PlayerPrefs.GetInt("FullScreen") > 0)
		{
			fullscreen = true;
		}else
		{
			fullscreen = false;
		}
		Screen.SetResolution(PlayerPrefs.GetInt("Res_X"),PlayerPrefs.GetInt("Res_Y"),fullscreen);
	}
	//Keys
	private void InitDefaultKeys()
	{
		// The "Def_Keys" marker is written first, so this block runs once per PlayerPrefs store;
		// the per-key HasKey checks keep any default that already exists.
		if(!PlayerPrefs.HasKey("Def_Keys"))
		{
			PlayerPrefs.SetInt("Def_Keys",1);
			// Values are stored as integer key codes, the same form DetectKey returns.
			if(!PlayerPrefs.HasKey("Def_Key_up")){PlayerPrefs.SetInt("Def_Key_up",119);}
			if(!PlayerPrefs.HasKey("Def_Key_down")){PlayerPrefs.SetInt("Def_Key_down",115);}
			if(!PlayerPrefs.HasKey("Def_Key_left")){PlayerPrefs.SetInt("Def_Key_left",97);}
			if(!PlayerPrefs.HasKey("Def_Key_right")){PlayerPrefs.SetInt("Def_Key_right",100);}
			if(!PlayerPrefs.HasKey("Def_Key_start")){PlayerPrefs.SetInt("Def_Key_start",13);}
			if(!PlayerPrefs.HasKey("Def_Key_select")){PlayerPrefs.SetInt("Def_Key_select",32);}
			if(!PlayerPrefs.HasKey("Def_Key_fire1")){PlayerPrefs.SetInt("Def_Key_fire1",323);}
			if(!PlayerPrefs.HasKey("Def_Key_skill1")){PlayerPrefs.SetInt("Def_Key_skill1",324);}

			if(!PlayerPrefs.HasKey("Def_Joy1_start")){PlayerPrefs.SetInt("Def_Joy1_start",357);}
			if(!PlayerPrefs.HasKey("Def_Joy1_select")){PlayerPrefs.SetInt("Def_Joy1_select",356);}
			if(!PlayerPrefs.HasKey("Def_Joy1_fire1")){PlayerPrefs.SetInt("Def_Joy1_fire1",350);}
			if(!PlayerPrefs.HasKey("Def_Joy1_skill1")){PlayerPrefs.SetInt("Def_Joy1_skill1",352);}
			
			if(!PlayerPrefs.HasKey("Def_Joy2_start")){PlayerPrefs.SetInt("Def_Joy2_start",377);}
			if(!PlayerPrefs.HasKey("Def_Joy2_select")){PlayerPrefs.SetInt("Def_Joy2_select",376);}
			if(!PlayerPrefs.HasKey("Def_Joy2_fire1")){PlayerPrefs.SetInt("Def_Joy2_fire1",370);}
			if(!PlayerPrefs.HasKey("Def_Joy2_skill1")){PlayerPrefs.SetInt("Def_Joy2_skill1",372);}
		}
	}

	/// <summary>
	/// Only device 0 copies the defaults into the active keys; any other value writes nothing. The
	/// copy needs InitDefaultKeys to have run first.
	/// </summary>
	private void LoadDefaultKeySet(int device)
	{
		if(PlayerPrefs.HasKey("Def_Keys"))
		{
			if(device == 0)
			{
				PlayerPrefs.SetInt("Key_up", PlayerPrefs.GetInt("Def_Key_up"));
				PlayerPrefs.SetInt("Key_down", PlayerPrefs.GetInt("Def_Key_down"));
				PlayerPrefs.SetInt("Key_left", PlayerPrefs.GetInt("Def_Key_left"));
				PlayerPrefs.SetInt("Key_right", PlayerPrefs.GetInt("Def_Key_right"));
				PlayerPrefs.SetInt("Key_start", PlayerPrefs.GetInt("Def_Key_start"));
				PlayerPrefs.SetInt("Key_select", PlayerPrefs.GetInt("Def_Key_select"));
				PlayerPrefs.SetInt("Key_fire1", PlayerPrefs.GetInt("Def_Key_fire1"));
				PlayerPrefs.SetInt("Key_skill1", PlayerPrefs.GetInt("Def_Key_skill1"));
			}
		}
	}

	/// <summary>
	/// Enum.GetValues yields the values in order of value, so the lowest held code wins; 10000 is
	/// returned when no key is held.
	/// </summary>
	private int DetectKey()
	{
		//get the first key pressed
		foreach (KeyCode kcode in Enum.GetValues(typeof(KeyCode)))
         if (Input.GetKey(kcode))
			{
				return Convert.ToInt32(kcode);
				
			}
	
		return 10000;
	}

}
