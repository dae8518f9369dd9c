/*
 * Builds the Game scene in code. Build first registers the prefabs, chunks, textures and particles
 * as named assets, then creates the objects and wires each one into the public fields of the
 * component that uses it. Many fields are found by reflection, from names built out of
 * characterNames, teamNames and crestFields. Those arrays must match the field names of the target
 * classes, or GetField returns null and the SetValue call throws. rankingServerUrl is read once,
 * during Build, so it must be set before the scene loads.
 */
using UnityEngine;
using System.IO;
using System.Reflection;

// The Game scene: the controllers, the player and its characters, the camera, the level's pools, chunks
// and specials, and the seven layouts of the interface.
public static class GameScene {
	
	// Start setting: the ranking server's address (RankingController.static_host_url); its default when null
	public static string rankingServerUrl;
	
	/// <summary>
	/// In Character order without Null. The lowered names also form field names, such as
	/// "barricoGameObject" and "barricoDescription".
	/// </summary>
	static readonly string[] characterNames = { "Barrico", "Badu", "Neo", "Ico", "Babu", "Zoio", "Jijo", "Balum" };
	
	// By team id - 1, as RankingController numbers them
	static readonly string[] teamNames = {
		"ABC", "Amarelo", "America", "Asa_de_Arapiraca", "Azul", "Branco", "Chapecoense", "Corinthians", "Coritiba",
		"CRB", "Figueirense", "Flamengo", "Parana", "Paranaense", "SportRecife", "Verde", "Vitoria"
	};
	
	/// <summary>
	/// Parallel to teamNames by index, and forms InterfaceLayoutHome's "&lt;name&gt;TeamSprite"
	/// fields. Some entries differ from the lowered team name, for example "arapiraca" for
	/// "Asa_de_Arapiraca", so the team name can't be used in its place.
	/// </summary>
	static readonly string[] crestFields = {
		"abc", "amarelo", "america", "arapiraca", "azul", "branco", "chapeconese", "corinthians", "coritiba",
		"crb", "figueirense", "flamengo", "parana", "paranaense", "sportrecife", "verde", "vitoria"
	};
	
	/// <summary>
	/// Each character icon's x in the carousel, by characterNames index. The carousel sits at
	/// -48.1, so the first icon ends up at x 0.
	/// </summary>
	static readonly float[] carouselPositions = { 48.1f, 172.1f, 287.1f, 401.2f, 517.1f, 632f, 749.7f, 862.1f };
	
