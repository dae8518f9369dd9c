/*
 * Marks an object with the pool type it belongs to.
 */
using UnityEngine;

public class LevelPoolObject : MonoBehaviour {

	public PoolType type;
     
}
