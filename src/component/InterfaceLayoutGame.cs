/*
 * In-run HUD. Each Tick shows the run's coins and distance, and shows a special-power bar with the
 * active special's icon and its remaining time. The pause callbacks run the overlay tweens and
 * tell LevelController to pause or resume. ShowBallText slides a text and a coin in, then out two
 * seconds later. The intro moves the camera to its playing position and plays the HUD tweens in.
 * Exit reverses them, also hiding the pause overlay if it is up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class InterfaceLayoutGame : MonoBehaviour, InterfaceLayoutScreen {
    
    public UITweener pauseButtonTweener;
    public UITweener scoreStatsTweener;
    public UITweener pauseLayoutBgTweener;
    public UITweener pauseLayoutContainerTweener;

    public UILabel statsTotalCoinsLabel;
    public UILabel statsTotalDistanceLabel;
    public UITweener specialAlphaTweener;
    public UIProgressBar specialProgressBar;
    
    /// <summary>
    /// Makes the bar's show tween and icon setup run once per special. It is cleared when no
    /// special is active, and on intro and exit.
    /// </summary>
    private bool specialBarVisible;

    public UIWidget specialWidget;
    public UITweener specialTweener;

    public UISprite filledSprited;
    public UISprite specialSprite_2x;
    public UISprite specialSprite_magnet;
    public UISprite specialSprite_block;
    public UISprite specialSprite_jump;
    public UISprite specialSprite_time;

	public TweenPosition ballSpecialTextTweener;
	public TweenPosition ballSpecialCoinTweener;

    public void Init() {
    }

    /// <summary>
    /// Set by the pause and resume callbacks. AnimateExit uses it to also reverse the pause overlay
    /// and to drop the HUD exit delay to 0.
    /// </summary>
    private bool isPaused;

    public void AnimateIntro() {
        Singleton<CameraController>.Instance.ChangeCameraPosition(CameraPosition.PlayingGame);

        isPaused = false;
        specialBarVisible = false;

        pauseButtonTweener.enabled = true;
        scoreStatsTweener.enabled = true;

        pauseButtonTweener.PlayForward();
        scoreStatsTweener.PlayForward();

        pauseButtonTweener.delay = 0.8f;
        scoreStatsTweener.delay = 0.8f;
    }

    public void AnimateExit() {
        
        pauseButtonTweener.delay = 0.4f;
        scoreStatsTweener.delay = 0.4f;
        
        if(isPaused) {          
            pauseLayoutBgTweener.delay = 0.4f;
            pauseLayoutBgTweener.PlayReverse();
            pauseLayoutContainerTweener.PlayReverse();
         
            pauseButtonTweener.delay = 0f;
            scoreStatsTweener.delay = 0f;
        }
        
        specialTweener.PlayReverse();      
        specialBarVisible = false;
        
        pauseButtonTweener.PlayReverse();
        scoreStatsTweener.PlayReverse();
    
    }

    public void Tick() {        

        int currRunCoins = Singleton<ScoreController>.Instance.ReturnCurrentTotalCoins();
        float currRunDistance =  Singleton<ScoreController>.Instance.ReturnCurrentTotalDistance();
        
        statsTotalCoinsLabel.text = currRunCoins + string.Empty;
        statsTotalDistanceLabel.text = (int) currRunDistance + "m";

        GameSpecial currSpecialGame = Singleton<SpecialController>.Instance.GetCurrentGameSpecial();

        // First tick of a special: the bar tween plays, all icons are hidden, and only the
        // matching icon is shown. The fill is not updated until the next tick.
        if(currSpecialGame != GameSpecial.Null && !specialBarVisible) {
            specialTweener.enabled = true;
            specialTweener.PlayForward();
            specialBarVisible = true;

            specialSprite_block.enabled = false;
            specialSprite_time.enabled = false; 
            specialSprite_2x.enabled = false; 
            specialSprite_jump.enabled = false; 
            specialSprite_magnet.enabled = false; 

            switch(currSpecialGame) {
            case GameSpecial.Escudo:
                specialSprite_block.enabled = true;
                break;
            case GameSpecial.SlowTime:
                specialSprite_time.enabled = true;
                break;
            case GameSpecial.DoubleCoin:
                specialSprite_2x.enabled = true;
                break;
            case GameSpecial.DoubleJump:
                specialSprite_jump.enabled = true;
                break;
            case GameSpecial.Magnet:
                specialSprite_magnet.enabled = true;
                break;          
            }

        } else if(currSpecialGame != GameSpecial.Null) {
            float timeLeft = Singleton<SpecialController>.Instance.GetCurrentSpecialTimeLeft();
            // Ten seconds maps to a full bar. Example: 4 s left gives 100 × 4 / 10 = 40, then 40 /
            // 100 = 0.4 fill.
            float currValue = 100 * timeLeft / 10f;
            float fillAmount = currValue / 100;
            filledSprited.fillAmount = fillAmount;
        } 

        // This check runs every tick, so while no special is active PlayReverse is called on each
        // one.
        if(Singleton<SpecialController>.Instance.GetCurrentGameSpecial() == GameSpecial.Null) {
            specialTweener.PlayReverse();
            specialBarVisible = false;
        }
    }

	public void ShowBallText() {

		// The text slides from x −600 to 14 at height 60, and the coin from −600 to 110 at height
		// 10.
		ballSpecialTextTweener.from = new Vector3(-600f, 60f, 0f);
		ballSpecialTextTweener.to = new Vector3(14f, 60f, 0f);
		ballSpecialTextTweener.enabled = true;
		ballSpecialTextTweener.PlayForward();

		ballSpecialCoinTweener.from = new Vector3(-600f, 10f, 0f);
		ballSpecialCoinTweener.to = new Vector3(110f, 10f, 0f);
		ballSpecialCoinTweener.enabled = true;
		ballSpecialCoinTweener.PlayForward();

		StartCoroutine(ShowBallTextCoroutine());
	}

	public IEnumerator ShowBallTextCoroutine() {
		// Both tweens reverse after 2 seconds. Calling ShowBallText again before then starts
		// another coroutine with its own timer.
		yield return new WaitForSeconds(2f);

		ballSpecialTextTweener.PlayReverse();
		ballSpecialCoinTweener.PlayReverse();
	}

    public void PauseGame_Callback() {

        // Zero delays make the pause overlay appear at once. Resume sets the background delay back
        // to 0.4.
        pauseLayoutBgTweener.delay = 0f;
        pauseLayoutContainerTweener.delay = 0f;

        pauseLayoutBgTweener.enabled = true;
        pauseLayoutContainerTweener.enabled = true;

        pauseLayoutBgTweener.PlayForward();
        pauseLayoutContainerTweener.PlayForward();

        isPaused = true;

        Singleton<LevelController>.Instance.PauseGame();
    }

    public void ResumeGame_Callback() {

        pauseLayoutBgTweener.delay = 0.4f;
        pauseLayoutBgTweener.PlayReverse();
        pauseLayoutContainerTweener.PlayReverse();
        isPaused = false;

        Singleton<LevelController>.Instance.ResumeGame();
    }

    public void ExitGame_Callback() {

        // The level is resumed before leaving, so it is not left paused. Then the Home layout is
        // shown and GameController.ExitGame resets the run.
        Singleton<LevelController>.Instance.ResumeGame();
        Singleton<InterfaceController>.Instance.ShowLayout(LayoutScreen.Home);     
        Singleton<GameController>.Instance.ExitGame();  
    }
    
}
