/*
 * Moves the object through its CharacterController from the horizontal and vertical input axes,
 * turned into world space and scaled by speed per second.
 */
using UnityEngine;

public class SimpleController : MonoBehaviour {
	public CharacterController controller;
	public float speed = 6.0f;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;
	void Start() {
		controller = GetComponent <CharacterController> ();
	}

	void Update() {
		moveDirection = new Vector3 (Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical"));
		moveDirection = transform.TransformDirection (moveDirection);
		moveDirection *= speed;
		// Skips Move when there is no meaningful input.
		if (moveDirection.magnitude>0.001) {
			controller.Move (moveDirection * Time.deltaTime);
		}
	}
}
