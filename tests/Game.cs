using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the host as a player would; the engine's state is static, so each test starts the host anew.
static class Game
{
	public static void Play(params string[] commands)
	{
		Host.Start(new StringWriter());
		foreach (string command in commands)
			Host.Do(command);
	}

	public static void Stage(string level, params string[] commands)
	{
		Play();
		Application.LoadLevel(level);
		Host.Do("wait 0");
		foreach (string command in commands)
			Host.Do(command);
	}

	public static void Progress(int chapter, int stage)
	{
		PlayerPrefs.SetInt("SaveChapter", chapter);
		PlayerPrefs.SetInt("SaveStage", stage);
	}

	public static (int, int) Saved()
	{
		return (PlayerPrefs.GetInt("SaveChapter"), PlayerPrefs.GetInt("SaveStage"));
	}

	public static bool Active(string name)
	{
		return Host.Find(name).activeSelf;
	}
}
