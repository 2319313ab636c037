/*
 * Applies the saved music and effects volumes to MasterAudio, then makes a leading run of the
 * level buttons clickable based on saved progress. Which progress key is read depends on the
 * stored car name. The remaining public methods each log a message and load a scene by name: one
 * per numbered level, plus one that returns to the vehicle selection scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelSelection : MonoBehaviour {
	
	
	/// <summary>
	/// Buttons in play order, so index i is level i+1. Each element needs a Button component, or
	/// the GetComponent access throws.
	/// </summary>
	public GameObject[] Levels;

	public static int LevelCompleted;
	
	string player_name;

	// Use this for initialization
	void Start () {
		
		// PlayerPrefs.GetFloat returns 0 for a missing key. MainMenuBttn_Click seeds both keys to
		// 1 on first launch.
		MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("VolumeLevel");
		MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("SFXVolumeLevel");
		
		player_name = PlayerPrefs.GetString ("Carname");
		
		// Every button is disabled first, so only the unlocked prefix ends up clickable whatever
		// the scene's own settings are.
		for(int i=0;i<Levels.Length;i++)
		{
			Levels[i].GetComponent<Button>().interactable=false;
		}
		
		// Picks the progress key by car name. A missing name reads as an empty string and falls
		// through to the general "LevelCompleted" key. For example, a saved Car2Level of 4 enables
		// Levels[0] through Levels[4].
		if(player_name=="car1")
			{
				// The bound is inclusive. A saved value of 0 unlocks only the first level, and 2
				// unlocks the first three. Past the last level every level is open.
				for(int i=0;i<=PlayerPrefs.GetInt("Car1Level") && i<Levels.Length;i++)
				{
				Levels[i].GetComponent<Button>().interactable=true;
				}
			}
			
			else if(player_name=="car2")
			{
				for(int i=0;i<=PlayerPrefs.GetInt("Car2Level") && i<Levels.Length;i++)
				{
					Levels[i].GetComponent<Button>().interactable=true;
				}
			}
		
			else if(player_name=="car3")
			{
				for(int i=0;i<=PlayerPrefs.GetInt("Car3Level") && i<Levels.Length;i++)
				{
					Levels[i].GetComponent<Button>().interactable=true;
				}
			}
		
			else
			{
				// Reads the saved preference, not the static LevelCompleted field.
				for(int i=0;i<=PlayerPrefs.GetInt("LevelCompleted") && i<Levels.Length;i++)
				{
					Levels[i].GetComponent<Button>().interactable=true;
				}
			}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Loads by scene name, so a scene with this exact name must be in the build.
	/// </summary>
	public void Level1()
	{	
		Debug.Log("Load Level 1");
		Application.LoadLevel ("Level1");
	}
	
	public void Level2()
	{
		Debug.Log("Load Level 2");
		Application.LoadLevel ("Level2");
	}
	
	public void Level3()
	{
		Debug.Log("Load Level 3");
		Application.LoadLevel ("Level3");
	}
	
	public void Level4()
	{
		Debug.Log("Load Level 4");
		Application.LoadLevel ("Level4");
	}
	
	public void Level5()
	{
		Debug.Log("Load Level 5");
		Application.LoadLevel ("Level5");
	}
	
	public void Level6()
	{
		Debug.Log("Load Level 6");
		Application.LoadLevel ("Level6");
	}
	
	public void Level7()
	{
		Debug.Log("Load Level 7");
		Application.LoadLevel ("Level7");
	}
	
	public void Level8()
	{
		Debug.Log("Load Level 8");
		Application.LoadLevel ("Level8");
	}
	
	public void Level9()
	{
		Debug.Log("Load Level 9");
		Application.LoadLevel ("Level9");
	}
	
	public void Level10()
	{
		Debug.Log("Load Level 10");
		Application.LoadLevel ("Level10");
	}
	
	public void Level11()
	{
		Debug.Log("Load Level 11");
		Application.LoadLevel ("Level11");
	}
	
	public void Level12()
	{
		Debug.Log("Load Level 12");
		Application.LoadLevel ("Level12");
	}
	
	public void Level13()
	{
		Debug.Log("Load Level 13");
		Application.LoadLevel ("Level13");
	}
	
	public void Level14()
	{
		Debug.Log("Load Level 14");
		Application.LoadLevel ("Level14");
	}
	
	public void Level15()
	{
		Debug.Log("Load Level 15");
		Application.LoadLevel ("Level15");
	}
	
	public void Level16()
	{
		Debug.Log("Load Level 16");
		Application.LoadLevel ("Level16");
	}
	
	public void Level17()
	{
		Debug.Log("Load Level 17");
		Application.LoadLevel ("Level17");
	}
	
	public void Level18()
	{
		Debug.Log("Load Level 18");
		Application.LoadLevel ("Level18");
	}
	
	public void Level19()
	{
		Debug.Log("Load Level 19");
		Application.LoadLevel ("Level19");
	}
	
	public void Level20()
	{
		Debug.Log("Load Level 20");
		Application.LoadLevel ("Level20");
	}
	
	/// <summary>
	/// Leaves level selection for the vehicle selection scene.
	/// </summary>
	public void LevelSelection_Back()
	{	
		Debug.Log("Load Velect Selection Screen");
		Application.LoadLevel ("VehicleSelect");
	}

}