	public static void Build() {
		
		// The prefabs are registered as assets before any controller is added.
		Prefabs();
		
		Transform controllers = SceneBuilder.Obj("Controllers", null, "Tag_ControllersContainer").transform;
		SceneBuilder.Add<GameController>("GameController", controllers);
		
		// Player
		GameObject playerRoot = SceneBuilder.Obj("PlayerRoot", null, "Tag_PlayerRoot");
		GameObject player = SceneBuilder.Obj("Player", playerRoot.transform, "Tag_Player");
		CharacterController body = player.AddComponent<CharacterController>();
		// A capsule with center 1 and height 2 spans y 0 to 2, with radius 0.4.
		body.center = new Vector3(0f, 1f, 0f);
		body.radius = 0.4f;
		body.height = 2f;
		CharController charController = player.AddComponent<CharController>();
		player.AddComponent<CharacterColliderProxy>();
		
		GameObject front = SceneBuilder.Obj("FrontCollision", player.transform, "Tag_FrontCollisionObject");
		// A box 1 ahead and 1.5 up, sized 0.6 x 2 x 0.6, covers z 0.7 to 1.3 and y 0.5 to 2.5.
		SceneBuilder.Box(front, new Vector3(0f, 1.5f, 1f), new Vector3(0.6f, 2f, 0.6f), true);
		front.AddComponent<FrontCollisionProxy>();
		charController.frontCollisionObject = front;
		
		// At x -0.8 and 0.8, each 0.6 wide, the boxes cover 0.5 to 1.1 on either side, just
		// outside the body's 0.4 radius.
		SideProxy("SideLeft", player.transform, CollisionSide.Left, -0.8f);
		SideProxy("SideRight", player.transform, CollisionSide.Right, 0.8f);
		
		// Created inactive; SpecialController turns it on for a magnet and off when the magnet
		// ends.
		GameObject magnet = SceneBuilder.Obj("MagnetCollider", player.transform, "Tag_Special_Magnet_Collider", false);
		SceneBuilder.Sphere(magnet, new Vector3(0f, 1f, 0f), 12f);
		SceneBuilder.Add<SpecialController>("SpecialController", controllers).magnetColliderObject = magnet;
		
		GameObject despawner = SceneBuilder.Obj("Despawner", player.transform);
		// Childed to the player, 8 behind it and 24 wide, so it moves along with the run.
		SceneBuilder.Box(despawner, new Vector3(0f, 1f, -8f), new Vector3(24f, 8f, 2f), true);
		despawner.AddComponent<DespawnerCollisionProxy>();
		
		charController.barricoCoinEffect = SceneBuilder.Add<ParticleSystem>("BarricoCoinEffect", player.transform);
		
		CharacterTeamController characterTeam = SceneBuilder.Add<CharacterTeamController>("CharacterTeamController", controllers);
		// Each character gets an inactive child with an animator whose "game_start" event calls
		// GameStartAnimationEndCallback, a turn animator, a shirt material, and one shirt texture
		// per team, registered as "Texturas/Personagens/<character>/<team>": 8 x 17 = 136
		// textures.
		foreach(string characterName in characterNames) {
			GameObject character = SceneBuilder.Obj(characterName, player.transform, "Untagged", false);
			CharacterSetup setup = character.AddComponent<CharacterSetup>();
			setup.characterAnimator = character.AddComponent<Animator>();
			setup.characterAnimator.AddEvent("game_start", 1.0f, "GameStartAnimationEndCallback");
			setup.characterTurnAnimator = SceneBuilder.Add<Animator>("Turn", character.transform);
			setup.characterTeamShirtMaterial = new Material();
			foreach(string team in teamNames) {
				Texture2D shirt = new Texture2D();
				shirt.name = "Texturas/Personagens/" + characterName + "/" + team;
				Host.RegisterAsset(shirt.name, shirt);
			}
			// "Barrico" sets the field "barricoGameObject"; if a field is missing, GetField
			// returns null and SetValue throws.
			typeof(CharacterTeamController).GetField(characterName.ToLower() + "GameObject").SetValue(characterTeam, character);
		}
		
		// Camera
		GameObject cameraRoot = SceneBuilder.Obj("CameraRoot", null);
		SceneBuilder.Obj("MainCamera", cameraRoot.transform, "MainCamera");
		SceneBuilder.Obj("ClippingCamera", cameraRoot.transform, "Tag_ClippingCamera");
		
		// Turn curves: a quarter circle of radius 5 for each lane
		GameObject curves = SceneBuilder.Obj("TurnCurveList", null, "Tag_PlayerTurnCurveList");
		charController.curveTurnListObjects = curves;
		// The lanes' centers step by (5, 0, -5): the Middle curve runs from (0, 0, -5) to (5, 0,
		// 0), and the Left one from (-5, 0, 0) to (0, 0, 5).
		charController.curveTurnListObjects_Middle = Curve("Middle", curves.transform, new Vector3(5f, 0f, -5f));
		charController.curveTurnListObjects_Left = Curve("Left", curves.transform, Vector3.zero);
		charController.curveTurnListObjects_Right = Curve("Right", curves.transform, new Vector3(10f, 0f, -10f));
		
		// Level
		GameObject pool = SceneBuilder.Obj("PoolContainer", null, "Tag_PoolContainer");
		LevelPoolController levelPool = SceneBuilder.Add<LevelPoolController>("LevelPoolController", controllers);
		// Each special is inactive under the pool container, a sphere of radius 1 at height 1 with
		// a KeepTurning component.
		levelPool.jumpSpecialObject = Special("SpecialJump", pool.transform, "Tag_Special_Jump");
		levelPool.magnetSpecialObject = Special("SpecialMagnet", pool.transform, "Tag_Special_Magnet");
		levelPool.slowDownSpecialObject = Special("SpecialSlowdown", pool.transform, "Tag_Special_Slowdown");
		levelPool.twoXSpecialObject = Special("Special2x", pool.transform, "Tag_Special_2x");
		levelPool.blockerSpecialObject = Special("SpecialBlocker", pool.transform, "Tag_Special_Blocker");
		levelPool.glebasList = Glebas();
		
		AudioController audio = SceneBuilder.Add<AudioController>("AudioController", controllers);
		SceneBuilder.Fill(audio);
		
		RankingController ranking = SceneBuilder.Add<RankingController>("RankingController", controllers);
		// Without a setting, the controller keeps its own address.
		if(rankingServerUrl != null) {
			ranking.static_host_url = rankingServerUrl;
		}
		
		// Interface
		Transform ui = SceneBuilder.Obj("UIRoot", null, new Vector3(0f, -10000f, 0f)).transform;
		InterfaceController interfaceController = SceneBuilder.Add<InterfaceController>("InterfaceController", controllers);
		// Home and PickTeam get the character-team controller, whose buttons and fields they fill.
		interfaceController.layoutPickTeam = PickTeam(ui, characterTeam);
		interfaceController.layoutHome = Home(ui, characterTeam);
		interfaceController.layoutGame = GameLayout(ui);
		interfaceController.layoutEndGame = EndGame(ui);
		interfaceController.layoutRanking = Ranking(ui);
		interfaceController.layoutSettings = Settings(ui);
		interfaceController.layoutUnlock = Unlock(ui);
		
		FPSDisplayScript fps = SceneBuilder.Add<FPSDisplayScript>("FPSDisplay", null);
		SceneBuilder.Fill(fps);
	}
	
