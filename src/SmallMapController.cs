/*
 * Shows or hides the small map's UI objects under the tagged UIPanel and stores the choice in
 * GameState.sShowSmallMap. InitForScene must run before ShowMap or HideMap, because it looks up
 * the objects by name and then applies the stored setting, which carries the map state into each
 * scene.
 */
using UnityEngine;

[System.Serializable]
public class SmallMapController : MonoBehaviour {
	private GameObject mMapStretchButton;
	private GameObject mMapUnStretchButton;
	private GameObject mMapBG;
	private GameObject mUIRedPoints;
	private GameObject mRadar;
	public SmallMapController()
	{
	}
	
	public virtual void InitForScene()
	{
		// Each named child must exist, since .gameObject is read directly from every lookup.
		GameObject UIPanel = GameObject.FindWithTag("UIPanel");
		mMapStretchButton = UIPanel.transform.FindChild("MapStretch").gameObject;
		mMapUnStretchButton = UIPanel.transform.FindChild("MapUnStretch").gameObject;
		mMapBG = UIPanel.transform.FindChild("MapBGContainer").gameObject;
		mUIRedPoints = UIPanel.transform.FindChild("RedPoints").gameObject;
		mRadar = UIPanel.transform.FindChild("MapBGContainer").FindChild("RadarContainer").gameObject;
		// Any value other than 1 hides the map.
		if ( GameState.sShowSmallMap == 1 )
			ShowMap();
		else
			HideMap();
	}
	
	public virtual void ShowMap()
	{
		// The stretch and unstretch buttons are always set opposite to each other, so only the one
		// that changes the current state is visible.
		GameState.sShowSmallMap = 1;
		mMapStretchButton.SetActiveRecursively(false);
		mMapUnStretchButton.SetActiveRecursively(true);
		mMapBG.SetActiveRecursively(true);
		mUIRedPoints.SetActiveRecursively(true);
		mRadar.SetActiveRecursively(true);
	}
	
	public virtual void HideMap()
	{
		GameState.sShowSmallMap = 0;
		mMapStretchButton.SetActiveRecursively(true);
		mMapUnStretchButton.SetActiveRecursively(false);
		mMapBG.SetActiveRecursively(false);
		mUIRedPoints.SetActiveRecursively(false);
		mRadar.SetActiveRecursively(false);
	}
	
	public virtual void Main()
	{
	}
}
