/*
 * Lays out a stretch of lane from randomly chosen layout prefabs. LoadLaneRandomPrefabs moves and
 * turns the pool container to the start point, then for each chunk picks a prefab from glebasList
 * and calls LoadPrefab. LoadPrefab spawns a pooled object for every child that carries a
 * PoolObject and places it at the child's position plus the chunk offset. One chunk per lane may
 * also place one of five single special pickups, and HideSpecials deactivates all five.
 */
using UnityEngine;

public class LevelPoolController : Singleton<LevelPoolController> {
	
	private PoolController poolController;
	
	public GameObject jumpSpecialObject;
	public GameObject magnetSpecialObject;
	public GameObject slowDownSpecialObject;
	public GameObject twoXSpecialObject;
	public GameObject blockerSpecialObject;
	
	/// <summary>
	/// Layout prefabs are read as templates: their children are never instantiated, only consulted
	/// for pool type and position.
	/// </summary>
	public GameObject[] glebasList;
	private int glebasCount = 0;
	private float currentLanePosition = 0;
	private float currentGlebaSize = 0.0f;
	
	protected LevelPoolController() {}
	
	public void Init() {
		
	}
	
	public void LoadLaneRandomPrefabs(Vector3 startingPosition, float direction) {
		
		Vector3 offset = new Vector3(0, 0, 30);
		
		int chunkNumbers = 7;
		float chunkSize = 125.0f;
		int specialPosition = 3;
		
		// Sides
		if(direction == 90 || direction == 270) {
			// Lanes turned to 90 or 270 degrees get 4 chunks starting at z 15 with the special in
			// chunk 2. Other lanes get 7 chunks starting at z 30 with the special in chunk 3. Each
			// chunk lies 125 further along, so chunk 3 of a straight lane sits at z 405.
			chunkNumbers = 4;
			specialPosition = 2;
			offset.z = 15;
		}
		
		GameObject poolRootContainer = GameController.ReturnGameObjectFromTag(GameTagObject.PoolContainer);
			
		poolRootContainer.transform.position = startingPosition;
		poolRootContainer.transform.eulerAngles = new Vector3(0, direction, 0);
		
		for(int i=0; i < chunkNumbers; i++) {
			
			// Integer Random.Range excludes its upper bound, giving an index from 0 to Length - 1.
			int prefabIndex = Random.Range(0, glebasList.Length);
			
			bool hasSpecial = false;
			if(i == specialPosition) {
				hasSpecial = true;
			}
			
			LoadPrefab(glebasList[prefabIndex], offset, direction, hasSpecial);
			
			offset.z += chunkSize;
		}
		
	}
		
	public void LoadPrefab(GameObject prefab, Vector3 offset, float angle, bool hasSpecial) {
		
		float tempAngle = 0;
		
		bool hasBeenSpecial = false;
		
		foreach (Transform child in prefab.transform) {
			
			PoolObject pObj = child.gameObject.GetComponent<PoolObject>();
			
			if(pObj) {
				
				PoolType pType = pObj.poolType;
			
				GameObject go = null;
				// Spawn returns null when no pool exists for the type. Placement is then skipped,
				// but the special check below still runs.
				go = PoolController.Spawn(pType);
				
				if(go) {
					go.SetActive(true);
					
					go.transform.localPosition = child.position + offset;
					
					if(pType == PoolType.Coin) {
						go.transform.eulerAngles = new Vector3(0, 0, 0);
						go.transform.eulerAngles = new Vector3(0, tempAngle, 0);
						// Each coin in one prefab is turned 25 degrees further than the previous
						// one: 0, 25, 50 and so on.
						tempAngle += 25.0f;
						
					} else {
						switch(pType) {
							default:
								go.transform.localEulerAngles = Vector3.zero;
								break;
						}
												
					}
					
				}
				
				// Add a special randomly
				if(pType == PoolType.Special && hasSpecial == true) {
					if(!hasBeenSpecial) {
						
						// The integer range 1 to 5 picks one of the five specials. Each special is
						// a single object, so placing it again moves the one already shown.
						int randSpecialNum = Random.Range(1, 6);
						
						Debug.Log("randSpecialNum=" + randSpecialNum);
						
						switch(randSpecialNum) {
							
							case 1 :
								jumpSpecialObject.SetActive(true);
								jumpSpecialObject.transform.localPosition = child.position + offset;
								break;
							case 2 :
								magnetSpecialObject.SetActive(true);
								magnetSpecialObject.transform.localPosition = child.position + offset;
								break;
							case 3 :
								slowDownSpecialObject.SetActive(true);
								slowDownSpecialObject.transform.localPosition = child.position + offset;
								break;
							case 4 :
								twoXSpecialObject.SetActive(true);
								twoXSpecialObject.transform.localPosition = child.position + offset;
								break;
							case 5 :
								blockerSpecialObject.SetActive(true);
								blockerSpecialObject.transform.localPosition = child.position + offset;
								break;
						}
						
						// Only the first Special child of the prefab gets a pickup.
						hasBeenSpecial = true;
					}
					
				}
				
				
			}
			
		}
	}
	
	public void HideSpecials() {
		jumpSpecialObject.SetActive(false);
		slowDownSpecialObject.SetActive(false);
		magnetSpecialObject.SetActive(false);
		twoXSpecialObject.SetActive(false);
		blockerSpecialObject.SetActive(false);
	}
	
	public void CoinCollisionHit(GameObject coin) {
		
		PoolController.Despawn(coin);
		
	}
	
}
