/*
 * Drives a power-up shop window. The next and back buttons cycle the selected power-up with
 * wraparound, UpdatePowerUpImage shows its sprite and purchased count, and the buy button passes
 * the purchase to the purchasing system before refreshing the count after a fixed three-second
 * wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class SPowerUPUI 
{
	public EPowerUpsIndex PowerUpType;
	public Sprite Image;
}

public class UIPowerUpsWindowController : MonoBehaviour 
{
	public Image PowerUpsImageHolder;
	/// <summary>
	/// Starts at Shield, so Awake shows the first power-up.
	/// </summary>
	EPowerUpsIndex _currentSelectedPowerUp = EPowerUpsIndex.Shield;
	
	public Text AvailabelPowerUpsLbl;

	/// <summary>
	/// Looked up by PowerUpType; a type with no entry leaves the image and label unchanged.
	/// </summary>
	public SPowerUPUI [] PowerUpsUIData;


	[Space(10)]
	public Button BuyButton;
	public Sprite BuyButtonImage;
	public Sprite PurchasedImage;

	[Space(10)]
	public PurchasingSystem _purchasingSystemInst;
	
	// Use this for initialization
	void Awake () 
	{
		UpdatePowerUpImage();
	}

	void UpdatePowerUpImage()
	{
		foreach (SPowerUPUI PowerUpUiData in PowerUpsUIData)
		{
			if(PowerUpUiData.PowerUpType == _currentSelectedPowerUp)
			{
				PowerUpsImageHolder.sprite = PowerUpUiData.Image;
				AvailabelPowerUpsLbl.text = SettingsManager.GetNoOfPurchasedPowerUp(PowerUpUiData.PowerUpType).ToString();
				// The first matching entry wins, so later duplicates never overwrite it.
				break;
			}
		}
	}

	IEnumerator UpdateTextWithDelay()
	{
		yield return new WaitForSeconds(3.0f);

		foreach (SPowerUPUI PowerUpUiData in PowerUpsUIData)
		{
			if(PowerUpUiData.PowerUpType == _currentSelectedPowerUp)
			{
				AvailabelPowerUpsLbl.text = SettingsManager.GetNoOfPurchasedPowerUp(PowerUpUiData.PowerUpType).ToString();
				break;
			}
		}
	}
	
	public void OnBuyBtnClick()
	{
		_purchasingSystemInst.PurchasePowerup(_currentSelectedPowerUp, OnPurchaseSuccessfull, OnPurchaseFailed);

		// Each click starts its own delayed refresh, so rapid clicks queue several.
		StartCoroutine(UpdateTextWithDelay());
	}
	
	public void OnPowerUpSelectNextBtn()
	{
		int PowerUpsEnumElementCount = System.Enum.GetNames(typeof(EPowerUpsIndex)).Length;
		
		// With two values the last index is Magnet (1), so Shield advances to Magnet and Magnet
		// wraps to Shield.
		if(_currentSelectedPowerUp < (EPowerUpsIndex)(PowerUpsEnumElementCount - 1))
		{
			_currentSelectedPowerUp = _currentSelectedPowerUp + 1;
		}
		else 
		{
			_currentSelectedPowerUp = EPowerUpsIndex.Shield;
		}
		
		UpdatePowerUpImage();
	}
	
	public void OnPowerUpSelectBackBtn()
	{
		int PowerUpsEnumElementCount = System.Enum.GetNames(typeof(EPowerUpsIndex)).Length;
		
		// Mirrors next, so Shield wraps back to the last value.
		if(_currentSelectedPowerUp > 0)
		{
			_currentSelectedPowerUp = _currentSelectedPowerUp - 1;
		}
		else 
		{
			_currentSelectedPowerUp = (EPowerUpsIndex)(PowerUpsEnumElementCount - 1);
		}
		
		UpdatePowerUpImage();
	}

	void OnPurchaseSuccessfull(EPowerUpsIndex PowerUpIndex)
	{

	}

	void OnPurchaseFailed (string error)
	{

	}
}
