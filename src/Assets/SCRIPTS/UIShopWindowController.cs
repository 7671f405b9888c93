/*
 * Shop screen with tabbed sub-windows. Each tab button calls ShowWindow, which turns off every
 * window and header bar and then turns on the ones for the chosen tab. OnEnable requests the
 * player tab each time the shop becomes active. The upgrades and bank cases activate nothing.
 */
using UnityEngine;


public class UIShopWindowController : MonoBehaviour 
{
	private enum EShopWindowIndexes
	{
		Player,
		PowerUps,
		TopUpgrades,
		TopBank
	}

	public GameObject CharacterSelectWindow;
	public GameObject PowerUpsWindow;
	
	[Space(15)]
	public GameObject BarTopPlayer;
	public GameObject BarTopPowerUps;
	public GameObject BarTopUpgrades;
	public GameObject BarTopBank;
	
	EShopWindowIndexes _currentSelectedWindow;
	
	void OnEnable()
	{
		ShowWindow(EShopWindowIndexes.Player);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void ShowWindow (EShopWindowIndexes WindowIndex)
	{
		// A request for the tab already recorded in _currentSelectedWindow returns with no change.
		// The field starts at Player, which is the enum's first value.
		if(WindowIndex == _currentSelectedWindow)
			return;
		
		DisableAllBarTops();
		DisableAllWindows();
		
		switch (WindowIndex)
		{
		case EShopWindowIndexes.Player:
			CharacterSelectWindow.SetActive(true);
			// Calls the handler's OnEnable explicitly, in addition to the call Unity makes when
			// the window becomes active.
			CharacterSelectWindow.GetComponent<CharacterSelectionHandler>().OnEnable();

			BarTopPlayer.SetActive(true);
			break;
		case EShopWindowIndexes.PowerUps:
			PowerUpsWindow.SetActive(true);
			
			BarTopPowerUps.SetActive(true);
			break;
		case EShopWindowIndexes.TopUpgrades:
			break;
		case EShopWindowIndexes.TopBank:
			break;
			
		default:
			break;
		}
		
		_currentSelectedWindow = WindowIndex;
	}
	
	void DisableAllWindows ()
	{
		CharacterSelectWindow.SetActive(false);
		PowerUpsWindow.SetActive(false);
	}
	
	void DisableAllBarTops ()
	{
		BarTopPlayer.SetActive (false);
		BarTopPowerUps.SetActive (false);
		BarTopUpgrades.SetActive (false);
		BarTopBank.SetActive (false);
	}
	
	public void OnPlayerBtnClick()
	{
		ShowWindow(EShopWindowIndexes.Player);
	}
	
	public void OnPowerUpsBtnClick()
	{
		ShowWindow(EShopWindowIndexes.PowerUps);
	}
	
	public void OnUpgradesBtnClick()
	{
		
	}
	
	public void OnBankBtnClick()
	{
		
	}
}
