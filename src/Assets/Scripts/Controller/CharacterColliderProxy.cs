/*
 * Relays this object's trigger entries and controller hits to GameController, except hits on
 * objects tagged Tag_GameGround, so ground contact is not forwarded.
 */
using UnityEngine;

public class CharacterColliderProxy : MonoBehaviour
{
	private GameController gameController;

	private void Start()
	{
		gameController = Singleton<GameController>.Instance;
	}

	public void OnTriggerEnter(Collider other)
	{
		gameController.OnTriggerEnter(other);
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject.tag != "Tag_GameGround")
		{
			gameController.OnControllerColliderHit(hit);
		}
	}
}
