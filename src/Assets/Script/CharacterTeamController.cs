using System;
using UnityEngine;

/// <summary>
/// Keeps the selected character and team and saves both to PlayerPrefs, so the choice survives
/// restarts.
/// </summary>
public class CharacterTeamController : Singleton<CharacterTeamController>
{
	// Private //
	private Character currentCharacter;
	private Team currentCharacterTeam;
	/// <summary>
	/// Holds the team picked in ChangeTeam until ConfirmChangeTeam copies it into
	/// currentCharacterTeam, possibly after the change warning.
	/// </summary>
	private Team currentTempCharacterTeam;

	// Characters References //
	public GameObject babuGameObject;
	public GameObject baduGameObject;
	public GameObject balumGameObject;
	public GameObject barricoGameObject;
	public GameObject icoGameObject;
	public GameObject jijoGameObject;
	public GameObject neoGameObject;
	public GameObject zoioGameObject;

	// Interface References //
	public UISprite specialDescriptionSprite;
	// Babu
	public UILabel babuDescription;
	public UILabel babuSpecialDescription;
	// Badu
	public UILabel baduDescription;
	public UILabel baduSpecialDescription;
	// Balum
	public UILabel balumDescription;
	public UILabel balumSpecialDescription;
	// Barrico
	public UILabel barricoDescription;
	public UILabel barricoSpecialDescription;
	// Ico
	public UILabel icoDescription;
	public UILabel icoSpecialDescription;
	// Jijo
	public UILabel jijoDescription;
	public UILabel jijoSpecialDescription;
	// Neo
	public UILabel neoDescription;
	public UILabel neoSpecialDescription;
	// Zoio
	public UILabel zoioDescription;
	public UILabel zoioSpecialDescription;
	// Current
	public UILabel currentCharDescription;
	public UILabel currentCharSpecialDescription;
	public UISprite currentCharSpecial;

	// References //
	bool isCurrentCharacterLocked;
	private GameObject currentCharGameObject;
	private Vector3 currentCharacterCameraOffset;
	public UIButton jogarButton;
	Vector3 characterCameraOffset;

	Material currentCharacterShirtMaterial;

	// Construtor //
	private CharacterTeamController () {}

	#region GENERAL

	// Retorna a key que será utilizada na Shared Preferences
	string hashCurrentPlayerCharacter = "CURRENT_PLAYER_CHARACTER";
	string hashCurrentPlayerTeam = "CURRENT_PLAYER_TEAM";
	/// <summary>
	/// Score keys are the upper-cased team name plus this suffix, e.g. Team.Azul gives
	/// "AZUL_TEAM_SCORE".
	/// </summary>
	string hashCurrentTeamScore = "_TEAM_SCORE";
	/// <summary>
	/// One key shared by all teams; the stored distance does not depend on the current team.
	/// </summary>
	string hashCurrentTeamDistance = "TEAM_DISTANCE";

	//	Action: Retorna o objeto de Personagem que está sendo exibido no HUD
	//	Returns: Character - current character
	public Character GetCurrentCharacter()
	{
		return this.currentCharacter;
	}

	//	Action: Retorna o objeto de CurrentTeam, para pegar o time do character que está exibindo no momento
	//	Returns: Team - current character team
	public Team GetCurrentTeam()
	{
		return this.currentCharacterTeam;
	}

	//	Action: Metodo setup a ser chamado no inicio do jogo
	//	Fields: 
	//	Returns: void
	public void Init()
	{
		this.currentCharGameObject = null;
		// Gives SetCurrentCharacterInformation a label to disable on its first call.
		this.currentCharDescription = this.baduDescription;
		this.currentCharSpecialDescription = this.baduSpecialDescription;
		this.currentCharacterCameraOffset = Vector3.zero;
		this.isCurrentCharacterLocked = false;
		// The team must be loaded before ChangeCharacter, because the blocking rules there depend
		// on it.
		this.currentCharacterTeam = GetCurrentPlayerTeam();
		this.ChangeCharacter(this.GetCurrentPlayerCharacter());
		// ChangeCharacter can return early (blocked or same character), so model, shirt and labels
		// are set again here to guarantee a complete first display.
		this.EnableCurrentCharacter();
		this.SetCurrentCharacterTeamShirt();
		this.SetCurrentCharacterInformation();
	}

