using UnityEngine;

/// <summary>
/// On the level's Player. Its Start tells the loading screen that the level scene is loaded, and
/// LevelInit, run when Fight is pressed, starts the level: every level, and every retry of one,
/// goes through it.
/// </summary>
[System.Serializable]
public class LevelMonsterController : MonoBehaviour
{
	public virtual void Start()
	{
		// LoadingShower holds its bar below 90 until this is set.
		GameState.sIsnewLevelLoaded = true;
	}

	/// <summary>
	/// Clears the flags the last level's end left set, fills the player's blood, empties the screen
	/// bloods and misses, and starts the monster factory last, since it may spawn at once and a
	/// monster stops at once while sGameIsOver is set.
	/// </summary>
	public virtual void LevelInit()
	{
		// Set by LoadingShower.ShowLoading, by a win and by a loss. sHasWon, which stops the
		// player turning, is cleared by ShowLoading only when it loads a new scene, and levels of
		// one band share a scene.
		GameState.sGameIsOver = false;
		GameState.sHasWon = false;
		
		GameState.sPlayerDamage.SetPlayerMaxBlood(GameState.sPlayerDamage.GetPlayerMaxBlood());
		
		GameState.sScreenBloodsScript.InitForLevel();
		GameState.sMissContainer.InitForLevel();
		
		GameState.sMonsterFactory.InitForLevel();
	}
}
