/*
 * Runs a timed sequence of scenes and records scores in PlayerPrefs. Each frame Update computes
 * the seconds left in the current scene and, outside scene 0, moves to the next scene when they
 * run out. After scene 3, Win stores the sphereController.ballonsPopped score in a five-slot
 * ranked table and a per-name record, reloads scene 0 and removes this component. OnGUI draws the
 * name, time left and score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class timeController : MonoBehaviour
{
	public int runtimeInSeconds;

	public string playername;

	public GUISkin theme;

	public int secondsPerLevel = 20;

	private int timeLeft;

	public virtual void Start()
	{
		playername = PlayerPrefs.GetString("HScoreName");
	}

	public virtual void Update()
	{
		runtimeInSeconds = (int)Time.time;
		// Both values are truncated: with 20 seconds per level, 19.9 seconds gives 20 - 19 = 1,
		// and only at 20.0 does it reach 0.
		timeLeft = secondsPerLevel - (int)Time.timeSinceLevelLoad;
		// Scene 0 never times out.
		if (Application.loadedLevel > 0)
		{
			if (timeLeft < 1)
			{
				LoadNextLevel();
			}
		}
	}

	public virtual void Win()
	{
		AddScore(playername, sphereController.ballonsPopped);
		SaveScore();
		Application.LoadLevel(0);
		UnityEngine.Object.Destroy(this);
	}

	public static void SaveScore()
	{
		string[] names = PlayerPrefsX.GetStringArray("Names");
		List<int> scores = new List<int>();
		int score = sphereController.ballonsPopped;
		string currentName = PlayerPrefs.GetString("HScoreName");
		int nameFound = 0;
		int index = 0;
		print(currentName);
		print("Size of listofnames " + names.Length);
		// An empty saved name skips both the name list and the per-name score.
		if (currentName != string.Empty)
		{
			int highScore = 0;
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i] == currentName)
				{
					nameFound = 1;
				}
			}
			if (nameFound == 0)
			{
				if (names.Length == 0)
				{
					print("length is 0 so I created a new array..");
					names = new string[1];
					names[0] = currentName;
					PlayerPrefsX.SetStringArray("Names", names);
				}
				else if (names.Length > 0)
				{
					string[] newNames = new string[names.Length + 1];
					for (int j = 0; j < names.Length; j++)
					{
						newNames[index] = names[j];
						index++;
					}
					newNames[index] = currentName;
					print("length is not 0 so I created another one");
					PlayerPrefsX.SetStringArray("Names", newNames);
				}
			}
			if (PlayerPrefs.HasKey("HScoreName"))
			{
				highScore = 0;
				scores.Add(score);
				int[] savedScores = PlayerPrefsX.GetIntArray(currentName);
				// Leaves highScore at the last stored entry, or 0 if there is none; only a
				// one-element array is written below.
				for (int l = 0; l < savedScores.Length; l++)
				{
					highScore = savedScores[l];
				}
				if (score > highScore)
				{
					print("Saved " + sphereController.ballonsPopped + " in array as high score...");
					PlayerPrefsX.SetIntArray(currentName, scores.ToArray());
				}
			}
		}
	}

	public virtual void OnDestroy()
	{
	}

	public virtual void LoadNextLevel()
	{
		// Scenes 1 and 2 advance; scene 3 or later ends the run through Win.
		if (Application.loadedLevel < 3)
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		else
		{
			Win();
		}
	}

	public virtual void AddScore(string name, int score)
	{
		int currentScore = score;
		string currentName = name;
		int oldScore;
		string oldName;
		int index = 0;
		// Carries the score down the five slots. Where it beats a slot by strict comparison, it
		// swaps in and carries the displaced entry on. With 50 and 30 stored and a score of 40,
		// slot 1 becomes 40, slot 2 gets 30, and slots 3 and 4 are filled with 0 and an empty
		// name.
		while (index < 5)
		{
			if (PlayerPrefs.HasKey("HScore" + index))
			{
				if (PlayerPrefs.GetInt("HScore" + index) < currentScore)
				{
					oldScore = PlayerPrefs.GetInt("HScore" + index);
					oldName = PlayerPrefs.GetString("HScoreName" + index);
					PlayerPrefs.SetInt("HScore" + index, currentScore);
					PlayerPrefs.SetString("HScoreName" + index, currentName);
					currentScore = oldScore;
					currentName = oldName;
				}
			}
			else
			{
				PlayerPrefs.SetInt("HScore" + index, currentScore);
				PlayerPrefs.SetString("HScoreName" + index, currentName);
				currentScore = 0;
				currentName = string.Empty;
			}
			index++;
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = theme;
		GUI.Label(new Rect(10f, 10f, 400f, 50f), "Name " + playername);
		GUI.Label(new Rect(400f, 10f, 400f, 50f), "Time " + timeLeft);
		GUI.Label(new Rect(800f, 10f, 400f, 50f), "Score " + sphereController.ballonsPopped);
	}

	public virtual void Main()
	{
	}
}
