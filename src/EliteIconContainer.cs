/*
 * Keeps a fixed pool of elite-monster icon objects and hands a free one to each monster shown.
 * Start must run first: it builds InUse and the script array, gives each icon its index and hides
 * them all. ShowForMonster restarts an in-use icon that already shows the same name, and otherwise
 * claims the first free slot; when every slot is busy nothing is shown. Reset frees and hides all
 * slots.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EliteIconContainer : MonoBehaviour
{
	public GameObject[] mEliteIconGOs;
	private UIEliteIcon[] mEliteIconScripts;
	
	public bool[] InUse;
	
	public EliteIconContainer()
		: base()
	{
	}

	public virtual void Start()
	{
		InUse = new bool[mEliteIconGOs.Length];
		mEliteIconScripts = new UIEliteIcon[mEliteIconGOs.Length];
		for (int i = 0; i < mEliteIconGOs.Length; ++i)
		{
			UIEliteIcon script = (UIEliteIcon)mEliteIconGOs[i].GetComponent(typeof(UIEliteIcon));
			mEliteIconScripts[i] = script;
			InUse[i] = false;
			script.SetIdx(i);
			mEliteIconGOs[i].SetActiveRecursively(false);
		}
	}

	public virtual void ShowForMonster(Monster monsterScript, string monsterName)
	{
		bool inUse = true;

		for (int i = 0; i < mEliteIconGOs.Length; ++i)
		{
			UIEliteIcon script = mEliteIconScripts[i];
			
			string existedMonsterName = script.GetMonsterName();
			// A slot counts as a match only while in use, so an idle icon that still holds an old
			// name is ignored.
			if (monsterName == existedMonsterName && InUse[i] == inUse)
			{
				script = mEliteIconScripts[i];
				script.ResetTimer();
				return;
			}
		}
		
		for (int i = 0; i < mEliteIconGOs.Length; ++i)
		{
			if (! InUse[i])
			{
				InUse[i] = true;
				
				UIEliteIcon script = mEliteIconScripts[i];
				script.ShowForMonster(monsterScript, monsterName);
				mEliteIconGOs[i].SetActiveRecursively(true);
				break;
			}
		}
	}
	
	public virtual void Reset()
	{
		for (int i = 0; i < mEliteIconGOs.Length; ++i)
		{
			InUse[i] = false;
			mEliteIconGOs[i].SetActiveRecursively(false);
		}
	}
}
