/*
 * Counts the frames in each window of about one second, and draws the last count and the current
 * level speed on screen.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour
{
	// Fields //
	float timeA;
	public int fps;
	public int lastFPS;
	public GUIStyle textStyle;
	public GUIStyle debugStyle;

	void Start()
	{
		this.timeA = Time.timeSinceLevelLoad;
		DontDestroyOnLoad(this);
	}
	void Update ()
	{
		if (Time.timeSinceLevelLoad - this.timeA <= 1)
			this.fps++;
		else
		{
			// The frame that closes the window is also counted, hence the added one: 59 counted
			// frames report 60.
			this.lastFPS = this.fps + 1;
			this.timeA = Time.timeSinceLevelLoad;
			this.fps = 0;
		}
	}

	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width / 2 - 15f, 10, 30, 30), string.Empty + this.lastFPS, this.textStyle);
		// DEBUG_LEVEL_SPEED
		GUI.Label(new Rect(Screen.width / 2 - 15f, 90, 30, 30), string.Empty + Singleton<CharController>.Instance.GetCurrentLevelSpeed() , debugStyle);
	}
}
