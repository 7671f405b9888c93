using System;
using System.IO;
using Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's scenes from cleared settings, an unpaid store and nobody signed in.
public abstract class GameTest
{
	protected readonly StringWriter Output = new StringWriter();

	protected GameTest()
	{
		Scenes.Add();
		PlayerPrefs.FilePath = null;
		AppStore.Paid = false;
		FB.Logout();
		FB.Posts.Clear();
		Time.timeScale = 1f;
		Screen.fullScreen = false;
		Engine.QuitRequested = false;
		UIMainController.WindowToShowOnMainScreenLoad = UIMainController.EMainUIScreenIDs.MainScreen;
		CharacterSelectionHandler.CurrentSelectedCharacterPrefabName = "Boy_Blue";
		Console.SetOut(Output);
	}

	protected static void Load(string scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	protected static bool Active(string name) { return GameObject.Find(name) != null; }

	protected static string Label(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	protected static string State(string name) { return GameObject.Find(name).GetComponent<Animator>().state; }

	protected static MyRunController Player
	{
		get { return GameObject.FindGameObjectWithTag(Tags.PlayerTag).GetComponent<MyRunController>(); }
	}

	protected static void Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60f && !done(); i++)
			Engine.Frame();
		Assert.True(done());
	}

	protected static void StartLevel(string level)
	{
		Load(level);
		Program.Click("StartButton");
		Until(() => Player.play, 4.5f);
	}

	// Runs the started level to its end, jumping the obstacle; hopping jumps over most diamonds on the way.
	protected static void CompleteLevel(bool hopping = false)
	{
		float obstacle = GameObject.Find("Obstacle").transform.position.x;
		while (hopping && Player.transform.position.x < obstacle - 3f)
			if (Player.grounded)
				Program.Click("JumpButton");
			else
				Engine.Frame();
		Until(() => Player.transform.position.x >= obstacle - 0.85f, 20f);
		Program.Click("JumpButton");
		Until(() => Active("LevelCompleted"), 5f);
	}
}
