using UnityEngine;


public class ScreenFader : MonoBehaviour
{
	public static ScreenFader instance;
	public Texture2D FadingTexture;
	/// <summary>
	/// Starts opaque with direction -1, so every scene fades in from black.
	/// </summary>
	private float alpha = 1;
	[Range(0 , 5)]
	public float FadingSpeed = 0.8f;
	int Depth = -1000;
	int FadingDirection = -1;

	void Awake()
	{
		instance = this;
	}

	void OnGUI()
	{
		// Alpha moves FadingSpeed per second of scaled time; at 0.8 a full fade takes 1.25 s.
		// OnGUI runs for several events a frame, so it moves on the repaint alone.
		if (Event.current.type == EventType.Repaint)
			alpha += FadingDirection * FadingSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);

		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		// Lower depth draws on top, so -1000 covers other OnGUI content.
		GUI.depth = Depth;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), FadingTexture);
	}

	public void sceneLoaded( int direction ) //For Fading From Black or to Black. if the direction is 1 it will fade to black and if the direction is -1 it will fade from black
	{
		FadingDirection = direction;
	}
}
