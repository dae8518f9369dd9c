/*
 * Spins its object by one degree about the local z axis on every physics step.
 */
using UnityEngine;

public class KeepTurning : MonoBehaviour {
	
	void FixedUpdate() {
		transform.Rotate(0, 0, 1);
	}
	
}