	static void SideProxy(string name, Transform player, CollisionSide side, float x) {
		GameObject proxy = SceneBuilder.Obj(name, player);
		SceneBuilder.Box(proxy, new Vector3(x, 1f, 0f), new Vector3(0.6f, 1.6f, 1f), true);
		proxy.AddComponent<SideCollisionProxy>().side = side;
	}
	
	static GameObject Curve(string name, Transform parent, Vector3 center) {
		GameObject curve = SceneBuilder.Obj(name, parent);
		// i from 0 to 6 gives angles 0 to 90 degrees in 15 degree steps; point = center + (-5 cos,
		// 0, 5 sin), so i = 0 is center + (-5, 0, 0) and i = 6 is center + (0, 0, 5).
		for(int i = 0; i <= 6; i++) {
			double angle = i * System.Math.PI / 12.0;
			SceneBuilder.Obj("Point" + i, curve.transform, center + new Vector3(-5f * (float)System.Math.Cos(angle), 0f, 5f * (float)System.Math.Sin(angle)));
		}
		return curve;
	}
	
	static GameObject Special(string name, Transform parent, string tag) {
		GameObject special = SceneBuilder.Obj(name, parent, tag, false);
		SceneBuilder.Sphere(special, new Vector3(0f, 1f, 0f), 1f);
		special.AddComponent<KeepTurning>();
		return special;
	}
	
	// The prefabs that the code loads by name
	static void Prefabs() {
		// The coin is a sphere of radius 0.6 at height 1.
		GameObject coin = Prefab("moeda", "Tag_GameCoin", PoolType.Coin);
		SceneBuilder.Sphere(coin, new Vector3(0f, 1f, 0f), 0.6f);
		coin.AddComponent<CoinAnimationController>();
		
		// The box centers and sizes set each obstacle's height band, next to the body's 0 to 2:
		// jumpover covers y 0 to 0.9, jumpslide 2.05 to 2.55, slideunder 2.05 to 3.95. Only the
		// two slide barriers carry Tag_GameWallSlide.
		Wall("barreira_futebol", "Tag_GameWall", PoolType.ManWall, new Vector3(0f, 1.25f, 0f), new Vector3(3f, 2.5f, 0.6f));
		Wall("barreira_jumpover", "Tag_GameWall", PoolType.Barrier_JumpOver, new Vector3(0f, 0.45f, 0f), new Vector3(3f, 0.9f, 0.3f));
		Wall("barreira_jumpslide", "Tag_GameWallSlide", PoolType.Barrier_SlideJump, new Vector3(0f, 2.3f, 0f), new Vector3(3f, 0.5f, 0.3f));
		Wall("barreira_slideunder", "Tag_GameWallSlide", PoolType.Barrier_SlideUnder, new Vector3(0f, 3f, 0f), new Vector3(3f, 1.9f, 0.3f));
		Wall("ambulancia", "Tag_GameWall", PoolType.Ambulance, new Vector3(0f, 1.5f, 0f), new Vector3(2.6f, 3f, 6f));
		Wall("carrinho_maca", "Tag_GameWall", PoolType.GolfCart, new Vector3(0f, 1f, 0f), new Vector3(2.2f, 2f, 3f));
		Wall("container", "Tag_GameWall", PoolType.Container, new Vector3(0f, 2f, 0f), new Vector3(2.8f, 4f, 10f));
		Wall("container_rampa", "Tag_GameWall", PoolType.ContainerRamp, new Vector3(0f, 1f, 0f), new Vector3(2.8f, 2f, 6f));
		
		GameObject ball = Prefab("bola", "Tag_Ball", PoolType.Ball);
		SceneBuilder.Sphere(ball, new Vector3(0f, 0.8f, 0f), 0.8f);
		// The "bola_hit" animation event calls BolaRevertAnimation.
		ball.AddComponent<Animator>().AddEvent("bola_hit", 1.0f, "BolaRevertAnimation");
		ball.AddComponent<BolaRevertAnimationPlayback>();
		
		GameObject particles = new GameObject("special_blocker_particles");
		particles.AddComponent<ParticleSystem>();
		// The particles get a DestroyByTime lifetime of 1.5 and are registered under their own
		// name.
		particles.AddComponent<DestroyByTime>().lifetime = 1.5f;
		Host.RegisterAsset("special_blocker_particles", particles);
	}
	
	/// <summary>
	/// The asset name is the object's name. Each prefab gets its tag, a PoolObject of its type and
	/// a "Model" child with a Renderer.
	/// </summary>
	static GameObject Prefab(string name, string tag, PoolType type) {
		GameObject prefab = new GameObject(name);
		prefab.tag = tag;
		prefab.AddComponent<PoolObject>().poolType = type;
		SceneBuilder.Add<Renderer>("Model", prefab.transform);
		Host.RegisterAsset(name, prefab);
		return prefab;
	}
	
