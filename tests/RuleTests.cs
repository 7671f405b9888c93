/*
 * Exercises SettingsManager's rules for power-up counts, level unlocks and pickups, scene names
 * and shirt unlocks, and checks what PurchasingSystem grants. Most tests call SettingsManager
 * directly. The purchase tests load MainScreen, find the PurchasingSystem object and pass a
 * success and a failure callback for each purchase. AppStore.Paid decides which of the two
 * callbacks runs.
 */
using System.Collections.Generic;
using Store;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void PowerUpCountsAddAndConsumeButNeverGoBelowNone()
	{
		Assert.Equal(0, SettingsManager.GetNoOfPurchasedPowerUp(EPowerUpsIndex.Shield));
		SettingsManager.AddPowerUp(EPowerUpsIndex.Shield);
		SettingsManager.AddPowerUp(EPowerUpsIndex.Shield);
		Assert.Equal(2, SettingsManager.GetNoOfPurchasedPowerUp(EPowerUpsIndex.Shield));
		// Counts are kept per power-up, so adding two Shields leaves Magnet at zero.
		Assert.Equal(0, SettingsManager.GetNoOfPurchasedPowerUp(EPowerUpsIndex.Magnet));
		SettingsManager.ConsumePowerUp(EPowerUpsIndex.Shield);
		Assert.Equal(1, SettingsManager.GetNoOfPurchasedPowerUp(EPowerUpsIndex.Shield));
		// The third consume is the edge case: the count is already 0 and must stay 0 rather than
		// drop to -1.
		SettingsManager.ConsumePowerUp(EPowerUpsIndex.Shield);
		SettingsManager.ConsumePowerUp(EPowerUpsIndex.Shield);
		Assert.Equal(0, SettingsManager.GetNoOfPurchasedPowerUp(EPowerUpsIndex.Shield));
	}

	[Fact]
	public void LevelsUnlockOneByOneAndKeepTheirPickups()
	{
		Assert.True(SettingsManager.IsLevelUnlocked(ELevelNames.Level1));
		Assert.False(SettingsManager.IsLevelUnlocked(ELevelNames.Level3));
		// Unlocking is per level, so Level3 can be unlocked directly while Level2, checked next,
		// stays locked.
		SettingsManager.UnlockLevel(ELevelNames.Level3);
		Assert.True(SettingsManager.IsLevelUnlocked(ELevelNames.Level3));
		Assert.False(SettingsManager.IsLevelUnlocked(ELevelNames.Level2));
		// Pickup amounts are independent of unlock state: locked Level2 keeps 33, while unlocked
		// Level3 with nothing stored reads 0.
		SettingsManager.SetLevelPickUpsAmount(ELevelNames.Level2, 33);
		Assert.Equal(33, SettingsManager.GetLevelPickUpsAmount(ELevelNames.Level2));
		Assert.Equal(0, SettingsManager.GetLevelPickUpsAmount(ELevelNames.Level3));
		Assert.Equal(100, SettingsManager.CollectablesToPassLevel(ELevelNames.Level5));
	}

	[Fact]
	public void SceneNamesMapToLevelsAndTheLastLevelLeadsHome()
	{
		// "LEVEL3" in capitals still maps to Level3, and a scene that is not a level, MainScreen,
		// maps to Level1.
		Assert.Equal(ELevelNames.Level3, SettingsManager.SceneNameToEnum("LEVEL3"));
		Assert.Equal(ELevelNames.Level1, SettingsManager.SceneNameToEnum("MainScreen"));
		Assert.Equal("Level4", SettingsManager.LevelEnumToSceneName(ELevelNames.Level4));
		// From the last level, GoToNextLevel returns to MainScreen; the loaded scene name is read
		// only after Engine.Frame advances one frame.
		Load("Level5");
		SettingsManager.GoToNextLevel("Level5");
		Engine.Frame();
		Assert.Equal("MainScreen", Application.loadedLevelName);
	}

	[Fact]
	public void ShirtUnlocksAreReadWhereTheyAreSetUp()
	{
		// Both characters begin with only StripeBlue unlocked.
		foreach (ECharacter character in new[] { ECharacter.Boy, ECharacter.Girl })
		{
			Assert.True(SettingsManager.IsCharacterUnlocked(character, ECharacterShirt.StripeBlue));
			Assert.False(SettingsManager.IsCharacterUnlocked(character, ECharacterShirt.StripeRed));
			Assert.False(SettingsManager.IsCharacterUnlocked(character, ECharacterShirt.StripeYellow));
		}
		// Unlocks are per character and shirt pair: Girl's red leaves Boy's red and Girl's yellow
		// locked.
		SettingsManager.SetCharacterUnlocked(ECharacter.Girl, ECharacterShirt.StripeRed, true);
		Assert.True(SettingsManager.IsCharacterUnlocked(ECharacter.Girl, ECharacterShirt.StripeRed));
		Assert.False(SettingsManager.IsCharacterUnlocked(ECharacter.Boy, ECharacterShirt.StripeRed));
		Assert.False(SettingsManager.IsCharacterUnlocked(ECharacter.Girl, ECharacterShirt.StripeYellow));
		// Out-of-range values (character 3 or 0, shirt 3) read as locked rather than throwing.
		Assert.False(SettingsManager.IsCharacterUnlocked((ECharacter)3, ECharacterShirt.StripeBlue));
		Assert.False(SettingsManager.IsCharacterUnlocked((ECharacter)0, ECharacterShirt.StripeBlue));
		Assert.False(SettingsManager.IsCharacterUnlocked(ECharacter.Boy, (ECharacterShirt)3));
	}

	[Fact]
	public void UnpaidPurchasesGrantNothingAndReportTheStoreMessage()
	{
		Load("MainScreen");
		PurchasingSystem purchasing = GameObject.Find("PurchasingSystem").GetComponent<PurchasingSystem>();
		List<string> failures = new List<string>();
		// With AppStore.Paid left false, only the failure callbacks may run; each success lambda
		// fails the test if called.
		purchasing.PurchaseLevelUnlock(ELevelNames.Level3, level => Assert.Fail("level"), failures.Add);
		purchasing.PurchasePowerup(EPowerUpsIndex.Magnet, powerUp => Assert.Fail("power-up"), failures.Add);
		purchasing.PurchaseCharacterColor(ECharacter.Girl, ECharacterShirt.StripeYellow, (character, shirt) => Assert.Fail("shirt"), failures.Add);
		Assert.Equal(3, failures.Count);
		// Failure messages arrive in call order, each containing the store id of its product.
		Assert.Contains(SettingsManager.Level3ID, failures[0]);
		Assert.Contains(SettingsManager.PowerUpMagnet, failures[1]);
		Assert.Contains(SettingsManager.FemaleStripeYellowTShirt, failures[2]);
		Assert.False(SettingsManager.IsLevelUnlocked(ELevelNames.Level3));
		Assert.Equal(0, SettingsManager.GetNoOfPurchasedPowerUp(EPowerUpsIndex.Magnet));
	}

	[Fact]
	public void PaidPurchasesGrantLevelsAndPowerUpsAndReportShirts()
	{
		Load("MainScreen");
		PurchasingSystem purchasing = GameObject.Find("PurchasingSystem").GetComponent<PurchasingSystem>();
		// With Paid set, the success callbacks run in call order, and any failure callback fails
		// the test.
		AppStore.Paid = true;
		List<string> reported = new List<string>();
		purchasing.PurchaseLevelUnlock(ELevelNames.Level4, level => reported.Add(level.ToString()), Assert.Fail);
		purchasing.PurchasePowerup(EPowerUpsIndex.Magnet, powerUp => reported.Add(powerUp.ToString()), Assert.Fail);
		purchasing.PurchaseCharacterColor(ECharacter.Girl, ECharacterShirt.StripeRed, (character, shirt) => reported.Add(character + " " + shirt), Assert.Fail);
		Assert.Equal(new[] { "Level4", "Magnet", "Girl StripeRed" }, reported);
		Assert.True(SettingsManager.IsLevelUnlocked(ELevelNames.Level4));
		Assert.Equal(1, SettingsManager.GetNoOfPurchasedPowerUp(EPowerUpsIndex.Magnet));
		// The shirt purchase is checked through its callback and the store's paid line in Output.
		Assert.Contains("Store: purchase of " + SettingsManager.FemaleStripeRedTShirt + " paid", Output.ToString());
	}
}
