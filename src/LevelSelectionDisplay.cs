/*
 * A two-stage menu in which the player first picks a scene button and then one of ten level
 * buttons, after which the chosen global level number is written to GameState.sCurrentLevel and
 * "LoadingScene" is loaded. Update sends input to the scene handlers or the level handlers
 * depending on mIsSceneSelected. Touch handlers act only on Android and mouse handlers act only in
 * the Windows editor, so other platforms get no input here. Init must run before any handler,
 * because the handlers index the two lists it builds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelSelectionDisplay : MonoBehaviour
{
	public GUITexture scene1;

	public GUITexture scene2;

	public GUITexture scene3;

	public GUITexture scene4;

	public GUITexture scene5;

	public GUITexture scene6;

	public GUITexture scene7;

	public GUITexture scene8;

	public GUITexture scene9;

	public GUITexture scene10;

	public GUITexture scene11;

	public GUITexture scene12;

	public GUITexture scene13;

	public GUITexture scene14;

	public GUITexture scene15;

	public GUITexture improveHardness;

	public GUITexture continuePlaying;

	public GUITexture level1Texture;

	public GUITexture level2Texture;

	public GUITexture level3Texture;

	public GUITexture level4Texture;

	public GUITexture level5Texture;

	public GUITexture level6Texture;

	public GUITexture level7Texture;

	public GUITexture level8Texture;

	public GUITexture level9Texture;

	public GUITexture level10Texture;

	/// <summary>
	/// Set true when the level buttons replace the scene buttons, and false again by Init.
	/// </summary>
	[NonSerialized]
	public static bool isShowingLevel;

	private ArrayList sceneTextureAL;

	private ArrayList levelTextureAL;

	private string sceneToLoad;

	private int sceneToLoadId;

	private int currentSceneToLoadId;

	private GameObject @object;

	/// <summary>
	/// False while scene buttons take input; a scene pick sets it and a level pick clears it.
	/// </summary>
	private bool mIsSceneSelected;

	public virtual void Start()
	{
		Init();
		GameState.sIsUsingLevelSelection = true;
	}

	public virtual void Update()
	{
		if (!mIsSceneSelected)
		{
			TouchToSelectScene();
			ClickToSelectScene();
		}
		else
		{
			TouchToSelectLevel();
			ClickToSelectLevel();
		}
	}

	public virtual void Init()
	{
		levelTextureAL = new ArrayList();
		levelTextureAL.Add(level1Texture);
		levelTextureAL.Add(level2Texture);
		levelTextureAL.Add(level3Texture);
		levelTextureAL.Add(level4Texture);
		levelTextureAL.Add(level5Texture);
		levelTextureAL.Add(level6Texture);
		levelTextureAL.Add(level7Texture);
		levelTextureAL.Add(level8Texture);
		levelTextureAL.Add(level9Texture);
		levelTextureAL.Add(level10Texture);
		// Level buttons start hidden, while the scene buttons are left in whatever state the scene
		// gave them.
		SetLevelTextureState(false);
		sceneTextureAL = new ArrayList();
		sceneTextureAL.Add(scene1);
		sceneTextureAL.Add(scene2);
		sceneTextureAL.Add(scene3);
		sceneTextureAL.Add(scene4);
		sceneTextureAL.Add(scene5);
		sceneTextureAL.Add(scene6);
		sceneTextureAL.Add(scene7);
		sceneTextureAL.Add(scene8);
		sceneTextureAL.Add(scene9);
		sceneTextureAL.Add(scene10);
		sceneTextureAL.Add(scene11);
		sceneTextureAL.Add(scene12);
		sceneTextureAL.Add(scene13);
		sceneTextureAL.Add(scene14);
		sceneTextureAL.Add(scene15);
		// Order matters: scenes take indexes 0 to 14, and the handlers treat the second-to-last
		// entry as the hardness button and the last as the continue button, so new scenes must be
		// inserted before these two.
		sceneTextureAL.Add(improveHardness);
		sceneTextureAL.Add(continuePlaying);
		isShowingLevel = false;
	}

	public virtual void TouchToSelectScene()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		if (Input.touchCount <= 0)
		{
			return;
		}
		// Only the first touch in its Began phase counts, so holding a finger down does not
		// trigger again on later frames.
		if (Input.GetTouch(0).phase == TouchPhase.Began)
		{
			for (int i = 0; i < sceneTextureAL.Count; i++)
			{
				GUITexture texture = (GUITexture)sceneTextureAL[i];
				if (texture.HitTest(Input.GetTouch(0).position))
				{
					// With 17 entries, index 15 raises the hardness and stays on the scene stage,
					// and index 16 leaves level-selection mode and loads the loading scene at
					// once.
					if (i == sceneTextureAL.Count - 2)
					{
						GameState.sHardness++;
						break;
					}
					if (i == sceneTextureAL.Count - 1)
					{
						GameState.sIsUsingLevelSelection = false;
						Application.LoadLevel("LoadingScene");
						break;
					}
					sceneToLoad = ConverIdToName(i);
					// The scene index is what CalcLevel later uses to work out the level number.
					sceneToLoadId = i;
					currentSceneToLoadId = i;
					SetSceneTextureState(false);
					SetLevelTextureState(true);
					isShowingLevel = true;
					mIsSceneSelected = true;
					break;
				}
			}
		}
	}

	public virtual void TouchToSelectLevel()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		if (Input.touchCount <= 0)
		{
			return;
		}
		if (Input.GetTouch(0).phase == TouchPhase.Began)
		{
			for (int i = 0; i < levelTextureAL.Count; i++)
			{
				GUITexture texture = (GUITexture)levelTextureAL[i];
				if (texture.HitTest(Input.GetTouch(0).position))
				{
					// Both button sets are hidden before the loading scene is requested.
					SetSceneTextureState(false);
					SetLevelTextureState(false);
					GameState.sCurrentLevel = CalcLevel(sceneToLoadId, i);
					Application.LoadLevel("LoadingScene");
					mIsSceneSelected = false;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Ten levels per scene, offset by hardness, one-based; for example hardness 0, scene index 2
	/// and level index 4 give 0 + 20 + 4 + 1 = 25.
	/// </summary>
	public virtual int CalcLevel(int sceneToLoadId, int levelInScene)
	{
		return GameState.sHardness * Constants.TOTAL_LEVELS + sceneToLoadId * 10 + levelInScene + 1;
	}

	public virtual void ClickToSelectScene()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
			return;
		}
		// GetButtonDown is true only on the frame the button goes down, which gives the same
		// single-trigger behaviour as the touch Began check.
		if (!Input.GetButtonDown("Fire1"))
		{
			return;
		}
		for (int i = 0; i < sceneTextureAL.Count; i++)
		{
			GUITexture texture = (GUITexture)sceneTextureAL[i];
			if (texture.HitTest(Input.mousePosition))
			{
				if (i == sceneTextureAL.Count - 2)
				{
					GameState.sHardness++;
					break;
				}
				if (i == sceneTextureAL.Count - 1)
				{
					GameState.sIsUsingLevelSelection = false;
					Application.LoadLevel("LoadingScene");
					break;
				}
				sceneToLoad = ConverIdToName(i);
				sceneToLoadId = i;
				currentSceneToLoadId = i;
				SetSceneTextureState(false);
				SetLevelTextureState(true);
				isShowingLevel = true;
				mIsSceneSelected = true;
				break;
			}
		}
	}

	public virtual void ClickToSelectLevel()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
			return;
		}
		if (!Input.GetButtonDown("Fire1"))
		{
			return;
		}
		for (int i = 0; i < levelTextureAL.Count; i++)
		{
			GUITexture texture = (GUITexture)levelTextureAL[i];
			if (texture.HitTest(Input.mousePosition))
			{
				SetSceneTextureState(false);
				SetLevelTextureState(false);
				GameState.sCurrentLevel = CalcLevel(sceneToLoadId, i);
				Application.LoadLevel("LoadingScene");
				mIsSceneSelected = false;
				break;
			}
		}
	}

	/// <summary>
	/// Shows the level stage the same way a scene pick does, but it leaves mIsSceneSelected
	/// unchanged, so Update still routes input to the scene handlers.
	/// </summary>
	public virtual void ResetTexture()
	{
		for (int i = 0; i < sceneTextureAL.Count; i++)
		{
			GUITexture sceneTexture = (GUITexture)sceneTextureAL[i];
			sceneTexture.enabled = false;
		}
		for (int j = 0; j < levelTextureAL.Count; j++)
		{
			GUITexture levelTexture = (GUITexture)levelTextureAL[j];
			levelTexture.enabled = true;
		}
		isShowingLevel = true;
	}

	public virtual string ConverIdToName(int i)
	{
		string result = null;
		// Integer division groups indexes by five: i = 0 to 3 gives 0, so the result is null; i =
		// 4 gives "1", i = 9 gives "2" and i = 14 gives "3".
		int groupId = (i + 1) / 5;
		if (groupId == 1)
		{
			result = "1";
		}
		else if (groupId == 2)
		{
			result = "2";
		}
		else if (groupId == 3)
		{
			result = "3";
		}
		return result;
	}

	/// <summary>
	/// Shows or hides all ten level buttons together; SetSceneTextureState does the same for all 17
	/// scene-list entries.
	/// </summary>
	public virtual void SetLevelTextureState(bool enabled)
	{
		for (int i = 0; i < levelTextureAL.Count; i++)
		{
			GUITexture texture = (GUITexture)levelTextureAL[i];
			texture.enabled = enabled;
		}
	}

	public virtual void SetSceneTextureState(bool enabled)
	{
		for (int i = 0; i < sceneTextureAL.Count; i++)
		{
			GUITexture texture = (GUITexture)sceneTextureAL[i];
			texture.enabled = enabled;
		}
	}

	public virtual void Main()
	{
	}
}