	static void Wall(string name, string tag, PoolType type, Vector3 center, Vector3 size) {
		SceneBuilder.Box(Prefab(name, tag, type), center, size, false);
	}
	
	// Level chunks, 125 long: the pieces that LevelPoolController lays, by lane (-5, 0, 5) and distance
	static GameObject[] Glebas() {
		// Each piece reads "Type x z": "Coin -5 50" is a coin in the -5 lane at distance 50.
		// Pieces need not be listed in distance order.
		return new GameObject[] {
			Gleba("gleba_1",
				"Coin 0 10", "Coin 0 14", "Coin 0 18", "Coin 0 22", "Coin 0 26", "Barrier_JumpOver 0 45",
				"Coin -5 50", "Coin -5 54", "Coin -5 58", "Coin -5 62", "Ball 0 70", "Special 0 85",
				"Ambulance 5 100", "Coin 0 105", "Coin 0 110", "Coin 0 115"),
			Gleba("gleba_2",
				"Coin 5 10", "Coin 5 15", "Coin 5 20", "Barrier_SlideUnder 0 20", "Coin 5 25", "ManWall -5 40",
				"Barrier_SlideJump 5 60", "Coin 0 60", "Coin 0 65", "Special -5 80", "GolfCart 0 95", "Ball -5 110"),
			Gleba("gleba_3",
				"Container -5 30", "Coin 0 20", "Coin 0 25", "Coin 0 30", "Coin 0 35", "Coin 0 40", "ManWall 0 75",
				"Coin 5 70", "Coin 5 75", "Coin 5 80", "Coin 5 85", "Ball 5 100", "Special -5 110", "ContainerRamp 0 115")
		};
	}
	
	/// <summary>
	/// Children are named by their type, and that type must match a PoolType name exactly, or
	/// Enum.Parse throws. Each chunk is registered as "Glebas/&lt;name&gt;".
	/// </summary>
	static GameObject Gleba(string name, params string[] pieces) {
		GameObject gleba = new GameObject(name);
		foreach(string piece in pieces) {
			string[] parts = piece.Split(' ');
			GameObject go = SceneBuilder.Obj(parts[0], gleba.transform, new Vector3(float.Parse(parts[1]), 0f, float.Parse(parts[2])));
			go.AddComponent<PoolObject>().poolType = (PoolType)System.Enum.Parse(typeof(PoolType), parts[0]);
		}
		Host.RegisterAsset("Glebas/" + name, gleba);
		return gleba;
	}
	
	static InterfaceLayoutPickTeam PickTeam(Transform ui, CharacterTeamController characterTeam) {
		InterfaceLayoutPickTeam layout = SceneBuilder.Add<InterfaceLayoutPickTeam>("PickTeam", ui);
		layout.pickTeamTweenPosition = SceneBuilder.Group("Teams", layout.transform);
		Transform teams = layout.pickTeamTweenPosition.transform;
		SceneBuilder.Label("Title", teams, "ESCOLHA SEU TIME");
		foreach(string team in teamNames) {
			// Each team button calls "ChangeTeam_<team>" on the character-team controller, and its
			// label is the team name.
			SceneBuilder.Button(team, teams, team, characterTeam, "ChangeTeam_" + team);
		}
		layout.returnButton = SceneBuilder.Button("ReturnButton", teams, "VOLTAR", layout, "Return_Callback").gameObject;
		// The return button starts hidden.
		layout.returnButton.SetActive(false);
		SceneBuilder.Fill(layout);
		return layout;
	}
	
