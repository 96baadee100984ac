/*
 * Shows a pop-up announcing a gun unlocked on the current level, then passes control to the reward
 * calculation screen. Init must run first, because it computes the scaled target rectangles and
 * per-step sizes that myOnGUI animates. GetANewGun picks the gun texture and switches the UI
 * state. myOnGUI, called on each GUI pass, grows the background and gun from the centre, settles
 * them, then waits for OnClick to see a touch begin and end. After that touch it shrinks them away
 * and calls DoRewardCalc.
 */
using UnityEngine;
using System;

[Serializable]
public class CheckCanGetNewGun_New : MonoBehaviour{

	
	
	public GUITexture mBlackBack;
	
	
	
	public GUITexture mGunBg;

	
	public GUITexture mGun_1;
	public GUITexture mGun_2;
	public GUITexture mGun_3;
	
	public GUITexture mGun_4;
	public GUITexture mGun_5;
	public GUITexture mGun_6;
	
	
	private GUITexture mGiveGun;
	
	private Rect mBlackBackRect;
	private Rect mGunBgRect;
	private Rect mGunBgChangeRect;
	private Rect mGunTextureRect;
	private Rect mGunTextureChangeRect;
	
	
	
	private float mGetNewGunDrawTime;
	
	
	private bool mCanDrawGetNewGun;
	
	
	private bool mGetNewGunDrawFinished;
	private int mCount;
	private float mGunBgEachFrameWidthChange;
	private float mGunBgEachFrameHeightChange;
	private float mGunTextureEachFrameWidthChange;
	private float mGunTextureEachFrameHeightChange;
	private bool mCanDelete;
	private bool mTouchBegin;
	
	
	private float mScale;
	public virtual void Init(){ 
		// Scale relative to an 800-pixel-wide layout; a 1600-wide screen gives 2.
		mScale = Screen.width*1.0f/800;
		mBlackBackRect = new Rect(0,0,Screen.width,Screen.height);
		mGunBgRect = new Rect((Screen.width - mGunBg.pixelInset.width * mScale)/2,(Screen.height - mGunBg.pixelInset.height * mScale) /2,mGunBg.pixelInset.width * mScale,mGunBg.pixelInset.height * mScale);
		
		mGunBgChangeRect = new Rect();
		mGunTextureChangeRect = new Rect();
		// Uses mGun_2's size for every gun, so whichever gun is given is drawn in this rectangle.
		mGunTextureRect = new Rect((Screen.width - mGun_2.pixelInset.width * mScale)/2, Screen.height - (Screen.height - mGunBg.pixelInset.height * mScale) /2 - mGun_2.pixelInset.height * mScale * 1.078f,mGun_2.pixelInset.width * mScale,mGun_2.pixelInset.height * mScale);
		
		// A tenth of the full size. Five steps moving each edge by 1.2 of this reach 12 tenths,
		// i.e. 120% of full width. One step back at 1.0 then leaves exactly 100%.
		mGunBgEachFrameWidthChange = mGunBgRect.width/2/5;
		mGunBgEachFrameHeightChange = mGunBgRect.height/2/5;
		mGunTextureEachFrameWidthChange = mGunTextureRect.width/2/5;
		mGunTextureEachFrameHeightChange = mGunTextureRect.height/2/5;
	}
	
	public virtual void GetANewGun(){
		
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mWin,1.0f);
		
		// Unlock levels 0 to 4 map to guns 1, 2, 3, 5 and 6. Any other level skips the pop-up and
		// goes straight to the reward screen.
		if(GameState.sCurrentLevel == GameState.sDefaultGunUnlockLevels[0]){
			mGiveGun = mGun_1;
		}else if(GameState.sCurrentLevel == GameState.sDefaultGunUnlockLevels[1]){
			mGiveGun = mGun_2;
		}else if(GameState.sCurrentLevel == GameState.sDefaultGunUnlockLevels[2]){
			mGiveGun = mGun_3;
		}else if(GameState.sCurrentLevel == GameState.sDefaultGunUnlockLevels[3]){
			mGiveGun = mGun_5;
		}else if(GameState.sCurrentLevel == GameState.sDefaultGunUnlockLevels[4]){
			mGiveGun = mGun_6;
		}else{
			DoRewardCalc();
			return;
		}
		
		mCanDrawGetNewGun = true;
		
