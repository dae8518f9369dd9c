/*
 * Boots the game and runs its main loop. On Start it caches the controller singletons, restores
 * the saved quality choice and calls Init on the controllers in a fixed order. It then shows the
 * pick-team screen if no team has been chosen, or the home screen otherwise. Update reads input.
 * FixedUpdate ticks the character, camera, animation and interface, then clears the input
 * direction. Collisions reaching this object have their Unity tag string converted to a
 * GameTagObject and are handed to the level controller's HitLogic. Two static switches map tag
 * strings and GameTagObject values in both directions.
 */
using UnityEngine;

public class GameController : Singleton<GameController> {

    //SMALL SINGLETON LIST
    private AnimationController animationController;
    private CameraController cameraController;
    private PoolController poolController;
    private LevelController levelController;
    private InputController inputController;
    private InterfaceController interfaceController;
    private AudioController audioController;
    private ScoreController scoreController;
    private CharacterTeamController characterTeamController;
    private SpecialController specialController;
    private RankingController rankingController;
    private CharController charController;

    /// <summary>
    /// Holds the last applied quality. SetQualitySettings compares against it to skip a request for
    /// the value already held.
    /// </summary>
    private Quality currentGameQuality;

    protected GameController () {
    }

    void Start () {

        // The singletons are cached once into fields, because the Init calls and every later
        // method use these fields rather than looking the instances up again.
        animationController     = Singleton<AnimationController>.Instance;
        cameraController        = Singleton<CameraController>.Instance;
        poolController          = Singleton<PoolController>.Instance;
        levelController         = Singleton<LevelController>.Instance;
        inputController         = Singleton<InputController>.Instance;
        audioController         = Singleton<AudioController>.Instance;
        interfaceController     = Singleton<InterfaceController>.Instance;
        scoreController         = Singleton<ScoreController>.Instance;
        charController          = Singleton<CharController>.Instance;
        characterTeamController = Singleton<CharacterTeamController>.Instance;
        specialController       = Singleton<SpecialController>.Instance;
        rankingController       = Singleton<RankingController>.Instance;
       
        // A missing preference key reads as "HIGH", so a first run starts on high quality. Any
        // stored string other than exactly "HIGH" selects low.
        if (PlayerPrefs.GetString("GAME_QUALITY","HIGH") == "HIGH") {
            SetQualitySettings(Quality.High);
        } else {
            SetQualitySettings(Quality.Low);
        }

        // The Init calls run after quality is applied and before the screen choice below. The team
        // check therefore runs after characterTeamController.Init.
        animationController.Init();
        cameraController.Init();
        poolController.Init();
        levelController.Init();
        inputController.Init();
        interfaceController.Init();
        audioController.Init();
        scoreController.Init();
        charController.Init();
        characterTeamController.Init();
        specialController.Init();
        
        // With no team chosen, the character gets the neutral shirt and the pick-team layout is
        // shown. Unlike ShowHomeScreen, this path does not switch the soundtrack.
        if (!Singleton<CharacterTeamController>.Instance.PlayerHasSelectedTeam()) {
            Singleton<CharacterTeamController>.Instance.SetCurrentCharacterNeutralTeamShirt();
            ShowPickTeam();
        } else {
            ShowHomeScreen();
        }
       
    }

    /// <summary>
    /// High sets a 60 fps target and Unity quality level index 1. Low sets 40 fps and index 0. The
    /// false argument tells Unity not to apply expensive changes immediately. The choice is written
    /// to PlayerPrefs, so the next Start restores it.
    /// </summary>
    public void SetQualitySettings( Quality quality ) {
        // A repeated request for the current quality returns here without touching the frame rate,
        // PlayerPrefs or the quality level.
        if (currentGameQuality == quality ) {
            return;
        }
        
        currentGameQuality = quality;
        
        if (currentGameQuality == Quality.High) {
            Application.targetFrameRate = 60;
            PlayerPrefs.SetString("GAME_QUALITY","HIGH");
            QualitySettings.SetQualityLevel( 1 ,false);

        } else {
            Application.targetFrameRate = 40;
            PlayerPrefs.SetString("GAME_QUALITY","LOW");
            QualitySettings.SetQualityLevel( 0 ,false);
        }
    }

    public Quality GetCurrentQualitySettings() {
        return currentGameQuality;
    }

    public void ShowHomeScreen() {

        interfaceController.ShowLayout(LayoutScreen.Home);
        Singleton<AudioController>.Instance.ChangeSoundtrack(Soundtrack.Menu);
    }

