using System.Collections.Generic;
using System.IO;
using Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuButtonsShowTheirScreens()
	{
		Load("MainScreen");
		Program.Click("PlayButton");
		Assert.True(Active("LevelSelectScreen"));
		Assert.False(Active("MainScreen"));
		Assert.True(Active("BackButton"));
		Program.Click("BackButton");
		Assert.True(Active("MainScreen"));
		Assert.False(Active("LevelSelectScreen"));
		Assert.False(Active("BackButton"));
		Program.Click("ShopButton");
		Assert.True(Active("ShopScreen"));
		Program.Click("BackButton");
		Program.Click("MoreButton");
		Assert.True(Active("MoreScreen"));
		Assert.False(Active("ShopScreen"));
		Assert.Contains("Show screen MoreScreen", Output.ToString());
	}

	[Fact]
	public void EscapeAsksBeforeQuitting()
	{
		Load("MainScreen");
		Program.Key(KeyCode.Escape);
		Assert.Equal("ARE YOU SURE YOU WANT TO QUIT", Label("QuitMessage"));
		Program.Wait(0.6f);
		Assert.Equal("Shown", State("QuitWindow"));
		Program.Click("QuitNoButton");
		Program.Wait(0.6f);
		Assert.Equal("Idle", State("QuitWindow"));
		Assert.False(Engine.QuitRequested);
		Program.Key(KeyCode.Escape);
		Program.Click("QuitYesButton");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void LevelSelectShowsPickupsLocksAndPages()
	{
		SettingsManager.SetLevelPickUpsAmount(ELevelNames.Level1, 12);
		Load("MainScreen");
		Program.Click("PlayButton");
		Assert.Equal("12 / 50", Label("PickupsLabel1"));
		Assert.Equal("0 / 100", Label("PickupsLabel5"));
		Assert.False(Active("LockImage1"));
		Assert.True(Active("LockImage2"));
		Assert.True(Active("LockImage5"));

		Assert.False(Active("PrevButton"));
		Program.Click("NextButton");
		Assert.True(Active("PrevButton"));
		Program.Wait(1.1f);
		Program.Click("NextButton");
		Program.Wait(1.1f);
		Program.Click("NextButton");
		Assert.Equal("Transition3", State("LevelSelectScreen"));
		Assert.False(Active("NextButton"));
		Program.Wait(1.1f);
		Program.Click("PrevButton");
		Assert.True(Active("NextButton"));

		Program.Click("LevelButton2");
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Program.Click("LevelButton1");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockingALevelNeedsAPaidPurchase()
	{
		Load("MainScreen");
		Program.Click("PlayButton");
		Program.Click("UnlockButton2");
		Assert.True(Active("LockImage2"));
		Assert.False(SettingsManager.IsLevelUnlocked(ELevelNames.Level2));
		Assert.Contains("com.woa.level2 not paid", Output.ToString());

		AppStore.Paid = true;
		Program.Click("UnlockButton2");
		Assert.False(Active("LockImage2"));
		Assert.False(Active("UnlockButton2"));
		Assert.True(SettingsManager.IsLevelUnlocked(ELevelNames.Level2));
		Assert.False(SettingsManager.IsLevelUnlocked(ELevelNames.Level3));
	}

	[Fact]
	public void SettingsSwitchMusicAndEffectsAndOpenLinks()
	{
		Load("MainScreen");
		AudioSource music = GameObject.Find("MainController").GetComponent<AudioSource>();
		Program.Click("MoreButton");
		Program.Toggle("SoundToggle", false);
		Assert.False(music.isPlaying);
		Assert.False(SettingsManager.MusicOnOrOff);
		Program.Toggle("SoundToggle", true);
		Assert.True(music.isPlaying);
		Program.Toggle("EffectsToggle", false);
		Assert.False(SettingsManager.EffectsOnOrOff);
		foreach (string button in new[] { "RateButton", "FollowFacebookButton", "FollowTwitterButton", "OtherAppsButton" })
			Program.Click(button);
		Assert.Contains("OpenURL market://details?id=com.examplestudio.examplegame", Output.ToString());
		Assert.Contains("OpenURL https://twitter.com/examplestudio", Output.ToString());

		Program.Toggle("SoundToggle", false);
		Load("Level1");
		MyGameManager game = GameObject.Find("GameManager").GetComponent<MyGameManager>();
		Assert.False(game.GetComponent<AudioSource>().isPlaying);
		Assert.False(game.sfxOn);
	}

	[Fact]
	public void DecorationsMoveOnTheirOwn()
	{
		Load("MainScreen");
		GameObject cloud = null;
		Until(() => (cloud = GameObject.Find("Cloud(Clone)")) != null, 3.1f);
		Until(() => cloud == null, 2.2f);
		Until(() => State("Bird") == "Fly", 2.1f);
		Until(() => State("Bird") == "Start", 1.1f);

		Until(() => State("Mascot") != "Start", 2.1f);
		Assert.Matches("^Animation[0-2]$", State("Mascot"));
		Until(() => State("Mascot") == "Start", 1.1f);
		Animator mascot = GameObject.Find("Mascot").GetComponent<Animator>();
		HashSet<int> drawn = new HashSet<int>();
		for (int i = 0; i < 30; i++)
		{
			Engine.Frame();
			drawn.Add(mascot.GetInteger("trigger"));
		}
		Assert.All(drawn, n => Assert.InRange(n, 0, 2));
		Assert.True(drawn.Count > 1);
	}

	[Fact]
	public void FacebookTestSceneSignsInPostsAndSignsOut()
	{
		Load("TestMyFacebook");
		Dictionary<string, string> post = Assert.Single(FB.Posts);
		Assert.Equal("me", post["to"]);
		Assert.Contains("SELF", post["privacy"]);
		Program.Key(KeyCode.Escape);
		Assert.False(FB.IsLoggedIn);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void TempResetLoadsTheSavedLevel()
	{
		Load("TempReset");
		Engine.Frame();
		Assert.Equal("Level1", Application.loadedLevelName);
		PlayerPrefs.SetString("transferfrom", "Level3");
		Load("TempReset");
		Engine.Frame();
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsSurviveARestartUnlessReset()
	{
		string file = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");
		File.Delete(file);
		Program.Run(new string[0], new StringReader("click MoreButton\ntoggle SoundToggle off\nclick BackButton\nclick ShopButton\nclick CharacterNextButton\nclick BackButton\nquit\n"));
		SettingsManager.AddPowerUp(EPowerUpsIndex.Magnet);
		SettingsManager.UnlockLevel(ELevelNames.Level4);

		Program.Run(new string[0], new StringReader(""));
		Assert.False(SettingsManager.MusicOnOrOff);
		Assert.Equal(ECharacter.Girl, SettingsManager.GetLastSelectedCharacter());
		Assert.Equal(1, SettingsManager.GetNoOfPurchasedPowerUp(EPowerUpsIndex.Magnet));
		Assert.True(SettingsManager.IsLevelUnlocked(ELevelNames.Level4));

		Engine.AddScene("ResetMainScreen", () =>
		{
			Scenes.MainScreen();
			GameObject.Find("MainController").GetComponent<UIMainController>().ResetPlayerPrefsOnStart = true;
		});
		Load("ResetMainScreen");
		PlayerPrefs.FilePath = file;
		Assert.True(SettingsManager.MusicOnOrOff);
		Assert.False(SettingsManager.IsLevelUnlocked(ELevelNames.Level4));
		File.Delete(file);
	}
}