	static InterfaceLayoutHome Home(Transform ui, CharacterTeamController characterTeam) {
		InterfaceLayoutHome layout = SceneBuilder.Add<InterfaceLayoutHome>("Home", ui);
		Transform home = layout.transform;
		
		layout.playButtonTweener = SceneBuilder.Group("PlayButton", home);
		Transform play = layout.playButtonTweener.transform;
		// The play button gets an extra 200 x 80 box at its center.
		layout.buttonPlaySprite = SceneBuilder.Button("Button", play, "JOGAR", layout, "PlayGame_Callback", "button_play");
		SceneBuilder.Box(layout.buttonPlaySprite.gameObject, Vector3.zero, new Vector3(200f, 80f, 1f), false);
		// The same sprite is shared by the layout and the character-team controller.
		characterTeam.jogarButton = layout.buttonPlaySprite;
		layout.lockedSprite = SceneBuilder.Sprite("Locked", play, "cadeado", false);
		layout.lockedValueLabel = SceneBuilder.Label("LockedValue", play, "", false);
		
		layout.scoreStatsTweener = SceneBuilder.Group("Score", home);
		Transform score = layout.scoreStatsTweener.transform;
		layout.scoreTotalCoinsLabel = SceneBuilder.Label("TotalCoins", score, "0");
		layout.bestDistanceLabel = SceneBuilder.Label("BestDistance", score, "0m");
		layout.currentSelectedTeamSprite = SceneBuilder.Sprite("TeamCrest", score);
		SceneBuilder.Button("RankingButton", score, "RANKING", layout, "ShowRanking_Callback");
		SceneBuilder.Button("SettingsButton", score, "AJUSTES", layout, "ShowSettings_Callback");
		SceneBuilder.Button("TeamButton", score, "TIME", layout, "ChangeTeam_Callback");
		SceneBuilder.Button("InfoButton", score, "INFO", layout, "ShowCurrentCharInfo_Callback");
		
		layout.charSelectionTweener = SceneBuilder.Group("Characters", home);
		Transform characters = layout.charSelectionTweener.transform;
		layout.currentCharName = SceneBuilder.Label("CharacterName", characters, "");
		// At x -48.1 and y 73, the first icon lands at the carousel's center.
		GameObject carousel = SceneBuilder.Obj("Carousel", characters, new Vector3(-carouselPositions[0], 73f, 0f));
		layout.charSelectionScrollView = carousel.AddComponent<UIScrollView>();
		layout.charSelectionCenteronChild = SceneBuilder.Add<UICenterOnChild>("Grid", carousel.transform);
		for(int i = 0; i < characterNames.Length; i++) {
			string characterName = characterNames[i];
			GameObject icon = SceneBuilder.Obj(characterName, layout.charSelectionCenteronChild.transform, new Vector3(carouselPositions[i], 0f, 0f));
			// Each icon is tagged "Tag_UI" plus the character name.
			icon.tag = "Tag_UI" + characterName;
			foreach(string part in new string[] { "Icon", "Locked", "Blocked" }) {
				// A part whose field doesn't exist on InterfaceLayoutHome is skipped. Icon sprites
				// get an empty name; Locked and Blocked get names such as "locked_barrico". The
				// last argument is true only for Icon.
				FieldInfo field = typeof(InterfaceLayoutHome).GetField(characterName.ToLower() + part + "Sprite");
				if(field != null) {
					string spriteName = part == "Icon" ? "" : part.ToLower() + "_" + characterName.ToLower();
					field.SetValue(layout, SceneBuilder.Sprite(part, icon.transform, spriteName, part == "Icon"));
				}
			}
		}
		
		layout.nextCharacterTweener = SceneBuilder.Group("NextCharacter", home, 0.3f);
		SceneBuilder.Button("Button", layout.nextCharacterTweener.transform, ">", layout, "NextCharacterCallback");
		layout.previousCharacterTweener = SceneBuilder.Group("PreviousCharacter", home, 0.3f);
		SceneBuilder.Button("Button", layout.previousCharacterTweener.transform, "<", layout, "PreviousCharacterCallback");
		
		// Only this warning has two buttons; the others have a single OK.
		layout.changeTeamWarningTweener = Warning("ChangeTeamWarning", layout, "Trocar de time? Voce joga com os personagens liberados do novo time.",
			"SIM", "ShowChangeTeamWarning_ConfirmCallback", "NAO", "ShowChangeTeamWarning_CancelCallback");
		layout.changeTeamWarning = SceneBuilder.Sprite("Sprite", layout.changeTeamWarningTweener.transform, "aviso_troca_time", false);
		layout.characterBlockedTweener = Warning("BlockedWarning", layout, "Este personagem nao joga pelo seu time.", "OK", "HideBlockedCharacterWarning");
		layout.noInternetTweener = Warning("NoInternetWarning", layout, "Sem conexao com a internet.", "OK", "HideInternetWarning");
		layout.characterLockedTweener = Warning("LockedWarning", layout, "Personagem bloqueado! Junte moedas para o seu time e libere.", "OK", "CharacterLockedWarning_Callback");
		
		// Character info panel, with the descriptions that CharacterTeamController switches
		layout.currentCharInfoTweener = SceneBuilder.Group("CharacterInfo", home);
		Transform info = layout.currentCharInfoTweener.transform;
		characterTeam.currentCharSpecial = SceneBuilder.Sprite("Special", info, "especial");
		// Two entries per character, in characterNames order: entry i * 2 is the description and
		// entry i * 2 + 1 is the special.
		string[] descriptions = {
			"Barrico: o craque do bairro, onde passa brilha moeda.", "Sem especial",
			"Badu: o artilheiro.", "Especial: 2x moedas",
			"Neo: ve o jogo em camera lenta.", "Especial: camera lenta",
			"Ico: nunca desiste.", "Especial: continuar mais uma vez",
			"Babu: atrai tudo, ate moedas.", "Especial: atrai moedas",
			"Zoio: o rei do cabeceio.", "Especial: pulo alto",
			"Jijo: o economista do time.", "Especial: +20% de moedas",
			"Balum: o zagueiro.", "Especial: escudo"
		};
		for(int i = 0; i < characterNames.Length; i++) {
			string prefix = characterNames[i].ToLower();
			// Sets the fields "<name>Description" and "<name>SpecialDescription", for example
			// "neoDescription" and "neoSpecialDescription".
			typeof(CharacterTeamController).GetField(prefix + "Description").SetValue(characterTeam, SceneBuilder.Label(characterNames[i] + "Description", info, descriptions[i * 2], false));
			typeof(CharacterTeamController).GetField(prefix + "SpecialDescription").SetValue(characterTeam, SceneBuilder.Label(characterNames[i] + "Special", info, descriptions[i * 2 + 1], false));
		}
		// Runs after the reflection above, so the description fields are already set.
		SceneBuilder.Fill(characterTeam);
		
		// The teams' crests
		Transform crests = SceneBuilder.Obj("Crests", home, "Untagged", false).transform;
		for(int i = 0; i < teamNames.Length; i++) {
			typeof(InterfaceLayoutHome).GetField(crestFields[i] + "TeamSprite").SetValue(layout, SceneBuilder.Sprite(teamNames[i], crests, "escudo_" + teamNames[i].ToLower()));
		}
		SceneBuilder.Fill(layout);
		return layout;
	}
	
