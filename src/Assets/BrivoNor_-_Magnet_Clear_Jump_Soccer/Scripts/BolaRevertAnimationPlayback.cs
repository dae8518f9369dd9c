using UnityEngine;

public class BolaRevertAnimationPlayback : MonoBehaviour 
{
	public BolaRevertAnimationPlayback()
	{
		
	}
	/// <summary>
	/// Clears bola_hit only when an Animator is attached; the collider is re-enabled either way.
	/// </summary>
	public void BolaRevertAnimation()// this is a fucntion in animation, to revert all changes back of previous collision
	{
		
		Animator anim = this.gameObject.GetComponent<Animator> ();
		if(anim)
			anim.SetBool("bola_hit",false);

		SphereCollider scoll = this.gameObject.GetComponent<SphereCollider> ();
		scoll.enabled = true;
}
}
