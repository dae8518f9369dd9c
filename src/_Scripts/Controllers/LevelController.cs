/*
 * Runs one play session as a singleton. Init caches the character, interface and score controllers
 * and the tagged player objects, then calls ResetLevel to return camera, specials, score, audio
 * and time scale to the selection state. StartLevel sets the started flag and starts the
 * character, game camera, soundtrack and special timer, while PauseGame and ResumeGame switch
 * Time.timeScale between 0 and 1. HitLogic turns the player's collisions, identified by tag, into
 * score, specials and sounds. EndLevel runs a coroutine that settles the unlock check and score,
 * posts the run to the ranking and, after a delay, shows the Unlock or End screen.
 */
using UnityEngine;
using System;
using System.Collections;

public class LevelController : Singleton<LevelController>{

   protected LevelController() {}
	
	private CharController charController;
	private InterfaceController interfaceController;
	private ScoreController scoreController;
	private GameObject playerRootObject;
	private GameObject playerObject;
	
	private bool levelStarted;
	private bool gamePaused;
	
	private GameObject pickCoinGameObject;
	private ParticleSystem pickCoinParticles;
	
	/// <summary>
	/// Character earned by the last CheckForLockedCharacter call, or Character.Null when none was
	/// earned. ResetLevel clears it, and the unlock screen reads it through
	/// ReturnUnlockedCharacter.
	/// </summary>
	private Character unlockedCharacter;
	
	/// <summary>
	/// Must run before StartLevel, HitLogic or EndLevel, because they use these cached fields.
	/// </summary>
	public void Init () {

		charController = Singleton<CharController>.Instance;
		interfaceController = Singleton<InterfaceController>.Instance;
		scoreController = Singleton<ScoreController>.Instance;
		playerRootObject = GameController.ReturnGameObjectFromTag(GameTagObject.PlayerRoot);
		playerObject = GameController.ReturnGameObjectFromTag(GameTagObject.Player);
		
		ResetLevel();
	}
	
	public void ResetLevel() {
		
		// Stops every running iTween so that no tween from the last run keeps moving objects after
		// the reset.
		iTween.Stop();
		
		Singleton<CameraController>.Instance.ChangeCameraPosition(CameraPosition.PlayerSelection);
		Singleton<CameraController>.Instance.PopToStartPosition();
		
		Singleton<SpecialController>.Instance.DeactivateSpecials();
		
		unlockedCharacter = Character.Null;
		
		scoreController.Reset();
		Singleton<AudioController>.Instance.Reset();
		
		// Undoes any pause left by PauseGame, which set the time scale to 0.
		Time.timeScale = 1;
		
		levelStarted = false;
		gamePaused = false;
		
	}
	
	/// <summary>
	/// The reset comes first so that the new run starts with cleared score, specials and camera.
	/// </summary>
	public void RestartLevel() {
		ResetLevel();
		StartLevel();
	}
	
	public void StartLevel () {
		
		levelStarted = true;
		charController.StartGame();
		Singleton<CameraController>.Instance.ChangeCameraPosition(CameraPosition.PlayingGame);
		Singleton<AudioController>.Instance.ChangeSoundtrack(Soundtrack.Game);
		Singleton<SpecialController>.Instance.StartCharacterSpecialTimer();
		
	}
	
	public bool IsLevelStarted() {
		return levelStarted;
	}
	
	public bool IsLevelPaused() {
		return gamePaused;
	}
	
	public void PauseGame() {
		gamePaused = true;
		Time.timeScale = 0;
	}
	
	public void ResumeGame() {
		gamePaused = false;
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Dispatches a collision by the tag of the hit object. Tags not listed here have no effect.
	/// </summary>
	public void HitLogic(GameTagObject tagObject, Collider collider) {
			
		if(tagObject == GameTagObject.Coin) {
			
			scoreController.AddCoin();
			Singleton<SpecialController>.Instance.AddSpecialCoinAmount();
			
			// The 2x special adds a second coin only while the character is not sliding. One coin
			// with 2x active gives 2 while running and 1 while sliding.
			if(!charController.IsSliding()) {
				if(Singleton<SpecialController>.Instance.has2xSpecial) {
					scoreController.AddCoin();
				}
			}
			
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Moeda, playerRootObject.transform.position);
			// Returns the coin to its pool. An object without a PoolObject is destroyed instead.
			PoolController.Despawn(collider.gameObject);
		
		} else if(tagObject == GameTagObject.Ball) {
			
			GameObject ball = collider.gameObject;
			Animator ballAnimator = ball.GetComponent<Animator>();
			ballAnimator.SetBool("bola_hit", true);
			
			SphereCollider sphereCollider = ball.GetComponent<SphereCollider>();
			// Disabling the collider stops the same ball from scoring 50 again while its hit
			// animation plays.
			sphereCollider.enabled = false;
			
			scoreController.AddCoins(50);
			
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Chute, playerRootObject.transform.position);
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Gol, playerRootObject.transform.position);
			
