/*
 * Passes hits on walls and sliding walls, with their tag, to the character controller; all other
 * tags are ignored.
 */
using UnityEngine;

public class FrontCollisionProxy : MonoBehaviour
{
	public void OnTriggerEnter(Collider other)
	{
		GameTagObject tag = GameController.ReturnTagFromString(other.gameObject.tag);
		if(tag == GameTagObject.Wall || tag == GameTagObject.WallSlide)
		{
			Singleton<CharController>.Instance.HitWallLogic(tag, other);
		}
	}
}