    public void ShowPickTeam() {
        interfaceController.ShowLayout(LayoutScreen.PickTeam);
    }

    // CALLED FROM HOME BUTTON PLAY GAME
    public void StartGame() {
        // Starting a level switches the soundtrack from menu to game. ExitGame and ShowHomeScreen
        // switch it back to menu.
        levelController.StartLevel();
        Singleton<AudioController>.Instance.ChangeSoundtrack(Soundtrack.Game);
    }

    /// <summary>
    /// Input is read every rendered frame. The direction it sets stays in the input controller
    /// until the next FixedUpdate clears it. If several frames pass before a physics step, the last
    /// direction written is the one consumed.
    /// </summary>
    void Update () {
        inputController.Tick();
    }

    /// <summary>
    /// ResetInputDirection runs last, after every consumer has ticked. A direction is therefore
    /// seen in only one fixed step, then reads Null until new input arrives.
    /// </summary>
    void FixedUpdate() {
        charController.Tick();
        cameraController.Tick();
        animationController.Tick();
        interfaceController.Tick();
        inputController.ResetInputDirection();
    }

    /// <summary>
    /// Order here: menu music, character reset, level reset, then pools reclaimed. RestartGame
    /// instead reclaims the pools before RestartLevel.
    /// </summary>
    public void ExitGame() {
        Singleton<AudioController>.Instance.ChangeSoundtrack(Soundtrack.Menu);
        charController.Reset();
        levelController.ResetLevel();
        poolController.ReclameAllPools();
    }

    public void RestartGame() {        
        charController.Reset();
        poolController.ReclameAllPools();
        levelController.RestartLevel();
    }

    // PADRÃO DE COLISÃO DEFINIDO NAS CLASSES DELEGADAS, NÃO MEXER AQUI
    public void OnTriggerEnter (Collider other) {
        // A tag absent from ReturnTagFromString becomes GameTagObject.Null and is still passed to
        // HitLogic.
        GameTagObject otherTag = GameController.ReturnTagFromString(other.tag);
        levelController.HitLogic(otherTag, other);
    }

    public void OnControllerColliderHit (ControllerColliderHit hit) {
        // CharacterController hits take the same path as trigger entries, using the tag of the
        // collider that was hit.
        GameTagObject otherTag = GameController.ReturnTagFromString(hit.collider.tag);
        levelController.HitLogic (otherTag, hit.collider);
    }

    public GameObject ReturnPlayerGameObject() {
        // Searches the scene by the "Tag_Player" string on every call. When nothing matches, it
        // logs an error and still returns null, so callers must handle null.
        GameObject player = GameObject.FindGameObjectWithTag(GameController.ReturnStringFromTag(GameTagObject.Player));
        
        if (player == null) {
            Debug.LogError("GAME ERROR: NO PLAYER OBJECT");
        }
        
        return player;
    }

    // RETURN AN GAMEOBJECT FROM AN GAMETAGOBJECT
    public static GameObject ReturnGameObjectFromTag(GameTagObject tag) {
        // A GameTagObject without a case in ReturnStringFromTag maps to "Tag_GameNull", so the
        // search then looks for that tag. A miss logs a warning and returns null.
        GameObject tagObject = GameObject.FindGameObjectWithTag(GameController.ReturnStringFromTag(tag));
        
        if (tagObject == null) {
            Debug.LogWarning("NO OBJECT TAG RETURNED");
            
            return null;
        }

        return tagObject;
    }

