/*
 * Drives the ranking screen. AnimateIntro shows the create-user panel when there is no login;
 * otherwise it asks the ranking controller to refresh and opens the list, and a successful
 * CreateUser_Response also opens the list. The Set methods fill the current player's rows and the
 * top-player and top-team rows, and the two current-player setters hide the loading spinner. The
 * _Callback methods switch between the player and team lists and between the coin and distance
 * views by toggling objects and swapping button sprite names.
 */
using UnityEngine;

public class InterfaceLayoutRanking : MonoBehaviour, InterfaceLayoutScreen {
	
	// Tweeners
	public UITweener rankingContainerTweener;
	
	public UIButton playerListButton;
	public UIButton teamListButton;
	
	public UISprite loadingLoginSprite;
	public UISprite loadingRankingSprite;
	public UISprite loginButtonSprite;
	
	public UIButton rankingPlayerScoreButton;
	public UIButton rankingPlayerDistanceButton;
	public UITweener rankingPlayerScoreTweener;
	public UITweener rankingPlayerDistanceTweener;
	
	public GameObject playerCoinListObject;
	public GameObject playerDistanceListObject;
	
	public GameObject playersListObject;
	public GameObject teamListObject;
	
	// Player lists
	public UILabel currentPlayerPositionScoreLabel;
	public UILabel currentPlayerPositionDistanceLabel;
	
	public UILabel currentPlayerNickScore;
	public UILabel currentPlayerNickScoreValue;
	
	public UILabel currentPlayerNickDistance;
	public UILabel currentPlayerNickDistanceValue;
	
	/// <summary>
	/// Parallel arrays indexed by ranking position. SetTopUserScore and SetTopUserDistance write
	/// the same index in each pair.
	/// </summary>
	public UILabel[] rankingScoreNickList;
	public UILabel[] rankingScoreValueList;
	
	public UILabel[] rankingDistanceNickList;
	public UILabel[] rankingDistanceTotalList;
	
	// Team lists
	public UILabel[] rankingTeamScoreList;
	public UISprite[] rankingTeamSpriteList;
	/// <summary>
	/// Sprite names indexed by team id minus one, as read by SetTopTeam.
	/// </summary>
	public string[] rankingTeamSpriteTeamIDList;
	
	// Login
	public UITweener createUserTweener;
	public UILabel createNickInput;
	
	public UISprite serverErrorSprite;
	public UILabel serverErrorTextLabel;
	
	public void Init() {
		
	}
	
	public void AnimateIntro() {
		
		Singleton<CameraController>.Instance.ChangeCameraPosition(CameraPosition.Ranking);
		
		// Without a login, the create-user panel is shown with its button visible and its spinner
		// hidden, and nothing is requested from the ranking controller yet.
		if(!Singleton<RankingController>.Instance.HasLogin()) {
			// Login UI present
			createUserTweener.enabled = true;
			
			loginButtonSprite.enabled = true;
			loadingLoginSprite.enabled = false;
			
			createUserTweener.PlayForward();
			
		} else {
			// User already registered
			Singleton<RankingController>.Instance.UpdateRankingList();
			ShowRankingScreen();
		}
		
	}
	
	public void AnimateExit() {
		
		// Only the logged-in case reverses the container. Without a login, Exit_Callback reverses
		// the create-user panel instead.
		if(Singleton<RankingController>.Instance.HasLogin() == true) {
			rankingContainerTweener.delay = 0.0f;
			rankingContainerTweener.PlayReverse();
			createUserTweener.PlayReverse();
		}
		
	}
	
	public void ShowRankingScreen() {
		
		// The list slides in after a 0.6 second delay. AnimateExit resets the delay to 0 so that
		// the exit starts at once.
		rankingContainerTweener.delay = 0.6f;
		rankingContainerTweener.enabled = true;
		rankingContainerTweener.PlayForward();
		
		// The spinner stays on until one of the current-player setters or HideRankingLoading turns
		// it off.
		loadingRankingSprite.enabled = true;
		
		playerListButton.normalSprite = "button_ranking_jogadores_on";
		teamListButton.normalSprite = "button_ranking_time_off";
		
		// The screen opens on the coin view of the player list.
		playerCoinListObject.SetActive(true);
		playerDistanceListObject.SetActive(false);
		ShowPlayersRanking_Callback();
		
	}
	
	public void Tick() {
		
	}
	
	public void SetUserCurrentScorePosition(string position, string value) {
		
		currentPlayerPositionScoreLabel.text = position;
		
		currentPlayerNickScore.text = Singleton<RankingController>.Instance.GetNick();
		currentPlayerNickScoreValue.text = value;
		
		loadingRankingSprite.enabled = false;
		
	}
	