	// A warning of the home screen and its buttons, by label and handler
	static TweenPosition Warning(string name, InterfaceLayoutHome layout, string text, params string[] buttons) {
		TweenPosition warning = SceneBuilder.Group(name, layout.transform, 0.7f);
		SceneBuilder.Label("Label", warning.transform, text);
		// Buttons come in label and handler pairs; an odd last entry is skipped. ("OK",
		// "HideInternetWarning") gives one OK button.
		for(int i = 0; i + 1 < buttons.Length; i += 2) {
			SceneBuilder.Button(buttons[i], warning.transform, buttons[i], layout, buttons[i + 1]);
		}
		return warning;
	}
	
	static InterfaceLayoutGame GameLayout(Transform ui) {
		InterfaceLayoutGame layout = SceneBuilder.Add<InterfaceLayoutGame>("Game", ui);
		Transform game = layout.transform;
		layout.pauseButtonTweener = SceneBuilder.Group("PauseButton", game);
		SceneBuilder.Button("Button", layout.pauseButtonTweener.transform, "II", layout, "PauseGame_Callback");
		layout.scoreStatsTweener = SceneBuilder.Group("Stats", game);
		layout.statsTotalCoinsLabel = SceneBuilder.Label("Coins", layout.scoreStatsTweener.transform, "0");
		layout.statsTotalDistanceLabel = SceneBuilder.Label("Distance", layout.scoreStatsTweener.transform, "0m");
		layout.pauseLayoutContainerTweener = SceneBuilder.Group("PauseMenu", game, 0.3f);
		Transform pause = layout.pauseLayoutContainerTweener.transform;
		SceneBuilder.Label("Title", pause, "PAUSA");
		SceneBuilder.Button("ResumeButton", pause, "CONTINUAR", layout, "ResumeGame_Callback");
		SceneBuilder.Button("ExitButton", pause, "SAIR", layout, "ExitGame_Callback");
		layout.specialTweener = SceneBuilder.Group("SpecialBar", game, 0.3f);
		Transform special = layout.specialTweener.transform;
		// A fill sprite for the bar, and one hidden sprite for each of the five specials.
		layout.filledSprited = SceneBuilder.Sprite("Fill", special, "special_bar");
		layout.specialSprite_2x = SceneBuilder.Sprite("2x", special, "special_2x", false);
		layout.specialSprite_magnet = SceneBuilder.Sprite("Magnet", special, "special_magnet", false);
		layout.specialSprite_block = SceneBuilder.Sprite("Block", special, "special_escudo", false);
		layout.specialSprite_jump = SceneBuilder.Sprite("Jump", special, "special_pulo", false);
		layout.specialSprite_time = SceneBuilder.Sprite("Time", special, "special_tempo", false);
		layout.ballSpecialTextTweener = SceneBuilder.Group("BallText", game, 0.3f);
		SceneBuilder.Label("Label", layout.ballSpecialTextTweener.transform, "GOOOL!");
		layout.ballSpecialCoinTweener = SceneBuilder.Group("BallCoins", game, 0.3f);
		SceneBuilder.Label("Label", layout.ballSpecialCoinTweener.transform, "+50");
		SceneBuilder.Fill(layout);
		return layout;
	}
	
