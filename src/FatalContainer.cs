/*
 * Keeps a fixed pool of fatal-hit display objects, which Start builds and hides, so Start must run
 * before ShowForMonster or Reset. ShowForMonster does nothing if an in-use slot already shows that
 * monster name. Otherwise it claims the first free slot, and when every slot is busy nothing is
 * shown. Unlike the elite icon pool, a repeat does not restart the existing display. Reset frees
 * and hides every slot.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FatalContainer : MonoBehaviour
{
	public GameObject[] mFatalGOs;
	private UIFatal[] mFatalScripts;
	
	public bool[] InUse;
	
	public FatalContainer()
		: base()
	{
	}

	public virtual void Start()
	{
		InUse = new bool[mFatalGOs.Length];
		mFatalScripts = new UIFatal[mFatalGOs.Length];
		for (int i = 0; i < mFatalGOs.Length; ++i)
		{
			UIFatal script = (UIFatal)mFatalGOs[i].GetComponent(typeof(UIFatal));
			mFatalScripts[i] = script;
			InUse[i] = false;
			script.SetIdx(i);
			// Each script is given its slot index here.
			mFatalGOs[i].SetActiveRecursively(false);
		}
	}

	public virtual void ShowForMonster(Monster monsterScript, string monsterName)
	{
		bool inUse = true;

		for (int i = 0; i < mFatalGOs.Length; ++i)
		{
			UIFatal script = mFatalScripts[i];
			
			string existedMonsterName = script.GetMonsterName();
			if (monsterName == existedMonsterName && InUse[i] == inUse)
				return; //we don't show the same monster severl times at the same time
		}
		
		for (int i = 0; i < mFatalGOs.Length; ++i)
		{
			if (! InUse[i])
			{
				InUse[i] = true;
				
				UIFatal script = mFatalScripts[i];
				script.ShowForMonster(monsterScript, monsterName);
				mFatalGOs[i].SetActiveRecursively(true);
				break;
			}
		}
	}
	
	public virtual void Reset()
	{
		for (int i = 0; i < mFatalGOs.Length; ++i)
		{
			InUse[i] = false;
			mFatalGOs[i].SetActiveRecursively(false);
		}
	}
}