	//	Action: Verifica se o player já selecionou algum time
	//	Returns: bool - Returns true if player already selected a team
	public bool PlayerHasSelectedTeam ()
	{
		// True only once a team has been saved by ConfirmChangeTeam; the Azul default in
		// GetCurrentPlayerTeam does not count.
		return PlayerPrefs.HasKey(this.hashCurrentPlayerTeam) == true;
	}

	//	Action: Método para adicionar pontos no time atual (Fim de corrida)
	//	Returns: void
	public void AddCurrentTeamScore(int score)
	{	
		// Adds to the stored total of the current team only; other teams' totals are untouched.
		int scoreTemp = this.GetCurrentTeamScore();
		scoreTemp = scoreTemp + score;
		PlayerPrefs.SetInt(this.currentCharacterTeam.ToString().ToUpper() + this.hashCurrentTeamScore, scoreTemp);
	}

	//	Action: Método para pegar o score do time atual
	//	Returns: int - score do time atual
	public int GetCurrentTeamScore()
	{
		// GetInt yields 0 when this team has never scored.
		int scoreTemp = PlayerPrefs.GetInt(this.currentCharacterTeam.ToString().ToUpper() + this.hashCurrentTeamScore);
		return scoreTemp;
	}

	//	Action: Retorna o score de um team especifico
	//	Fields:
	// - Team team >>> team para o qual deseja retornar o score
	//	Returns: int - score
	public int GetTeamScore (Team team)
	{
		int temp = 0;
		string key = team.ToString().ToUpper() + this.hashCurrentTeamScore;
		if (PlayerPrefs.HasKey(key))
		{
			temp = PlayerPrefs.GetInt(key);
		}
		return temp;
	}

	//	Action: Método para salvar a distancia da corrida para ser exibida no ranking
	//	Fields:
	//	- int distance - distancia da corrida setada
	//	Returns: void
	public void SetCurrentTeamDistance(int distance)
	{
		PlayerPrefs.SetInt(this.hashCurrentTeamDistance, distance);
	}

	//	Action: Método para pegar a distancia do time atual
	//	Returns: int - distancia da corrida do current time
	public int GetCurrentTeamDistance()
	{
		int distanceTemp = PlayerPrefs.GetInt(this.hashCurrentTeamDistance);
		return distanceTemp;
	}

	//	Action: Retorna o character escolhido do player
	//	Returns: Character >>> character escolhido pelo player
	public Character GetCurrentPlayerCharacter()
	{
		// Barrico is the default when nothing is saved; a stored string matching no case returns
		// Character.Null. Cases must match the enum names written by ChangeCharacter.
		String s = PlayerPrefs.GetString(this.hashCurrentPlayerCharacter, Character.Barrico.ToString());
		Character c = Character.Null;
		switch(s){
		case "Babu":
			c = Character.Babu;
			break;
		case "Badu":
			c = Character.Badu;
			break;
		case "Balum":
			c = Character.Balum;
			break;
		case "Barrico":
			c = Character.Barrico;
			break;
		case "Ico":
			c = Character.Ico;
			break;
		case "Jijo":
			c = Character.Jijo;
			break;
		case "Neo":
			c = Character.Neo;
			break;
		case "Zoio":
			c = Character.Zoio;
			break;
		}
		return c;
	}

	//	Action: Retorna o time do player
	//	Returns: Team >>> time escohildo pelo player
	public Team GetCurrentPlayerTeam()
	{
		// Azul is the default when nothing is saved; an unmatched string returns Team.Null.
		String t = PlayerPrefs.GetString(this.hashCurrentPlayerTeam, Team.Azul.ToString());
		Team ct = Team.Null;
		switch(t){
		case "America":
			ct = Team.America;
			break;
		case "Asa_de_Arapiraca":
			ct = Team.Asa_de_Arapiraca;
			break;
		case "Chapecoense":
			ct = Team.Chapecoense;
			break;
		case "Corinthians":
			ct = Team.Corinthians;
			break;
		case "Coritiba":
			ct = Team.Coritiba;
			break;
		case "CRB":
			ct = Team.CRB;
			break;
		case "Figueirense":
			ct = Team.Figueirense;
			break;
		case "Flamengo":
			ct = Team.Flamengo;
			break;
		case "Parana":
			ct = Team.Parana;
			break;
		case "Paranaense":
			ct = Team.Paranaense;
			break;
		case "SportRecife":
			ct = Team.SportRecife;
			break;
		case "Vitoria":
			ct = Team.Vitoria;
			break;
		case "ABC":
			ct = Team.ABC;
			break;
		case "Amarelo":
			ct = Team.Amarelo;
			break;
		case "Azul":
			ct = Team.Azul;
			break;
		case "Branco":
			ct = Team.Branco;
			break;
		case "Verde":
			ct = Team.Verde;
			break;
		}
		return ct;
	}
	#endregion


