/*
 * Copies the character controller's state into the player's Animator parameters on each Tick, and
 * fires the turn animator's "turn" trigger when the level direction changes. Init resets the
 * remembered direction, grounded state and start flag. The two animators are set apart from Init
 * and are null-checked, so Tick can run before they are assigned. Tick also calls HitGround on the
 * character on the tick where it goes from airborne to grounded.
 */
using UnityEngine;

public class AnimationController : Singleton<AnimationController> {
	
	protected AnimationController() {}
	
	private Animator playerAnimator;
	private Animator playerTurnAnimator;
	
	/// <summary>
	/// Init sets this to ForwardZ, so a first Tick at ForwardZ fires no turn.
	/// </summary>
	private LevelDirection lastLevelDirection;
	/// <summary>
	/// Starts true after Init, so the first grounded Tick does not count as a landing.
	/// </summary>
	private bool wasGrounded;
	private bool gameStartAnimationEnded;
	
	public void Init() {
		lastLevelDirection = LevelDirection.ForwardZ;
		wasGrounded = true;
		gameStartAnimationEnded = false;
	}
	
	public void SetPlayerAnimator(Animator animator) {
		playerAnimator = animator;
	}
	
	public void SetPlayerTurnAnimator(Animator animator) {
		playerTurnAnimator = animator;
	}
	
	public void GameStartAnimationEndCallback() {
		gameStartAnimationEnded = true;
	}
	
	public void PlayNewShirt() {
		if(playerAnimator != null) {
			playerAnimator.SetTrigger("new_shirt");
		}
	}
	
	public void Tick() {
		
		CharController charController = Singleton<CharController>.Instance;
		
		bool isAwaitingStart = charController.GetIsAwaitingStart();
		// Clearing the flag while waiting lets game_start come on again for each new start, until
		// the callback ends it.
		if(isAwaitingStart) {
			gameStartAnimationEnded = false;
		}
		
		// Landing after a quick-ground ends in a slide
		bool isGrounded = charController.IsGrounded();
		// Only the change from airborne to grounded calls HitGround, once per landing rather than
		// on every grounded tick.
		if(isGrounded && !wasGrounded) {
			charController.HitGround();
		}
		wasGrounded = isGrounded;
		
		if(playerAnimator != null) {
			bool isStrafing = charController.IsStrafing();
			
			playerAnimator.SetBool("awaiting_start", isAwaitingStart);
			// True from the moment waiting ends until GameStartAnimationEndCallback sets
			// gameStartAnimationEnded.
			playerAnimator.SetBool("game_start", !isAwaitingStart && !gameStartAnimationEnded);
			playerAnimator.SetFloat("run_speed", charController.GetRunSpeed());
			playerAnimator.SetBool("grounded", isGrounded);
			playerAnimator.SetBool("slide", charController.IsSliding());
			playerAnimator.SetBool("jump_slide", charController.IsJumpSliding());
			// The strafe side is read from the current lane compared with the last one; when the
			// two are equal, neither strafe flag is set.
			playerAnimator.SetBool("strafe_left", isStrafing && charController.GetCurrentLane() < charController.GetLastLane());
			playerAnimator.SetBool("strafe_right", isStrafing && charController.GetCurrentLane() > charController.GetLastLane());
			playerAnimator.SetBool("hit_left", charController.ReturnCollisionSide() == CollisionSide.Left);
			playerAnimator.SetBool("hit_right", charController.ReturnCollisionSide() == CollisionSide.Right);
			playerAnimator.SetBool("dead", charController.IsDead());
			playerAnimator.SetBool("hit_wall", charController.HasHitWall());
		}
		
		LevelDirection levelDirection = charController.GetCurrentLevelDirection();
		// Compared with the last direction seen, so the trigger fires once per change of direction
		// and not on every tick.
		if(levelDirection != lastLevelDirection) {
			lastLevelDirection = levelDirection;
			if(playerTurnAnimator != null) {
				playerTurnAnimator.SetTrigger("turn");
			}
		}
	}
	
}
