/*
 * Tilts the barrel about its forward axis at up to 30 degrees per second from Vertical input.
 */
using System;
using UnityEngine;

[Serializable]
public class CannonBarrelController : MonoBehaviour {

	public virtual void Start () {
	
	}
	
	public virtual void Update () {
		float move = 30 * Input.GetAxis ("Vertical");
		transform.Rotate (Vector3.forward * move * Time.deltaTime);
	}
}