	#region CHARACTER SELECTION ACTIONS

	// ACTIONS //

	//	Action: Actions para cada character (move camera to character position/shows text...)
	public void ChangeCharacter_Babu() {
		// Each wrapper sets the camera offset first, because ChangeCharacter reads
		// characterCameraOffset; calling ChangeCharacter directly reuses the previous offset.
		this.characterCameraOffset = new Vector3(0, 0f, -0f);
		this.ChangeCharacter(Character.Babu);
	}
	public void ChangeCharacter_Badu() {
		this.characterCameraOffset = new Vector3(0, 0f, 0.2f);
		this.ChangeCharacter(Character.Badu);
	}
	public void ChangeCharacter_Balum() {
		this.characterCameraOffset = new Vector3(0, 0.1f, -0.5f);
		this.ChangeCharacter(Character.Balum);
	}
	public void ChangeCharacter_Barrico() {
		this.characterCameraOffset = new Vector3(0, 0f, -0f);
		this.ChangeCharacter(Character.Barrico);
	}
	public void ChangeCharacter_Ico() {
		this.characterCameraOffset = new Vector3(0, 0f, 0.35f);
		this.ChangeCharacter(Character.Ico);
	}
	public void ChangeCharacter_Jijo() {
		this.characterCameraOffset = new Vector3(0, 0f, -0f);
		this.ChangeCharacter(Character.Jijo);
	}
	public void ChangeCharacter_Neo() {
		this.characterCameraOffset = new Vector3(0, 0.25f, -1.3f);
		this.ChangeCharacter(Character.Neo);
	}
	public void ChangeCharacter_Zoio() {
		this.characterCameraOffset = new Vector3(0, -0.3f, 0.2f);
		this.ChangeCharacter(Character.Zoio);
	}

	//	Action: Acao para setar o character
	//	Fields:
	// - Character character >>> character que será carregado
	//	Returns: void
	public void ChangeCharacter(Character character)
	{
		// Neo, Badu, Babu blocked for PARANAENSE, CORINTHIANS and PARANÁ
		if(this.currentCharacterTeam == Team.Paranaense || this.currentCharacterTeam == Team.Corinthians || this.currentCharacterTeam == Team.Parana)
		{
			// The blocked warning is shown with the character still selected, and the selection is
			// left unchanged.
			if(character == Character.Badu|| character == Character.Babu|| character == Character.Neo)
			{
				InterfaceController.Instance.layoutHome.ShowBlockedCharacterWarning(this.currentCharacter);
				return;
			}
		}
		// Zoio and Neo blocked for FIGUEIRENSE
		if(this.currentCharacterTeam == Team.Figueirense)
		{
			if(character == Character.Zoio || character == Character.Neo)
			{
				InterfaceController.Instance.layoutHome.ShowBlockedCharacterWarning(this.currentCharacter);
				return;
			}
		}
		// Blocking is checked before this, so picking a blocked character always shows the
		// warning, even repeatedly.
		if(this.currentCharacter == character)
		{
			return;
		}
		// ----------- //
		CameraController.Instance.SetCameraOffsetPosition(this.characterCameraOffset);
		this.currentCharacterCameraOffset = this.characterCameraOffset;
		this.currentCharacter = character;
		// Barrico and Balum are treated as the two ends of the list: the previous tweener reverses
		// at Barrico, the next tweener at Balum.
		if(this.currentCharacter == Character.Barrico) {
			InterfaceController.Instance.layoutHome.previousCharacterTweener.PlayReverse();
		}
		else {
			InterfaceController.Instance.layoutHome.previousCharacterTweener.PlayForward();
		}
		if(this.currentCharacter == Character.Balum) {
			InterfaceController.Instance.layoutHome.nextCharacterTweener.PlayReverse();
		}
		else {
			InterfaceController.Instance.layoutHome.nextCharacterTweener.PlayForward();
		}
		InterfaceController.Instance.layoutHome.ForceSelectScrollViewCharacter(this.currentCharacter);
		this.SetCurrentCharacterInformation();
		// Runs after currentCharacter is set, since it reads it. The choice is saved below even
		// when the character is locked.
		CheckLockedCharacter();
		PlayerPrefs.SetString(this.hashCurrentPlayerCharacter, character.ToString());
		this.EnableCurrentCharacter();
		this.SetCurrentCharacterTeamShirt();
	}

