/*
 * Hands this character's two animators and team shirt material to the AnimationController and
 * CharacterTeamController singletons, and forwards the game-start animation end to
 * AnimationController.
 */
using UnityEngine;

public class CharacterSetup : MonoBehaviour {

	public Animator characterAnimator;
    public Animator characterTurnAnimator;
    public Material characterTeamShirtMaterial;

	void Start () {
	}

    /// <summary>
    /// Both singleton Instance values must already be set when this runs, or these calls throw.
    /// </summary>
    public void InitSetup()
    {
        AnimationController.Instance.SetPlayerAnimator(characterAnimator);
        AnimationController.Instance.SetPlayerTurnAnimator(characterTurnAnimator);
        CharacterTeamController.Instance.SetShirtMaterial(characterTeamShirtMaterial);
    }

    private void GameStartAnimationEndCallback()
    {
        AnimationController.Instance.GameStartAnimationEndCallback();
    }

    private void SlideAnimationEnded()
    {
    }
}
