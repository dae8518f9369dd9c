/*
 * Runs at most one timed special at a time. Each Activate method goes through StartSpecial, which
 * first ends the current special, then sets its own flag or effect and plays its sound. Update
 * counts the time left down and ends the special when it reaches zero. Apart from that, once
 * StartCharacterSpecialTimer has been called, every characterSpecialCoinAmount coins give the
 * current character's own special, but only while no other special is running.
 */
using UnityEngine;

public class SpecialController : Singleton<SpecialController> {
	
	protected SpecialController() {}
	
	public bool hasJumpSpecial;
	public bool has2xSpecial;
	public bool hasEscudoSpecial;
	
	// The player's magnet trigger (Tag_Special_Magnet_Collider), off while there is no magnet
	public GameObject magnetColliderObject;
	
	// Coins of a run that give the character his own special
	public int characterSpecialCoinAmount = 50;
	public float characterSpecialTime = 10.0f;
	
	/// <summary>
	/// An enum field starts at its first value, Null, so Update does nothing until a special
	/// starts.
	/// </summary>
	private GameSpecial currentGameSpecial;
	private float currentSpecialTimeLeft;
	private bool characterSpecialTimerStarted;
	private int specialCoinCount;
	
	public void Init() {
		Reset();
	}
	
	/// <summary>
	/// DeactivateSpecials runs first, so a running special's effect is undone before the counters
	/// are cleared.
	/// </summary>
	public void Reset() {
		DeactivateSpecials();
		characterSpecialTimerStarted = false;
		specialCoinCount = 0;
	}
	
	void Update() {
		if(currentGameSpecial == GameSpecial.Null) {
			return;
		}
		
		currentSpecialTimeLeft -= Time.deltaTime;
		
		// With a 10 second special and 1/60 s frames, this is reached after about 600 frames.
		if(currentSpecialTimeLeft <= 0) {
			DeactivateSpecials();
		}
	}
	
	public GameSpecial GetCurrentGameSpecial() {
		return currentGameSpecial;
	}
	
	public float GetCurrentSpecialTimeLeft() {
		return currentSpecialTimeLeft;
	}
	
	private void StartSpecial(GameSpecial special, float time) {
		// Ending the old special first undoes its effect: a magnet followed by a jump turns the
		// magnet collider off before the jump flag is set.
		DeactivateSpecials();
		currentGameSpecial = special;
		currentSpecialTimeLeft = time;
	}
	
	public void ActivateJumpSpecial(float time, bool isCharacterSpecial) {
		StartSpecial(GameSpecial.DoubleJump, time);
		hasJumpSpecial = true;
		Singleton<CharController>.Instance.EnableRunSpring(true);
		Singleton<AudioController>.Instance.PlayGameSpecialAudio(GameAudioClip.SpecialJump);
	}
	
	public void ActivateMagnetSpecial(float time, bool isCharacterSpecial) {
		StartSpecial(GameSpecial.Magnet, time);
		// Needs magnetColliderObject to be assigned; GameScene sets it when it creates this
		// controller.
		magnetColliderObject.SetActive(true);
		Singleton<AudioController>.Instance.PlayGameSpecialAudio(GameAudioClip.SpecialMagnet);
	}
	
	public void ActivateSlowdownSpecial(float time, bool isCharacterSpecial) {
		StartSpecial(GameSpecial.SlowTime, time);
		Singleton<CharController>.Instance.EnableSlowDown(true);
		Singleton<AudioController>.Instance.SlowdownAudio();
	}
	
	public void Activate2xSpecial(float time, bool isCharacterSpecial) {
		StartSpecial(GameSpecial.DoubleCoin, time);
		has2xSpecial = true;
	}
	
	public void ActivateBlockerSpecial(float time, bool isCharacterSpecial) {
		StartSpecial(GameSpecial.Escudo, time);
		hasEscudoSpecial = true;
	}
	
	public void DeactivateSpecials() {
		
		// Only the current special's effect is undone; with Null no case matches, so a second call
		// does nothing more than reset the fields.
		switch(currentGameSpecial) {
			case GameSpecial.DoubleJump:
				hasJumpSpecial = false;
				Singleton<CharController>.Instance.EnableRunSpring(false);
				Singleton<AudioController>.Instance.PlayGameSpecialAudio(GameAudioClip.Especial);
				break;
			case GameSpecial.Magnet:
				magnetColliderObject.SetActive(false);
				Singleton<AudioController>.Instance.PlayGameSpecialAudio(GameAudioClip.Especial);
				break;
			case GameSpecial.SlowTime:
				Singleton<CharController>.Instance.EnableSlowDown(false);
				Singleton<AudioController>.Instance.FinishSlowDown();
				break;
			case GameSpecial.DoubleCoin:
				has2xSpecial = false;
				break;
			case GameSpecial.Escudo:
				hasEscudoSpecial = false;
				break;
		}
		
		currentGameSpecial = GameSpecial.Null;
		currentSpecialTimeLeft = 0;
	}
	
	// Character specials
	
	public void StartCharacterSpecialTimer() {
		// The coin count restarts here, so only coins taken after the start count toward the
		// character special.
		characterSpecialTimerStarted = true;
		specialCoinCount = 0;
	}
	
	public void AddSpecialCoinAmount() {
		
		// The coin effect plays for each coin, even before the timer has started.
		Singleton<CharController>.Instance.PlayCoinEffect();
		
		if(!characterSpecialTimerStarted) {
			return;
		}
		
		specialCoinCount++;
		
		// With the default of 50, the 50th coin after the timer started gets past this check.
		if(specialCoinCount < characterSpecialCoinAmount) {
			return;
		}
		
		// The count is reset even when a special is already running, so those coins are lost: 50
		// coins taken during a magnet give nothing, and counting starts again at 0.
		specialCoinCount = 0;
		
		if(currentGameSpecial != GameSpecial.Null) {
			return;
		}
		
		// Characters without a case here (Barrico, Ico, Jijo) get no special, though their count
		// is still reset.
		switch(Singleton<CharacterTeamController>.Instance.GetCurrentCharacter()) {
			case Character.Badu:
				Activate2xSpecial(characterSpecialTime, true);
				break;
			case Character.Neo:
				ActivateSlowdownSpecial(characterSpecialTime, true);
				break;
			case Character.Babu:
				ActivateMagnetSpecial(characterSpecialTime, true);
				break;
			case Character.Zoio:
				ActivateJumpSpecial(characterSpecialTime, true);
				break;
			case Character.Balum:
				ActivateBlockerSpecial(characterSpecialTime, true);
				break;
		}
	}
	
}
