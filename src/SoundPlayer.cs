/*
 * Plays sound effects and background music, honouring GameState's sound and music switches. Sound
 * effects come in two kinds. Pooled sound objects come from mSoundGameObject through Spawner:
 * non-looping ones remove themselves after the clip ends, and looping ones last until StopSound
 * finds them by clip. Short one-shot sounds use PlayClipAtPoint instead. Init must run first,
 * because the short PlaySound overloads play at the player position it caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SoundPlayer : MonoBehaviour
{
	public AudioClip mBGMForest;

	public AudioClip mBGMEgypt;

	public AudioClip mBGMCastle;

	public AudioClip mBoss1EarthQuake;

	public AudioClip mBoss2DragonFire;

	public AudioClip mBoss2DragonWave;

	public AudioClip mBoss3Venom;

	public AudioClip mFeiDanExplode;

	public AudioClip mFireGun;

	public AudioClip mPlayerAttacked2;

	public AudioClip mShortGun;

	public AudioClip mSpear;

	public AudioClip mVenom;

	public AudioClip mAddBlood;

	public AudioClip mBuyItem;

	public AudioClip mBuyWeapon;

	public AudioClip mGameOver;

	public AudioClip mRewardCalcRecomend;

	public AudioClip mWin;

	public AudioClip mFight;

	public AudioClip mCritGunCrit1;

	public AudioClip mFastGun;

	public AudioClip mHeavyGun;

	public AudioClip mLaserGun;

	public AudioClip mLighteningExplode;

	public AudioClip mLighteningGun;

	public AudioClip mDefaultGun;

	public AudioClip mRunningMonster;

	public AudioClip mButtonClicked;

	public AudioClip mCloseWindow;

	public AudioClip mAdvGunAppear;

	private static bool sIsMute;

	private readonly float PLAY_MACHINE_SOUND_THRESHHOLD = 5f;

	private static Vector3 sPlaySoundPosition;

	private static ArrayList sAudioVolumn;

	private static ArrayList sAudios;

	private ArrayList mAudioGameObjectAL;

	private GameObject mBGMGameObject;

	public GameObject mSoundGameObject;

	public static int GRENADE_EXPLODE;

	public const int BGM_EGYPT = 0;

	public const int BGM_FOREST = 1;

	public const int BGM_CASTLE = 2;

	private static bool sHasWindowFocus;

	/// <summary>
	/// Caches the player's position once at setup, so later player movement does not change where
	/// the short overloads play.
	/// </summary>
	public virtual void Init()
	{
		sPlaySoundPosition = GameObject.FindWithTag("Player").transform.position;
		if (mAudioGameObjectAL == null)
		{
			mAudioGameObjectAL = new ArrayList();
		}
		// Focus events may not arrive in the editor, so focus is set to true there.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			sHasWindowFocus = true;
		}
	}

	/// <summary>
	/// This and the next three overloads fill in the cached position, volume 1 and no looping where
	/// those are not given.
	/// </summary>
	public virtual void PlaySound(AudioClip audioClip)
	{
		StartCoroutine(PlaySound(audioClip, sPlaySoundPosition, 1f, false));
	}

	public virtual void PlaySound(AudioClip audioClip, bool loop)
	{
		StartCoroutine(PlaySound(audioClip, sPlaySoundPosition, 1f, loop));
	}

	public virtual void PlaySound(AudioClip audioClip, float volume)
	{
		StartCoroutine(PlaySound(audioClip, sPlaySoundPosition, volume, false));
	}

	public virtual void PlaySound(AudioClip audioClip, float volume, bool loop)
	{
		StartCoroutine(PlaySound(audioClip, sPlaySoundPosition, volume, loop));
	}

	/// <summary>
	/// Returns at once when sound effects are off, so a looping sound started while muted never
	/// exists to be stopped.
	/// </summary>
	public virtual IEnumerator PlaySound(AudioClip audioClip, Vector3 position, float volume, bool loop)
	{
		if (GameState.sIsSoundEffectOn == 0)
		{
			yield break;
		}
		// The spawned prefab must carry the "SoundGameObject" tag, because StopSound finds
		// instances only through that tag.
		GameObject newSoundGameObject = Spawner.Spawn(GameState.sSoundPlayer.mSoundGameObject, position, GameState.sSoundPlayer.mSoundGameObject.transform.rotation);
		AudioSource source = (AudioSource)newSoundGameObject.GetComponent(typeof(AudioSource));
		source.clip = audioClip;
		source.loop = loop;
		source.volume = volume;
		source.Play();
		// Looping sources are left playing; only one-shot sources are removed once their length
		// has elapsed.
		if (!loop)
		{
			yield return new WaitForSeconds(audioClip.length);
			Spawner.Destroy(newSoundGameObject);
		}
	}

	/// <summary>
	/// Plays at the player's current position and is not pooled, so StopSound cannot stop it.
	/// </summary>
	public virtual void PlayShortSound(AudioClip clip, float volumn)
	{
		if (GameState.sIsSoundEffectOn != 0)
		{
			AudioSource.PlayClipAtPoint(clip, GameState.sPlayerPosition, volumn);
		}
	}

	public virtual void PlayBGM()
	{
		if (GameState.sIsMusicOn == 0)
		{
			return;
		}
		// Returns early if music is already playing, so repeated calls never stack music tracks.
		if (mBGMGameObject != null)
		{
			return;
		}
		mBGMGameObject = new GameObject("BGMAudio");
		mBGMGameObject.transform.position = sPlaySoundPosition;
		mBGMGameObject.tag = "BGMGameObject";
		AudioSource audio = (AudioSource)mBGMGameObject.AddComponent(typeof(AudioSource));
		int loadingType = StateSaverLoader.CalcLoadingType(GameState.sCurrentLevel);
		// Each loading type has its own track; any other type leaves the clip unset and nothing is
		// heard.
		if (loadingType == LoadingShower.LOADING_TYPE_DESERT)
		{
			audio.clip = mBGMEgypt;
		}
		else if (loadingType == LoadingShower.LOADING_TYPE_FOREST)
		{
			audio.clip = mBGMForest;
		}
		else if (loadingType == LoadingShower.LOADING_TYPE_NIGHT)
		{
			audio.clip = mBGMCastle;
		}
		audio.loop = true;
		audio.volume = 1f;
		// Desert music plays quieter at 0.6, and night music is set to 2.
		if (loadingType == LoadingShower.LOADING_TYPE_DESERT)
		{
			audio.volume = 0.6f;
		}
		if (loadingType == LoadingShower.LOADING_TYPE_NIGHT)
		{
			audio.volume = 2f;
		}
		audio.Play();
	}

	public virtual void StopBGM()
	{
		// When no music object exists there is nothing to stop; the reference is cleared
		// afterwards so PlayBGM can create new music.
		if (!(mBGMGameObject == null))
		{
			AudioSource audio = (AudioSource)mBGMGameObject.GetComponent(typeof(AudioSource));
			if (audio.isPlaying)
			{
				audio.Stop();
			}
			UnityEngine.Object.Destroy(mBGMGameObject);
			mBGMGameObject = null;
		}
	}

	/// <summary>
	/// Stops only the first playing instance of the clip, so two overlapping loops of the same clip
	/// need two calls.
	/// </summary>
	public static void StopSound(AudioClip audioClip)
	{
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("SoundGameObject");
		for (int i = 0; i < gameObjects.Length; i++)
		{
			GameObject gameObject = gameObjects[i];
			AudioSource audioSource = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
			if (audioSource.clip == audioClip && audioSource.isPlaying)
			{
				Spawner.Destroy(gameObject);
				break;
			}
		}
	}

	/// <summary>
	/// Blocks new sound effects only; loops that are already playing keep running.
	/// </summary>
	public virtual void DisableSound()
	{
		GameState.sIsSoundEffectOn = 0;
	}

	public virtual void EnableSound()
	{
		GameState.sIsSoundEffectOn = 1;
	}

	/// <summary>
	/// Silences all audio globally, music included, through the listener.
	/// </summary>
	public virtual void DisableAudioListener()
	{
		AudioListener.volume = 0f;
	}

	public virtual void EnableAudioListener()
	{
		AudioListener.volume = 1f;
	}

	/// <summary>
	/// Receives "true" or "false" as a string, and any other value is ignored.
	/// </summary>
	public virtual void onWindowFocusChanged(string hasFocus)
	{
		if (hasFocus.Equals("true"))
		{
			sHasWindowFocus = true;
			// Audio resumes unless all three are true: the game is paused, the pause was from the
			// button, and the playing UI is shown.
			if (!GameState.sIsPaused || !GameState.sIsPauseButtonClick || !(GameState.sCurrentUI == Constants.CURRENT_UI_PLAYING))
			{
				EnableAudioListener();
				PlayBGM();
			}
		}
		else if (hasFocus.Equals("false"))
		{
			sHasWindowFocus = false;
		}
	}
}
