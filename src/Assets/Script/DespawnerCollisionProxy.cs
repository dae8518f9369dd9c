/*
 * Despawns pooled objects that enter this trigger.
 */
using UnityEngine;

public class DespawnerCollisionProxy : MonoBehaviour
{
	public void OnTriggerEnter(Collider other)
	{
		PoolObject po = other.gameObject.GetComponent<PoolObject>();
		if(po != null)
		{
			po.Despawn();
		} 
		else 
		{
			// A collider on a child object falls back to the nearest PoolObject above it; anything
			// else is ignored.
			po = NGUITools.FindInParents<PoolObject>(other.gameObject.transform);
			if(po != null)
			{
				po.Despawn();
			}
		}
	}
}
