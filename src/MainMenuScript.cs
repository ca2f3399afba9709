using System;
using UnityEngine;

[Serializable]
public class MainMenuScript : MonoBehaviour {

	public GUISkin theme;
	public String playername;
	public int Score1;
	public String Name1;
	public int Score2;
	public String Name2;
	public int Score3;
	public String Name3;
	public int Score4;
	public String Name4;
	public int Score5;
	public String Name5;
	
	/// <summary>
	/// Anchors the menu to the screen position of the world origin, so the layout moves with the
	/// camera.
	/// </summary>
	public virtual void OnGUI () {
		
		float xPos;
		float yPos;
		
		// transform Given Transform-object local-to-screen space
		xPos = Camera.main.WorldToScreenPoint (new Vector3(0,0,0)).x;
		yPos = Camera.main.WorldToScreenPoint (new Vector3(0,0,0)).y;
		
		GUI.skin = theme;
		
		playername = GUI.TextField (new Rect ((xPos - 100), (yPos + 80), 200, 20), playername);
		// Saved on every GUI event, so BallController always reads the name as it was last typed.
		PlayerPrefs.SetString ("HScoreName", playername); // retrieving the playername and saving it
		if (GUI.Button (new Rect ((xPos - 70), (yPos + 110), 100, 20), "New Game!")) {
			Application.LoadLevel ("Hovedscene1");
		}
		
		// Scores are read again on every GUI pass, so the table updates without reloading the
		// scene.
		UpdateHScore(); // refreshes the high scores (see below)
		
		GUI.Label (new Rect ((xPos - 240), (yPos - 60), 600, 400), 
		           "Name: " + Name1 + " Score: " + Score1 + "\n" + 
			"Name: " + Name2 + " Score: " + Score2 + "\n" + 
			"Name: " + Name3 + " Score: " + Score3 + "\n" + 
			"Name: " + Name4 + " Score: " + Score4 + "\n" + 
			"Name: " + Name5 + " Score: " + Score5);
		
	}
	
	// the update of the HighScore from the PlayerPreferences in case the score is updated at some point
	// also have a look at OnGUI to see how its used:
	public virtual void UpdateHScore() {
		Score1 = PlayerPrefs.GetInt ("HScore0");
		Name1 = PlayerPrefs.GetString ("HScoreName0");
		
		Score2 = PlayerPrefs.GetInt ("HScore1");
		Name2 = PlayerPrefs.GetString ("HScoreName1");
		
		Score3 = PlayerPrefs.GetInt ("HScore2");
		Name3 = PlayerPrefs.GetString ("HScoreName2");
		
		Score4 = PlayerPrefs.GetInt ("HScore3");
		Name4 = PlayerPrefs.GetString ("HScoreName3");
		
		Score5 = PlayerPrefs.GetInt ("HScore4");
		Name5 = PlayerPrefs.GetString ("HScoreName4");
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {

	}
	
	public virtual void Main() {
		// Main is not a Unity message, so this runs only when something calls it explicitly.
		playername = "Please enter your name";

	}
}
