/*
 * Drives the runner character around a rectangular loop of four straight legs joined by corners,
 * moving it with a CharacterController. Tick, called from outside each update, samples grounding
 * and, once the level has started, reads input and runs the side-bump, heading, lane, corner,
 * slide and jump checks in a fixed order, then MovePlayer. Forward speed is the product of two
 * iTween-driven values that StartGame sets going. At a corner, free movement gives way to a spline
 * path until turnTime reaches 1. Reset restores every field and the corner marker, and must run
 * before a new run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharController : Singleton<CharController>
{
	/// <summary>
	/// Placed by Reset and CheckCurve at the corner that ends the current leg, and turned to match
	/// that leg (0, 90, 180 or 270 degrees).
	/// </summary>
	public GameObject curveTurnListObjects;

	/// <summary>
	/// The child transforms of this object, in hierarchy order, are the spline points CheckCurve
	/// follows through a corner from the middle lane; the Left and Right fields below do the same
	/// for the other lanes.
	/// </summary>
	public GameObject curveTurnListObjects_Middle;

	public GameObject curveTurnListObjects_Left;

	public GameObject curveTurnListObjects_Right;

	/// <summary>
	/// Chosen from currentLane on each turning step, so changing lane mid-turn switches the path.
	/// </summary>
	private GameObject curveTurnCurrentObjects;

	private CharacterController characterController;

	/// <summary>
	/// Extent of the loop: legs run along z from 0 to 944 at x 0 and at x 564, and along x at z 944
	/// and at z 0; every lane and corner coordinate below is built from these two numbers.
	/// </summary>
	private Vector3 levelSize = new Vector3(564f, 1f, 944f);

	/// <summary>
	/// currentLevelSpeed is tweened from this start value to endLevelSpeed over
	/// timeBetweenLevelSpeeds seconds with ease-out, so most of the rise comes early in the run.
	/// </summary>
	private float startLevelSpeed = 3f;

	private float endLevelSpeed = 7f;

	private float timeBetweenLevelSpeeds = 400f;

	private float currentLevelSpeed;

	/// <summary>
	/// Per-second velocity handed to Move: CheckDirection rebuilds the horizontal part each Tick,
	/// while jumps and gravity accumulate the vertical part.
	/// </summary>
	private Vector3 movementDirection;

	private Vector3 runDirection;

	/// <summary>
	/// Offset from the player to the target lane line, recomputed by CheckLane; Move scales it by
	/// 8, so the player closes on the lane quickly and slows as the gap shrinks.
	/// </summary>
	private Vector3 strafeDirection;

	private LevelDirection currentLevelDirection;

	/// <summary>
	/// lastLane catches up with currentLane only once the player is within 1 unit of the lane line,
	/// so while the two differ a strafe is in progress.
	/// </summary>
	public Lane currentLane;

	public Lane lastLane;

	/// <summary>
	/// Heading in degrees, raised by 90 at each corner and not wrapped, so lerping toward it always
	/// turns forward, e.g. from 270 to 360 rather than back to 0.
	/// </summary>
	private float levelDirectionAngle;

	/// <summary>
	/// Smoothed copy of levelDirectionAngle that is applied as the actual rotation.
	/// </summary>
	private Vector3 playerCurrentAngleDirection;

	private Vector3 currentEulerRotation;

	private bool isMakingATurn;

	/// <summary>
	/// Progress along the corner spline, advanced through Spline.MoveOnPath; the turn ends at 1.
	/// </summary>
	private float turnTime;

	private InputDirection currentPlayerInput;

	/// <summary>
	/// Multiplier on forward speed: 0 before the start, ramped to 1 after StartGame, and raised to
	/// 1.1 by EnableRunSpring.
	/// </summary>
	private float runSpeed;

	/// <summary>
	/// Jump impulse and gravity are added to movementDirection.y once per call, not scaled by time:
	/// a jump of 28 loses 2 each MovePlayer, so it rises for about 14 calls.
	/// </summary>
	private float jumpHeight = 28f;

	private float gravity = -2f;

	/// <summary>
	/// Sampled from the CharacterController at the start of each Tick, so it can differ from
	/// IsGrounded() within a frame.
	/// </summary>
	public bool isGrounded;

	private bool isStrafing;

	private bool isSliding;

	/// <summary>
	/// Set by QuickGround; HitGround turns it into a slide on landing.
	/// </summary>
	private bool isJumpSliding;

	private bool isAwaitingStart;

	/// <summary>
	/// Cooldown latch after a side bump: while it is set, further bumps and WallSlide hits are
	/// ignored until 0.3 s have been counted.
	/// </summary>
	private bool checkSideCollision;

	private float countDelayCheckSideCollision;

	private CollisionSide collisionSide;

	private bool isDead;

	private bool hitWallCollision;

	private ParticleSystem slideParticles;

	private float speedMulti = 5f;

	private float laneSize = 5f;

	/// <summary>
	/// SideCollision ignores bumps while this is above zero.
	/// </summary>
	private float escudoCooldownTimer;

	public GameObject frontCollisionObject;

	public ParticleSystem barricoCoinEffect;

	private CharController()
	{
	}

	public void Init()
	{
		// Caches the CharacterController on this GameObject before Reset; Tick and every check
		// rely on it.
		characterController = GetComponent<CharacterController>();
		Reset();
	}

	public float GetCurrentLevelSpeed()
	{
		return currentLevelSpeed;
	}

	public void Reset()
	{
		strafeDirection = Vector3.zero;
		currentLevelDirection = LevelDirection.ForwardZ;
		currentLane = Lane.Middle;
		lastLane = Lane.Middle;
		// Puts the corner marker at the end of the first leg, (0, 0, 944).
		curveTurnListObjects.transform.position = new Vector3(0f, 0f, levelSize.z);
		curveTurnListObjects.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		currentPlayerInput = InputDirection.Null;
		turnTime = 0f;
		levelDirectionAngle = 0f;
		playerCurrentAngleDirection = Vector3.zero;
		curveTurnCurrentObjects = null;
		runSpeed = 0f;
		currentLevelSpeed = 0f;
		countDelayCheckSideCollision = 0f;
		escudoCooldownTimer = 0f;
		movementDirection = Vector3.zero;
		base.transform.position = new Vector3(0f, 0f, 0f);
		base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		isMakingATurn = false;
		isGrounded = true;
		isStrafing = false;
		isSliding = false;
		isJumpSliding = false;
		isDead = false;
		// Cleared by StartGameWait and reported to other code through GetIsAwaitingStart.
		isAwaitingStart = true;
		collisionSide = CollisionSide.Null;
		checkSideCollision = false;
		hitWallCollision = false;
		// Stops the coroutine started under the name TimeoutSpecialRoutine on this component, if
		// it is running.
		StopCoroutine("TimeoutSpecialRoutine");
	}

	public void StartGame()
	{
		StartCoroutine(StartGameWait());
	}

	/// <summary>
	/// runSpeed gets a tiny nonzero value at once and the first leg is spawned at the origin at
	/// angle 0. After 1 s two tweens begin: runSpeed goes from 0.001 to 1 over 3 s after a further
	/// 0.5 s delay, and currentLevelSpeed goes from 3 to 7 over 400 s. currentLevelSpeed stays 0
	/// until the second tween's first update, so forward speed is 0 until then.
	/// </summary>
	private IEnumerator StartGameWait()
	{
		isAwaitingStart = false;
		runSpeed = 0.001f;
		Singleton<LevelPoolController>.Instance.LoadLaneRandomPrefabs(Vector3.zero, 0f);
		yield return new WaitForSeconds(1f);
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0.001, "to", 1f, "time", 3f, "delay", 0.5f, "onupdatetarget", base.gameObject, "onupdate", "tweenSpeedParam", "easetype", iTween.EaseType.linear));
		iTween.ValueTo(base.gameObject, iTween.Hash("from", startLevelSpeed, "to", endLevelSpeed, "time", timeBetweenLevelSpeeds, "onupdatetarget", base.gameObject, "onupdate", "tweenLevelSpeedParam", "oncompletetarget", base.gameObject, "easetype", iTween.EaseType.easeOutQuad));
	}

	/// <summary>
	/// iTween onupdate callback for the level speed tween; iTween invokes it by name.
	/// </summary>
	private void tweenLevelSpeedParam(float speed)
	{
		currentLevelSpeed = speed;
	}

	private void tweenSpeedParam(float newSpeed)
	{
		runSpeed = newSpeed;
	}

	public bool GetIsAwaitingStart()
	{
		return isAwaitingStart;
	}

	public float GetRunSpeed()
	{
		return runSpeed;
	}

	/// <summary>
	/// Up on the ground jumps and Down in the air slams downward; Down on the ground has already
	/// been taken by CheckSlide earlier in Tick.
	/// </summary>
	public void CheckJump()
	{
		if (currentPlayerInput == InputDirection.Up && isGrounded)
		{
			Jump();
		}
		else if (currentPlayerInput == InputDirection.Down && !isGrounded)
		{
			QuickGround();
		}
	}

	/// <summary>
	/// Ends the run. Level speed is set to zero so CheckDirection makes no forward motion, and all
	/// iTween tweens are stopped so the speed ramps cannot raise it again; then
	/// LevelController.EndLevel takes over.
	/// </summary>
	public void HitWall()
	{
		Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Colisao, base.transform.position);
		Singleton<CameraController>.Instance.ChangeCameraPosition(CameraPosition.PlayerDead);
		isDead = true;
		hitWallCollision = true;
		StopCoroutine("TimeoutSpecialRoutine");
		currentLevelSpeed = 0f;
		iTween.Stop();
		Singleton<LevelController>.Instance.EndLevel();
	}

	/// <summary>
	/// Coroutine that eases the transform toward position, covering Time.deltaTime*2 of the
	/// remaining gap each frame (about 3% at 60 fps), and finishes once within 0.5 units. It sets
	/// the transform directly, so the CharacterController does no collision on this move.
	/// </summary>
	public IEnumerator MoveBack(Vector3 position)
	{
		bool complete = false;
		while (!complete)
		{
			base.transform.position = Vector3.Lerp(base.transform.position, position, Time.deltaTime * 2f);
			if (Vector3.Distance(base.transform.position, position) < 0.5f)
			{
				complete = true;
			}
			yield return 0;
		}
		yield return 0;
	}

	public bool IsDead()
	{
		return isDead;
	}

	public bool HasHitWall()
	{
		return hitWallCollision;
	}

	/// <summary>
	/// Subtracts twice the jump impulse (56) from vertical velocity and marks the fall so that
	/// HitGround can turn the landing into a slide.
	/// </summary>
	public void QuickGround()
	{
		movementDirection.y -= jumpHeight * 2f;
		isJumpSliding = true;
	}

	/// <summary>
	/// Called from outside on landing; a fall begun by QuickGround becomes a Slide.
	/// </summary>
	public void HitGround()
	{
		if (isJumpSliding)
		{
			isJumpSliding = false;
			StartCoroutine("Slide");
		}
	}

	/// <summary>
	/// Tweens runSpeed to 1.1 over 0.5 s, or back to 1 over 1 s. Because both use the name
	/// tween_spring, each call stops the previous spring tween before starting its own.
	/// </summary>
	public void EnableRunSpring(bool enable)
	{
		if (enable)
		{
			iTween.StopByName("tween_spring");
			iTween.ValueTo(base.gameObject, iTween.Hash("from", runSpeed, "name", "tween_spring", "to", 1.1f, "time", 0.5f, "onupdatetarget", base.gameObject, "onupdate", "tweenSpeedParam", "easetype", iTween.EaseType.linear));
		}
		else
		{
			iTween.StopByName("tween_spring");
			iTween.ValueTo(base.gameObject, iTween.Hash("from", runSpeed, "name", "tween_spring", "to", 1f, "time", 1f, "onupdatetarget", base.gameObject, "onupdate", "tweenSpeedParam", "easetype", iTween.EaseType.linear));
		}
	}

	/// <summary>
	/// Tweens Time.timeScale to 0.4, or back to 1, over 1.5 s; anything that uses scaled time
	/// stretches with it, including Slide's wait.
	/// </summary>
	public void EnableSlowDown(bool enable)
	{
		if (enable)
		{
			iTween.ValueTo(base.gameObject, iTween.Hash("from", Time.timeScale, "to", 0.4f, "time", 1.5f, "onupdatetarget", base.gameObject, "onupdate", "tweenTimescaleParam", "easetype", iTween.EaseType.easeOutCubic));
		}
		else
		{
			iTween.ValueTo(base.gameObject, iTween.Hash("from", Time.timeScale, "to", 1f, "time", 1.5f, "onupdatetarget", base.gameObject, "onupdate", "tweenTimescaleParam", "easetype", iTween.EaseType.easeOutCubic));
		}
	}

	/// <summary>
	/// Public because iTween calls it by name as the onupdate target of EnableSlowDown.
	/// </summary>
	public void tweenTimescaleParam(float value)
	{
		Time.timeScale = value;
	}

	/// <summary>
	/// A slide starts only from a settled state: grounded, not mid-strafe and not already sliding.
	/// </summary>
	private void CheckSlide()
	{
		if (currentPlayerInput == InputDirection.Down && isGrounded && !isStrafing && !isSliding)
		{
			StartCoroutine("Slide");
		}
	}

	public bool ReturnCheckSideCollision()
	{
		return checkSideCollision;
	}

	/// <summary>
	/// Holds isSliding for 0.25 s of scaled time (0.625 s of real time at timeScale 0.4);
	/// HitWallLogic checks it to let WallSlide obstacles pass.
	/// </summary>
	public IEnumerator Slide()
	{
		isSliding = true;
		Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Rasteira, base.transform.position);
		yield return new WaitForSeconds(0.25f);
		isSliding = false;
		isJumpSliding = false;
	}

	/// <summary>
	/// Live value from the CharacterController, unlike the isGrounded field sampled at the start of
	/// Tick.
	/// </summary>
	public bool IsGrounded()
	{
		return characterController.isGrounded;
	}

	public bool IsStrafing()
	{
		// A dead player never reports strafing.
		return isStrafing && !isDead;
	}

	public bool IsSliding()
	{
		return isSliding;
	}

	public Lane GetCurrentLane()
	{
		return currentLane;
	}

	public Lane GetLastLane()
	{
		return lastLane;
	}

	public bool IsJumpSliding()
	{
		return isJumpSliding;
	}

	/// <summary>
	/// Plays the coin effect only when the current team character is Barrico.
	/// </summary>
	public void PlayCoinEffect()
	{
		Character currentCharacter = Singleton<CharacterTeamController>.Instance.GetCurrentCharacter();
		if (currentCharacter == Character.Barrico)
		{
			barricoCoinEffect.Play();
		}
	}

	/// <summary>
	/// Velocity is zeroed on the ground so jumps and gravity start fresh, strafe is cleared when
	/// dead, and input is reset to Null so nothing acts before the level starts. The order matters:
	/// side bumps change currentLane before CheckLane steers toward it, CheckLaneEnd starts a turn
	/// that CheckCurve advances in the same step, and CheckSlide takes Down on the ground before
	/// CheckJump sees it.
	/// </summary>
	public void Tick()
	{
		isGrounded = characterController.isGrounded;
		if (isGrounded)
		{
			movementDirection = Vector3.zero;
		}
		if (isDead)
		{
			strafeDirection = Vector3.zero;
		}
		currentPlayerInput = InputDirection.Null;
		if (Singleton<LevelController>.Instance.IsLevelStarted())
		{
			currentPlayerInput = Singleton<InputController>.Instance.GetCurrentInputDirection();
			CheckSideCollision();
			CheckDirection();
			CheckLane();
			CheckLaneEnd();
			CheckCurve();
			CheckSlide();
			CheckJump();
		}
		// Runs even before the level starts, so gravity keeps pulling the player down.
		MovePlayer();
	}

	/// <summary>
	/// When the CharacterController reports a side hit during a strafe, sends currentLane back to a
	/// neighbouring lane and starts a 0.3 s cooldown. Each leg tests the coordinate across the
	/// track against a threshold. For example, on ForwardZ while heading for the Right lane at x 5,
	/// a hit at x &lt; 2.7 returns the player to Middle; in Middle, x &lt; -0.5 or x &gt; 0.5 means
	/// the player is still arriving from Left or Right and goes back there.
	/// </summary>
	public void CheckSideCollision()
	{
		bool hasSideCollision = false;
		if (!checkSideCollision)
		{
			if (currentLane == Lane.Right)
			{
				if ((characterController.collisionFlags & CollisionFlags.CollidedSides) != 0)
				{
					if (!checkSideCollision)
					{
						if (base.transform.position.x < 2.7f && currentLevelDirection == LevelDirection.ForwardZ)
						{
							hasSideCollision = true;
						}
						if (base.transform.position.z < levelSize.z + 2.7f && currentLevelDirection == LevelDirection.ForwardX)
						{
							hasSideCollision = true;
						}
						if (base.transform.position.x < levelSize.x + 2.7f && currentLevelDirection == LevelDirection.NegativeZ)
						{
							hasSideCollision = true;
						}
						if (base.transform.position.z < 2.7f && currentLevelDirection == LevelDirection.NegativeX)
						{
							hasSideCollision = true;
						}
					}
					if (hasSideCollision)
					{
						currentLane = Lane.Middle;
						checkSideCollision = true;
						collisionSide = CollisionSide.Right;
						Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.ColisaoLateral, base.transform.position);
					}
				}
			}
			else if (currentLane == Lane.Left)
			{
				if ((characterController.collisionFlags & CollisionFlags.CollidedSides) != 0 && !checkSideCollision)
				{
					if (base.transform.position.x > -2.7f && currentLevelDirection == LevelDirection.ForwardZ)
					{
						hasSideCollision = true;
					}
					if (base.transform.position.z > -2.7f + levelSize.z && currentLevelDirection == LevelDirection.ForwardX)
					{
						hasSideCollision = true;
					}
					if (base.transform.position.x > -2.7f + levelSize.x && currentLevelDirection == LevelDirection.NegativeZ)
					{
						hasSideCollision = true;
					}
					if (base.transform.position.z > -2.7f && currentLevelDirection == LevelDirection.NegativeX)
					{
						hasSideCollision = true;
					}
					if (hasSideCollision)
					{
						currentLane = Lane.Middle;
						checkSideCollision = true;
						collisionSide = CollisionSide.Left;
						Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.ColisaoLateral, base.transform.position);
					}
				}
			}
			else if (currentLane == Lane.Middle && (characterController.collisionFlags & CollisionFlags.CollidedSides) != 0)
			{
				if (!checkSideCollision)
				{
					if (base.transform.position.x < -0.5f && currentLevelDirection == LevelDirection.ForwardZ)
					{
						hasSideCollision = true;
					}
					if (base.transform.position.z > levelSize.z && currentLevelDirection == LevelDirection.ForwardX)
					{
						hasSideCollision = true;
					}
					if (base.transform.position.x > levelSize.x && currentLevelDirection == LevelDirection.NegativeZ)
					{
						hasSideCollision = true;
					}
					if (base.transform.position.z < -0.5f && currentLevelDirection == LevelDirection.NegativeX)
					{
						hasSideCollision = true;
					}
					if (hasSideCollision)
					{
						// collisionSide records the side the obstacle was on: coming into Middle
						// from Left (x < -0.5 on ForwardZ) means moving right, so the hit was on
						// the Right.
						currentLane = Lane.Left;
						collisionSide = CollisionSide.Right;
						checkSideCollision = true;
						Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.ColisaoLateral, base.transform.position);
					}
				}
				if (!checkSideCollision)
				{
					if (base.transform.position.x > 0.5f && currentLevelDirection == LevelDirection.ForwardZ)
					{
						hasSideCollision = true;
					}
					if (base.transform.position.z < levelSize.z && currentLevelDirection == LevelDirection.ForwardX)
					{
						hasSideCollision = true;
					}
					if (base.transform.position.x < levelSize.x && currentLevelDirection == LevelDirection.NegativeZ)
					{
						hasSideCollision = true;
					}
					if (base.transform.position.z > 0.5f && currentLevelDirection == LevelDirection.NegativeX)
					{
						hasSideCollision = true;
					}
					if (hasSideCollision)
					{
						currentLane = Lane.Right;
						collisionSide = CollisionSide.Left;
						checkSideCollision = true;
						Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.ColisaoLateral, base.transform.position);
					}
				}
			}
		}
		// Adds fixedDeltaTime on each call whatever the real frame time, so the cooldown lasts 0.3
		// s divided by fixedDeltaTime calls; counting begins in the same call that set the latch.
		if (checkSideCollision)
		{
			countDelayCheckSideCollision += Time.fixedDeltaTime;
			if (countDelayCheckSideCollision >= 0.3f)
			{
				checkSideCollision = false;
				collisionSide = CollisionSide.Null;
				countDelayCheckSideCollision = 0f;
			}
		}
	}

	/// <summary>
	/// A Wall hit always counts; a WallSlide hit is ignored during the side-bump cooldown. With the
	/// shield special, the obstacle's pooled root is despawned, a particle burst appears 4 units
	/// ahead on the current leg and 1 up, and all specials are deactivated. Without it, a hit kills
	/// only once runSpeed exceeds 0.1 (about 0.3 s into the start ramp), and a WallSlide is
	/// survived by sliding.
	/// </summary>
	public void HitWallLogic(GameTagObject tagObject, Collider collider)
	{
		if (tagObject == GameTagObject.Wall || (tagObject == GameTagObject.WallSlide && !checkSideCollision))
		{
			PoolObject poolObject = NGUITools.FindInParents<PoolObject>(collider.transform);
			if (Singleton<SpecialController>.Instance.hasEscudoSpecial)
			{
				if (poolObject)
				{
					poolObject.Despawn();
				}
				GameObject blockerParticles = UnityEngine.Object.Instantiate(Resources.Load("special_blocker_particles")) as GameObject;
				if (currentLevelDirection == LevelDirection.ForwardZ)
				{
					blockerParticles.transform.position = base.transform.position + Vector3.up + Vector3.forward * 4f;
				}
				else if (currentLevelDirection == LevelDirection.ForwardX)
				{
					blockerParticles.transform.position = base.transform.position + Vector3.up + Vector3.right * 4f;
				}
				else if (currentLevelDirection == LevelDirection.NegativeZ)
				{
					blockerParticles.transform.position = base.transform.position + Vector3.up + Vector3.back * 4f;
				}
				else if (currentLevelDirection == LevelDirection.NegativeX)
				{
					blockerParticles.transform.position = base.transform.position + Vector3.up + Vector3.left * 4f;
				}
				ParticleSystem particles = blockerParticles.GetComponent<ParticleSystem>();
				if (particles)
				{
					particles.playbackSpeed = 1.5f;
				}
				Singleton<SpecialController>.Instance.DeactivateSpecials();
			}
			else if (runSpeed > 0.1f)
			{
				if (tagObject == GameTagObject.Wall)
				{
					HitWall();
				}
				else if (tagObject == GameTagObject.WallSlide && !IsSliding())
				{
					HitWall();
				}
			}
		}
	}

	/// <summary>
	/// With the jump special the impulse is 1.5 times, 28 + 14 = 42.
	/// </summary>
	public void Jump()
	{
		movementDirection.y += jumpHeight;
		if (Singleton<SpecialController>.Instance.hasJumpSpecial)
		{
			movementDirection.y += jumpHeight / 2f;
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.PuloMola, base.transform.position);
		}
		else
		{
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Pulo, base.transform.position);
		}
	}

	/// <summary>
	/// During a turn Move is skipped and CheckCurve places the transform on the spline, so no
	/// distance is scored then. Scored distance is half the level speed per second whatever
	/// runSpeed is, e.g. 1.5 units/s at level speed 3. Rotation eases toward levelDirectionAngle by
	/// Time.deltaTime*6 of the gap per call.
	/// </summary>
	public void MovePlayer()
	{
		movementDirection.y += gravity;
		if (!isMakingATurn)
		{
			Singleton<ScoreController>.Instance.AddDistance(currentLevelSpeed * 0.5f * Time.deltaTime);
			characterController.Move((movementDirection + strafeDirection * 8f) * Time.deltaTime);
		}
		Vector3 targetAngleDirection = new Vector3(0f, levelDirectionAngle, 0f);
		playerCurrentAngleDirection = Vector3.Lerp(playerCurrentAngleDirection, targetAngleDirection, Time.deltaTime * 6f);
		base.transform.rotation = Quaternion.Euler(playerCurrentAngleDirection.x, playerCurrentAngleDirection.y, playerCurrentAngleDirection.z);
	}

	/// <summary>
	/// isStrafing is taken from the previous step's lanes, input is applied to currentLane, and
	/// strafeDirection is aimed at the lane line across the current leg, e.g. x -5, 0, 5 for Left,
	/// Middle, Right on ForwardZ and z 949, 944, 939 on ForwardX. The three blocks are sequential
	/// ifs: leaving Middle for Left or Right is steered in the same call, while a move back to
	/// Middle is steered from the next call.
	/// </summary>
	public void CheckLane()
	{
		if (isDead)
		{
			return;
		}
		if (currentLane != lastLane)
		{
			isStrafing = true;
		}
		else
		{
			isStrafing = false;
		}
		if (currentLane == Lane.Middle)
		{
			if (currentPlayerInput == InputDirection.Left)
			{
				currentLane = Lane.Left;
			}
			else if (currentPlayerInput == InputDirection.Right)
			{
				currentLane = Lane.Right;
			}
			Vector3 lanePosition = Vector3.zero;
			if (currentLevelDirection == LevelDirection.ForwardZ)
			{
				lanePosition = new Vector3(0f, base.transform.position.y, base.transform.position.z);
			}
			else if (currentLevelDirection == LevelDirection.ForwardX)
			{
				lanePosition = new Vector3(base.transform.position.x, base.transform.position.y, levelSize.z);
			}
			else if (currentLevelDirection == LevelDirection.NegativeZ)
			{
				lanePosition = new Vector3(levelSize.x, base.transform.position.y, base.transform.position.z);
			}
			else if (currentLevelDirection == LevelDirection.NegativeX)
			{
				lanePosition = new Vector3(base.transform.position.x, base.transform.position.y, 0f);
			}
			// A zero target arises only when the player stands exactly at the origin in the middle
			// lane, as straight after Reset; strafeDirection is then left unchanged.
			if (lanePosition != Vector3.zero)
			{
				strafeDirection = lanePosition - base.transform.position;
				if (Vector3.Distance(base.transform.position, lanePosition) < 1f)
				{
					lastLane = Lane.Middle;
				}
			}
		}
		if (currentLane == Lane.Left)
		{
			if (currentPlayerInput == InputDirection.Right)
			{
				currentLane = Lane.Middle;
			}
			Vector3 lanePosition = Vector3.zero;
			if (currentLevelDirection == LevelDirection.ForwardZ)
			{
				lanePosition = new Vector3(-laneSize, base.transform.position.y, base.transform.position.z);
			}
			else if (currentLevelDirection == LevelDirection.ForwardX)
			{
				lanePosition = new Vector3(base.transform.position.x, base.transform.position.y, laneSize + levelSize.z);
			}
			else if (currentLevelDirection == LevelDirection.NegativeZ)
			{
				lanePosition = new Vector3(levelSize.x + laneSize, base.transform.position.y, base.transform.position.z);
			}
			else if (currentLevelDirection == LevelDirection.NegativeX)
			{
				lanePosition = new Vector3(base.transform.position.x, base.transform.position.y, -laneSize);
			}
			if (lanePosition != Vector3.zero)
			{
				strafeDirection = lanePosition - base.transform.position;
				if (Vector3.Distance(base.transform.position, lanePosition) < 1f)
				{
					lastLane = Lane.Left;
				}
			}
		}
		if (currentLane == Lane.Right)
		{
			if (currentPlayerInput == InputDirection.Left)
			{
				currentLane = Lane.Middle;
			}
			Vector3 lanePosition = Vector3.zero;
			if (currentLevelDirection == LevelDirection.ForwardZ)
			{
				lanePosition = new Vector3(laneSize, base.transform.position.y, base.transform.position.z);
			}
			else if (currentLevelDirection == LevelDirection.ForwardX)
			{
				lanePosition = new Vector3(base.transform.position.x, base.transform.position.y, levelSize.z - laneSize);
			}
			else if (currentLevelDirection == LevelDirection.NegativeZ)
			{
				lanePosition = new Vector3(levelSize.x - laneSize, base.transform.position.y, base.transform.position.z);
			}
			else if (currentLevelDirection == LevelDirection.NegativeX)
			{
				lanePosition = new Vector3(base.transform.position.x, base.transform.position.y, laneSize);
			}
			if (lanePosition != Vector3.zero)
			{
				strafeDirection = lanePosition - base.transform.position;
				if (Vector3.Distance(base.transform.position, lanePosition) < 1f)
				{
					lastLane = Lane.Right;
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds horizontal velocity along the current leg and keeps y. Forward speed is runSpeed *
	/// currentLevelSpeed * 5, e.g. 1 * 3 * 5 = 15 units/s early in a run and 35 at the end of the
	/// 400 s ramp.
	/// </summary>
	public void CheckDirection()
	{
		float forwardSpeed = runSpeed * currentLevelSpeed * speedMulti;
		switch (currentLevelDirection)
		{
		case LevelDirection.ForwardZ:
			movementDirection = new Vector3(0f, movementDirection.y, forwardSpeed);
			break;
		case LevelDirection.ForwardX:
			movementDirection = new Vector3(forwardSpeed, movementDirection.y, 0f);
			break;
		case LevelDirection.NegativeZ:
			movementDirection = new Vector3(0f, movementDirection.y, -forwardSpeed);
			break;
		case LevelDirection.NegativeX:
			movementDirection = new Vector3(-forwardSpeed, movementDirection.y, 0f);
			break;
		}
	}

	public LevelDirection GetCurrentLevelDirection()
	{
		return currentLevelDirection;
	}

	/// <summary>
	/// External side-bump entry. It is ignored during the cooldown or while escudoCooldownTimer is
	/// positive, and acts only when grounded. An outer lane is sent to Middle; from Middle, a hit
	/// on the Right sends the player Left and any other side sends them Right. The latch set by the
	/// first branch that fires blocks the rest, so each call makes at most one lane change.
	/// </summary>
	public void SideCollision(CollisionSide side, bool isActive)
	{
		if (checkSideCollision || !(escudoCooldownTimer <= 0f))
		{
			return;
		}
		if (currentLane == Lane.Right && !checkSideCollision && isGrounded)
		{
			currentLane = Lane.Middle;
			checkSideCollision = true;
			collisionSide = side;
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Colisao, base.transform.position);
		}
		if (currentLane == Lane.Left && !checkSideCollision && isGrounded)
		{
			currentLane = Lane.Middle;
			checkSideCollision = true;
			collisionSide = side;
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Colisao, base.transform.position);
		}
		if (currentLane != Lane.Middle)
		{
			return;
		}
		if (side == CollisionSide.Right && !checkSideCollision && isGrounded)
		{
			currentLane = Lane.Left;
			checkSideCollision = true;
			collisionSide = side;
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Colisao, base.transform.position);
		}
		else if (!checkSideCollision && isGrounded)
		{
			currentLane = Lane.Right;
			checkSideCollision = true;
			collisionSide = side;
			Singleton<AudioController>.Instance.PlayGameAudio(GameAudioClip.Colisao, base.transform.position);
		}
	}

	public CollisionSide ReturnCollisionSide()
	{
		return collisionSide;
	}

	/// <summary>
	/// Builds the path from the lane's curve children and lets Spline.MoveOnPath place the player
	/// and advance turnTime. When turnTime reaches 1, the heading steps ForwardZ, ForwardX,
	/// NegativeZ, NegativeX and back to ForwardZ, and the corner marker moves to the corner that
	/// ends the new leg, e.g. (564, 0, 944) at 90 degrees after ForwardZ.
	/// </summary>
	public void CheckCurve()
	{
		if (!isMakingATurn)
		{
			return;
		}
		if (currentLane == Lane.Left)
		{
			curveTurnCurrentObjects = curveTurnListObjects_Left;
		}
		else if (currentLane == Lane.Middle)
		{
			curveTurnCurrentObjects = curveTurnListObjects_Middle;
		}
		else if (currentLane == Lane.Right)
		{
			curveTurnCurrentObjects = curveTurnListObjects_Right;
		}
		int childCount = curveTurnCurrentObjects.transform.childCount;
		int pointIndex = 0;
		Vector3[] curvePoints = new Vector3[childCount];
		foreach (Transform item in curveTurnCurrentObjects.transform)
		{
			curvePoints[pointIndex] = item.position;
			pointIndex++;
		}
		Quaternion orientation = default(Quaternion);
		base.transform.position = Spline.MoveOnPath(curvePoints, base.transform.position, ref turnTime, ref orientation, 35f, 120f);
		if (turnTime >= 1f)
		{
			isMakingATurn = false;
			switch (currentLevelDirection)
			{
			case LevelDirection.ForwardZ:
				currentLevelDirection = LevelDirection.ForwardX;
				curveTurnListObjects.transform.position = new Vector3(levelSize.x, 0f, levelSize.z);
				curveTurnListObjects.transform.eulerAngles = new Vector3(0f, 90f, 0f);
				break;
			case LevelDirection.ForwardX:
				currentLevelDirection = LevelDirection.NegativeZ;
				curveTurnListObjects.transform.position = new Vector3(levelSize.x, 0f, 0f);
				curveTurnListObjects.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				break;
			case LevelDirection.NegativeZ:
				currentLevelDirection = LevelDirection.NegativeX;
				curveTurnListObjects.transform.position = new Vector3(0f, 0f, 0f);
				curveTurnListObjects.transform.eulerAngles = new Vector3(0f, 270f, 0f);
				break;
			case LevelDirection.NegativeX:
				currentLevelDirection = LevelDirection.ForwardZ;
				curveTurnListObjects.transform.position = new Vector3(0f, 0f, levelSize.z);
				curveTurnListObjects.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				break;
			}
		}
	}

	/// <summary>
	/// A turn starts when the player passes the turn point for its lane, and the lane on the inside
	/// of the corner turns earliest. On ForwardZ the points are z &gt;= 944 for Left, 939 for
	/// Middle and 934 for Right; on NegativeZ they are z &lt;= 0, 5 and 10. All pools are then
	/// reclaimed, the next leg is loaded at the corner with its angle, turnTime restarts and the
	/// heading target gains 90 degrees.
	/// </summary>
	public void CheckLaneEnd()
	{
		float laneOffset = 0f;
		bool reachedLaneEnd = false;
		Vector3 pos = Vector3.zero;
		float angle = 0f;
		switch (currentLevelDirection)
		{
		case LevelDirection.ForwardZ:
			if (currentLane == Lane.Left)
			{
				laneOffset = laneSize;
			}
			else if (currentLane == Lane.Right)
			{
				laneOffset = -laneSize;
			}
			if (base.transform.position.z >= levelSize.z + laneOffset - laneSize && !isMakingATurn)
			{
				reachedLaneEnd = true;
				pos = new Vector3(0f, 0f, levelSize.z);
				angle = 90f;
			}
			break;
		case LevelDirection.ForwardX:
			if (currentLane == Lane.Left)
			{
				laneOffset = laneSize;
			}
			else if (currentLane == Lane.Right)
			{
				laneOffset = -laneSize;
			}
			if (base.transform.position.x >= levelSize.x + laneOffset - laneSize && !isMakingATurn)
			{
				reachedLaneEnd = true;
				pos = new Vector3(levelSize.x, 0f, levelSize.z);
				angle = 180f;
			}
			break;
		case LevelDirection.NegativeZ:
			if (currentLane == Lane.Left)
			{
				laneOffset = -laneSize;
			}
			else if (currentLane == Lane.Right)
			{
				laneOffset = laneSize;
			}
			if (base.transform.position.z <= laneOffset + laneSize && !isMakingATurn)
			{
				reachedLaneEnd = true;
				pos = new Vector3(levelSize.x, 0f, 0f);
				angle = 270f;
			}
			break;
		case LevelDirection.NegativeX:
			if (currentLane == Lane.Left)
			{
				laneOffset = -laneSize;
			}
			else if (currentLane == Lane.Right)
			{
				laneOffset = laneSize;
			}
			if (base.transform.position.x <= laneOffset + laneSize && !isMakingATurn)
			{
				reachedLaneEnd = true;
				pos = new Vector3(0f, 0f, 0f);
				angle = 0f;
			}
			break;
		}
		if (reachedLaneEnd)
		{
			Singleton<PoolController>.Instance.ReclameAllPools();
			Singleton<LevelPoolController>.Instance.LoadLaneRandomPrefabs(pos, angle);
			reachedLaneEnd = false;
			isMakingATurn = true;
			turnTime = 0f;
			levelDirectionAngle += 90f;
		}
	}
}
