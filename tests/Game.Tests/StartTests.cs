/*
 * Runs the game from its first scenes and checks the UI states they pass: logo, loading, the cover
 * of level one, then the upgrade screen; loading also holds until the level reports itself loaded.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameRun
{
	[Fact]
	public void LogoAndLoadingLeadToTheCoverOfLevelOne()
	{
		GameState.sIsUsingLevelSelection = false;
		Engine.Start("Logo");
		Wait(5.8f);
		Assert.Equal("1", Application.loadedLevelName);
		Assert.Equal(Constants.CURRENT_UI_LOADING, GameState.sCurrentUI);
		Assert.Contains(GUI.LastRepaint, d => d.name == "mLoadingRed");
		Wait(2);
		Assert.Equal(Constants.CURRENT_UI_COVER, GameState.sCurrentUI);
		Assert.Equal(1, GameState.sCurrentLevel);
		Assert.Contains(GUI.LastRepaint, d => d.name == "mStart");
		Tap(400, 195);
		Assert.Equal(Constants.CURRENT_UI_GUNUPGRADE, GameState.sCurrentUI);
	}

	[Fact]
	public void LoadingHoldsAtEightyEightUntilTheLevelReportsLoaded()
	{
		Engine.Start("LoadingScene");
		Wait(2 * kFrame);
		// The level scene is built and has reported; make it a slow one.
		GameState.sIsnewLevelLoaded = false;
		Wait(3);
		Assert.Equal(Constants.CURRENT_UI_LOADING, GameState.sCurrentUI);
		Rect red = GUI.LastRepaint.Find(d => d.name == "mLoadingRed").rect;
		// While the level is unreported, the red bar is drawn at 0.88 of its full inset width.
		Assert.Equal(0.88f, red.width / GameState.sLoadingShower.mLoadingRed.pixelInset.width, 3);

		((LevelMonsterController)Object.FindObjectOfType(typeof(LevelMonsterController))).Start();
		Wait(1);
		Assert.Equal(Constants.CURRENT_UI_COVER, GameState.sCurrentUI);
	}
}
