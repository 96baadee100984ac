using Xunit;

public class StateSaverLoaderTests : GameRun
{
	[Theory]
	[InlineData(1, "1")]
	[InlineData(50, "1")]
	[InlineData(51, "2")]
	[InlineData(150, "3")]
	[InlineData(151, "1")]
	public void LevelsMapToScenesInBandsOfFifty(int level, string scene)
	{
		Assert.Equal(scene, StateSaverLoader.CalcSceneToLoad(level));
	}
}