			interfaceController.layoutGame.ShowBallText();
		
		} else if(tagObject == GameTagObject.Special_Jump) {
			
			// Each pickup is deactivated before its special starts, so it cannot trigger twice.
			// All five special branches pass 10.0f and false.
			collider.gameObject.SetActive(false);
			Singleton<SpecialController>.Instance.ActivateJumpSpecial(10.0f, false);
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Especial, playerRootObject.transform.position);
		
		} else if(tagObject == GameTagObject.Special_Magnet) {
			
			collider.gameObject.SetActive(false);
			Singleton<SpecialController>.Instance.ActivateMagnetSpecial(10.0f, false);
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Especial, playerRootObject.transform.position);
			
		} else if(tagObject == GameTagObject.Special_Slowdown) {
			
			collider.gameObject.SetActive(false);
			Singleton<SpecialController>.Instance.ActivateSlowdownSpecial(10.0f, false);
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Especial, playerRootObject.transform.position);
			
		} else if(tagObject == GameTagObject.Special_2x) {
			
			collider.gameObject.SetActive(false);
			Singleton<SpecialController>.Instance.Activate2xSpecial(10.0f, false);
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Especial, playerRootObject.transform.position);
			
		} else if(tagObject == GameTagObject.Special_Blocker) {
			
			collider.gameObject.SetActive(false);
			Singleton<SpecialController>.Instance.ActivateBlockerSpecial(10.0f, false);
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Especial, playerRootObject.transform.position);
			
		}
		
	}
	
	public void EndLevel () {
		StartCoroutine(EndLevelWait());
	}
	
	public IEnumerator EndLevelWait() {
		
		Singleton<AudioController>.Instance.ChangeSoundtrack(Soundtrack.End);
		
		levelStarted = false;
		
		iTween.Stop();
		// Restores normal time before the waits below, because WaitForSeconds runs on scaled time
		// and would never finish at a time scale of 0.
		Time.timeScale = 1;
		
		// Runs before the branch below, which reads the unlockedCharacter value that this call
		// sets.
		CheckForLockedCharacter();
		
		scoreController.UpdateScoreAndDistance();
		interfaceController.HideCurrentLayout();
		
		Singleton<SpecialController>.Instance.Reset();
		
		int totalCoins = Singleton<ScoreController>.Instance.ReturnCurrentTotalCoins();
		float distance = Singleton<ScoreController>.Instance.ReturnCurrentTotalDistance();
		// Distance is truncated to whole units, so 123.9 is posted as 123.
		Singleton<RankingController>.Instance.PostScore(totalCoins, (int)distance, Singleton<CharacterTeamController>.Instance.GetCurrentPlayerTeam());
		
		// Both branches wait 2.5 seconds before showing a screen. When a character was unlocked,
		// the unlock screen is shown in place of the end screen.
		if(unlockedCharacter != Character.Null) {
			
			yield return new WaitForSeconds(2.5f);
			
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Desloqueio, transform.position);
			
			Singleton<InterfaceController>.Instance.ShowLayout(LayoutScreen.Unlock);
		} else {
			
			yield return new WaitForSeconds(2.5f);
			
			interfaceController.ShowLayout(LayoutScreen.End);
			
			yield return new WaitForSeconds(2.0f);
		}
    }
	
	public bool IsCharacterUnlocked(Character character) {
		// Unlocks are stored per team in PlayerPrefs, and only the existence of the key matters.
		// For example, Badu on the current team is looked up as BADU_ followed by the team value
		// and _UNLOCKED.
		string charString = character.ToString().ToUpper() + "_" + Singleton<CharacterTeamController>.Instance.GetCurrentPlayerTeam() + "_UNLOCKED";
		return PlayerPrefs.HasKey(charString);
	}
	
	public void UnlockCharacterTeam(Character character) {
		string charString = character.ToString().ToUpper() + "_" + Singleton<CharacterTeamController>.Instance.GetCurrentPlayerTeam() + "_UNLOCKED";
		
		// Writes "true" only once and leaves an existing key untouched.
		if(!PlayerPrefs.HasKey(charString)) {
			PlayerPrefs.SetString(charString, "true");
		}
	}
	
	public void CheckForLockedCharacter() {
		
		int totalTeamScore = Singleton<CharacterTeamController>.Instance.GetCurrentTeamScore();
		int totalCoins = scoreController.ReturnCurrentTotalCoins();
		
		// The sum of team score and this run's coins is tested against rising thresholds, and the
		// first still-locked character whose threshold is passed is chosen, so at most one
		// character unlocks per run. Example: a sum of 6000 with Badu already unlocked skips Badu,
		// passes 5000 for Neo and selects Neo, while a sum of 800 selects none.
		if((totalTeamScore + totalCoins) > 1000 && !IsCharacterUnlocked(Character.Badu)) {
			
			unlockedCharacter = Character.Badu;
			
		} else if ((totalTeamScore + totalCoins) > 5000 && !IsCharacterUnlocked(Character.Neo)) {
			
			unlockedCharacter = Character.Neo;
			
		} else if ((totalTeamScore + totalCoins) > 10000 && !IsCharacterUnlocked(Character.Ico)) {
			
			unlockedCharacter = Character.Ico;
			
		} else if ((totalTeamScore + totalCoins) > 15000 && !IsCharacterUnlocked(Character.Babu)) {
			
			unlockedCharacter = Character.Babu;
			
		} else if ((totalTeamScore + totalCoins) > 20000 && !IsCharacterUnlocked(Character.Zoio)) {
			
			unlockedCharacter = Character.Zoio;
		
		} else if ((totalTeamScore + totalCoins) > 25000 && !IsCharacterUnlocked(Character.Jijo)) {
			
			unlockedCharacter = Character.Jijo;
			
		} else if ((totalTeamScore + totalCoins) > 30000 && !IsCharacterUnlocked(Character.Balum)) {
			
			unlockedCharacter = Character.Balum;
			
		} else {
			
			unlockedCharacter = Character.Null;
			
		}
		
		if(unlockedCharacter != Character.Null) {
			
			// Finally unlock this character now
			UnlockCharacterTeam(unlockedCharacter);
		}
		
	}
	
	public Character ReturnUnlockedCharacter() {
		return unlockedCharacter;
	}
	
	public void Tick() {
	}
}