	//	Action: Retorna o offset de camera do character atual
	public Vector3 GetCurrentCharacterCameraOffset()
	{
		return this.currentCharacterCameraOffset;
	}

	//	Action: Seleciona o character a ser exibido baseado no currentCharacter
	//	Fields: nenhum
	//	Returns: void
	public void EnableCurrentCharacter()
	{
		// Deactivates the previous model so only one character is visible.
		if(this.currentCharGameObject != null)
		{
			this.currentCharGameObject.SetActive(false);
			this.currentCharGameObject = null;
		}
		// Every listed character enables the play button collider; Character.Null leaves it as it
		// was and activates no model.
		BoxCollider jogarButtonCollider = this.jogarButton.GetComponent<BoxCollider>();
		// ---------------- //
		switch(this.currentCharacter)
		{
		case Character.Badu:
			this.currentCharGameObject = this.baduGameObject;
			jogarButtonCollider.enabled = true;
			break;
		case Character.Balum:
			this.currentCharGameObject = this.balumGameObject;
			jogarButtonCollider.enabled = true;
			break;
		case Character.Barrico:
			this.currentCharGameObject = this.barricoGameObject;
			jogarButtonCollider.enabled = true;
			break;
		case Character.Zoio:
			this.currentCharGameObject = this.zoioGameObject;
			jogarButtonCollider.enabled = true;
			break;
		case Character.Babu:
			this.currentCharGameObject = this.babuGameObject;
			jogarButtonCollider.enabled = true;
			break;
		case Character.Neo:
			this.currentCharGameObject = this.neoGameObject;
			jogarButtonCollider.enabled = true;
			break;
		case Character.Ico:
			this.currentCharGameObject = this.icoGameObject;
			jogarButtonCollider.enabled = true;
			break;
		case Character.Jijo:
			this.currentCharGameObject = this.jijoGameObject;
			jogarButtonCollider.enabled = true;
			break;
		}
		if(this.currentCharGameObject != null)
		{
			this.currentCharGameObject.SetActive(true);
			CharacterSetup charSetup = this.currentCharGameObject.GetComponent<CharacterSetup>();
			charSetup.InitSetup();
		}
	}

	//	Action: Metodo para mostrar os textos de acordo com o character
	//	Fields: 
	//	Returns: void
	public void SetCurrentCharacterInformation()
	{
		string specialTitle = string.Empty;
		string currentCharDescriptionTitle = currentCharacter.ToString();
		// disable all labels BEFORE checking
		if(this.currentCharDescription != null){
			this.currentCharDescription.enabled = false;
		}
		if(this.currentCharSpecialDescription != null){
			this.currentCharSpecialDescription.enabled = false;
		}
		switch(this.currentCharacter)
		{
		// Barrico has no special; the special description keeps its previous reference, but that
		// label was disabled above.
		case Character.Barrico:
			currentCharDescription = barricoDescription;
			this.currentCharSpecial.enabled = false;
			break;
		case Character.Badu:
			currentCharDescription = baduDescription;
			currentCharSpecialDescription = baduSpecialDescription;
			this.currentCharSpecial.enabled = true;
			break;
		case Character.Neo:
			currentCharDescription = neoDescription;
			currentCharSpecialDescription = neoSpecialDescription;
			this.currentCharSpecial.enabled = true;
			break;
		case Character.Ico:
			currentCharDescription = icoDescription;
			currentCharSpecialDescription = icoSpecialDescription;
			this.currentCharSpecial.enabled = true;
			break;
		case Character.Babu:
			currentCharDescription = babuDescription;
			currentCharSpecialDescription = babuSpecialDescription;
			this.currentCharSpecial.enabled = true;
			break;
		case Character.Zoio:
			currentCharDescription = zoioDescription;
			currentCharSpecialDescription = zoioSpecialDescription;
			this.currentCharSpecial.enabled = true;
			break;
		case Character.Jijo:
			currentCharDescription = jijoDescription;
			currentCharSpecialDescription = jijoSpecialDescription;
			this.currentCharSpecial.enabled = true;
			break;
		case Character.Balum:
			currentCharDescription = balumDescription;
			currentCharSpecialDescription = balumSpecialDescription;
			this.currentCharSpecial.enabled = true;
			break;
		}
		// enable current character description label only
		this.currentCharDescription.enabled = true;
		if(currentCharacter == Character.Barrico)
		{
			this.currentCharSpecial.enabled = false;
		}
		else
		{
			this.currentCharSpecial.enabled = true;
			this.currentCharSpecialDescription.enabled = true;
		}
		// -----------------------------
		InterfaceController.Instance.layoutHome.SetCurrentCharacterName(currentCharDescriptionTitle);
		InterfaceController.Instance.layoutHome.SetCurrentCharacterSpecial(specialTitle);
	}

