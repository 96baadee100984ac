/*
 * Shows a modal prompt over gameplay that offers to spend ten crystals on an urgent bomb drop or
 * to decline. The prompt appears only while the playing UI is current and
 * GameState.sIsCallUrgentAirSupport is set. Init must run before drawing or clicking: it builds
 * screen-scaled rects from the textures' pixelInset sizes against an 800x480 reference and wraps
 * the two buttons in ClickableTexture objects. Those objects are bound to the delegates created in
 * the constructor. myOnGUI draws the dimmed backdrop, panel, title, text and buttons, and OnClick
 * forwards touches to the buttons. Either choice resumes time and clears the flag, which hides the
 * prompt.
 */
using UnityEngine;
using System;

[Serializable ]
public class UrgentAirSurportShower : OnGUIObject
{
	public GUITexture mBlackBack;
	public GUITexture mUrgentAirSurportBg;
	public GUITexture mUrgentAirSurportTitle;
	public GUITexture mUseTenCrystal;
	public GUITexture mUseTenCrystalPressed;
	public GUITexture mNo;
	public GUITexture mNoPressed;
	public Font mFont;
	private GUIStyle mNameStyle;
	private Rect mBlackBackRect;
	private Rect mUrgentAirSurportBgRect;
	private Rect mUrgentAirSurportTitleRect;
	private Rect mString0Rect;
	private Rect mString1Rect;
	private Rect mUseTenCrystalButtonRect;
	private Rect mNoButtonRect;
	private ClickableTexture mUseTenCrystalClickableTexture;
	private ClickableTexture mNoClickableTexture ;
	private string mString0 ;
	private string mString1 ;
	
	private float mScaleWidth ;
	private float mScaleHeight ;
	private float mXScale;   
	private float mYScale;
	
	private Matrix4x4 mTransformMatrix;

