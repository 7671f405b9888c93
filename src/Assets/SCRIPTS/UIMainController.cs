/*
 * Main menu controller that keeps one of four screen GameObjects active and toggles a back button
 * to match. Awake shows only the main screen and can optionally wipe saved settings. Start opens
 * the screen named by the static WindowToShowOnMainScreenLoad, which other scenes set before they
 * load this one. Every button routes through ShowScreen, and Escape opens a quit confirmation
 * window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIMainController : MonoBehaviour 
{
	public enum EMainUIScreenIDs
	{
		MainScreen,
		ShopScreen,
		MoreScreen,
		LevelSelectScreen
	}

	/// <summary>
	/// Static, so the value survives scene loads. For example, the instruction window sets
	/// MainScreen here and then loads the MainScreen scene.
	/// </summary>
	public static EMainUIScreenIDs WindowToShowOnMainScreenLoad = EMainUIScreenIDs.MainScreen;
	
	public GameObject MainScreen;
	public GameObject ShopScreen;
	public GameObject MoreScreen;
	public GameObject LevelSelectScreen;

	[Space(10)]
	public GameObject QuitWindow;

	public Button BackButton;

	[Space(15)]
	public bool ResetPlayerPrefsOnStart;

	// Use this for initialization
	void Awake () 
	{
		MainScreen.SetActive(true);
		ShopScreen.SetActive(false);
		MoreScreen.SetActive(false);
		LevelSelectScreen.SetActive(false);

		BackButton.gameObject.SetActive(false);

		if(ResetPlayerPrefsOnStart == true)
		{
			SettingsManager.ResetAllSettings();
			Debug.LogWarning("Resettings player preferences");
		}
	}
	
	void Start () 
	{
		// Sets normal game speed, because Time.timeScale keeps its value across scene loads.
		Time.timeScale = 1;


		ShowScreen(WindowToShowOnMainScreenLoad, true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Every Escape press opens the quit window and passes OnQuitWindowClose as its callback.
		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			QuitWindow.GetComponent<QuitWindowController>().ShowWithMessage("ARE YOU SURE YOU WANT TO QUIT", OnQuitWindowClose);
		}
	}
	


	EMainUIScreenIDs _currentSelectedScreen = EMainUIScreenIDs.MainScreen;
	
	/// <summary>
	/// Turns off the screen recorded in _currentSelectedScreen, then turns on the requested one.
	/// Every screen except MainScreen reaches the default case through goto, which shows the back
	/// button; the main screen hides it.
	/// </summary>
	void ShowScreen (EMainUIScreenIDs ScreenIndex, bool Activate)
	{
		Debug.Log("Show screen " + ScreenIndex);

		switch (_currentSelectedScreen)
		{
		case EMainUIScreenIDs.MainScreen:
			MainScreen.SetActive (false);
			break;
		case EMainUIScreenIDs.ShopScreen:
			ShopScreen.SetActive (false);
			break;
		case EMainUIScreenIDs.MoreScreen:
			MoreScreen.SetActive (false);
			break;
		case EMainUIScreenIDs.LevelSelectScreen:
			LevelSelectScreen.SetActive (false);
			break;

		default:
			break;
		}
		
		switch (ScreenIndex)
		{
		case EMainUIScreenIDs.MainScreen:
			MainScreen.SetActive (Activate);
			
			BackButton.gameObject.SetActive (false);
			
			break;
		case EMainUIScreenIDs.ShopScreen:
			ShopScreen.SetActive (Activate);
			goto default;
		case EMainUIScreenIDs.MoreScreen:
			MoreScreen.SetActive (true);
			goto default;
		case EMainUIScreenIDs.LevelSelectScreen:
			LevelSelectScreen.SetActive (true);
			goto default;
			
		default:
			
			BackButton.gameObject.SetActive (Activate);
			break;
		}
		
		// Recorded so that the next call knows which screen to turn off.
		_currentSelectedScreen = ScreenIndex;
	}

	void OnQuitWindowClose()
	{
		
	}
	
	
	public void OnBackButtonClick()
	{
		ShowScreen (EMainUIScreenIDs.MainScreen, true);
	}
	
	public void OnMainScrPlayBtnClick()
	{
		ShowScreen(EMainUIScreenIDs.LevelSelectScreen, true);
	}
	
	IEnumerator LoadLevel()
	{
		AsyncOperation async = Application.LoadLevelAsync("Level1");
		while (!async.isDone)
		{
			yield return new WaitForEndOfFrame();
		}
		
	}
	public void OnMainScrMoreBtnClick()
	{
		ShowScreen (EMainUIScreenIDs.MoreScreen, true);
	}
	
	public void OnMainScrShopBtnClick()
	{
		ShowScreen (EMainUIScreenIDs.ShopScreen, true);
	}
}