    // RETURN AN GAMETAGOBJECT FROM A STRING
    public static GameTagObject ReturnTagFromString (string tag) {
        // An unknown string falls through every case and returns GameTagObject.Null. A null string
        // also matches no case and returns Null without throwing.
        GameTagObject objectTag = GameTagObject.Null;

        switch (tag) {
        case "Tag_ControllersContainer":
            objectTag = GameTagObject.ControllersContainer;
            break;
        case "Tag_PlayerRoot":
            objectTag = GameTagObject.PlayerRoot;
            break;
        case "Tag_Player":
            objectTag = GameTagObject.Player;
            break;
        case "Tag_PlayerTurn":
            objectTag = GameTagObject.PlayerTurn;
            break;
        // "MainCamera" has no "Tag_" prefix because it is Unity's built-in camera tag.
        case "MainCamera":
            objectTag = GameTagObject.MainCamera;
            break;
        case "Tag_GameCoin":
            objectTag = GameTagObject.Coin;
            break;
        case "Tag_GameWall":
            objectTag = GameTagObject.Wall;
            break;
        case "Tag_GameGround":
            objectTag = GameTagObject.Ground;
            break;
        case "Tag_PoolContainer":
            objectTag = GameTagObject.PoolContainer;
            break;
        case "Tag_PoolObject":
            objectTag = GameTagObject.PoolObject;
            break;
        case "Tag_PlayerTurnCurveList":
            objectTag = GameTagObject.TurnCurveList;
            break;
        case "Tag_GlebasRoot":
            objectTag = GameTagObject.GlebasRoot;
            break;
        case "Tag_Special_Jump":
            objectTag = GameTagObject.Special_Jump;
            break;
        case "Tag_Special_Magnet":
            objectTag = GameTagObject.Special_Magnet;
            break;
        case "Tag_Special_Magnet_Collider":
            objectTag = GameTagObject.Special_Magnet_Collider;
            break;
        case "Tag_Special_Slowdown":
            objectTag = GameTagObject.Special_Slowdown;
            break;
        case "Tag_Special_2x":
            objectTag = GameTagObject.Special_2x;
            break;
        case "Tag_Special_Blocker":
            objectTag = GameTagObject.Special_Blocker;
            break;
        case "Tag_GameWallSlide":
            objectTag = GameTagObject.WallSlide;
            break;
        case "Tag_ClippingCamera":
            objectTag = GameTagObject.ClippingCamera;
            break;

        case "Tag_EffectPickCoin":
            objectTag = GameTagObject.PickCoinEffect;
            break;

        case "Tag_FrontCollisionObject":
            objectTag = GameTagObject.FrontCollisionObject;
            break;

        case "Tag_Ball":
            objectTag = GameTagObject.Ball;
            break;

        }

        return objectTag;
    }

    // RETURN A STRING FROM AN GAMETAGOBJECT
    public static string ReturnStringFromTag (GameTagObject tagObject) {
        // Null and any unlisted value return "Tag_GameNull". That string has no case in
        // ReturnTagFromString, so a round trip gives Null. Example: Coin maps to "Tag_GameCoin",
        // which maps back to Coin. Adding a tag needs a case in both switches.
        string tag = "Tag_GameNull";
        switch (tagObject) {
        case GameTagObject.ControllersContainer:
            tag = "Tag_ControllersContainer";
            break;
        case GameTagObject.PlayerRoot:
            tag = "Tag_PlayerRoot";
            break;
        case GameTagObject.PlayerTurn:
            tag = "Tag_PlayerTurn";
            break;
        case GameTagObject.Player:
            tag = "Tag_Player";
            break;
        case GameTagObject.MainCamera:
            tag = "MainCamera";
            break;
        case GameTagObject.Ground:
            tag = "Tag_GameGround";
            break;
        case GameTagObject.Coin:
            tag = "Tag_GameCoin";
            break;
        case GameTagObject.Wall:
            tag = "Tag_GameWall";
            break;
        case GameTagObject.PoolContainer:
            tag = "Tag_PoolContainer";
            break;
        case GameTagObject.PoolObject:
            tag = "Tag_PoolObject";
            break;
        case GameTagObject.TurnCurveList:
            tag = "Tag_PlayerTurnCurveList";
            break;
        case GameTagObject.GlebasRoot:
            tag = "Tag_GlebasRoot";
            break;
        case GameTagObject.Special_Jump:
            tag = "Tag_Special_Jump";
            break;
        case GameTagObject.Special_Magnet:
            tag = "Tag_Special_Magnet";
            break;
        case GameTagObject.Special_Magnet_Collider:
            tag = "Tag_Special_Magnet_Collider";
            break;
        case GameTagObject.Special_Slowdown:
            tag = "Tag_Special_Slowdown";
            break;
        case GameTagObject.Special_2x:
            tag = "Tag_Special_2x";
            break;
        case GameTagObject.Special_Blocker:
            tag = "Tag_Special_Blocker";
            break;
        case GameTagObject.WallSlide:
            tag = "Tag_GameWallSlide";
            break;
        case GameTagObject.ClippingCamera:
            tag = "Tag_ClippingCamera";
            break;
        case GameTagObject.PickCoinEffect:
            tag = "Tag_EffectPickCoin";
            break;
        case GameTagObject.FrontCollisionObject:
            tag = "Tag_FrontCollisionObject";
            break;
        case GameTagObject.Ball:
            tag = "Tag_Ball";
            break;
        }

        return tag;
    }
}