	//	Action: Verifica se o player tem o score necessario pra escolher o character (se não tiver ele não podera escolhe-lo)
	public void CheckLockedCharacter()
	{
		// Unlock thresholds against the current team's score: Badu 1000, Neo 5000, Ico 10000, Babu
		// 15000, Zoio 20000, Jijo 25000, Balum 30000; Barrico is never locked. Example: score 4999
		// unlocks Badu but not Neo, whose label reads "$5000". Changing team can lock or unlock
		// the same character.
		int teamScore = GetCurrentTeamScore();
		bool isLocked = false;
		string characterRequired = String.Empty;
		if(this.currentCharacter == Character.Badu)
		{
			if(teamScore < 1000)
			{
				isLocked = true;
				characterRequired = "$" + 1000;
			}
		}
		else if(this.currentCharacter == Character.Neo)
		{
			if(teamScore < 5000)
			{
				isLocked = true;
				characterRequired = "$" + 5000;
			}
		}
		else if(this.currentCharacter == Character.Ico)
		{
			if(teamScore < 10000)
			{
				isLocked = true;
				characterRequired = "$" + 10000;
			}
		}
		else if(this.currentCharacter == Character.Babu)
		{
			if(teamScore < 15000)
			{
				isLocked = true;
				characterRequired = "$" + 15000;
			}
		}
		else if(this.currentCharacter == Character.Zoio)
		{
			if(teamScore < 20000)
			{
				isLocked = true;
				characterRequired = "$" + 20000;
			}
		}
		else if(this.currentCharacter == Character.Jijo)
		{
			if(teamScore < 25000)
			{
				isLocked = true;
				characterRequired = "$" + 25000;
			}
		}
		else if(this.currentCharacter == Character.Balum)
		{
			if(teamScore < 30000)
			{
				isLocked = true;
				characterRequired = "$" + 30000;
			}
		}
		// Cached; IsCurrentCharacterLocked reflects only the last check.
		isCurrentCharacterLocked = isLocked;
		InterfaceController.Instance.layoutHome.SetCharacterLocked(isLocked, characterRequired);
	}

	//	Action: Retorna se o character está "bloqueado", se o player tem dinheiro para liberar o character (O dinheiro acumulado) (Usado em Game)
	public bool IsCurrentCharacterLocked()
	{
		return isCurrentCharacterLocked;
	}
	#endregion


	#region TEAM SELECTION ACTIONS

	//	Action: Acoes para selecionar os times
	public void ChangeTeam_America() {
		this.ChangeTeam(Team.America);
	}
	public void ChangeTeam_Asa_de_Arapiraca() {
		this.ChangeTeam(Team.Asa_de_Arapiraca);
	}
	public void ChangeTeam_Chapecoense() {
		this.ChangeTeam(Team.Chapecoense);
	}
	public void ChangeTeam_Corinthians() {
		this.ChangeTeam(Team.Corinthians);
	}
	public void ChangeTeam_Coritiba() {
		this.ChangeTeam(Team.Coritiba);
	}
	public void ChangeTeam_CRB() {
		this.ChangeTeam(Team.CRB);
	}
	public void ChangeTeam_Figueirense() {
		this.ChangeTeam(Team.Figueirense);
	}
	public void ChangeTeam_Flamengo() {
		this.ChangeTeam(Team.Flamengo);
	}
	public void ChangeTeam_Parana() {
		this.ChangeTeam(Team.Parana);
	}
	public void ChangeTeam_Paranaense() {
		this.ChangeTeam(Team.Paranaense);
	}
	public void ChangeTeam_SportRecife() {
		this.ChangeTeam(Team.SportRecife);
	}
	public void ChangeTeam_Vitoria() {
		this.ChangeTeam(Team.Vitoria);
	}
	public void ChangeTeam_ABC() {
		this.ChangeTeam(Team.ABC);
	}
	public void ChangeTeam_Amarelo() {
		this.ChangeTeam(Team.Amarelo);
	}
	public void ChangeTeam_Azul() {
		this.ChangeTeam(Team.Azul);
	}
	public void ChangeTeam_Branco() {
		this.ChangeTeam(Team.Branco);
	}
	public void ChangeTeam_Verde() {
		this.ChangeTeam(Team.Verde);
	}

