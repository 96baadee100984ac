/*
 * On click, asks the SmallMapController found in Start on the object tagged UIPanel to show the
 * map.
 */
using System;
using UnityEngine;

[Serializable]
public class MapStretchButton : MonoBehaviour
{
	private SmallMapController mSmallMapController;

	public virtual void Start()
	{
		mSmallMapController = (SmallMapController)GameObject.FindGameObjectWithTag("UIPanel").GetComponent(typeof(SmallMapController));
	}

	public virtual void OnClick()
	{
		mSmallMapController.ShowMap();
	}

	public virtual void Main()
	{
	}
}
