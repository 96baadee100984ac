/*
 * Checks how a level number picks its scene and loading screen, and that saving writes nothing
 * before progress has been loaded.
 */
using UnityEngine;
using Xunit;

public class StateSaverLoaderTests : GameRun
{
	// Loading types: 0 desert, 1 forest, 2 night.
	[Theory]
	[InlineData(1, "1", 0)]
	[InlineData(50, "1", 0)]
	[InlineData(51, "2", 1)]
	[InlineData(150, "3", 2)]
	[InlineData(151, "1", 0)]
	public void LevelsMapToScenesAndLoadingScreensInBandsOfFifty(int level, string scene, int loadingType)
	{
		Assert.Equal(scene, StateSaverLoader.CalcSceneToLoad(level));
		Assert.Equal(loadingType, StateSaverLoader.CalcLoadingType(level));
	}

	[Fact]
	public void NothingIsSavedBeforeProgressIsLoaded()
	{
		Engine.Start("LoadingScene");
		GameState.sLoadingFinished = false;
		GameState.sCurrentLevel = 7;
		StateSaverLoader.SaveState();
		// -1 is returned only when the key is absent, so it shows that no level was written.
		Assert.Equal(-1, PlayerPrefs.GetInt("CurrentLevel", -1));
	}
}