		// This state gates both myOnGUI and OnClick.
		GameState.sCurrentUI = Constants.CURRENT_UI_GETNEWGUN;
	}
	
	
	public virtual void DoRewardCalc(){
		// Expects a RewardCalc component on the same GameObject.
		GameState.sCurrentUI = Constants.CURRENT_UI_REWARD_CALC;
		((RewardCalc)transform.GetComponent(typeof(RewardCalc))).SetCanDrawSettleMent();
	}


	
	public virtual void myOnGUI(){
		
		if(GameState.sCurrentUI != Constants.CURRENT_UI_GETNEWGUN)
			return;
		
		if(mCanDrawGetNewGun){
			
			// Zero marks a pop-up that has not started. It is reset to zero at the end so the next
			// pop-up starts again from the centre.
			if(mGetNewGunDrawTime == 0){

				mGetNewGunDrawTime = Time.realtimeSinceStartup;
				mCount = 0;
				mGetNewGunDrawFinished = false;
				mCanDelete = false;
				mTouchBegin = false;
				
				mGunBgChangeRect.x = Screen.width/2;
				mGunBgChangeRect.y = Screen.height/2;
				mGunBgChangeRect.width = 0f;
				mGunBgChangeRect.height = 0f;
				
				mGunTextureChangeRect.x = Screen.width/2;
				mGunTextureChangeRect.y = mGunTextureRect.y + mGun_2.pixelInset.height * mScale/2;
				mGunTextureChangeRect.width = 0f;
				mGunTextureChangeRect.height = 0f;
			}
			// Steps advance at most once per 0.042 s of real time, so the animation speed does not
			// depend on frame rate or Time.timeScale.
			if(Time.realtimeSinceStartup - mGetNewGunDrawTime >= 0.042f){
				mGetNewGunDrawTime = Time.realtimeSinceStartup;
				mCount++;
				// Steps 1 to 5 grow each edge outward by 1.2 units, overshooting the target size.
				if(mCount <= 5){
					mGunBgChangeRect.x = mGunBgChangeRect.x - mGunBgEachFrameWidthChange * 1.2f;
					mGunBgChangeRect.width = mGunBgChangeRect.width + 2*mGunBgEachFrameWidthChange* 1.2f;
					mGunBgChangeRect.y = mGunBgChangeRect.y - mGunBgEachFrameHeightChange * 1.2f;
					mGunBgChangeRect.height = mGunBgChangeRect.height + 2*mGunBgEachFrameHeightChange* 1.2f;
					
					mGunTextureChangeRect.x = mGunTextureChangeRect.x - mGunTextureEachFrameWidthChange* 1.2f;
					mGunTextureChangeRect.width = mGunTextureChangeRect.width + 2*mGunTextureEachFrameWidthChange* 1.2f;
					mGunTextureChangeRect.y = mGunTextureChangeRect.y - mGunTextureEachFrameHeightChange* 1.2f;
					mGunTextureChangeRect.height = mGunTextureChangeRect.height + 2*mGunTextureEachFrameHeightChange* 1.2f;
					
					
				}else if(mCount <= 6){
					mGunBgChangeRect.x = mGunBgChangeRect.x + mGunBgEachFrameWidthChange;
					mGunBgChangeRect.width = mGunBgChangeRect.width - 2*mGunBgEachFrameWidthChange;
					mGunBgChangeRect.y = mGunBgChangeRect.y + mGunBgEachFrameHeightChange;
					mGunBgChangeRect.height = mGunBgChangeRect.height - 2*mGunBgEachFrameHeightChange;
					
					mGunTextureChangeRect.x = mGunTextureChangeRect.x + mGunTextureEachFrameWidthChange;
					mGunTextureChangeRect.width = mGunTextureChangeRect.width - 2*mGunTextureEachFrameWidthChange;
					mGunTextureChangeRect.y = mGunTextureChangeRect.y + mGunTextureEachFrameHeightChange;
					mGunTextureChangeRect.height = mGunTextureChangeRect.height - 2*mGunTextureEachFrameHeightChange;
					
				}else if(mCount == 7){
					mGetNewGunDrawFinished = true;
				}
				
				// Shrinks by one unit per step. From full size, ten tenths of height lose two
				// tenths each step, so the height reaches zero after five steps.
				if(mCanDelete){
					mGunBgChangeRect.x = mGunBgChangeRect.x + mGunBgEachFrameWidthChange;
					mGunBgChangeRect.width = mGunBgChangeRect.width - 2*mGunBgEachFrameWidthChange;
					mGunBgChangeRect.y = mGunBgChangeRect.y + mGunBgEachFrameHeightChange;
					mGunBgChangeRect.height = mGunBgChangeRect.height - 2*mGunBgEachFrameHeightChange;
					
					mGunTextureChangeRect.x = mGunTextureChangeRect.x + mGunTextureEachFrameWidthChange;
					mGunTextureChangeRect.width = mGunTextureChangeRect.width - 2*mGunTextureEachFrameWidthChange;
					mGunTextureChangeRect.y = mGunTextureChangeRect.y + mGunTextureEachFrameHeightChange;
					mGunTextureChangeRect.height = mGunTextureChangeRect.height - 2*mGunTextureEachFrameHeightChange;
					
					
					if(mGunBgChangeRect.height <= 0){
						DoRewardCalc();
						// mCanDrawGetNewGun stays true, but the UI state has changed, so myOnGUI
						// returns early from now on.
						mGetNewGunDrawTime = 0;
					}
				}
				
			}
			
			
			// Dims the whole screen with the black texture at half alpha before drawing the opaque
			// pop-up.
			GUI.color = new Color(1, 1, 1, 0.5f);
			GUI.DrawTexture(mBlackBackRect, mBlackBack.texture);
			GUI.color = new Color(1, 1, 1, 1);
			GUI.DrawTexture(mGunBgChangeRect, mGunBg.texture);

			GUI.DrawTexture(mGunTextureChangeRect, mGiveGun.texture);
			
		}
		
	}
	
	
	
	public virtual bool OnClick(Vector2 position, int touchPhase){
		
		if(GameState.sCurrentUI == Constants.CURRENT_UI_GETNEWGUN){
			if(mGetNewGunDrawFinished){
				// A touch must begin and end while the pop-up is finished. Both phases return true
				// to consume the touch.
				if(touchPhase == (int)iPhoneTouchPhase.Began){
					mTouchBegin = true;
					return true;
				}else if(mTouchBegin && touchPhase == (int)iPhoneTouchPhase.Ended){
					
					// Starts the shrink-out on the next timed step in myOnGUI. Clearing the
					// finished flag blocks further touches.
					mCanDelete = true;
					mGetNewGunDrawFinished = false;
					mTouchBegin = false;
					
					return true;
				}
			}
		}
		
		// Touches outside this pop-up's state, or before it finishes, are not consumed.
		return false;
	}
}
