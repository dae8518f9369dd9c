/*
 * Settings screen that slides in with its background, then shows the audio mute state and the
 * quality level as off-toggle sprites. Each toggle callback flips the setting in its owning
 * controller and then re-reads it, so the sprite follows the controller's state rather than a
 * local copy.
 */
using UnityEngine;

public class InterfaceLayoutSettings : MonoBehaviour, InterfaceLayoutScreen {
	
	public UITweener backgroundTweener;
	public UITweener settingsTweenPosition;
	public UISprite graphicOffToggle;
	public UISprite audioOffToggle;
	
	public void Init() {
		
	}
	
	public void Tick() {
		
	}
	
	public void AnimateIntro() {
		
		backgroundTweener.enabled = true;
		backgroundTweener.PlayForward();
		
		settingsTweenPosition.enabled = true;
		settingsTweenPosition.PlayForward();
		
		CheckAudioSettings();
		CheckQualitySettings();
		
	}
	
	public void AnimateExit() {
		
		backgroundTweener.PlayReverse();
		settingsTweenPosition.PlayReverse();
		
	}
	
	public void ToggleSound_Callback() {
		Singleton<AudioController>.Instance.ToggleNoAudio();
		CheckAudioSettings();
	}
	
	private void CheckAudioSettings() {
		if(Singleton<AudioController>.Instance.IsGameMuted()) {
			audioOffToggle.enabled = true;
			
		} else {
			audioOffToggle.enabled = false;
			
		}
	}
	
	public void ToggleQuality_Callback() {
		// Any value other than High moves to High, and High moves to Low.
		if(Singleton<GameController>.Instance.GetCurrentQualitySettings() == Quality.High) {
			Singleton<GameController>.Instance.SetQualitySettings(Quality.Low);
		} else {
			Singleton<GameController>.Instance.SetQualitySettings(Quality.High);
			
		}
		CheckQualitySettings();
	}
	
	public void CheckQualitySettings() {
		// The off sprite shows for every quality value except High.
		if(Singleton<GameController>.Instance.GetCurrentQualitySettings() == Quality.High) {
			graphicOffToggle.enabled = false;
		} else {
			graphicOffToggle.enabled = true;
		}
	}
	
	public void ExitScreen_Callback() {
		Singleton<InterfaceController>.Instance.ShowLayout(LayoutScreen.Home);
	}
	
}
