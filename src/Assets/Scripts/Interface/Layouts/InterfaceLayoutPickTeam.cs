/*
 * Drives the team-picking screen: AnimateIntro moves the camera, slides the panel in after 0.5 s
 * and shows the return button, AnimateExit reverses both at once.
 */
using UnityEngine;

public class InterfaceLayoutPickTeam : MonoBehaviour, InterfaceLayoutScreen
{
	/* Vars */
	public TweenPosition pickTeamTweenPosition;
	public GameObject returnButton;

	/* Functions */
	public void Init()
	{
		
	}

	public void AnimateIntro()
	{
		CameraController.Instance.ChangeCameraPosition(CameraPosition.TeamSelection);
		
		// Visuals
		pickTeamTweenPosition.delay    = 0.5f;
		pickTeamTweenPosition.enabled = true;
		pickTeamTweenPosition.PlayForward();

		returnButton.SetActive(true);
	}

	public void Tick()
	{

	}

	public void AnimateExit()
	{
		// Visuals
		pickTeamTweenPosition.delay   = 0.0f;
		pickTeamTweenPosition.PlayReverse();

		returnButton.SetActive(false);
	}


	public void Return_Callback()
	{
		InterfaceController.Instance.ShowLayout(LayoutScreen.Home);
	}

	/// <summary>
	/// Returns to Home just as Return_Callback does; this method itself records no team.
	/// </summary>
	public void SelectTeam_Callback()
	{
		InterfaceController.Instance.ShowLayout(LayoutScreen.Home);
	}
}
