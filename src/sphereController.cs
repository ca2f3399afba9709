using System;
using UnityEngine;

[Serializable]
public class sphereController : MonoBehaviour {
	public static int ballonsPopped;

	public virtual void OnCollisionEnter (Collision collision) {
		// only balloons pop; a bird or anything else the shot touches stays
		if (collision.gameObject.tag == "balloon") {
			Destroy (collision.gameObject);
			ballonsPopped++;
		}
	}
}
