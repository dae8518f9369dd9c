/*
 * Drives a camera rig in which a root transform follows the player and the main camera, as its
 * child, eases toward a local offset chosen for the current game state. Init looks up the cameras
 * and the player by tag, and Tick must then be called every frame. ChangeCameraPosition picks the
 * target offset and the speed at which the root chases the player. An extra offset from
 * SetCameraOffsetPosition is added in every state except playing, and PopToStartPosition snaps the
 * rig without easing.
 */
using UnityEngine;
using System.Collections;

public class CameraController : Singleton<CameraController>
{
    private Transform gameCameraRootTransform;
    private Transform gameCameraTransform;
    private Transform gameClippingCameraTransform;
    private GameObject playerObject;
    /// <summary>
    /// Local offsets of the child camera from the root, one for each CameraPosition state.
    /// </summary>
    private Vector3 playerTeamSelectionCameraPosition = new Vector3(0.0f, 1.5f, -4.0f);
    private Vector3 playerSelectionCameraPosition = new Vector3(0.0f, 2.0f, -4.3f);
    private Vector3 playerRankingCameraPosition = new Vector3(3.0f, 2.0f, -4.0f);
    private Vector3 playingGameCameraPosition = new Vector3(0.0f, 4.0f, -4.5f);
    private Vector3 playerDeadCameraPosition = new Vector3(0.0f, 3.0f, -8.0f);

    private Vector3 currentCameraPosition;
    private Vector3 cameraOffsetPosition;

    /// <summary>
    /// Multiplied by deltaTime to give the Lerp factor with which the root follows the player.
    /// </summary>
    private float cameraMoveSpeed;
    private float cameraFollowSpeed = 9.0f;

    //variaveis para o shake
    public float angle = 15.0f;
    /// <summary>
    /// Root position captured when ShakeCamera starts.
    /// </summary>
    private Vector3 posCamera;//armazena a posicao da camera
    private Vector3 angleCam;//armazena o angulo da camera
    private bool shake = false;//usado pra fazer o camera shake uma unica vez

    private Vector3 cameraStartPosition = new Vector3(0.0f, 0.0f, 0.0f);
    #region constructors.
    protected CameraController()
    {
    }
    public void Init()
    {
        this.gameCameraTransform = GameObject.FindGameObjectWithTag(GameController.ReturnStringFromTag(GameTagObject.MainCamera)).transform;
        this.gameClippingCameraTransform = GameController.ReturnGameObjectFromTag(GameTagObject.ClippingCamera).transform;
        this.playerObject = GameController.ReturnGameObjectFromTag(GameTagObject.Player);
        // The root is the main camera's parent, so moving the root carries the camera with it.
        this.gameCameraRootTransform = this.gameCameraTransform.parent;
        this.currentCameraPosition = this.playerTeamSelectionCameraPosition;
        this.cameraOffsetPosition = Vector3.zero;
        this.cameraMoveSpeed = 5.0f;
    }

    public void SetCameraOffsetPosition(Vector3 offset)
    {
        this.cameraOffsetPosition = offset;
    }
    #endregion
    /// <summary>
    /// With speed 25 at 60 fps, t is about 0.42, so the root closes about 42% of the gap to the
    /// player each frame; with speed 5 it closes about 8%. Vector3.Lerp clamps t at 1, so at speed
    /// 45 and 30 fps the root lands right on the player.
    /// </summary>
    public void Tick()
    {
        //follow player with a touch of imprecision.
        Vector3 newCameraRootPosition = Vector3.Lerp(this.gameCameraRootTransform.position, this.playerObject.transform.position, Time.deltaTime * cameraMoveSpeed);
        this.gameCameraRootTransform.position = newCameraRootPosition;
        Vector3 cameraTargetOffset = this.currentCameraPosition;
        // The extra offset is skipped only while the playing offset is active.
        if (this.currentCameraPosition != this.playingGameCameraPosition)
        {
            cameraTargetOffset += this.cameraOffsetPosition;
        }
        // At a rate of deltaTime × 1 the camera eases slowly, about 1.7% of the gap per frame at
        // 60 fps, so state changes glide into place.
        Vector3 newCameraPosition = Vector3.Lerp(this.gameCameraTransform.localPosition, cameraTargetOffset, Time.deltaTime * 1.0f);
        this.gameCameraTransform.localPosition = newCameraPosition;

        // Both Lerp ends are the player's yaw, so each frame the root takes exactly that yaw, with
        // pitch and roll set to zero.
        Vector3 followRadius = new Vector3(0.0f, this.playerObject.transform.eulerAngles.y, 0.0f);
        Vector3 newPosition = Vector3.Lerp(new Vector3(0.0f, this.playerObject.transform.eulerAngles.y, 0.0f), followRadius, Time.deltaTime * 40);
        this.gameCameraRootTransform.eulerAngles = newPosition;
    }

    public void ChangeCameraPosition(CameraPosition position)
    {
        switch (position)
        {
            // Keeps whatever cameraMoveSpeed the previous state set.
            case CameraPosition.TeamSelection:
                this.currentCameraPosition = this.playerTeamSelectionCameraPosition;
                break;
            case CameraPosition.PlayerSelection:
                this.currentCameraPosition = this.playerSelectionCameraPosition;
                this.cameraMoveSpeed = 5f;
                break;
            case CameraPosition.Ranking:
                this.currentCameraPosition = this.playerRankingCameraPosition;
                this.cameraMoveSpeed = 45.0f;
                break;
            case CameraPosition.PlayingGame:
                this.currentCameraPosition = this.playingGameCameraPosition;
                this.cameraMoveSpeed = 25.0f;
                break;
			case CameraPosition.PlayerDead:
				this.currentCameraPosition = this.playerDeadCameraPosition;
                this.cameraMoveSpeed = 10f;
				break;
        }
    }

    public void ActiveShake()
    {
    }
    /// <summary>
    /// Over about 0.4 s of smoothed frame time, moves the root each frame by a random amount of up
    /// to ±0.05 in x and y. Each step adds to the previous frame's position.
    /// </summary>
    IEnumerator ShakeCamera()//função que faz a câmera tremer
    {
        float count = 0.0f;//inicia a variavel que conta o tempo que permanecera tremendo
        Vector3 pos = Vector3.zero;//usada para armazenar valores temporarios que serao usados no processo de shake
        posCamera = gameCameraRootTransform.transform.position;
        while (count <= 0.4f)//permanece tremendo até count ser igual a 0.4 segundos
        {
            count += 1.0f * Time.smoothDeltaTime;//adiciona o tempo decorrido do ultimo frame
            pos.x = gameCameraRootTransform.transform.position.x + Random.Range(-0.05f, 0.05f);
            pos.y = gameCameraRootTransform.position.y + Random.Range(-0.05f, 0.05f);
            pos.z = gameCameraRootTransform.position.z;
            gameCameraRootTransform.transform.position = pos;//aplica o efeito de shake na camera
            yield return 0;
           
        }
        shake = false;//desativa shake checker para que possa ser ativado novamente
    }

	/// <summary>
	/// Places the root on the player and the camera on its state offset at once, without the extra
	/// offset and without changing the root's rotation.
	/// </summary>
	public void PopToStartPosition()
	{
		gameCameraRootTransform.transform.position = this.playerObject.transform.position;
		this.gameCameraTransform.localPosition = this.currentCameraPosition;
	}
}
