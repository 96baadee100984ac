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
	public void SavedProgressLoadsBack()
	{
		GameState.sIsUsingLevelSelection = false;
		Engine.Start("LoadingScene");
		GameState.sCurrentLevel = 7;
		GameState.sPlayerMoney = 1234;
		GameState.sPlayerDodgeLevel = 3;
		GameState.sShownGunMaxIdx = 2;
		GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] = 5;
		StateSaverLoader.SaveState();
		GameState.sCurrentLevel = GameState.sPlayerMoney = GameState.sPlayerDodgeLevel = GameState.sShownGunMaxIdx = 0;
		GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] = 0;

		StateSaverLoader.LoadState();

		Assert.Equal(new[] { 7, 1234, 3, 2, 5 }, new[] { GameState.sCurrentLevel, GameState.sPlayerMoney,
			GameState.sPlayerDodgeLevel, GameState.sShownGunMaxIdx, GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] });
	}

	[Fact]
	public void NothingIsSavedBeforeProgressIsLoaded()
	{
		Engine.Start("LoadingScene");
		GameState.sLoadingFinished = false;
		GameState.sCurrentLevel = 7;
		StateSaverLoader.SaveState();
		Assert.Equal(-1, PlayerPrefs.GetInt("CurrentLevel", -1));
	}
}
