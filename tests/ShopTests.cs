/*
 * Drives the MainScreen shop through Program clicks and toggles and checks the resulting
 * selection, unlock and power-up state. The character buttons switch between Boy and Girl, the
 * shirt toggles pick a color, and the prefab name combines the two. Leaving with BackButton falls
 * back to blue when the chosen shirt is locked. Buying depends on AppStore.Paid, and a bought
 * power-up's count appears only after a wait.
 */
using Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void CharacterAndShirtChoiceFollowTheButtons()
	{
		Load("MainScreen");
		Program.Click("ShopButton");
		Assert.Equal("Boy", State("Character"));
		Program.Click("CharacterNextButton");
		Assert.Equal("Girl", State("Character"));
		// The prefab name is character_color; blue is unlocked, so BuyLabel stays hidden.
		Assert.Equal("Girl_Blue", CharacterSelectionHandler.CurrentSelectedCharacterPrefabName);
		Assert.False(Active("BuyLabel"));

		// Turning red on turns blue off; red is locked, so BuyLabel appears.
		Program.Toggle("ShirtRed", true);
		Assert.False(GameObject.Find("ShirtBlue").GetComponent<Toggle>().isOn);
		Assert.Equal("Girl_Red", CharacterSelectionHandler.CurrentSelectedCharacterPrefabName);
		Assert.Equal(ECharacterShirt.StripeRed, SettingsManager.LastSelectedColor);
		Assert.True(Active("BuyLabel"));
		// Switching characters keeps the shirt color: Girl_Red to Boy_Red and back.
		Program.Click("CharacterNextButton");
		Assert.Equal("Boy_Red", CharacterSelectionHandler.CurrentSelectedCharacterPrefabName);
		Program.Click("CharacterPrevButton");
		Assert.Equal("Girl_Red", CharacterSelectionHandler.CurrentSelectedCharacterPrefabName);

		// Leaving with locked red selected reverts to StripeBlue but keeps Girl as the last
		// character.
		Program.Click("BackButton");
		Assert.Equal(ECharacterShirt.StripeBlue, SettingsManager.LastSelectedColor);
		Assert.Equal(ECharacter.Girl, SettingsManager.GetLastSelectedCharacter());
		Assert.Equal("Girl_Blue", CharacterSelectionHandler.CurrentSelectedCharacterPrefabName);
	}

	[Fact]
	public void BuyingAShirtNeedsAPaidPurchase()
	{
		Load("MainScreen");
		Program.Click("ShopButton");
		Program.Toggle("ShirtYellow", true);
		// An unpaid buy leaves yellow locked and BuyLabel shown.
		Program.Click("CharacterBuyButton");
		Assert.False(SettingsManager.IsCharacterUnlocked(ECharacter.Boy, ECharacterShirt.StripeYellow));
		Assert.True(Active("BuyLabel"));

		AppStore.Paid = true;
		Program.Click("CharacterBuyButton");
		Assert.True(SettingsManager.IsCharacterUnlocked(ECharacter.Boy, ECharacterShirt.StripeYellow));
		Assert.False(Active("BuyLabel"));
		// Once bought, yellow is kept on leaving the shop.
		Assert.Equal("Purchased", GameObject.Find("CharacterBuyButton").GetComponent<Image>().sprite.name);
		Program.Click("BackButton");
		Assert.Equal("Boy_Yellow", CharacterSelectionHandler.CurrentSelectedCharacterPrefabName);
	}

	[Fact]
	public void PowerUpShopShowsAndBuysEachPowerUp()
	{
		Load("MainScreen");
		Program.Click("ShopButton");
		Program.Click("PowerUpsTabButton");
		Assert.False(Active("CharacterSelectWindow"));
		Image image = GameObject.Find("PowerUpImage").GetComponent<Image>();
		Assert.Equal("Shield", image.sprite.name);
		// Two Nexts and one Back from Shield end on Magnet again.
		Program.Click("PowerUpNextButton");
		Assert.Equal("Magnet", image.sprite.name);
		Program.Click("PowerUpNextButton");
		Program.Click("PowerUpBackButton");
		Assert.Equal("Magnet", image.sprite.name);

		Program.Click("PowerUpBuyButton");
		// Even after waiting 3.1 seconds, an unpaid buy leaves the count at 0.
		Program.Wait(3.1f);
		Assert.Equal("0", Label("PowerUpCountLabel"));

		AppStore.Paid = true;
		Program.Click("PowerUpBuyButton");
		// A paid buy shows 0 at first and 1 only after the wait; Shield's count stays 0.
		Assert.Equal("0", Label("PowerUpCountLabel"));
		Program.Wait(3.1f);
		Assert.Equal("1", Label("PowerUpCountLabel"));
		Assert.Equal(0, SettingsManager.GetNoOfPurchasedPowerUp(EPowerUpsIndex.Shield));
	}
}