	static InterfaceLayoutEndGame EndGame(Transform ui) {
		InterfaceLayoutEndGame layout = SceneBuilder.Add<InterfaceLayoutEndGame>("End", ui);
		layout.endLevelContainerTweener = SceneBuilder.Group("EndContainer", layout.transform);
		Transform end = layout.endLevelContainerTweener.transform;
		layout.scoreCoinsLabel = SceneBuilder.Label("RunCoins", end, "0");
		layout.jijo20percenteSprite = SceneBuilder.Sprite("Jijo20", end, "jijo_20_porcento", false);
		layout.scoreDistanceLabel = SceneBuilder.Label("RunDistance", end, "0");
		layout.totalCoinsLabel = SceneBuilder.Label("TotalCoins", end, "0");
		string[] conquistas = {
			"sandalha:1 sandalha", "roupasNovas:Roupas novas", "tenisNovo:Tenis novo", "bicicletaNova:Bicicleta nova",
			"videoGame:Video game", "computador:Computador", "viagemParaPraia:Viagem para a praia", "moto:Moto",
			"carroUsado:Carro usado", "carroNovo:Carro novo", "veleiro:Veleiro", "suv:SUV", "lancha:Lancha",
			"casaLegal:Casa legal", "milionario:Milionario"
		};
		foreach(string conquista in conquistas) {
			string[] parts = conquista.Split(':');
			// "sandalha" maps to the field "conquista_1sandalha"; every other entry maps to
			// "conquista_<name>".
			string fieldName = "conquista_" + (parts[0] == "sandalha" ? "1sandalha" : parts[0]);
			GameObject go = SceneBuilder.Obj(fieldName, end, "Untagged", false);
			SceneBuilder.Label("Label", go.transform, "Conquista: " + parts[1]);
			typeof(InterfaceLayoutEndGame).GetField(fieldName).SetValue(layout, go);
		}
		layout.dicasTituloLabel = SceneBuilder.Label("TipTitle", end, "DICA");
		layout.dicasTextoLabel = SceneBuilder.Label("TipText", end, "");
		SceneBuilder.Button("RestartButton", end, "JOGAR DE NOVO", layout, "RestartGame_Callback");
		SceneBuilder.Button("ExitButton", end, "SAIR", layout, "ExitGame_Callback");
		// The tips are read from the embedded resource "dicas.xml"; without it the stream is null
		// and StreamReader throws.
		using(StreamReader reader = new StreamReader(typeof(GameScene).Assembly.GetManifestResourceStream("dicas.xml"))) {
			layout.dicasXml = new TextAsset(reader.ReadToEnd());
		}
		SceneBuilder.Fill(layout);
		// Cleared after Fill.
		layout.currentConquistaObject = null;
		return layout;
	}
	
	static InterfaceLayoutRanking Ranking(Transform ui) {
		InterfaceLayoutRanking layout = SceneBuilder.Add<InterfaceLayoutRanking>("Ranking", ui);
		layout.rankingContainerTweener = SceneBuilder.Group("RankingContainer", layout.transform);
		Transform container = layout.rankingContainerTweener.transform;
		// The players button starts with its "on" sprite and the teams button with its "off" one.
		layout.playerListButton = SceneBuilder.Button("PlayersButton", container, "JOGADORES", layout, "ShowPlayersRanking_Callback", "button_ranking_jogadores_on");
		layout.teamListButton = SceneBuilder.Button("TeamsButton", container, "TIMES", layout, "ShowTeamRanking_Callback", "button_ranking_time_off");
		SceneBuilder.Button("ExitButton", container, "SAIR", layout, "Exit_Callback");
		layout.loadingRankingSprite = SceneBuilder.Sprite("Loading", container, "loading", false);
		
		layout.playersListObject = SceneBuilder.Obj("Players", container);
		layout.rankingPlayerScoreButton = SceneBuilder.Button("CoinsButton", layout.playersListObject.transform, "MOEDAS", layout, "SortPlayersByCoins_Callback", "button_score");
		layout.rankingPlayerDistanceButton = SceneBuilder.Button("DistanceButton", layout.playersListObject.transform, "DISTANCIA", layout, "SortPlayersByDistance_Callback", "button_distancia_disabled");
		layout.playerCoinListObject = SceneBuilder.Obj("ByCoins", layout.playersListObject.transform);
		// Ten nick labels and ten value labels for each players list, one list by coins and one by
		// distance.
		layout.rankingScoreNickList = Labels("Nick", layout.playerCoinListObject.transform, 10);
		layout.rankingScoreValueList = Labels("Coins", layout.playerCoinListObject.transform, 10);
		layout.currentPlayerPositionScoreLabel = SceneBuilder.Label("MyPosition", layout.playerCoinListObject.transform, "");
		layout.currentPlayerNickScore = SceneBuilder.Label("MyNick", layout.playerCoinListObject.transform, "");
		layout.currentPlayerNickScoreValue = SceneBuilder.Label("MyCoins", layout.playerCoinListObject.transform, "");
		
		layout.playerDistanceListObject = SceneBuilder.Obj("ByDistance", layout.playersListObject.transform);
		layout.rankingDistanceNickList = Labels("Nick", layout.playerDistanceListObject.transform, 10);
		layout.rankingDistanceTotalList = Labels("Distance", layout.playerDistanceListObject.transform, 10);
		layout.currentPlayerPositionDistanceLabel = SceneBuilder.Label("MyPosition", layout.playerDistanceListObject.transform, "");
		layout.currentPlayerNickDistance = SceneBuilder.Label("MyNick", layout.playerDistanceListObject.transform, "");
		layout.currentPlayerNickDistanceValue = SceneBuilder.Label("MyDistance", layout.playerDistanceListObject.transform, "");
		
		// The team list starts inactive. It has one score label, one crest sprite and one crest id
		// per team, in teamNames order.
		layout.teamListObject = SceneBuilder.Obj("Teams", container, "Untagged", false);
		layout.rankingTeamScoreList = Labels("Score", layout.teamListObject.transform, teamNames.Length);
		layout.rankingTeamSpriteList = new UISprite[teamNames.Length];
		layout.rankingTeamSpriteTeamIDList = new string[teamNames.Length];
		for(int i = 0; i < teamNames.Length; i++) {
			layout.rankingTeamSpriteList[i] = SceneBuilder.Sprite("Crest" + i, layout.teamListObject.transform);
			layout.rankingTeamSpriteTeamIDList[i] = "escudo_" + teamNames[i].ToLower();
		}
		
		layout.createUserTweener = SceneBuilder.Group("CreateUser", layout.transform);
		Transform createUser = layout.createUserTweener.transform;
		SceneBuilder.Label("Title", createUser, "CRIE SEU APELIDO");
		layout.createNickInput = SceneBuilder.Label("NickInput", createUser, "");
		layout.loginButtonSprite = SceneBuilder.Button("LoginButton", createUser, "ENTRAR", layout, "CreateUser_Callback", "button_login").GetComponent<UISprite>();
		layout.loadingLoginSprite = SceneBuilder.Sprite("LoadingLogin", createUser, "loading", false);
		layout.serverErrorSprite = SceneBuilder.Sprite("ServerError", createUser, "", false);
		layout.serverErrorTextLabel = SceneBuilder.Label("ServerErrorText", createUser, "", false);
		SceneBuilder.Button("ExitButton", createUser, "SAIR", layout, "Exit_Callback");
		SceneBuilder.Fill(layout);
		return layout;
	}
	
