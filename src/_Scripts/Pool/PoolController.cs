/*
 * Keeps one object pool per PoolType in a static dictionary. Init creates the pools, each with an
 * initial and a block allocation. The static Spawn and Despawn route objects to the pool for their
 * type. ReclameAllPools sends every tagged coin, wall and ball back to its pool and hides the
 * specials.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolController : Singleton<PoolController> {
	
	protected PoolController() {}
	
	private static Dictionary<PoolType, PoolObjectController> Pools = new Dictionary<PoolType, PoolObjectController>(); 
	
	public void Init() {
		
		// A type not listed here has no pool, so Spawn returns null for it.
		CreatePool(PoolType.Coin, 80, 20);
		CreatePool(PoolType.ManWall, 20, 5);
		
		CreatePool(PoolType.Ambulance, 5, 5);
		CreatePool(PoolType.GolfCart, 5, 5);
				
		CreatePool(PoolType.Barrier_SlideUnder, 10, 5);
		CreatePool(PoolType.Barrier_JumpOver, 10, 5);
		CreatePool(PoolType.Barrier_SlideJump, 10, 5);
		
		CreatePool(PoolType.Container, 20, 5);
		CreatePool(PoolType.ContainerRamp, 10, 5);
		
		CreatePool(PoolType.Ball, 15, 5);
		
	}
	
	public void CreatePool(PoolType type, int initialAlloc, int blockAlloc) {
     	
		PoolObjectController pool = new PoolObjectController();
     	pool.poolType = type;
     	pool.initialAlloc = initialAlloc;
     	pool.blockAlloc = blockAlloc;
     	pool.Init();
     	
		// Dictionary.Add throws on a duplicate key, so each type can be created only once. Because
		// the dictionary is static, a second Init would throw.
		Pools.Add(type, pool);
     }
	
	public void ReclameAllPools() {
		
		// FindGameObjectsWithTag returns only active objects, so inactive ones are not touched.
		GameObject[] coins = GameObject.FindGameObjectsWithTag(GameController.ReturnStringFromTag(GameTagObject.Coin));
		RestartPoolObjects(coins);
		
		GameObject[] walls = GameObject.FindGameObjectsWithTag(GameController.ReturnStringFromTag(GameTagObject.Wall));
		RestartPoolObjects(walls);
		
		GameObject[] slideWalls = GameObject.FindGameObjectsWithTag(GameController.ReturnStringFromTag(GameTagObject.WallSlide));
		RestartPoolObjects(slideWalls);
		
		GameObject[] balls = GameObject.FindGameObjectsWithTag(GameController.ReturnStringFromTag(GameTagObject.Ball));
		RestartPoolObjects(balls);
		
		Singleton<LevelPoolController>.Instance.HideSpecials();
	}
	
	private void RestartPoolObjects(GameObject[] objects) {
		foreach(GameObject gObj in objects) {
			
			PoolObject obj = gObj.GetComponent<PoolObject>();
			
			// Objects without a PoolObject are skipped.
			if(obj) {
				obj.Despawn();
			}
			
		}
	}
	
	public void Tick() {
		
	}
	
	public static GameObject Spawn(PoolType type) {
		
		PoolObjectController poolObject;
        if (Pools.TryGetValue(type, out poolObject)){
        	return poolObject.Spawn();
        }
        return null;
	}
	
	public static void Despawn(GameObject go) {
		if (go == null) {return;}
		
		PoolObject poolObject = go.GetComponent<PoolObject>();
		
		// Objects that were not pooled are destroyed. Pooled ones go back to the pool for their
		// type, and the indexer throws if that type has no pool.
		if (poolObject == null) {
			GameObject.Destroy(go);
		}
		else {
			Pools[poolObject.poolType].Despawn(go);
		}
	}
}
