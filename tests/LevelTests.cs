using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void StartingALevelSpawnsTheChosenCharacterAfterTheCounter()
	{
		SettingsManager.SetLevelPickUpsAmount(ELevelNames.Level1, 7);
		Load("MainScreen");
		Program.Click("ShopButton");
		Program.Click("CharacterNextButton");
		Program.Click("BackButton");
		Program.Click("PlayButton");
		Program.Click("LevelButton1");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.True(Active("Girl_Blue(Clone)"));
		Assert.Equal("GirlBar", GameObject.Find("PlayerBar").GetComponent<Image>().sprite.name);
		Assert.Equal("7/50", Label("BestLabel"));

		Program.Click("StartButton");
		Until(() => Active("StartGameCounter"), 1f);
		Assert.False(Player.play);
		Until(() => Player.play, 3.1f);

		// A counter already showing when the level starts waits for the player.
		Engine.Load("Level1");
		GameObject.Find("GameManager").GetComponent<MyGameManager>().StartGameCounter.SetActive(true);
		Engine.Frame();
		Until(() => Player.play, 3.1f);
	}

	[Fact]
	public void PlayerRunsAndJumps()
	{
		StartLevel("Level1");
		float x = Player.transform.position.x;
		string timer = Label("TimerLabel");
		Program.Wait(1.5f);
		Assert.True(Player.transform.position.x > x + 3f);
		Assert.NotEqual(timer, Label("TimerLabel"));
		Assert.True(GameObject.Find("EnergyBar").GetComponent<Image>().rectTransform.sizeDelta.x < 160f);

		Program.Click("JumpButton");
		Until(() => Player.transform.position.y > 1.2f, 0.5f);
		Until(() => Player.grounded && Player.transform.position.y < 0.55f, 1.5f);

		// Unlimited jumps: a press in the frame before one with no fixed step (one frame in six) still pushes once.
		Player.limitJumps = false;
		do { x = Player.transform.position.x; Engine.Frame(); } while (Player.transform.position.x != x);
		for (int i = 0; i < 4; i++)
			Engine.Frame();
		Program.Click("JumpButton");
		Until(() => Player.GetComponent<Rigidbody2D>().velocity.y > 0f, 0.1f);
		Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y < 10f);
	}

	[Fact]
	public void DiamondsCountUnlockTheNextLevelAndSaveTheBest()
	{
		StartLevel("Level1");
		Until(() => Label("DiamondsLabel") == "10/50", 5f);
		Until(() => Label("ShareMessage") == "Level2 Unlocked", 10f);
		Assert.Equal("50/50", Label("DiamondsLabel"));
		Assert.True(SettingsManager.IsLevelUnlocked(ELevelNames.Level2));
		Program.Wait(0.6f);
		Assert.Equal(0f, Time.timeScale);
		Program.Key(KeyCode.Escape); // the share window is open: no quit window, play is not stopped

		Program.Toggle("ShareOnFacebookToggle", false);
		Program.Click("ContinueButton");
		Until(() => Active("LevelFailed"), 10f);
		Assert.Equal(60, SettingsManager.GetLevelPickUpsAmount(ELevelNames.Level1));
	}

	[Fact]
	public void HittingTheObstacleFailsAndReloadsTheLevel()
	{
		SettingsManager.UnlockLevel(ELevelNames.Level2);
		StartLevel("Level1");
		Until(() => Player.gameOver, 15f);
		Engine.Frame();
		Assert.True(Active("LevelFailed"));
		GameObject manager = GameObject.Find("GameManager");
		Program.Wait(5.8f);
		Assert.True(manager != null);
		Program.Wait(0.3f);
		Assert.True(manager == null);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.False(Active("LevelFailed"));
	}

	[Fact]
	public void PowerUpButtonsAskToBuyOrUseAnOwnedPowerUp()
	{
		SettingsManager.UnlockLevel(ELevelNames.Level2);
		StartLevel("Level1");
		Program.Click("ShieldButton");
		Program.Wait(0.6f);
		Assert.Contains("purchase this power up", Label("AlertMessage"));
		Assert.Equal("Shown", State("PowerupPurchaseAlertWindow"));
		Program.Click("AlertShopButton");
		Engine.Frame();
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.True(Active("ShopScreen"));

		SettingsManager.AddPowerUp(EPowerUpsIndex.Shield);
		StartLevel("Level1");
		Assert.Equal("1", Label("ShieldButtonCount"));
		Until(() => Player.transform.position.x > 16f, 10f);
		Program.Click("ShieldButton");
		Image fill = GameObject.Find("ShieldButton").GetComponent<Image>();
		Assert.Equal("0", Label("ShieldButtonCount"));
		Assert.Equal(0, SettingsManager.GetNoOfPurchasedPowerUp(EPowerUpsIndex.Shield));
		Assert.Equal(0f, fill.fillAmount);
		Program.Wait(1.05f);
		Assert.Equal(0.2f, fill.fillAmount);
		Until(() => Active("LevelCompleted"), 5f);
		Assert.False(Player.gameOver);
		Assert.False(GameObject.Find("Obstacle").GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void CompletingALevelGoesOnToTheNextOrBackToTheMenu()
	{
		SettingsManager.UnlockLevel(ELevelNames.Level2);
		StartLevel("Level1");
		CompleteLevel();
		Assert.False(Player.gameOver);
		Assert.Equal("Level Complete", Label("ShareMessage"));
		Program.Wait(0.5f);
		Assert.Equal(1, GameObject.Find("GameManager").GetComponent<AudioSource>().oneShotCount);
		Program.Toggle("ShareOnFacebookToggle", false);
		Program.Click("ContinueButton");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Empty(FB.Posts);
		Program.Click("ShareMainMenuButton");
		Assert.Equal("MainScreen", Application.loadedLevelName);

		StartLevel("Level2");
		CompleteLevel(true);
		Assert.False(SettingsManager.IsLevelUnlocked(ELevelNames.Level3));
		Program.Toggle("ShareOnFacebookToggle", false);
		Program.Click("ContinueButton");
		Engine.Frame();
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.True(Active("LevelSelectScreen"));

		SettingsManager.EffectsOnOrOff = false;
		StartLevel("Level2");
		CompleteLevel(true);
		Program.Wait(0.5f);
		Assert.Equal(0, GameObject.Find("GameManager").GetComponent<AudioSource>().oneShotCount);
		Program.Click("CloseButton");
		Engine.Frame();
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.True(Active("PlayButton"));
	}

	[Fact]
	public void SharingALevelPostsItsPictureThenGoesOn()
	{
		SettingsManager.UnlockLevel(ELevelNames.Level2);
		StartLevel("Level1");
		CompleteLevel();
		Program.Click("ContinueButton");
		Assert.Equal(SettingsManager.LevelCompletePicURL(ELevelNames.Level1), Assert.Single(FB.Posts)["picture"]);
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void EscapePausesAndTheQuitWindowResumesOrLeaves()
	{
		SettingsManager.UnlockLevel(ELevelNames.Level2);
		StartLevel("Level1");
		Program.Key(KeyCode.Escape);
		Assert.False(Player.play);
		Assert.Equal("ARE YOU SURE YOU WANT TO GO TO MAIN MENU", Label("QuitMessage"));
		Program.Wait(0.6f);
		Assert.Equal(0f, Time.timeScale);
		float x = Player.transform.position.x;
		Program.Wait(1f);
		Assert.Equal(x, Player.transform.position.x);

		Program.Click("QuitNoButton");
		Program.Wait(0.6f);
		Assert.True(Player.play);
		Program.Key(KeyCode.Escape);
		Program.Click("QuitYesButton");
		Assert.Equal("MainScreen", Application.loadedLevelName);
	}

	[Fact]
	public void LevelKeysGoFullScreenRestartAndSkip()
	{
		Load("Level1");
		Program.Key(KeyCode.F);
		Assert.True(Screen.fullScreen);
		GameObject manager = GameObject.Find("GameManager");
		Program.Key(KeyCode.R);
		Assert.True(manager == null);
		Assert.Equal("Level1", Application.loadedLevelName);
		Program.Key(KeyCode.N);
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void SnatcherSnatchesAsThePlayerPasses()
	{
		StartLevel("Level1");
		Assert.Equal("Idle", State("SnatcherHand"));
		Until(() => State("SnatcherHand") == "Snatch", 5f);
	}

	[Fact]
	public void TorchSpriteFollowsItsIndex()
	{
		Load("Level1");
		SpriteLoaderAndAnimator torch = GameObject.Find("Torch").GetComponent<SpriteLoaderAndAnimator>();
		SpriteRenderer renderer = torch.GetComponent<SpriteRenderer>();
		HashSet<string> shown = new HashSet<string>();
		for (int i = 0; i < 60; i++)
		{
			Engine.Frame();
			if (renderer.sprite)
				shown.Add(renderer.sprite.name);
		}
		Assert.Equal(3, shown.Count);
		Sprite before = renderer.sprite;
		torch.CurrentSpriteIndex = 5f;
		Engine.Frame();
		Assert.Same(before, renderer.sprite);
	}
}
