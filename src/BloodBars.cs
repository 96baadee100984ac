using UnityEngine;

[System.Serializable]
public class BloodBars : MonoBehaviour
{
	private UIBloodBar mBossBloodBar;
	public GameObject mBossBloodBarGO;
	public bool mIsShowingBossBloodBar;
	public GameObject[] mMonsterBloodBarsGOs;
	private UIBloodBar[] mMonsterBloodBars;
	public bool[] InUse;
	
	public BloodBars()
	{
	}
	public virtual void Start()
	{
		mBossBloodBarGO = transform.FindChild("BossBloodBar").gameObject;
		mBossBloodBar = (UIBloodBar)transform.FindChild("BossBloodBar").GetComponent("UIBloodBar");
		mIsShowingBossBloodBar = false;
	
		transform.FindChild("BossBloodBar").gameObject.SetActiveRecursively(false);
	
		// InUse runs parallel to mMonsterBloodBarsGOs, one flag per bar, and every bar starts
		// hidden.
		mMonsterBloodBars = new UIBloodBar[mMonsterBloodBarsGOs.Length];
		InUse = new bool[mMonsterBloodBarsGOs.Length];
	
		for(int i = 0; i < mMonsterBloodBarsGOs.Length; i++)
		{
			UIBloodBar UIBloodBarTemp = (UIBloodBar)mMonsterBloodBarsGOs[i].GetComponent(typeof(UIBloodBar));
			mMonsterBloodBars[i] = UIBloodBarTemp;
			InUse[i] = false;
			UIBloodBarTemp.SetIdx(i);
			mMonsterBloodBarsGOs[i].SetActiveRecursively(false);
		}
	}
	
	public virtual void ShowForMonster(Monster monsterScript, string monsterName)
	{
		bool success = true;
	
		// Any name containing "Boss" uses the single boss bar instead of a monster slot.
		if(monsterName.Contains("Boss"))
		{
			if(mIsShowingBossBloodBar == true)
			{//show boss blood bar and it is already in use
				//ResetTimer
				mBossBloodBar.ResetTimer();
			}
			else
			{
				//show blood bar
				mBossBloodBar.ShowForMonster(monsterScript, monsterName);
				mBossBloodBarGO.SetActiveRecursively(true);
				mIsShowingBossBloodBar = true;
			}
		}
		else
		{
			//if monster blood bar is already show, reset timer only
			for(int i = 0; i < mMonsterBloodBars.Length; i++)
			{
				UIBloodBar theBloodBar = mMonsterBloodBars[i];
				string barMonsterName = theBloodBar.GetMonsterName();
				// success is always true here, so this looks for a bar already in use for the same
				// name. Monsters that share a name therefore share one bar.
				if(monsterName == barMonsterName && InUse[i] == success)
				{
					//show again
					theBloodBar = mMonsterBloodBars[i];
					theBloodBar.ResetTimer();
					return;
				}
			}
	
			//show monster blood bar
			for(int i = 0; i < mMonsterBloodBars.Length; i++)
			{
				// The first free slot is taken. If every slot is in use, no bar is shown for this
				// monster.
				if(InUse[i] == false)
				{
					//mark this one as already in use
					InUse[i] = true;
					UIBloodBar theBloodBar = mMonsterBloodBars[i];
					theBloodBar.ShowForMonster(monsterScript, monsterName);
				    mMonsterBloodBarsGOs[i].SetActiveRecursively(true);
					return;
				}
			}
		}
	}
	
	public virtual void Reset()
	{
		for(int i = 0; i < mMonsterBloodBarsGOs.Length; i++)
		{
			InUse[i] = false;
			mMonsterBloodBarsGOs[i].SetActiveRecursively(false);
			// The boss bar is hidden inside the loop, so an empty mMonsterBloodBarsGOs leaves it
			// as it is.
			mBossBloodBarGO.SetActiveRecursively(false);
		}
		mIsShowingBossBloodBar = false;
	}

	public virtual void Main()
	{
	}
}
