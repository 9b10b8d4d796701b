/*
 * Draws a Unity main menu with the immediate-mode GUI: a sound toggle, a play button that loads
 * scene 1, and an about button that opens a full-screen panel. Start loads textures from Resources
 * into the button styles and builds rects from the screen size. OnGUI then runs each pass, drawing
 * the about panel and the loading screen when their flags are set, and the menu last. The
 * showAbout and isLoading flags are set by menu buttons and read on later passes.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenuScript: MonoBehaviour
{
	private int w;
	private int h;
	public GUITexture BackgroundTexture;

	private Texture AboutTex;
	private Texture TitleTex;
	private Texture LoadingTex;

	private bool showAbout;

	public GUIStyle MainGUI;
	public GUIStyle AboutMoreAppsStyle;
	public GUIStyle BackButtonStyle;

	public GUIStyle PlayBtnStyle;
	public GUIStyle AboutBtnStyle;
	public GUIStyle RateBtnStyle;
	public GUIStyle MoreAppsStyle;
	public GUIStyle ExitBtnStyle;
	public GUIStyle SoundBtnStyle;

	private bool firstStart;
	private bool isLoading;

	private LTRect AboutWindowRect;
	private LTRect LevelButton;

	private LTRect SoundBtnRect;
	private LTRect TitleRect;
	private LTRect PlayBtnRect;
	private LTRect AboutBtnRect;
	private LTRect RateBtnRect;
	private LTRect MoreAppsBtnRect;
	private LTRect ExitBtnRect;

	bool showButtons;
	private Texture SoundOn;
	private Texture SoundOff;
	public bool sound;
	public GUITexture tap;
	public GameObject tapObj;
	float timer;
	float timer2;
	bool OF;
	int fingerCount;

	public AudioSource sound11;

	public MainMenuScript(){
		firstStart = true;
	}

	public virtual void Start ()
	{
		OF = true;

		// Zero position and scale collapse the tap texture so it does not appear on the menu.
		tap.transform.localPosition = Vector3.zero;
		tap.transform.localScale = Vector3.zero;

		showButtons = true;

		// Captured once, so rects built from w and h keep the starting resolution, while the
		// background and play button read Screen live on every pass.
		w = Screen.width;
		h = Screen.height;

		sound = true;

		AboutTex = Resources.Load("aboutus") as Texture;
		TitleTex = Resources.Load("Title") as Texture;
		LoadingTex = Resources.Load("LoadingBg") as Texture;

		SoundOn = Resources.Load("btnSound") as Texture;
		SoundOff = Resources.Load("btnSoundPressed") as Texture;

		AboutMoreAppsStyle.normal.background = Resources.Load("moreApps")  as Texture2D;
		AboutMoreAppsStyle.hover.background = Resources.Load("moreAppsPressed") as Texture2D;
		AboutMoreAppsStyle.active.background = Resources.Load("moreAppsPressed") as Texture2D;

		BackButtonStyle.normal.background = Resources.Load("BackOff") as Texture2D;
		BackButtonStyle.hover.background = Resources.Load("BackOn") as Texture2D;
		BackButtonStyle.active.background = Resources.Load("BackOn") as Texture2D;

		PlayBtnStyle.normal.background = Resources.Load("plll") as Texture2D;
		PlayBtnStyle.hover.background = Resources.Load("plll") as Texture2D;
		PlayBtnStyle.active.background = Resources.Load("plll") as Texture2D;

		AboutBtnStyle.normal.background = Resources.Load("btnAbout") as Texture2D;
		AboutBtnStyle.hover.background = Resources.Load("btnAboutPressed") as Texture2D;
		AboutBtnStyle.active.background = Resources.Load("btnAboutPressed") as Texture2D;

		RateBtnStyle.normal.background = Resources.Load("btnRate") as Texture2D;
		RateBtnStyle.hover.background = Resources.Load("btnRatePressed") as Texture2D;
		RateBtnStyle.active.background = Resources.Load("btnRatePressed") as Texture2D;

		MoreAppsStyle.normal.background = Resources.Load("btnMoreApps") as Texture2D;
		MoreAppsStyle.hover.background = Resources.Load("btnMoreAppsPressed") as Texture2D;
		MoreAppsStyle.active.background = Resources.Load("btnMoreAppsPressed") as Texture2D;

		// Only the normal state is set because MapMenu replaces this background on every pass to
		// match the toggle.
		SoundBtnStyle.normal.background = Resources.Load("btnSound") as Texture2D;

		ExitBtnStyle.normal.background = Resources.Load("btnExit") as Texture2D;
		ExitBtnStyle.hover.background = Resources.Load("btnExitPressed") as Texture2D;
		ExitBtnStyle.active.background = Resources.Load("btnExitPressed") as Texture2D;

		// Height scales with width, so the button keeps its proportions: at 1920x1080 it is at x
		// 1728, y 32.4, size 115.2 by 96.
		SoundBtnRect = new LTRect(0.9f*w, 0.03f*h, 0.06f*w, 0.05f*w);
		TitleRect = new LTRect(0*w, 0.075f*h, 0.55f*w, 0.206f*h);
		// The About window covers the screen; its button sits left of the sound toggle.
		AboutWindowRect = new LTRect(0, 0, w, h);
		// At 1920x1080 this spans x 1574.4 to 1689.6, ending before the sound toggle at 1728.
		AboutBtnRect = new LTRect(0.82f*w, 0.03f*h, 0.06f*w, 0.05f*w);

	}

	public virtual void Update ()
	{

	}

	public virtual void OnGUI ()
	{

		// Resized on every pass so the background still fills the window if the screen size
		// changes.
		BackgroundTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		if (showAbout)
			ShowAboutWindow ();
		if (isLoading)
			ShowLoading ();
		MapMenu ();

	}


	public virtual void MapMenu ()
	{
		// The toggle returns the new state, and VolumeOn is written on every pass, not only when
		// it changes.
		sound = GUI.Toggle(SoundBtnRect.rect, sound, string.Empty, SoundBtnStyle);
		if (sound) {
			SoundBtnStyle.normal.background = SoundOn as Texture2D;
			GameControl.GetInstance().VolumeOn = true;
		} else {
			SoundBtnStyle.normal.background = SoundOff as Texture2D;
			GameControl.GetInstance().VolumeOn = false;
		}

		// Alpha is forced to 1 so the buttons below draw fully opaque.
		Color tmpColor = GUI.color;	

		tmpColor.a = 1f;	

		GUI.color = tmpColor;

		// Bottom-right button: at 1920x1080 it is at x 1497.6, y 756, size 364.8 by 291.6.
		if (showButtons && GUI.Button (new Rect(Screen.width*0.78f,Screen.height*0.7f,Screen.width*0.19f,Screen.height*.27f),"",PlayBtnStyle))
		{
			// The flag is set before the level load, so a later OnGUI pass shows the loading
			// screen.
			isLoading = true;
			Application.LoadLevel(1);
		}
		if (showButtons && GUI.Button (AboutBtnRect.rect, "", AboutBtnStyle))
			showAbout = true;
	}
	public virtual void ShowAboutWindow ()
	{
		// The group starts at 0,0, so rects inside it match screen coordinates.
		GUI.BeginGroup (AboutWindowRect.rect);
		GUI.DrawTexture (AboutWindowRect.rect, AboutTex);

		if (GUI.Button(new Rect(0.7f*w,0.8f*h,0.25f*w,0.05f*w),"",AboutMoreAppsStyle))
			Application.OpenURL("https://apps.example/artist/sample-developer/id000000000");
		if (GUI.Button(new Rect(0.05f*w,0.91f*h,0.18f*w,0.06f*w),"",BackButtonStyle))
			showAbout = false;

		GUI.EndGroup ();
	}
	public virtual void ShowLoading ()
	{
		// Once cleared, showButtons is never set back, so the play and about buttons stay hidden.
		showButtons = false;
		GUI.DrawTexture(new Rect(0,0,w,h),LoadingTex);

		MainGUI.normal.textColor = Color.white;
		MainGUI.alignment = TextAnchor.MiddleCenter;
		// Centred label: at 1920x1080 it spans x 480 to 1440 and y 444 to 636 around the screen
		// centre.
		GUI.Label (new Rect (0.5f * w - 0.5f*w*0.5f, 0.5f * h-0.1f*w*0.5f, 0.5f*w, 0.1f*w), "Loading...",MainGUI);
	}
	public virtual void Main(){}
}