	/// <summary>
	/// Declining from outside takes the same path as pressing No.
	/// </summary>
	public override void TurnUrgentAirSupportToPlaying()
	{
		this.mNoFunc();
	}
	public override void  Init ()
	{
		// Ratios to the 800x480 layout; a 1600x960 screen gives 2.0 for both.
		mScaleWidth = Screen.width *1.0f/ 800;
		mScaleHeight = Screen.height *1.0f/ 480;
		
	    mBlackBackRect = new Rect(0, 0, Screen.width, Screen.height);
		// The panel is centred horizontally, with its top at 3.3/12.6 of screen height, about 26%;
		// the other rects are offset from this same origin.
		mUrgentAirSurportBgRect = new Rect((Screen.width - mUrgentAirSurportBg.pixelInset.width * mScaleWidth)/2, 
		                                       Screen.height/12.6f*3.3f, 
		                                       mUrgentAirSurportBg.pixelInset.width * mScaleWidth,
		                                       mUrgentAirSurportBg.pixelInset.height * mScaleHeight);
		
		mUrgentAirSurportTitleRect = new Rect((Screen.width - mUrgentAirSurportTitle.pixelInset.width * mScaleWidth)/2, 
		                                       Screen.height/12.6f*3.3f + mUrgentAirSurportBg.pixelInset.height * mScaleHeight/7.2f*1, 
		                                       mUrgentAirSurportTitle.pixelInset.width * mScaleWidth,
		                                       mUrgentAirSurportTitle.pixelInset.height * mScaleHeight);
		
		// Positions are divided by the scale and by 1.275 because DrawText draws under
		// mTransformMatrix, which multiplies by Screen/800*1.275. After that multiply, the text
		// lands at its intended point inside the panel.
		mString0Rect = new Rect(((Screen.width - mUrgentAirSurportBg.pixelInset.width * mScaleWidth)/2+ mUrgentAirSurportBg.pixelInset.width * mScaleWidth/12.1f*2)/mScaleWidth/1.275f, 
		                                       (Screen.height/12.6f*3.3f + mUrgentAirSurportBg.pixelInset.height * mScaleHeight/7.2f*2.3f)/mScaleHeight/1.275f, 
		                                       mUrgentAirSurportTitle.pixelInset.width * mScaleWidth,
		                                       mUrgentAirSurportTitle.pixelInset.height * mScaleHeight);
		
		mString1Rect = new Rect(((Screen.width - mUrgentAirSurportBg.pixelInset.width * mScaleWidth)/2+ mUrgentAirSurportBg.pixelInset.width * mScaleWidth/12.1f*2)/mScaleWidth/1.275f, 
		                                       (Screen.height/12.6f*3.3f+ mUrgentAirSurportBg.pixelInset.height * mScaleHeight/7.2f*3)/mScaleHeight/1.275f, 
		                                       mUrgentAirSurportTitle.pixelInset.width * mScaleWidth,
		                                       mUrgentAirSurportTitle.pixelInset.height * mScaleHeight);

		// Both buttons sit at 4.8/7.2 of the panel height. Horizontally they sit at 1.6/12.1 and
		// 7.1/12.1 of the panel width from its left edge.
		mUseTenCrystalButtonRect = new Rect((Screen.width - mUrgentAirSurportBg.pixelInset.width * mScaleWidth)/2+ mUrgentAirSurportBg.pixelInset.width * mScaleWidth/12.1f*1.6f, 
		                                       Screen.height/12.6f*3.3f + mUrgentAirSurportBg.pixelInset.height * mScaleHeight/7.2f*4.8f, 
		                                       mUseTenCrystal.pixelInset.width * mScaleWidth,
		                                       mUseTenCrystal.pixelInset.height * mScaleHeight);
		
		mNoButtonRect = new Rect((Screen.width - mUrgentAirSurportBg.pixelInset.width * mScaleWidth)/2+ mUrgentAirSurportBg.pixelInset.width * mScaleWidth/12.1f*7.1f, 
		                                       Screen.height/12.6f*3.3f + mUrgentAirSurportBg.pixelInset.height * mScaleHeight/7.2f*4.8f, 
		                                       mNo.pixelInset.width * mScaleWidth,
		                                       mNo.pixelInset.height * mScaleHeight);

        // The callback given here is what runs when the button is tapped, so the delegates must
        // already be set by the constructor.
        mUseTenCrystalClickableTexture = new ClickableTexture(mUseTenCrystalButtonRect, mUseTenCrystal.texture, mUseTenCrystalPressed.texture, null, null, null, mScaleWidth, mUseTenCrystalFunc);
		mNoClickableTexture = new ClickableTexture(mNoButtonRect, mNo.texture, mNoPressed.texture, null, null, null,mScaleWidth, mNoFunc);
		mString0 = "Air supports are used up,call for";
		mString1 = "urgent support ?";
		mNameStyle = new GUIStyle();
		mNameStyle.font = mFont;
		
		
		mNameStyle.normal.textColor = Color.white;
		
		Vector3 zero = new Vector3(0,0,0);
		Quaternion identity = Quaternion.Euler(0,0,0);
		// These factors undo the division in the text rects. On an 800x480 screen both are 1.275.
		mXScale = Screen.width/800f*1.275f;   
		mYScale = Screen.height/480f*1.275f;   
		
		Vector3 scaleVector = new Vector3(mXScale,mYScale,1);
		mTransformMatrix = Matrix4x4.TRS(zero,identity,scaleVector);
	}