	public void SetUserCurrentDistancePosition(string position, string value) {
		
		currentPlayerPositionDistanceLabel.text = position;
		
		currentPlayerNickDistance.text = Singleton<RankingController>.Instance.GetNick();
		currentPlayerNickDistanceValue.text = value;
		
		loadingRankingSprite.enabled = false;
		
	}
	
	public void SetTopUserScore(int position, string nick, string score) {
		
		// position must be a valid index into both arrays, where 0 is the first row.
		rankingScoreNickList[position].text = nick;
		rankingScoreValueList[position].text = score;
		
	}
	
	public void SetTopUserDistance(int position, string nick, string distance) {
		
		rankingDistanceNickList[position].text = nick;
		// An "m" suffix is appended, so "350" shows as "350m".
		rankingDistanceTotalList[position].text = distance + "m";
		
	}
	
	public void SetTopTeam(int id, int position, string score) {
		
		rankingTeamScoreList[position].text = score + ",00";
		// Team ids start at 1, so id 3 uses rankingTeamSpriteTeamIDList[2]. The score gets ",00"
		// appended, so "120" shows as "120,00".
		rankingTeamSpriteList[position].spriteName = rankingTeamSpriteTeamIDList[id - 1];
		
	}
	
	public void CreateUser_Callback() {
		
		// 12-09-12: Senão deixar user em branco, da pra logar
		
		if(createNickInput.text.Length > 0) {
			
			// An empty nick is ignored. Otherwise the login button is swapped for the loading
			// spinner until a response resets them.
			serverErrorSprite.enabled = false;
			serverErrorTextLabel.enabled = false;
			
			loginButtonSprite.enabled = false;
			loadingLoginSprite.enabled = true;
			
			Singleton<RankingController>.Instance.CreateUser(createNickInput.text);
		}
		
	}
	
	public void CreateUser_Response(bool validUser, string response) {
		
		// On failure, the server text is shown and the button returns so the player can retry. On
		// success, the panel slides out and the ranking list opens.
		if(!validUser) {
			
			// Show failed login or input alert
			
			serverErrorSprite.enabled = true;
			serverErrorTextLabel.enabled = true;
			
			serverErrorTextLabel.text = response;
			
			loginButtonSprite.enabled = true;
			loadingLoginSprite.enabled = false;
			
		} else {
			
			// Login works
			
			serverErrorSprite.enabled = false;
			serverErrorTextLabel.enabled = false;
			
			loginButtonSprite.enabled = false;
			loadingLoginSprite.enabled = true;
			
			createUserTweener.delay = 0.0f;
			createUserTweener.PlayReverse();
			
			ShowRankingScreen();
		}
		
	}
	
	public void Exit_Callback() {
		
		if(!Singleton<RankingController>.Instance.HasLogin()) {
			createUserTweener.PlayReverse();
		}
		
		Singleton<InterfaceController>.Instance.ShowLayout(LayoutScreen.Home);
		
	}
	
	// New stuff
	
	public void ShowRankingLoading() {
		loadingRankingSprite.enabled = true;
	}
	
	public void HideRankingLoading() {
		loadingRankingSprite.enabled = false;
	}
		
	/// <summary>
	/// Returns the login controls to their idle state and hides the ranking spinner.
	/// </summary>
	public void RestartLoginWarning() {
		
		loginButtonSprite.enabled = true;
		loadingLoginSprite.enabled = false;
		
		loadingRankingSprite.enabled = false;
								
	}
	
	/// <summary>
	/// Kept in step with ShowTeamRanking_Callback, where the on and off sprite names mark which
	/// list is active.
	/// </summary>
	public void ShowPlayersRanking_Callback() {
		
		playersListObject.SetActive(true);
		teamListObject.SetActive(false);
		
		playerListButton.normalSprite = "button_ranking_jogadores_on";
		teamListButton.normalSprite = "button_ranking_time_off";
		
	}
	
	public void ShowTeamRanking_Callback() {
		
		playersListObject.SetActive(false);
		teamListObject.SetActive(true);
		
		playerListButton.normalSprite = "button_ranking_jogadores_off";
		teamListButton.normalSprite = "button_ranking_time_on";
		
	}
	
	public void SortPlayersByCoins_Callback() {
		
		rankingPlayerScoreButton.normalSprite = "button_score";
		rankingPlayerDistanceButton.normalSprite = "button_distancia_disabled";
		
		playerCoinListObject.SetActive(true);
		playerDistanceListObject.SetActive(false);
		
	}
	
	public void SortPlayersByDistance_Callback() {
		
		rankingPlayerScoreButton.normalSprite = "button_score_disabled";
		rankingPlayerDistanceButton.normalSprite = "button_distancia";
		
		playerCoinListObject.SetActive(false);
		playerDistanceListObject.SetActive(true);
		
	}
	
}
