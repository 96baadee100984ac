using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the example does: the stand-in engine with the game's scenes, on a
/// fresh PlayerPrefs file.</summary>
public abstract class GameRun : IDisposable
{
	protected const float kFrame = 0.02f;
	readonly string mPrefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameRun()
	{
		PlayerPrefs.FilePath = mPrefs;
		Screen.SetResolution(800, 480, true);
		Application.platform = RuntimePlatform.Android;
		Engine.SceneBuilder = Scenes.Build;
		// Each test is a new launch: level selection, which an earlier test may have left in use,
		// is not.
		GameState.sIsUsingLevelSelection = false;
	}

	public void Dispose() { File.Delete(mPrefs); }

	protected static void Wait(float seconds)
	{
		for (float t = seconds; t > kFrame / 2; t -= kFrame) Engine.Frame(kFrame);
	}

	/// <summary>The game from its loading scene to the cover of the saved level. The flags an earlier
	/// test may have left set are cleared, and random draws repeat from run to run.</summary>
	protected static void ToCover()
	{
		UnityEngine.Random.seed = 1;
		GameState.sIsUsingLevelSelection = GameState.sIsPaused = GameState.sIsShowHelp = false;
		GameState.sIsCallUrgentAirSupport = GameState.sIsPauseButtonClick = false;
		Engine.Start("LoadingScene");
		Wait(3);
	}

	/// <summary>A tap at GUI coordinates (origin top-left).</summary>
	protected static void Tap(float x, float y)
	{
		Input.Press(new Vector2(x, Screen.height - y));
		Engine.Frame(kFrame);
		Input.Release();
		Engine.Frame(kFrame);
	}
}