	public override void  DrawText ()
	{
		// The previous matrix is restored afterwards so that GUI drawing later in the frame is not
		// scaled.
		Matrix4x4 previousMatrix = GUI.matrix;
		GUI.matrix = mTransformMatrix;
		GUI.skin.label.normal.textColor = Color.white;
        GUI.skin.label.font             =  mFont;

		GUI.Label(mString0Rect, mString0);
		GUI.Label(mString1Rect, mString1);

		GUI.matrix = previousMatrix;
	}
	public override void myOnGUI()
	{
	
		// Drawing is skipped unless the playing UI is current and an urgent support call is
		// pending.
		if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
		{
			return;
		}
		
	if (!GameState.sIsCallUrgentAirSupport)
		{
		
		return;
		}
	
    	
        

		// Half alpha dims the game behind the panel; opacity is reset so the panel and buttons
		// draw solid.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		GUI.DrawTexture(mBlackBackRect, mBlackBack.texture);
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		GUI.DrawTexture(mUrgentAirSurportBgRect, mUrgentAirSurportBg.texture);
		GUI.DrawTexture(mUrgentAirSurportTitleRect, mUrgentAirSurportTitle.texture);
		
        this.DrawText();
		
		mUseTenCrystalClickableTexture.OnDraw();
		mNoClickableTexture.OnDraw();
		
		
	}
    public override bool OnClick(Vector2 position, int touchPhase)
    {
		
    // Returns true only when one of the buttons reports a hit. While the prompt is hidden, no
    // touch is consumed.
    if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
		{
			return false;
		}
		
	 if (!GameState.sIsCallUrgentAirSupport)
		{
			return false;
		}

	// The Use button is tested first, and a hit on it returns before the No button is tested.
	if(mUseTenCrystalClickableTexture.HitTest(position, touchPhase))
	{
	
		return true;
	}
	
	if(mNoClickableTexture.HitTest(position, touchPhase))
	{
	
		return true;
	}
		
		return false;
    }
    public override void Main ()
	{
		
		
	}
	
   /// <summary>
   /// Assigned in the constructor and handed to the Use button's ClickableTexture in Init.
   /// </summary>
   System.Action mUseTenCrystalFunc;
   /// <summary>
   /// Takes ten crystals, resumes time and clears the pending flag. It then starts the DropGrenade
   /// coroutine on the BombButton found under sUIPanel.
   /// </summary>
   internal void  OnUseTenCrystal (){
   	GameState.UpdatePlayerCrystal(-10);
	
 	Time.timeScale = 1;
    GameState.sIsPaused = false;
	
	
	
	GameState.sIsCallUrgentAirSupport = false;

	
		((BombButton)GameState.sUIPanel.transform.FindChild("BombButton").GetComponent(typeof(BombButton))).StartCoroutine_Auto(((BombButton)GameState.sUIPanel.transform.FindChild("BombButton").GetComponent(typeof(BombButton))).DropGrenade());
		
		
		// The running count is logged with the level, for example "GameLevel,3;total times,2".
		GameState.sUseUrgentBombTimes++;
		GameState.sStateSaverLoader.logEvent("use urgent bomb", (((("GameLevel,")+(GameState.sCurrentLevel))+(";total times,"))+(GameState.sUseUrgentBombTimes)));
		
		// Outside the Windows editor, the whole sOnGUIController hierarchy is deactivated.
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
		
		GameState.sOnGUIController.SetActiveRecursively(false);
		
		}
   
   }
   
   System.Action mNoFunc;
   /// <summary>
   /// Does the same unpause and hiding as OnUseTenCrystal, without spending crystals or dropping a
   /// bomb.
   /// </summary>
   internal void  OnNo (){
   Time.timeScale = 1;
    GameState.sIsPaused = false;
	
	
	
	
	GameState.sIsCallUrgentAirSupport = false;
	if (Application.platform != RuntimePlatform.WindowsEditor)
		{
		
			GameState.sOnGUIController.SetActiveRecursively(false);
		
		}
   
   }
   
   /// <summary>
   /// Binding the delegates here lets Init pass them to the buttons and lets
   /// TurnUrgentAirSupportToPlaying invoke mNoFunc.
   /// </summary>
   public UrgentAirSurportShower()
   {
   	mUseTenCrystalFunc = new System.Action(this.OnUseTenCrystal);
   	mNoFunc = new System.Action(this.OnNo);
   }
}
