/*
 * Only holds rotation speed and bound fields; Start and Update are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class BirdController : MonoBehaviour {
	public int rotationSpeed;
	public float leftmost;
	public float rightmost;

	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	}
}
