/*
 * Floats a fading marker above a monster for three seconds after ShowForMonster, then hides it and
 * frees its slot in the fatal container. Each frame it projects the monster's bar position onto
 * the UI camera, raises the marker by 0.15 times elapsed seconds times the distance factor, and
 * sets its alpha to the remaining share of the display time. It scales by the same distance rule
 * as the blood bar but, unlike it, keeps running when the monster dies.
 */
using System;
using UnityEngine;

[Serializable]
public class UIFatal : MonoBehaviour
{
	private Monster mMonsterScript;
	private float mTimer = 0.0f;
	[NonSerialized]
	private float DISPLAY_TIME = 3f;
	private GameObject mGameObject;
	private string mMonsterName;
	private int mIdx = 0;
	private Transform mTransform;
	private Vector3 mPlayerPosition = Vector3.zero;
	private Vector3 mOrigScale = Vector3.zero;
	private UIWidget mwidget;
	private Color mColor;
	private float MIN_SIZE = 0.8f;
	public virtual void Start()
	{
		mGameObject = gameObject;
		mTransform = transform;
		mPlayerPosition = GameObject.FindWithTag("Player").transform.position;
		mOrigScale = mTransform.localScale;
		mwidget = (UIWidget)gameObject.GetComponent(typeof(UIWidget));
		mColor = new Color(1f, 1f, 1f, 1f);
	}

	public virtual void SetIdx(int idx)
	{
		mIdx = idx;
	}

	public virtual string GetMonsterName()
	{
		return mMonsterName;
	}

	public virtual void ShowForMonster(Monster aMonsterScript, string monsterName)
	{
		mMonsterScript = aMonsterScript;
		mMonsterName = monsterName;
		mTimer = 0f;
		Vector3 position3D = mMonsterScript.GetBloodBarPosition3D();
	}

	public virtual void Update()
	{
		if (!(mTimer < DISPLAY_TIME))
		{
			mGameObject.SetActiveRecursively(false);
			GameState.sFatalContainer.InUse[mIdx] = false;
		}
		else
		{
			if (GameState.sUICamera == null)
			{
				return;
			}
			if (mMonsterScript == null)
			{
				return;
			}
			mTimer += Time.deltaTime;
			Vector3 position3D = mMonsterScript.GetBloodBarPosition3D();
			// The distance is the monster's from the player, in the world.
			float distance = (position3D - mPlayerPosition).magnitude;
			position3D = CommonFunctions.ConvertCamPosition(GameState.sMainCamera, GameState.sUICamera, position3D);
			float acturalMagnitude = -0.05f * distance + 1.5f;
			if (acturalMagnitude > 1.5f)
			{
				acturalMagnitude = 1.5f;
			}
			if (acturalMagnitude < MIN_SIZE)
			{
				acturalMagnitude = MIN_SIZE;
			}
			// The rise grows with time: after 2 seconds at factor 1.0 the marker sits 0.3 units
			// above the projected point.
			mTransform.position = position3D + new Vector3(0f, 0.15f * mTimer, 0f) * acturalMagnitude;
			// Alpha runs linearly from 1 when shown to 0 at three seconds; at 1.5 seconds it is
			// 0.5.
			float alpha = (DISPLAY_TIME - mTimer) / DISPLAY_TIME;
			mColor.a = alpha;
			mwidget.color = mColor;
			mTransform.localScale = mOrigScale * acturalMagnitude;
		}
	}

	public virtual void ResetTimer()
	{
		mTimer = 0f;
	}

	public virtual void Main()
	{
	}

	public UIFatal()
	{
		MIN_SIZE = 0.8f;
	}
}
