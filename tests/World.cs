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

	// Mission 1 from the menu with Swordsman and Archer saved in slots 1 and 2, the computer kept out: its object is
	// deactivated, not only disabled, so the mission coroutine it already started stops too.
	public static void Campaign()
	{
		Menu();
		PlayerPrefs.SetString("Unit0", "Swordsman");
		PlayerPrefs.SetString("Unit1", "Archer");
		GameSceneLoader.Instance.LoadMission(1);
		Engine.Step();
		Get<MissionRoutines>().gameObject.SetActive(false);
	}

	// How many objects of that name wait in the pool.
	public static int Pooled(EtcObjectPool pool, string name)
	{
		for (int i = 0; i < pool.Entries.Length; i++)
		{
			if (pool.Entries[i].Prefab.name == name)
			{
				return pool.Pool[i].Count;
			}
		}
		return -1;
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
