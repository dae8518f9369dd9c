/*
 * Shows the character unlocked at the end of a run. AnimateIntro first fills the screen from
 * LevelController.ReturnUnlockedCharacter and then plays the show tween, while the exit callback
 * returns to the End layout. Each character has its own texture and description label, and the
 * code keeps only one description label enabled at a time.
 */
using UnityEngine;

public class InterfaceUnlockLayout : MonoBehaviour, InterfaceLayoutScreen {
	
	public UITweener showLayoutTweener;
	
	public Texture2D baduTexture;
	public Texture2D neoTexture;
	public Texture2D icoTexture;
	public Texture2D babuTexture;
	public Texture2D zoioTexture;
	public Texture2D jijoTexture;
	public Texture2D balumTexture;
	
	public UITexture charTexture;
	public UILabel charLabel;
	public UILabel charSpecialLabel;
	
	/// <summary>
	/// Holds the description label shown last, so that the next call can hide it before enabling
	/// another.
	/// </summary>
	public UILabel currentCharDescriptionLabel;
	
	public UILabel baduDescriptionLabel;
	public UILabel neoDescriptionLabel;
	public UILabel icoDescriptionLabel;
	public UILabel babuDescriptionLabel;
	public UILabel zoioDescriptionLabel;
	public UILabel jijoDescriptionLabel;
	public UILabel balumDescriptionLabel;
	
	public void Init() {
	}
	
	public void SetCharDescription() {
		
		Character character = Singleton<LevelController>.Instance.ReturnUnlockedCharacter();
		
		// With no unlocked character, the previous texture and text are left as they were.
		if(character == Character.Null) {
			return;
		}

		charLabel.text = character.ToString().ToUpper();
		
		// Hides the label enabled by an earlier call before a new one is chosen.
		if(currentCharDescriptionLabel != null) {
			currentCharDescriptionLabel.enabled = false;
		}

		// Each case sets the texture, description label and special text for one character. A
		// value without a case keeps the previous label, which is enabled again below.
		switch(character) {
			case Character.Badu :
			
				currentCharDescriptionLabel = baduDescriptionLabel;

				charTexture.mainTexture = baduTexture;
				charSpecialLabel.text = "2x moedas";
				break;
			case Character.Neo :
				
				currentCharDescriptionLabel = neoDescriptionLabel;
			
				charTexture.mainTexture = neoTexture;
				charSpecialLabel.text = "Camera lenta";
				break;
			case Character.Ico :
			
				currentCharDescriptionLabel = icoDescriptionLabel;
			
				charTexture.mainTexture = icoTexture;
				charSpecialLabel.text = "Continuar mais uma vez";
				break;
			case Character.Babu :
				
				currentCharDescriptionLabel = babuDescriptionLabel;
			
				charTexture.mainTexture = babuTexture;
				charSpecialLabel.text = "Atrais moedas";
				break;
			case Character.Zoio :
				
				currentCharDescriptionLabel = zoioDescriptionLabel;
			
				charTexture.mainTexture = zoioTexture;
				charSpecialLabel.text = "Pulo alto";
				break;
			case Character.Jijo :
				
				currentCharDescriptionLabel = jijoDescriptionLabel;
			
				charTexture.mainTexture = jijoTexture;
				charSpecialLabel.text = "+20% de moedas";
				break;
			case Character.Balum :
				
				currentCharDescriptionLabel = balumDescriptionLabel;
			
				charTexture.mainTexture = balumTexture;
				charSpecialLabel.text = "Escudo";
				break;
			
		}
		
		if(currentCharDescriptionLabel != null) {
			currentCharDescriptionLabel.enabled = true;
		}
		
	}
	
	public void AnimateIntro() {
		SetCharDescription();
		
		showLayoutTweener.enabled = true;
		showLayoutTweener.PlayForward();
	}
	public void AnimateExit() {
		showLayoutTweener.PlayReverse();
	}
	
	public void Tick() {
		
	}
	
	public void Exit_Callback() {
		Singleton<InterfaceController>.Instance.ShowLayout(LayoutScreen.End);
	}
	
}
