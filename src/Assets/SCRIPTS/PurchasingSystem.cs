/*
 * Runs each kind of purchase through AppStore.Buy with a product id taken from SettingsManager. On
 * success, a level unlock or a power-up is recorded in SettingsManager before the caller's success
 * delegate runs. A character purchase records nothing here and only calls back with the character
 * and shirt. Every failure is logged and then passed to the caller's failure delegate with the
 * store's message.
 */
using UnityEngine;
using Store;

public class PurchasingSystem : MonoBehaviour
{
	public delegate void OnCharacterPurchaseSuccessfull(ECharacter CharacterNo, ECharacterShirt CharacterColorIndex);
	public delegate void OnLevelPurchaseSuccessfull(ELevelNames LevelName);
	public delegate void OnPowerUpPurchaseSuccessfull(EPowerUpsIndex PowerUpIndex);
	public delegate void OnPurchaseUnSuccessfull(string ErrorMessage);

	public bool TestPuchasing = false;

	public void PurchaseCharacterColor(ECharacter CharacterNo, ECharacterShirt ColorIndex, OnCharacterPurchaseSuccessfull OnSuccess, OnPurchaseUnSuccessfull OnFailure)
	{
		AppStore.Buy(SettingsManager.GetCharacterSKUID(CharacterNo, ColorIndex),
			() => OnSuccess(CharacterNo, ColorIndex),
			error => OnPurchaseFailed(error, OnFailure));
	}

	public void PurchaseLevelUnlock(ELevelNames LevelName, OnLevelPurchaseSuccessfull OnSuccess, OnPurchaseUnSuccessfull OnFailure)
	{
		// Only Level2 to Level5 map to a product id; any other level leaves productID null, and
		// that null is still passed to AppStore.Buy.
		string productID = null;
		switch (LevelName)
		{
			case ELevelNames.Level2 : productID = SettingsManager.Level2ID; break;
			case ELevelNames.Level3 : productID = SettingsManager.Level3ID; break;
			case ELevelNames.Level4 : productID = SettingsManager.Level4ID; break;
			case ELevelNames.Level5 : productID = SettingsManager.Level5ID; break;
			default : break;
		}

		AppStore.Buy(productID, () =>
		{
			SettingsManager.UnlockLevel(LevelName);
			OnSuccess(LevelName);
		}, error => OnPurchaseFailed(error, OnFailure));
	}

	public void PurchasePowerup(EPowerUpsIndex PowerUpIndex, OnPowerUpPurchaseSuccessfull OnSuccess, OnPurchaseUnSuccessfull OnFailure)
	{
		// Any value other than Shield buys the magnet product.
		string productID = PowerUpIndex == EPowerUpsIndex.Shield ? SettingsManager.PowerupShield : SettingsManager.PowerUpMagnet;

		AppStore.Buy(productID, () =>
		{
			SettingsManager.AddPowerUp(PowerUpIndex);
			OnSuccess(PowerUpIndex);
		}, error => OnPurchaseFailed(error, OnFailure));
	}

	/// <summary>
	/// The shared failure path for all three purchase kinds: it logs first, then hands the same
	/// message to the caller.
	/// </summary>
	void OnPurchaseFailed(string ErrorMessage, OnPurchaseUnSuccessfull OnFailure)
	{
		Debug.Log("Purchase failed : " + ErrorMessage);
		OnFailure(ErrorMessage);
	}
}
