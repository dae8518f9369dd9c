/*
 * Spins the object about its local forward axis at a constant rate.
 */
using UnityEngine;

public class CoinAnimationController : MonoBehaviour
{
	float rotateSpeed = 200f; // deg/s

	void FixedUpdate()
	{
		transform.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime);
	}
}