	/// <summary>
	/// Named by index with empty text, so ("Nick", 10) gives "Nick0" to "Nick9".
	/// </summary>
	static UILabel[] Labels(string name, Transform parent, int count) {
		UILabel[] labels = new UILabel[count];
		for(int i = 0; i < count; i++) {
			labels[i] = SceneBuilder.Label(name + i, parent, "");
		}
		return labels;
	}
	
	static InterfaceLayoutSettings Settings(Transform ui) {
		InterfaceLayoutSettings layout = SceneBuilder.Add<InterfaceLayoutSettings>("Settings", ui);
		layout.settingsTweenPosition = SceneBuilder.Group("SettingsContainer", layout.transform);
		Transform settings = layout.settingsTweenPosition.transform;
		SceneBuilder.Label("Title", settings, "AJUSTES");
		SceneBuilder.Button("SoundButton", settings, "SOM", layout, "ToggleSound_Callback");
		SceneBuilder.Button("QualityButton", settings, "GRAFICOS", layout, "ToggleQuality_Callback");
		SceneBuilder.Button("ReturnButton", settings, "VOLTAR", layout, "ExitScreen_Callback");
		layout.audioOffToggle = SceneBuilder.Sprite("AudioOff", settings, "som_desligado", false);
		layout.graphicOffToggle = SceneBuilder.Sprite("GraphicOff", settings, "graficos_baixos", false);
		SceneBuilder.Fill(layout);
		return layout;
	}
	
	static InterfaceUnlockLayout Unlock(Transform ui) {
		InterfaceUnlockLayout layout = SceneBuilder.Add<InterfaceUnlockLayout>("Unlock", ui);
		layout.showLayoutTweener = SceneBuilder.Group("UnlockContainer", layout.transform);
		Transform unlock = layout.showLayoutTweener.transform;
		SceneBuilder.Label("Title", unlock, "NOVO PERSONAGEM LIBERADO!");
		layout.charLabel = SceneBuilder.Label("CharacterName", unlock, "");
		layout.charSpecialLabel = SceneBuilder.Label("CharacterSpecial", unlock, "");
		layout.charTexture = SceneBuilder.Add<UITexture>("CharacterTexture", unlock);
		// Starts at 1, skipping Barrico, so only the other seven characters get a
		// "<name>DescriptionLabel".
		for(int i = 1; i < characterNames.Length; i++) {
			string characterName = characterNames[i];
			typeof(InterfaceUnlockLayout).GetField(characterName.ToLower() + "DescriptionLabel").SetValue(layout, SceneBuilder.Label(characterName + "Description", unlock, characterName + " agora joga pelo seu time!", false));
		}
		SceneBuilder.Button("Button", unlock, "OK", layout, "Exit_Callback");
		SceneBuilder.Fill(layout);
		// Cleared after Fill.
		layout.currentCharDescriptionLabel = null;
		return layout;
	}
}
