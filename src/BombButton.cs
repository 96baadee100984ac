/*
 * A bomb button whose progress bar refills over time. Once the bar is full, a click spends one
 * stored bomb to drop a staggered volley of bombs. With no bombs left but enough crystals, a click
 * instead pauses the game and opens the urgent air support UI. InitForScene must run first: it
 * looks up the progress bar, resets the indicators and starts myUpdate, which refills the bar and
 * drives the shining, plus and danger state from the shared GameState.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BombButton : MonoBehaviour
{
	public GameObject mBomb;
	public GameObject mBombTexture;

	public GameObject mShining;
	public GameObject mPlus;
	UISlider mProgressBar;
	
	public UILabel mNumLabel;

	/// <summary>
	/// Each myUpdate tick adds myInterval / RECOVER_TIME = 0.04 and then waits myInterval, so an
	/// empty bar refills in about 25 ticks, roughly 3 seconds.
	/// </summary>
	float myInterval = 0.12f;
	float RECOVER_TIME = 3.0f;

	GameObject mPlayer;

	/// <summary>
	/// True only while the bar is full, no bombs are stored and the player has at least 10
	/// crystals; OnClick opens air support only in that case.
	/// </summary>
	bool mDangerous;
 
	public virtual void InitForScene ()
	{
		mProgressBar = (UISlider)transform.Find ("ProgressBar").GetComponent (typeof(UISlider));
		mNumLabel.text = GameState.sAssistanceNums [Constants.ASSISTANCE_BOMB_INDEX]	+string.Empty;

		mPlayer = GameObject.FindWithTag ("Player");
		mPlus.SetActiveRecursively (false);
		mShining.SetActiveRecursively (false);
		
		mDangerous = false;

		StartCoroutine (myUpdate ());
	}

	public virtual void OnClick ()
	{
		// Clicks are ignored until the bar is full and while the game is paused.
		if (mProgressBar.sliderValue >= 1) {
			if (GameState.sIsPaused) {
					return;
			}
			
			if (GameState.sAssistanceNums [Constants.ASSISTANCE_BOMB_INDEX] > 0) {
				StartCoroutine (DropGrenade ());
				GameState.sAssistanceNums [Constants.ASSISTANCE_BOMB_INDEX]--;
				mNumLabel.text = GameState.sAssistanceNums [Constants.ASSISTANCE_BOMB_INDEX] + string.Empty;
			} else if (mDangerous) {
				mDangerous = false;
				GameState.sIsPaused = true;
				TurnToUrgentAirSupportUI ();
			}

			mShining.SetActiveRecursively (false);
		}
	}
	
	public virtual void TurnToUrgentAirSupportUI ()
	{
		// A time scale of 0 also suspends the WaitForSeconds waits, so myUpdate and any running
		// DropGrenade stop until time resumes.
		Time.timeScale = 0;
		GameState.sIsCallUrgentAirSupport = true;
		GameState.sOnGUIController.SetActiveRecursively (true);
	}
 
	public virtual void UpdateNumLabel ()
	{
		mNumLabel.text = GameState.sAssistanceNums [Constants.ASSISTANCE_BOMB_INDEX] + string.Empty;
	}
 
	public virtual void Reset ()
	{
		mProgressBar.sliderValue = 0;
		mShining.SetActiveRecursively (false);
		mDangerous = false;
	}

	public virtual IEnumerator DropGrenade ()
	{
		// Emptying the bar first lets it start refilling while the bombs are still falling.
		Reset ();
		Vector3 position = GameObject.FindWithTag ("BombDropper").transform.position;
		float width = 27;
		float length = 11;
		float thick = 15;
		// Drops up to six bombs, stopping early on game over. Each lands within ±13.5 of the
		// dropper on x, with z reduced by up to 5.5.
		for (int i=0; i<6; i++) {
			if (GameState.sGameIsOver) {
					break;
			}			
			Vector3 dropPosition = new Vector3 (position.x + width * (UnityEngine.Random.Range (0.0f, 1.0f) - 0.5f), position.y, position.z - UnityEngine.Random.Range (0.0f, 0.5f) * length);
			GameObject newBomb = Spawner.Spawn(mBomb, dropPosition, GameObject.FindWithTag("BombDropper").transform.rotation);
			newBomb.transform.Rotate (new Vector3 (-90, 0, 0));
			// After the -90 degree tilt, frozen rotation keeps that pose under physics.
			newBomb.rigidbody.freezeRotation = true;
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 0.6f));
		}
	}

	public virtual IEnumerator myUpdate ()
	{
		while (true) {
			
			if (mProgressBar.sliderValue >= 1) {
				
				// Shining needs at least 5 monsters, the three-damage check, and either a stored
				// bomb or 10 crystals.
				if (GameState.sMonsterInfoAL.Count >= 5 && CommonFunctions.IsHaveThreeMonsterDamage ()) {
					
					if (GameState.sAssistanceNums [Constants.ASSISTANCE_BOMB_INDEX] > 0 || GameState.sPlayerCrystal >= 10) {
						mShining.SetActiveRecursively (true);
					} else {
						mShining.SetActiveRecursively (false);
					}
				} else {
					mShining.SetActiveRecursively (false);
				}

				if (GameState.sAssistanceNums [Constants.ASSISTANCE_BOMB_INDEX] == 0 && GameState.sPlayerCrystal >= 10) {
					mPlus.SetActiveRecursively (true);

					mBombTexture.SetActiveRecursively (false);

					mDangerous = true;
				} else {
					mPlus.SetActiveRecursively (false);
					mBombTexture.SetActiveRecursively (true);
					mDangerous = false;
				}
				
			} else if (mProgressBar.sliderValue < 1) {
				mProgressBar.sliderValue += myInterval / RECOVER_TIME;
				
				if (GameState.sGameIsOver) {
					// On game over the bar is forced full.
					mProgressBar.sliderValue = 1;
				}
			}

			yield return new WaitForSeconds (myInterval);
		}
	}
	
	public virtual void Main ()
	{
	}
} 
