/*
 * Runs the game-over screen. SetCanDrawGameOver pauses game time, marks the game as over, turns
 * off the UI cameras and swaps the music for the game-over sound. While the current UI is game
 * over, myOnGUI animates the game-over texture rising and fading in, then pulses the "touch to
 * retry" texture. OnClick ignores touches until that animation finishes; after that, a Began touch
 * followed by an Ended touch clears the scene, switches to gun upgrade and restores time. Init
 * must run first, because it computes every rect from the screen size.
 */
using UnityEngine;

[System.Serializable]
public class GameOverShower : MonoBehaviour {
	
	public GUITexture mGameOver;
	public GUITexture mTouchToReTry;
	
	Rect mGameOverBeginRect;
	Rect mGameOverRect;
	Rect mGameOverTextureRect;
	Rect mTouchToReTryRect;
	float mScale;
	float mScaleHeight;
	
	bool mCanDrawGameOver = false;
	
	float mDelay;
	
	bool mHasBegan;
	bool mCanTouch;
	
	//the transparency variable of the string "touch to retry"
	float mDelayTransparency = 0;
	float mTimeSinceStartup = 0;
	float mTransparency = 0.3f;
	bool mTransparencyIncrease = true;
	
	//the game over texture animation
	float mGameOverDrawTime;
	float mGameOverAlpha;
	int mCount;
	float mEachFrameGameOverUp;
	bool mGameOverTextureDrawFinished = false;
	
	public virtual void  Init ()
	{
		// Layout scales against an 800x480 reference; for example, a 1600-pixel-wide screen gives
		// mScale 2.
		mScale = 1.0f * Screen.width / 800f;
		mScaleHeight = 1.0f * Screen.height / 480f;
		mGameOverBeginRect = new Rect((Screen.width - mGameOver.pixelInset.width  * mScale) / 2, Screen.height * 5.85f / 12.6f,
                              mGameOver.pixelInset.width * mScale, mGameOver.pixelInset.height * mScale);
		mGameOverRect = new Rect((Screen.width - mGameOver.pixelInset.width  * mScale) / 2, Screen.height * 3.85f / 12.6f,
                              mGameOver.pixelInset.width * mScale, mGameOver.pixelInset.height * mScale);
		// Each animation step moves the texture up by one 25th of the gap between the start and
		// end rects, so the 20 rising steps cover four fifths of that gap.
		mEachFrameGameOverUp = (mGameOverRect.y - mGameOverBeginRect.y) / 25.0f;
		mTouchToReTryRect = new Rect((Screen.width - mTouchToReTry.pixelInset.width * mScale) / 2, (Screen.height - mTouchToReTry.pixelInset.height) / 5 * 3,
		                              mTouchToReTry.pixelInset.width * mScale, mTouchToReTry.pixelInset.height * mScaleHeight);
	}

	public virtual void  SetCanDrawGameOver ()
	{
		mCanDrawGameOver = true;
		GameState.sGameIsOver = true;
		GameState.sCurrentUI = Constants.CURRENT_UI_GAMEOVER;
		GameState.sSoundPlayer.StopBGM();
		GameState.sSoundPlayer.PlaySound(GameState.sSoundPlayer.mGameOver);
		GameState.sUICamera.camera.active = false;
		GameState.sUIRootCamera.camera.active = false;
		
		//here we add one to the failed time
		GameState.sContinuousFailedTime++;
		
		// With timeScale at 0 gameplay stops, so myOnGUI times its animations with
		// realtimeSinceStartup instead of scaled time.
		Time.timeScale = 0;
	}
	
