/*
 * Draws monsters as dots on a minimap around a player marker, refreshing every 0.1 seconds while
 * the playing UI is current. OnEnable measures the map height and stores the player's world
 * position. InitForScene then turns the forward distance of the farthest monster birth point into
 * a scale that puts that point half a map height from the marker, so it depends on OnEnable having
 * run first. Each refresh places the boss dot and as many elite and normal dots as the pools hold,
 * and parks every unused dot at x = -200.
 */
using System;
using UnityEngine;

[Serializable]
public class UIRedPoints : MonoBehaviour
{
	public GameObject mMapPlayerGameObject;
	public GameObject mBossRedPoint;
	public GameObject[] mMonsterRedPoints;
	public GameObject[] mEliteRedPoints;
	private Vector3 mRealPlayerPosition = Vector3.zero;
	private float mHeightScale = 0.0f;
	private float mMapHeight = 0.0f;
	private float mUpdateInterval = 0.1f;
	public virtual void OnEnable()
	{
		GameObject UIPanelGameObject = GameObject.FindWithTag("UIPanel");
		GameObject MapBGGameObject = UIPanelGameObject.transform.FindChild("MapBGContainer").FindChild("MapBG").gameObject;
		GameObject MapGameObject = UIPanelGameObject.transform.parent.parent.parent.gameObject;
		// The map height combines the background's local y scale with that of the map root, found
		// three parents above the panel.
		mMapHeight = MapBGGameObject.transform.localScale.y * MapGameObject.transform.localScale.y;
		mRealPlayerPosition = GameObject.FindWithTag("Player").transform.position;
		StartCoroutine(myUpdate());
	}

	public virtual void InitForScene()
	{
		GameObject[] MonsterBirthPositions = GameObject.FindGameObjectsWithTag("MonsterBirthPosition");
		float MaxZPosition = float.NegativeInfinity;
		foreach (GameObject monsterBirthPosition in MonsterBirthPositions)
		{
			if (monsterBirthPosition.transform.position.z > MaxZPosition)
			{
				MaxZPosition = monsterBirthPosition.transform.position.z;
			}
		}
		MaxZPosition -= mRealPlayerPosition.z;
		// Example: map height 2 and a farthest birth point 20 units ahead of the player give a
		// scale of 0.05, so a monster 10 units ahead sits 0.5 above the marker. Until this runs
		// the scale is 0 and every dot sits on the marker.
		mHeightScale = mMapHeight / 2 / MaxZPosition;
	}

	public virtual System.Collections.IEnumerator myUpdate()
	{
		while (true)
		{
			if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
			{
				yield return new WaitForSeconds(UnityEngine.Random.Range(mUpdateInterval, 2 * mUpdateInterval));
				continue;
			}
			int monsterRedPointIdx = 0;
			int eliteRedPointIdx = 0;
			int monsterInfoALIdx = 0;
			bool isBossShown = false;
			while (monsterInfoALIdx < GameState.sMonsterInfoAL.Count)
			{
				MonsterInfo aMonsterInfo = (MonsterInfo)GameState.sMonsterInfoAL[monsterInfoALIdx];
				Vector3 monsterPos = aMonsterInfo.mMonsterScript.GetPosition3D();
				float xOffSet = mHeightScale * (monsterPos.x - mRealPlayerPosition.x);
				// World z becomes the map's vertical axis, so forward on the ground is up on the
				// map.
				float yOffSet = mHeightScale * (monsterPos.z - mRealPlayerPosition.z);
				Vector3 mapPlayerPosition = mMapPlayerGameObject.transform.position;
				Vector3 newPosition = new Vector3(mapPlayerPosition.x + xOffSet, mapPlayerPosition.y + yOffSet, mapPlayerPosition.z);
				bool isBoss = aMonsterInfo.mMonsterScript.IsBoss();
				if (isBoss)
				{
					mBossRedPoint.transform.position = newPosition;
					isBossShown = true;
				}
				else
				{
					bool isElite = aMonsterInfo.mMonsterScript.IsElite();
					if (isElite)
					{
						// Elite or normal monsters beyond their pool size get no dot.
						if (eliteRedPointIdx < mEliteRedPoints.Length)
						{
							mEliteRedPoints[eliteRedPointIdx].transform.position = newPosition;
							eliteRedPointIdx++;
						}
					}
					else
					{
						if (monsterRedPointIdx < mMonsterRedPoints.Length)
						{
							mMonsterRedPoints[monsterRedPointIdx].transform.position = newPosition;
							monsterRedPointIdx++;
						}
					}
				}
				monsterInfoALIdx++;
			}
			//Move All Unused RedPoints to -200,0,0
			for (; monsterRedPointIdx < mMonsterRedPoints.Length; monsterRedPointIdx++)
			{
				mMonsterRedPoints[monsterRedPointIdx].transform.position = new Vector3(-200, 0, 0);
			}
			for (; eliteRedPointIdx < mEliteRedPoints.Length; eliteRedPointIdx++)
			{
				mEliteRedPoints[eliteRedPointIdx].transform.position = new Vector3(-200, 0, 0);
			}
			if (!isBossShown)
			{
				mBossRedPoint.transform.position = new Vector3(-200, 0, 0);
			}
			yield return new WaitForSeconds(mUpdateInterval);
		}
	}

	public virtual void Main()
	{
	}
}
