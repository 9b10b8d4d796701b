/*
 * Draws the racing game's on-screen interface and runs a small screen state machine: RUNNING shows
 * the HUD, PAUSED and OVER show sliding dialogs, and LOADING shows a loading screen. Start must
 * run first, because it loads the textures and builds the screen-proportional rects that Update
 * and OnGUI read. Update turns touches into GameControl's boost flag, caps the car's speed, and
 * starts the crash coroutine that switches to OVER. Dialog entry and exit use LeanTween tweens on
 * LTRects, and their completion callback OnAnimEnd freezes or resumes time. Coroutines exchange
 * names and scores with an online leaderboard through WWW form posts and cache the best score in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Xml; 
[System.Serializable]
public class GameGUI: MonoBehaviour {
    public GUIStyle MainGUI;
    private int w;
    private int h;
    /// <summary>
    /// OnGUI draws one screen per value of this field. It is changed by the pause button, the crash
    /// coroutine, the dialog buttons and OnAnimEnd.
    /// </summary>
    private GameStates GameState= GameStates.RUNNING;
	private GameObject target;
    private string PlayerName="Player 1";
	/// <summary>
	/// CreatePlayer sets this when the chosen name is already taken, and writes the matching prompt
	/// into lblString.
	/// </summary>
	private bool ShowDialog=false;
	private bool MainDialog=false;
	private bool PauseDialog=false;
	private bool isLoading=false;			
	private bool isScorePosted=false;
	private string lblString="Enter Name";
	
	/// <summary>
	/// This is the car's speed, truncated to an int each frame in Update; 27.9 becomes 27. The
	/// speed cap and the speedometer needle both read it.
	/// </summary>
	private int currentSpeed;
	//GUI Textures
	private Texture2D LoadingTex;
    private Texture2D DialogBgTex;
    private Texture2D PauseDlgTex;
    private Texture2D PauseBgTex;
    private Texture2D BigFrameTex;
    private Texture2D SmallFrameTex;
    private Texture2D GameOverBgTex;
    private Texture2D CoinsCollectedTex;
    private Texture2D OverallTopScoreTex;
    private Texture2D LeaderBoardsTex;
    private Texture2D PlayerTopScoreTex;
    private Texture2D PlayerScoreTex;
    private Texture2D NameDlgTex;
	
	
	 //GUI Styles	
	 public GUIStyle ResumeBtnStyle; 
    public GUIStyle MenuBtnStyle; 
    public GUIStyle RestartBtnStyle; 
    public GUIStyle GOMenuBtnStyle; 
    public GUIStyle GORestartBtnStyle;	 
    public GUIStyle SubmitBtnStyle; 
    public GUIStyle NameTfStyle; 
    public GUIStyle LeaderBoardsStyle; 
    public GUIStyle PauseBtnStyle;
    public GUIStyle CameraBtnStyle;
	
	public Texture2D BoostBtnTex;
    private Texture2D SpeedMeterNeedle;
    private Texture2D SpeedOMeter;
    private Texture2D HudBg1;
    private Texture2D HudBg2;
	
	/// <summary>
	/// Start overwrites this public value. It is in GUI coordinates with the origin at the top
	/// left, which is why Update flips touch y before testing it.
	/// </summary>
	public Rect BoostBtnRect;
    public Rect BarFrameRect;
    public Rect BarInnerRect;

    public Texture2D BoostBtnSelectedTex;
    public Texture2D BoostBarFrameTex;
    public Texture2D BoostBarRedTex;
    public Texture2D BoostBarBrownTex;
    public Texture2D BoostBarGreenTex;
   
	
	public Camera innerViewFerrari;
	public Camera innerViewMurcilago;
	public Camera innerViewroadStream;
	private bool  cameraBool;
	//camera
	
	public GameObject  mainCamera;
	public CameraSmoothFollow cameraScript;
	
	private float StartTime;
	
	/// <summary>
	/// CrashTimeNoted makes CarCrashed record the crash only once, even though Update starts a new
	/// copy of the coroutine on every frame while the car is crashed.
	/// </summary>
	private bool CrashTimeNoted;
	/// <summary>
	/// These are tweenable rects. The pause panel and small frame start just past the right edge (x
	/// = w), and the big frame starts a full screen above (y = -h), so the entry tweens slide them
	/// into view.
	/// </summary>
	private LTRect  DialogsBgRect;
    private LTRect  PauseDlgRect;
    private LTRect  GOBigFrameRect;
    private LTRect GOSmallFrameRect;
    /// <summary>
    /// This is a one-shot flag. The pause or game-over drawer starts its entry tween on the first
    /// OnGUI pass that sees it set, then clears it.
    /// </summary>
    private bool StartAnimation = true;
    private bool EndAnimation;
    private bool ShowAds=false;
	private bool SavePausePref;
	
    public int BoostBarCount=0;
    public float t = 0.0f;
    public float ww;
    // Base address of the leaderboard service; each call adds its method's name.
    public string ScoreoidUrl = "https://api.scoreoid.com/v1/";
	
	public void Start(){
	    cameraBool = true;
		// Time.timeScale carries over between scene loads, so it is reset here in case a frozen
		// pause or game-over screen left it at 0.
		Time.timeScale = 1;
		w = Screen.width;
		h = Screen.height;
		// The car named by GameControl.PlayerCar must exist in the scene, because the name checks
		// below and Update dereference target.
		target = GameObject.Find(GameControl.PlayerCar);	
		
		isScorePosted=false;
		
		// This enables the one interior camera that matches the car's name. Any other name leaves
		// all three cameras as they were set in the scene.
		if (target.gameObject.name == "FerrariEnzo") {
	    	innerViewFerrari.enabled = true;
	    	innerViewMurcilago.enabled = false;
	    	innerViewroadStream.enabled = false;
        } else if (target.gameObject.name == "Murcilago") {
	    	innerViewFerrari.enabled = false;
	    	innerViewMurcilago.enabled = true;
	    	innerViewroadStream.enabled = false;
        } else if (target.gameObject.name == "RoadStream") {
	    	innerViewFerrari.enabled = false;
	    	innerViewMurcilago.enabled = false;
	   		innerViewroadStream.enabled = true;
        }

			
		// Textures are loaded by name from a Resources folder. The as cast gives null when the
		// asset is missing or is not a texture.
		SpeedMeterNeedle = Resources.Load("Needle")as Texture2D;
        SpeedOMeter = Resources.Load("SpeedMeter")as Texture2D;			
        HudBg1 = Resources.Load("HUD1")as Texture2D;
        HudBg2 = Resources.Load("HUD2") as Texture2D; 
	
		// The pause and camera buttons use the same texture for normal, hover and active, so they
		// show no press feedback.
		PauseBtnStyle.normal.background=Resources.Load("Pause")as Texture2D; 
        PauseBtnStyle.hover.background=Resources.Load("Pause")as Texture2D; 
        PauseBtnStyle.active.background=Resources.Load("Pause")as Texture2D; 
		
		 CameraBtnStyle.normal.background=Resources.Load("Camera")as Texture2D; 
        CameraBtnStyle.hover.background=Resources.Load("Camera")as Texture2D; 
        CameraBtnStyle.active.background=Resources.Load("Camera")as Texture2D;  
		
        LoadingTex=Resources.Load("LoadingBg")as Texture2D; 
        DialogBgTex=Resources.Load("DialogBackground")as Texture2D; 
        PauseDlgTex=Resources.Load("PauseDlgBg")as Texture2D; 
        PauseBgTex=Resources.Load("PauseBg")as Texture2D; 
        BigFrameTex=Resources.Load("BigFrameBg")as Texture2D; 
        SmallFrameTex=Resources.Load("SmallFrameBg")as Texture2D; 
        GameOverBgTex=Resources.Load("GameOverBg")as Texture2D; 
        CoinsCollectedTex=Resources.Load("CoinsCollected")as Texture2D; 
        OverallTopScoreTex=Resources.Load("OverallTopScore")as Texture2D; 
        LeaderBoardsTex=Resources.Load("LeaderboardsTitle")as Texture2D; 
        PlayerTopScoreTex=Resources.Load("PlayerTopScore")as Texture2D; 
        PlayerScoreTex=Resources.Load("PlayerScore")as Texture2D; 
        NameDlgTex=Resources.Load("PopupNameBg")as Texture2D; 

        ResumeBtnStyle.normal.background=Resources.Load("ResumeOff")as Texture2D; 
        ResumeBtnStyle.hover.background=Resources.Load("ResumeOn")as Texture2D; 
        ResumeBtnStyle.active.background=Resources.Load("ResumeOn")as Texture2D; 
		
        MenuBtnStyle.normal.background=Resources.Load("MenuOff")as Texture2D; 
        MenuBtnStyle.hover.background=Resources.Load("MenuOn")as Texture2D; 
        MenuBtnStyle.active.background=Resources.Load("MenuOn")as Texture2D; 
        RestartBtnStyle.normal.background=Resources.Load("RestartOff")as Texture2D; 
        RestartBtnStyle.hover.background=Resources.Load("RestartOn")as Texture2D; 
        RestartBtnStyle.active.background=Resources.Load("RestartOn")as Texture2D; 
        SubmitBtnStyle.normal.background=Resources.Load("SubmitOff")as Texture2D; 
        SubmitBtnStyle.hover.background=Resources.Load("SubmitOn")as Texture2D; 
        SubmitBtnStyle.active.background=Resources.Load("SubmitOn")as Texture2D; 
        NameTfStyle.normal.background=Resources.Load("TextBg")as Texture2D; 
        GOMenuBtnStyle.normal.background=Resources.Load("GOMenuOff")as Texture2D; 
        GOMenuBtnStyle.hover.background=Resources.Load("GOMenuOn")as Texture2D; 
        GOMenuBtnStyle.active.background=Resources.Load("GOMenuOn")as Texture2D;
        GORestartBtnStyle.normal.background=Resources.Load("GORestartOff")as Texture2D; 
        GORestartBtnStyle.hover.background=Resources.Load("GORestartOn")as Texture2D; 
        GORestartBtnStyle.active.background=Resources.Load("GORestartOn")as Texture2D; 
        LeaderBoardsStyle.normal.background=Resources.Load("LeaderOff")as Texture2D; 
        LeaderBoardsStyle.hover.background=Resources.Load("LeaderOn")as Texture2D; 
        LeaderBoardsStyle.active.background=Resources.Load("LeaderOn")as Texture2D; 
				
		// These rects are fractions of the screen size. On a 1280x720 screen BoostBtnRect is
		// (1024, 468, 256, 256): it is square because both sides come from the width.
		BoostBtnRect = new Rect(0.8f * w, 0.65f * h, 0.2f * w, 0.2f * w);
        BarFrameRect = new Rect(0.8f * w, 0.65f * h, 0.1f * w, 0.4f * w);
        BarInnerRect = new Rect(0.8f * w, 0.65f * h, 0.2f * w, 0.2f * w);
	
		BoostBtnTex = Resources.Load("Boost") as Texture2D;
        BoostBtnSelectedTex = Resources.Load("BoostSelected") as Texture2D;
        BoostBarFrameTex = Resources.Load("BarFrame") as Texture2D;
        BoostBarRedTex = Resources.Load("BarRed") as Texture2D;
        BoostBarBrownTex = Resources.Load("BarBrown") as Texture2D;
        BoostBarGreenTex = Resources.Load("BarGreen") as Texture2D;
	
        // An object named "Camera" with a CameraSmoothFollow component must be in the scene, or
        // these lines fail.
        mainCamera = GameObject.Find("Camera");
        cameraScript = (CameraSmoothFollow) mainCamera.transform.GetComponent("CameraSmoothFollow");
        DialogsBgRect = new LTRect(0, 0, w, h);
        // On a 1280x720 screen the pause panel is 705.6 wide and later slides from x=1280 to
        // 574.4, so its right edge meets the screen edge. The big frame sits at x=72 and drops
        // from y=-720 to 0. The small frame slides from x=1280 to 532.8.
        PauseDlgRect = new LTRect(w, 0, 0.98f * h, h);
        GOBigFrameRect = new LTRect(0.10f * h, -h, 0.99f * h, h);
        GOSmallFrameRect = new LTRect(w, 0.2f * h, 0.67f * h, 0.6f * h);
		ShowAds=false;
	}
	
	
	public void Update(){
		// While the crash flag stays set, a new CarCrashed coroutine starts each frame; only the
		// first one changes state.
		if(GameControl.GetInstance().isCrashed)
			StartCoroutine(CarCrashed());
		
		currentSpeed=(int)target.rigidbody.velocity.magnitude;
     
		int i = 0;
        // A live touch inside the boost rect turns boost on, and any touch that ends or is
        // cancelled anywhere turns it off. Later touches in the array override earlier ones, and a
        // live touch outside the rect leaves the flag as it was.
        while (i < Input.touchCount) {
            if (Input.touches[i].phase != TouchPhase.Ended && Input.touches[i].phase != TouchPhase.Canceled) {                               
                // Touch y counts up from the bottom and GUI y counts down from the top. On a
                // 720-high screen a touch at y=100 becomes 620, which lies inside the boost rect's
                // 468 to 724 band.
                Vector2 v = new Vector2(Input.touches[i].position.x, Screen.height - Input.touches[i].position.y);
                if (BoostBtnRect.Contains(v))                
                    GameControl.isBoosted = true;
            } else if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled) {
                GameControl.isBoosted = false;
            }
            i++;
        }

        // Boost raises the target speed to TopSpeed. Without boost, a car above NormalSpeed is
        // pulled back at once: with NormalSpeed 40 and currentSpeed 55, the velocity becomes (0,
        // 0, 40), which also drops any sideways or vertical motion.
        if (GameControl.isBoosted) {
            GameControl.GetInstance().Speed = GameControl.GetInstance().TopSpeed;
        } else if (currentSpeed > GameControl.GetInstance().NormalSpeed) {
            GameControl.GetInstance().Speed = GameControl.GetInstance().NormalSpeed;
            target.rigidbody.velocity = new Vector3(0, 0, GameControl.GetInstance().NormalSpeed);
        }        
    }


    /// <summary>
    /// The first call moves the GUI to OVER and arms the game-over entry tween. Each started copy
    /// then pauses all audio after its own one-second wait.
    /// </summary>
    public IEnumerator CarCrashed() {
        if (!CrashTimeNoted) {
            StartAnimation = true;
            GameState = GameStates.OVER;
            StartTime = Time.time;
            CrashTimeNoted = true;
        }
		// WaitForSeconds counts scaled time, so this delay depends on Time.timeScale.
		yield return new WaitForSeconds(1);
		AudioListener.pause=true;
    }

    //GUI
	
	public void OnGUI(){	
     // Full opacity is forced at the start of every GUI pass, so drawing begins opaque whatever
     // the colour was left at before.
     Color c = GUI.color;
     c.a = 1.0f; 
     GUI.color = c;	
		switch(GameState){			
			case GameStates.RUNNING:{					
				ShowHUD();     					
			}break;
          	
			case GameStates.PAUSED:{
                ShowPauseDialog();					
			}break;
			case GameStates.OVER:{
                ShowGameOverDialog();
			}break;          
			case GameStates.LOADING:{
				ShowLoading();
			}break;
		}       		
	}
	
	public virtual void ShowGameOverDialog(){		
        // The entry tweens snap the background to transparent and fade it in over 0.5s after a
        // 0.5s delay. They drop the big frame to y=0 and slide the small frame in. The small
        // frame's completion passes PAUSED to OnAnimEnd, which freezes time with the dialog in
        // place, and IMGUI buttons still respond while it is frozen.
        if (StartAnimation) {
            StartAnimation = false;
            LeanTween.alpha(DialogsBgRect, 0, 0.001f);
            LeanTween.alpha(DialogsBgRect, 1.0f, 0.5f).setDelay(0.5f);
            LeanTween.move(GOBigFrameRect, new Vector2(GOBigFrameRect.rect.x, 0), 1).setEase(LeanTweenType.easeOutQuad);
            LeanTween.move(GOSmallFrameRect, new Vector2(0.74f * h, GOSmallFrameRect.rect.y), 1f).setEase(LeanTweenType.easeOutQuad).setOnComplete((object param) => OnAnimEnd((GameStates)param)).setOnCompleteParam(GameStates.PAUSED);

        }		
		
		// This runs on every OnGUI pass. A new high score is written to PlayerPrefs the first time
		// it is seen. After that bestScore equals currentScore and no more writes happen. A missing key
		// counts as 0, so any positive score sets the best score.
		int bestScore=0;
		int currentScore=GameControl.score;
		if (PlayerPrefs.HasKey(GameControl.BEST_SCORE_KEY)){
			bestScore=PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY);
		}		
		if(bestScore<currentScore){
			PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, currentScore);
			PlayerPrefs.Save();
		}
		string coinsStr=""+GameControl.coins;
	 	string scrStr= ""+currentScore;	
		// The label shows the higher of the saved and current scores. With a saved 120 and a
		// current 90 it shows "120"; with a current 150 it shows "150", which is also what later
		// passes show once 150 has been saved.
		string bestscrStr=""+ ((bestScore<=currentScore) ? currentScore : bestScore);
		string overallBestScr=""+PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY);
      GUI.DrawTexture(DialogsBgRect.rect,GameOverBgTex);
        // BeginGroup makes the inner rects relative to the frame, so the fractional positions
        // below move with the frame while it tweens.
        GUI.BeginGroup(GOBigFrameRect.rect );
        int width = (int)(GOBigFrameRect.rect.width);
        int height = (int)(GOBigFrameRect.rect.height);
        GUI.DrawTexture(new Rect(0, 0, width, height), BigFrameTex);
        GUI.DrawTexture(new Rect(0.24f * width, 0.3f * height, 0.4f * width, 0.1f * height), CoinsCollectedTex);
        GUI.DrawTexture(new Rect(0.39f * width, 0.6f * height, 0.38f * width, 0.087f * height), LeaderBoardsTex);
        MainGUI.fontSize = GameControl.GetFontSize(25);
		MainGUI.alignment = TextAnchor.MiddleCenter;
		
        GUI.Label(new Rect(0.3f * width, 0.4f * height, 0.35f * width, 0.1f * height), coinsStr, MainGUI);
        // The restart and menu buttons add this run's coins to the saved total and then reset game
        // data. SaveCoins has to come before ResetGameData, or the run's coins would be lost.
        // timeScale is set back to 1 because the end of the entry tween froze it at 0; Menu also
        // runs the audio again that the crash paused, as the race's Awake does for Restart.
        if (GUI.Button(new Rect(0.46f * width, 0.9f * height, 0.25f * width, 0.071f * height), "", GORestartBtnStyle)) {
			Time.timeScale=1;
            GameState = GameStates.LOADING;
			SaveCoins();
			GameControl.GetInstance().ResetGameData();
			isScorePosted=false;
			// Restart loads build index 2 and Menu loads index 1, the same indexes the pause
			// dialog's buttons use.
			Application.LoadLevel(2);
        }
        if (GUI.Button(new Rect(0.69f * width, 0.9f * height, 0.25f * width, 0.071f * height), "", GOMenuBtnStyle)) {
		if(!ShowAds)
			ShowAds=true;			
            GameState = GameStates.LOADING;
			SaveCoins();
			GameControl.GetInstance().ResetGameData();
			isScorePosted=false;
			Time.timeScale=1;
            if (GameControl.GetInstance().VolumeOn)
                AudioListener.pause = false;
            Application.LoadLevel(1);
        }
        GUI.EndGroup();

        // The small frame's group clips its contents to GOSmallFrameRect as that rect slides in
        // from the right.
        GUI.BeginGroup(GOSmallFrameRect.rect );
        int smallWidth = (int)(GOSmallFrameRect.rect.width);
        int smallHeight = (int)(GOSmallFrameRect.rect.height);
        GUI.DrawTexture(new Rect(0, 0, smallWidth, smallHeight), SmallFrameTex);
        GUI.DrawTexture(new Rect(0.34f * smallWidth, 0.25f * smallHeight, 0.45f * smallWidth, 0.13f * smallHeight), PlayerScoreTex);
		GUI.DrawTexture(new Rect(0.40f * smallWidth, 0.55f * smallHeight, 0.5f * smallWidth, 0.2f * smallHeight), PlayerTopScoreTex);
        // These labels are sized with the big frame's width and height, not smallWidth and smallHeight,
        // even though they are drawn inside the small frame's group.
        GUI.Label(new Rect(0.22f * width, 0.22f * height, 0.35f * width, 0.1f * height), scrStr, MainGUI); 
        GUI.Label(new Rect(0.28f * width, 0.44f * height, 0.35f * width, 0.1f * height), bestscrStr, MainGUI);
        GUI.EndGroup();		
		
	}		
	public virtual void ShowPauseDialog(){
        // The panel slides from x=w to its resting place in 0.5s. Completion passes PAUSED to
        // OnAnimEnd, which freezes time and leaves GameState at PAUSED.
        if (StartAnimation) {
            StartAnimation = false;
            LeanTween.alpha(DialogsBgRect, 1.0f, 0.5f);
            LeanTween.move(PauseDlgRect, new Vector2(w - 0.98f * h, PauseDlgRect.rect.y), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete((object param) => OnAnimEnd((GameStates)param)).setOnCompleteParam(GameStates.PAUSED);
        }        
        GUI.DrawTexture(DialogsBgRect.rect, PauseBgTex);

        GUI.BeginGroup(PauseDlgRect.rect);
        int width = (int)PauseDlgRect.rect.width;
        int height = (int)PauseDlgRect.rect.height;  
        GUI.DrawTexture(new Rect(0, 0, width, height), PauseDlgTex);		
		// SavePausePref is set by the pause button, so this writes the "Pause" pref only once per pause.
		if(SavePausePref)
		{	
			PlayerPrefs.SetInt("Pause", 1);
			SavePausePref=false;
		}
			
        // Each button is sized with 0.1f*width for its height, so its proportions follow the
        // panel's width. Resume restarts time and audio, then sets EndAnimation, which runs the
        // exit tween later in this same pass.
        if (GUI.Button(new Rect(0.2f * width, 0.3f * height, 0.464f*width, 0.1f*width), "", ResumeBtnStyle)) {
            Time.timeScale = 1;
            EndAnimation = true;			
            if (GameControl.GetInstance().VolumeOn)
                AudioListener.pause = false;			
        }

        // Leaving from pause does not call SaveCoins, so coins from this run are not added to the
        // stored total. Time and audio run again, as on Resume, since the pause froze them.
        if (GUI.Button(new Rect(0.26f * width, 0.43f * height, 0.464f * width, 0.1f*width), "", MenuBtnStyle)) {
			if(!ShowAds)
				ShowAds=true;
            Time.timeScale = 1;
            if (GameControl.GetInstance().VolumeOn)
                AudioListener.pause = false;
            Application.LoadLevel(1);
            GameState = GameStates.LOADING;
            GameControl.GetInstance().ResetGameData();
        }

        if (GUI.Button(new Rect(0.32f * width, 0.56f * height, 0.464f * width, 0.1f*width), "", RestartBtnStyle)) {
            Time.timeScale = 1;
            GameState = GameStates.LOADING;
            GameControl.GetInstance().ResetGameData();
            Application.LoadLevel(2);
        }

        GUI.EndGroup(); 

		// The exit tween fades the background out and slides the panel back to x=w. Its completion
		// passes RUNNING, so the HUD returns only after the panel has left.
		if (EndAnimation) {
            EndAnimation = false;
            LeanTween.alpha(DialogsBgRect, 0, 0.5f);
            LeanTween.move(PauseDlgRect, new Vector2(w, PauseDlgRect.rect.y), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete((object param) => OnAnimEnd((GameStates)param)).setOnCompleteParam(GameStates.RUNNING);
         }
    }
    /// <summary>
    /// This is the completion callback for the dialog tweens. PAUSED freezes time but does not
    /// change the state. RUNNING hands control back to the HUD with time running, even where a
    /// slide-in that ended after Resume froze it. Other states do nothing.
    /// </summary>
    public virtual void OnAnimEnd(GameStates state) {

        switch (state) {
            case GameStates.RUNNING:
                {
                    GameState = state;
                    Time.timeScale = 1;
                }
                break;
            case GameStates.PAUSED:
                {
                    Time.timeScale = 0;
                }
                break;
        }
    }
	
	public virtual void ShowLoading(){		
        // The loading screen covers the whole screen, and the label is centred on it. On 1280x720
        // the label rect is (320, 296, 640, 128), because x = 0.5w - 0.25w and the height is 0.1w.
        GUI.DrawTexture(new Rect(0, 0, w, h), LoadingTex);
		MainGUI.fontSize = GameControl.GetFontSize(10);
		MainGUI.normal.textColor = Color.white;
		MainGUI.alignment = TextAnchor.MiddleCenter;		
		GUI.Label(new Rect(0.5f*w-(0.5f*w)*0.5f,0.5f*h-(0.1f*w)*0.5f,0.5f*w,0.1f*w), "Loading...",MainGUI);		
	}

	
	public virtual void SaveCoins(){
		// GetInt returns 0 for a missing key. A stored 300 plus 45 coins from this run saves 345,
		// and each call adds the run's coins again.
		int prefsCoins=PlayerPrefs.GetInt(GameControl.COINS_KEY);
		int totalCoins=GameControl.coins+prefsCoins;
		PlayerPrefs.SetInt(GameControl.COINS_KEY, totalCoins);
        PlayerPrefs.Save();
	}
	//			HUD
	public virtual void ShowHUD(){
        // The boost flag is read once, so the button texture drawn this pass matches the state
        // that Update left.
        bool isOn = GameControl.isBoosted;
            MainGUI.fontSize = GameControl.GetFontSize(25);
            MainGUI.fontStyle = FontStyle.Italic;
            MainGUI.alignment = TextAnchor.MiddleCenter;

        GUI.DrawTexture(new Rect(0, 0, 0.29f * w, 0.08f * w), HudBg1);
        GUI.DrawTexture(new Rect(w - (0.29f * w), 0, 0.29f * w, 0.08f * w), HudBg2);

        GUI.Label(new Rect(0.04f * w, 0.015f * h, 0.19f * w, 0.1f * h), "" + GameControl.score, MainGUI);
        GUI.Label(new Rect(0.81f * w, 0.015f * h, 0.16f * w, 0.1f * h), "" + GameControl.coins, MainGUI);
        		
        // The pause button pauses audio, switches to PAUSED, and arms StartAnimation, so
        // ShowPauseDialog runs its entry tween on the next pass. It also sets SavePausePref for
        // that dialog.
        if (GUI.Button(new Rect(w - (0.06f * w), 0.13f*h, 0.06f*w, 0.049f*w), "", PauseBtnStyle)) {
            AudioListener.pause = true;
            StartAnimation = true;
            GameState = GameStates.PAUSED;
			LeanTween.alpha(DialogsBgRect, 0, 0.5f);
			SavePausePref=true;
        }
        if(isOn)
          GUI.DrawTexture(BoostBtnRect, BoostBtnSelectedTex);
        else
          GUI.DrawTexture(BoostBtnRect, BoostBtnTex);            
       
	
        // The speedometer is a square with side 0.32h, placed near the bottom left. Inside the
        // group the dial is drawn at local (0, 0).
        Rect rect = new Rect(0.03f * w , 0.65f * h,  0.32f * h,0.32f*h);

        GUI.BeginGroup(rect);
        float width = rect.width;
        float height = rect.height;        
       
        Rect dial = new Rect(0, 0 , height,height);
        GUI.DrawTexture(dial, SpeedOMeter);

        // The needle is 0.06 of the dial wide and 0.40 tall, centred on x. Its top sits 0.12 of
        // the height down, so its base reaches just past the dial's centre, which is the pivot for
        // the rotation.
        Rect needle = new Rect(0.5f *  width - (0.06f * height * 0.5f), 0.5f *  height - 0.38f * height, 0.06f * height , 0.40f * height);
        // The angle in degrees is currentSpeed * 0.78 - 140. A speed of 0 gives -140, 180 gives
        // about 0.4 (straight up), and 359 gives about 140.
        GUIUtility.RotateAroundPivot(currentSpeed * 0.78f - 140, new Vector2(0.5f*height, 0.5f*height));       
        Matrix4x4 m = GUI.matrix;       
        GUI.DrawTexture(needle, SpeedMeterNeedle);
        GUI.matrix = m;        
       
        GUI.EndGroup();      
       
	 }

  
	public IEnumerator CreatePlayer(string PName) {   
		// This posts the name together with the current GameControl.score and waits for the reply.
		// A network error is only logged, so neither the dialogs nor the saved prefs change in
		// that case.
		string url = ScoreoidUrl + "createPlayer";
        WWWForm form = new WWWForm();
        form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
        form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
        form.AddField("response", "xml");
        form.AddField("username", PName);
        form.AddField("score", GameControl.score);
        form.AddField("unique_id", "2");

        WWW www = new WWW(url, form); 
        yield return www;
        if (www.error == null) { 

var scoreXmlDoc = new XmlDocument();
            // With XmlResolver set to null, the parser does not fetch external DTDs or entities
            // that the reply refers to.
            scoreXmlDoc.XmlResolver = null;
            scoreXmlDoc.LoadXml(www.text);


			// An <error> element means the request was rejected. Only the duplicate-username
			// message reopens the name dialog, and other errors are ignored. On success, the
			// created name is saved.
			XmlNodeList errorNodes = scoreXmlDoc.GetElementsByTagName("error"); 
            if (errorNodes.Count > 0) {
                string errorText = errorNodes[0].InnerText; 
                if (errorText.Equals("A player with that username already exists")) {
                    ShowDialog = true;
                    lblString = PName + " already exists enter another name.";
                }
            } else {
                Debug.Log("Request Completed!: " + www.text); 
                // On success the player name and an exists flag are saved, and MainDialog is set.
                PlayerPrefs.SetString(GameControl.PLAYER_NAME_KEY, PName);
                PlayerPrefs.SetInt(GameControl.PLAYER_EXISTS_KEY, 1);
                PlayerPrefs.Save();
                MainDialog = true;

            }
        } else {
            Debug.Log("WWW Error: " + www.error); 
        }
    }
	
	/// <summary>
	/// This posts the current score under the given name. The reply or error is only logged, and
	/// nothing is retried or saved locally.
	/// </summary>
	public IEnumerator SendScore(string PName) {  
	Debug.Log("Sending Score");
		string url = ScoreoidUrl + "createScore";
         
        WWWForm form = new WWWForm();
        form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
        form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
        form.AddField("response", "xml");
        form.AddField("username", PName);
        form.AddField("score", GameControl.score);

        WWW www = new WWW(url, form);

        yield return www;
        if (www.error == null) {
            Debug.Log("request completed!: " + www.text);
        } else { 
            Debug.Log("WWW Error: " + www.error);
        }
    }
	/// <summary>
	/// This queries the fixed username "DefaultPlayer". The reply or error is only logged.
	/// </summary>
	public IEnumerator GetPlayer() {
        string url = ScoreoidUrl + "getPlayer";
         
        WWWForm form = new WWWForm();
        form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
        form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
        form.AddField("response", "xml");
        form.AddField("username", "DefaultPlayer");

        WWW www = new WWW(url, form);

        yield return www;
        if (www.error == null) {
            Debug.Log("request completed!: " + www.text);
        } else { 
            Debug.Log("WWW Error: " + www.error);
        }
    }
	

	/// <summary>
	/// This asks for one best score ordered by score. It reads the username attribute of the first
	/// player element and the score attribute of the first score element, then caches both in
	/// PlayerPrefs for the game-over screen's overall best.
	/// </summary>
	public IEnumerator GetBestScore() {
        string url = ScoreoidUrl + "getBestScores";         
        WWWForm form = new WWWForm();
        form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
        form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
        form.AddField("response", "xml");
        form.AddField("order_by", "score");
        form.AddField("limit", "1");
        WWW www = new WWW(url, form);

        yield return www;
        if (www.error == null) {

            Debug.Log("request completed!: " + www.text);
			
            var scoreXmlDoc = new XmlDocument();
            scoreXmlDoc.XmlResolver = null;
            scoreXmlDoc.LoadXml(www.text);
            // When the reply has no player or score element, the indexer returns null and the
            // access throws. A score attribute that is not an integer makes int.Parse throw. In
            // either case the coroutine ends before anything is saved.
            string game_player = scoreXmlDoc.GetElementsByTagName("player")[0].Attributes.GetNamedItem("username").Value;
            int game_bestscore = int.Parse(scoreXmlDoc.GetElementsByTagName("score")[0].Attributes.GetNamedItem("score").Value);

            PlayerPrefs.SetString(GameControl.GAME_BESTSCORED_PLAYER_KEY, game_player);
            PlayerPrefs.SetInt(GameControl.GAME_BESTSCORE_KEY, game_bestscore);
            PlayerPrefs.Save();

        } else {
            Debug.Log("WWW Error: " + www.error);
        }
    }

    /// <summary>
    /// Connectivity is judged only from Unity's local player address: it reports false when that
    /// address is 0.0.0.0.
    /// </summary>
    public bool CheckInternet() {
        return !Network.player.ipAddress.Equals("0.0.0.0");
    }

}