	public virtual void myOnGUI()
	{
		if(GameState.sCurrentUI != Constants.CURRENT_UI_GAMEOVER)
			return;
		if(Event.current.type != EventType.Repaint)
			return;

		GameState.sStateSaverLoader.ShowADOnBottom();
		
		// A zero draw time means the animation has not started yet; OnClick sets it back to zero
		// so the next game over replays the animation from the start.
		if(mGameOverDrawTime == 0)
		{
			mGameOverDrawTime = Time.realtimeSinceStartup;
			mCount = 0;
			mGameOverAlpha = 0;
			mGameOverTextureDrawFinished = false;
			mGameOverTextureRect = mGameOverBeginRect;
		}
		// A step fires after at least 42 ms of real time. Steps 1 to 20 raise alpha by 0.05 each,
		// reaching 1. Steps 21 to 39 hold still. Step 40, about 1.7 s in, enables the retry text
		// and touches.
		if(Time.realtimeSinceStartup - mGameOverDrawTime >= 0.042f)
		{
			mGameOverDrawTime = Time.realtimeSinceStartup;
			mCount++;
			if(mCount <=20)
			{
				mGameOverAlpha += 0.05f;
				mGameOverTextureRect.y += mEachFrameGameOverUp;
			}
			else if(mCount == 40)
			{
				mGameOverTextureDrawFinished = true;
			}
		}
		
		// Pulses the retry alpha between 0.3 and 1 in steps of 0.1, one step each time more than
		// 0.08 s of real time has built up.
		if(mTransparencyIncrease)
		{
			mDelayTransparency += Time.realtimeSinceStartup - mTimeSinceStartup;
			if(mDelayTransparency > 0.08f)
			{
				mTransparency += 0.1f;
				mDelayTransparency = 0;
			}
				
			if(mTransparency >= 1)
			{
				mTransparencyIncrease = false;
				mDelayTransparency = 0;
			}
		}
		else
		{
			mDelayTransparency += Time.realtimeSinceStartup - mTimeSinceStartup;
			if(mDelayTransparency > 0.08f)
			{
				mTransparency -= 0.1f;
				mDelayTransparency = 0;
			}
			if(mTransparency <= 0.3f)
			{
				mTransparencyIncrease = true;
				mDelayTransparency = 0;
			}
		}
		// Stores this frame's time so the next repaint can add only the time elapsed since now.
		mTimeSinceStartup = Time.realtimeSinceStartup;
		if(mCanDrawGameOver)
		{
			GUI.color = new Color(1, 1, 1, mGameOverAlpha);
			GUI.DrawTexture(mGameOverTextureRect, mGameOver.texture);
			GUI.color = new Color(1, 1, 1, 1);
			
			if(mGameOverTextureDrawFinished)
			{
				GUI.color = new Color(1, 1, 1, mTransparency);
				GUI.DrawTexture(mTouchToReTryRect, mTouchToReTry.texture);
				GUI.color = new Color(1, 1, 1, 1);
			}
		}
	}
	
	public virtual bool OnClick(int touchphase)
	{
		if(GameState.sCurrentUI != Constants.CURRENT_UI_GAMEOVER)
			return false;
		// do not take account the click before game over animation was done
		
		if(!mGameOverTextureDrawFinished)
			return false;
		// A Began touch arms the retry. An Ended touch acts only when armed, so a touch that began
		// before the animation finished is consumed without retrying.
		if(touchphase == (int)TouchPhase.Began)
		{
			mHasBegan = true;
			return true;
		}
		
		if(touchphase == (int)TouchPhase.Ended)
		{
			if(mHasBegan == true)
			{
				GameState.sSpawner.CleanEveryThing();
				GameState.sPlayerRotation.ResetBossSkillEffects();
				((SceneInit)(GameObject.FindWithTag("Player").GetComponent(typeof(SceneInit)))).SwitchToGunUpgrade();
				mHasBegan = false;
				mGameOverDrawTime = 0;
				mGameOverTextureDrawFinished = false;
				Time.timeScale = 1;
				CommonFunctions.ResetPlayingUI ();
				GameState.sStateSaverLoader.ShowInterstitial();
			}
			return true;
		}
		return false;
	}
}
