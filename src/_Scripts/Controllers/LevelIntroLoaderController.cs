/*
 * Plays the startup sequence. After 2 seconds it starts the loading texture tween, 1.5 seconds
 * later it begins loading the Game scene asynchronously, and each frame it stretches
 * loadingScaleObject along x to show progress.
 */
using UnityEngine;
using System.Collections;

public class LevelIntroLoaderController : MonoBehaviour {
	
	public UITweener mirevelLogoTextureTween;
	public Transform loadingScaleObject;
	public UITweener loadingTextureTween;
	
	private float loadProgress = 0.0f;
	
	void Start () {
		StartCoroutine(ShowMirevelScreen());
	}
	
   IEnumerator ShowMirevelScreen() {
	   	yield return new WaitForSeconds(2.0f);
		
		loadingTextureTween.enabled = true;
		loadingTextureTween.Play();
				
		yield return new WaitForSeconds(1.5f);
		
		StartCoroutine(ShowLoadingScreen());
   	}
	
	IEnumerator ShowLoadingScreen() {
	   	AsyncOperation async = Application.LoadLevelAsync("Game");
	   	while (!async.isDone) {
			loadProgress = async.progress;
			
			// Progress is shifted up by 0.1 and capped at 1, so a reported 0.5 gives a bar scale
			// of 0.6.
			loadProgress += 0.1f;
			
			if(loadProgress > 1.0f) {
				loadProgress = 1.0f;
			}
						
			Debug.Log("loadProgress=" + loadProgress);
			
			loadingScaleObject.transform.localScale = new Vector3(loadProgress, loadingScaleObject.transform.localScale.y,loadingScaleObject.transform.localScale.z);			
			
			yield return null;
		}
		
	}
	
	void Update () {
		
	}
	
}
