/*
 * Charges a shot while space is held and fires a bullet from the cannon when space is released.
 */
using System;
using UnityEngine;

[Serializable]
public class CannonShootingController : MonoBehaviour {
	public Rigidbody sphere;
	public Rigidbody bulletBoost;
	private float amountOfForce;

	public virtual void Start () {
	
	}
	
	public virtual void Update () {
		if (Input.GetKey ("space")) {
			// Charge counts seconds held, so half a second gives 0.5 * 5000 = 2500 force; it
			// resets the frame after release.
			amountOfForce += Time.deltaTime;
		} else if (Input.GetKeyUp ("space")) { 
			Rigidbody bullet = null;
			// Holding Z at release spawns the boosted prefab instead of the plain sphere.
			if (Input.GetKey (KeyCode.Z)) {
				bullet = (Rigidbody)Instantiate (bulletBoost, new Vector3 (transform.position.x, transform.position.y, 5), transform.rotation);
				bullet.AddRelativeForce (Vector3.up * amountOfForce * 5000);
				
			} else {
				bullet = (Rigidbody)Instantiate (sphere, new Vector3 (transform.position.x, transform.position.y, 5), transform.rotation);
				bullet.AddRelativeForce (Vector3.up * amountOfForce * 5000);
			}
		} else
			amountOfForce = 0;
	}
	
}
