using System;
using UnityEngine;

[Serializable]
public class BallGenerator : MonoBehaviour {
	public Rigidbody balls;
	public int generateDelayInSeconds;
	private GameObject randomPos;
	public int runtimeInSeconds;

	public virtual void Start() {
		
		// A delay of 0 spawns only once, since Unity does not repeat with a zero interval.
		InvokeRepeating ("generateBalls", 0, generateDelayInSeconds);
		runtimeInSeconds = (int) Time.time;
	}
	
	public virtual void generateBalls() {
		Rigidbody balloons ;
		balloons = (Rigidbody) Instantiate (balls, transform.position, transform.rotation); // spawns a new balloon

		// These corners use z = 0 as the distance from the camera; with a perspective camera every
		// corner maps to the camera position, so the ranges collapse.
		float bottomEdge = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0)).y; // get the bottom edge of the screen
		float topEdge = Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0)).y; // gets the top of the screen

		float leftEdge = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0)).x; // gets the left edge of the screen
		float rightEdge = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x; // gets the right edge of the screen

		// Need to set the random along the width using a range in the X
		float randomH = UnityEngine.Random.Range (leftEdge, rightEdge);
		Vector3 position = balloons.gameObject.transform.position;
		position.x = randomH;
		balloons.gameObject.transform.position = position;
		
		// Need to set a height position, thus retrieving it from the accessible range of top and bottom
		float randomV = UnityEngine.Random.Range (bottomEdge, topEdge);
		Vector3 position2 = balloons.gameObject.transform.position;
		position2.y = randomV;
		balloons.gameObject.transform.position = position2;

		// Need to set a Z limit in order to make the balloons visible
		int z_limit = 5;
		Vector3 position3 = balloons.gameObject.transform.position;
		position3.z = z_limit;
		balloons.gameObject.transform.position = position3;
		


	}
	
	public virtual void Update () {
	
	}
}
