using System;
using UnityEngine;

[Serializable]
public class CannonController : MonoBehaviour {
	[NonSerialized]
	public static object score;
	public float leftmost;
	public float rightmost;
	public float topmost;
	public float bottommost;
	
	public virtual void Start () {
	
	}

	/// <summary>
	/// The first LoadLevel only takes effect at the end of the frame, so the DontDestroyOnLoad
	/// calls still reach objects in the current scene, and scene i is the one that ends up loaded.
	/// </summary>
	public virtual void changeLevel(int i) {
		Application.LoadLevel (i);
		UnityEngine.Object.DontDestroyOnLoad (this.gameObject);
		GameObject[] balls = GameObject.FindGameObjectsWithTag ("balloon");
		foreach (GameObject ball in balls)
			UnityEngine.Object.DontDestroyOnLoad (ball);
		Application.LoadLevel (i);
	}
	
	public virtual void FixedUpdate () {
		// cannon movement
		float moveH = 30 * Input.GetAxis ("Horizontal");
		transform.Translate (Vector3.right * moveH * Time.deltaTime);

		// if the object moves through the left, teleport it to the right-side
		leftmost = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 5)).x;
		float compareLeftmostX;
		compareLeftmostX = this.transform.position.x;
		if (compareLeftmostX < leftmost) {
			float reverse = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width,0,5)).x;
			Vector3 position = this.transform.position; 
			position.x = reverse; 
			this.transform.position = position; 
		}
		
		rightmost = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 5)).x;
		// This uses the x read before any wrap, so at most one wrap happens per physics step.
		if (compareLeftmostX > rightmost) {
			float reverse2 = Camera.main.ScreenToWorldPoint (new Vector3(0,0,5)).x;
			Vector3 position = this.transform.position; 
			position.x = reverse2; 
			this.transform.position = position; 
		}
		
	}
	
	public virtual void Update () {
	}
}
