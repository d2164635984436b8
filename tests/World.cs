using System;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh run of the game: nothing live, nothing saved, no singleton left from another test.
public static class World
{
	public static void Fresh()
	{
		Engine.Reset();
		foreach (Type type in new Type[] { typeof(GameSceneLoader), typeof(MultiplayerController), typeof(InterstitialManagerChartBoost), typeof(GooglePlayGames.PlayGamesPlatform) })
		{
			type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
		typeof(ZenlaLinSplash).GetField("splashTriggered", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		ChartboostSDK.Chartboost.ResetForTests();
		UnityEngine.Random.InitState(7);
		Scenes.Register();
	}

	// The game as it starts: the main menu, its first frame run.
	public static void Menu()
	{
		Fresh();
		Engine.LoadScene("MainMenu");
		Engine.Step();
	}

	public static T Get<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static void Frames(int count)
	{
		Engine.RunFrames(count);
	}
}