	/// <summary>
	/// The warning appears only when a team is already saved and the warning was never
	/// acknowledged; the very first team pick is confirmed at once.
	/// </summary>
	public void ChangeTeam(Team team)
	{
		this.currentTempCharacterTeam = team;
		if(PlayerPrefs.HasKey("TEAMCHANGE_WARNING") == false && PlayerPrefs.HasKey(this.hashCurrentPlayerTeam) == true){
			InterfaceController.Instance.layoutHome.ShowChangeTeamWarning();
			return;
		}
		ConfirmChangeTeam();
	}

	//	Action: Confirmar a selecao do team
	public void ConfirmChangeTeam()
	{
		// The warning flag is stored only when replacing an existing team, so the first pick does
		// not use up the warning.
		if(PlayerPrefs.HasKey(this.hashCurrentPlayerTeam))
		{
			PlayerPrefs.SetString("TEAMCHANGE_WARNING", "NOTIFIED");
		}
		// The new team is set before the checks below, so ChangeCharacter_Barrico passes the
		// blocking rules for it. A character not allowed for the new team falls back to Barrico.
		this.currentCharacterTeam = this.currentTempCharacterTeam;
		// Neo, Badu, Babu blocked for PARANAENSE, CORINTHIANS and PARANÁ
		if(this.currentCharacterTeam == Team.Paranaense || this.currentCharacterTeam == Team.Corinthians || this.currentCharacterTeam == Team.Parana)
		{
			if(currentCharacter == Character.Badu|| currentCharacter == Character.Babu|| currentCharacter == Character.Neo)
			{
				this.ChangeCharacter_Barrico();
				InterfaceController.Instance.layoutHome.ForceSelectScrollViewCharacter(Character.Barrico);
			}
		}
		// Zoio and Neo blocked for FIGUEIRENSE
		if(this.currentCharacterTeam == Team.Figueirense )
		{
			if(currentCharacter == Character.Zoio || currentCharacter == Character.Neo)
			{
				this.ChangeCharacter_Barrico();
				InterfaceController.Instance.layoutHome.ForceSelectScrollViewCharacter(Character.Barrico);
			}
		}
		// ---------------------- //
		this.CheckLockedCharacter();
		this.SetCurrentCharacterTeamShirt();
		AnimationController.Instance.PlayNewShirt();
		InterfaceController.Instance.ShowLayout(LayoutScreen.Home);
		InterfaceController.Instance.layoutHome.SetCurrentCharacterTeamSprite(this.currentCharacterTeam);
		// The team is saved last, after the UI reflects it.
		PlayerPrefs.SetString(this.hashCurrentPlayerTeam, this.currentCharacterTeam.ToString());
	}

	/// <summary>
	/// Must be set before a shirt texture is found, because both shirt methods write to this
	/// material.
	/// </summary>
	public void SetShirtMaterial(Material mat)
	{
		this.currentCharacterShirtMaterial = mat;
	}

	public void SetCurrentCharacterNeutralTeamShirt()
	{
		// Path is Texturas/Personagens/<character>/<team>, e.g. ".../Neo/Flamengo"; the neutral
		// variant always uses Azul. A missing texture leaves the current shirt unchanged.
		Texture2D shirt = (Texture2D)Resources.Load("Texturas/Personagens/" + this.currentCharacter + "/Azul");
		InterfaceController.Instance.layoutHome.SetCurrentCharacterTeamSprite(this.currentCharacterTeam);
		if(shirt != null)
			this.currentCharacterShirtMaterial.mainTexture = shirt;
	}

	void SetCurrentCharacterTeamShirt()
	{
		Texture2D shirt = (Texture2D)Resources.Load("Texturas/Personagens/" + this.currentCharacter + "/" + this.currentCharacterTeam);
		InterfaceController.Instance.layoutHome.SetCurrentCharacterTeamSprite(this.currentCharacterTeam);
		if(shirt != null)
			this.currentCharacterShirtMaterial.mainTexture = shirt;
	}
	#endregion
}
