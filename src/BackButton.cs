using UnityEngine;

[System.Serializable]
public class BackButton : MonoBehaviour
{
	
	public BackButton()
	{
	}
	// Update is called once per frame
	public virtual void Update () {
		if(Input.touchCount > 0)
		{
			Touch firstTouch = Input.GetTouch(0);			
			// Only the first touch counts, and only in its Began phase, so one tap loads the scene
			// once.
			if(firstTouch.phase == TouchPhase.Began)
			{
				if(HitTest(firstTouch.position))
				{
					Application.LoadLevel("LevelSelection");
					GameState.sCurrentUI = Constants.CURRENT_UI_LEVEL_SELECTION;
				}
			}
		}
	}
	
	//Checks if the coordinates passed in param hit this texture
	public virtual bool HitTest(Vector3 position)
	{
		return (guiTexture.HitTest(position)?true:false);
	}

	public virtual void Main()
	{
	}
}
