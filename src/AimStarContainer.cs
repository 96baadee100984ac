/*
 * Holds two inspector-filled arrays of crosshair objects, one normal and one red. Scene start
 * hides every crosshair, and each getter returns the first entry of its array whatever gun name is
 * passed.
 */
using System;
using UnityEngine;

/*
 * 此类只是一个容器，持有准星集合。
 */
[Serializable]
public class AimStarContainer : MonoBehaviour
{
    public GameObject[] mNormalAimStars;
    public GameObject[] mRedAimStars;
	
	//场景启动时调用，隐藏所有准星。
	public virtual void InitForScene()
	{
		HideAll();
	}
	
    public virtual void HideAll()
    {
        // Both arrays must be assigned. Each entry is deactivated together with its children.
        for (int i = 0; i < mNormalAimStars.Length; ++i)
        {
            mNormalAimStars[i].SetActiveRecursively(false);
        }
        for (int i = 0; i < mRedAimStars.Length; ++i)
        {
            mRedAimStars[i].SetActiveRecursively(false);
        }
    }

    public virtual GameObject GetNormalAimStar(string gunName)
    {
        return mNormalAimStars[0];
    }

    public virtual GameObject GetRedAimStar(string gunName)
    {
        return mRedAimStars[0];
    }
}
