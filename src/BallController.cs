using System;
using UnityEngine;

[Serializable]
public class BallController : MonoBehaviour {
	public int rotationSpeed;
	private int amountToMoveH;
	private int amountToMoveV;
	public int runtimeInSeconds;
	public Material[] ballonMaterials;
	public float screenHeightThird;
	public int color;
	public String playername;
	public bool hit;
	
	public virtual void Start () {
		playername = PlayerPrefs.GetString("HScoreName");
		// Random.Range with ints excludes the max, so each speed is 0 to 4; a 0 means the balloon
		// never moves on that axis.
		amountToMoveH = UnityEngine.Random.Range (0, 5);
		amountToMoveV = UnityEngine.Random.Range (0, 5);

		// Integer division happens before the float conversion, so a 1080 px screen gives 360 and
		// a 1081 px screen also gives 360.
		screenHeightThird = Screen.height/3; // returns the screen height in PX, then it can be devide by 3 to  know where we've shot the arrow

		hit = false;
		color = 0; // no color

	}
	
	public virtual void Update () {
		float move = rotationSpeed * Time.deltaTime;
		transform.Rotate (Vector3.forward * move);

		runtimeInSeconds = (int) Time.time; // seconds since the game started

		// Desicion Tree
		// Sort of Color change
		float translate = amountToMoveV * Time.deltaTime;
		transform.Translate (Vector3.up * translate, Space.World);
		if (hit == false) {
			// The bottom third matches neither branch, so the balloon keeps whatever material it
			// already has there.
			if (Camera.main.WorldToScreenPoint (transform.position).y > (2 * screenHeightThird)) {
				renderer.material = ballonMaterials [0];
				color = 1; // green
			} else if (Camera.main.WorldToScreenPoint (transform.position).y > screenHeightThird) {
				renderer.material = ballonMaterials [1];
				color = 2; // yellow
			}
		}
		// moves the balloons along the X axis once the runtime is at least 20 seconds beyond the time since the level was loaded
		if (runtimeInSeconds >= (20 + Time.timeSinceLevelLoad)) {
			float translate2 = amountToMoveH * Time.deltaTime;
			transform.Translate(Vector3.left * translate2, Space.World);

		}

	}
	public virtual void OnBecameInvisible() {
		Destroy(this.gameObject); // destroys the ballon when we cannot see it (out of the bounds of the camera
	}
	public virtual void OnBecameVisible(){

	}
}
