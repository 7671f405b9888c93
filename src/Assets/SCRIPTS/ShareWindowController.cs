/*
 * Runs the animated pop-up shown when a level is completed or the next one unlocked, with an
 * optional Facebook post before play moves on. ShowWithMessage resets the controls, fires the
 * "show" trigger and sets the message. OnWindowClosed settles each animation phase, using
 * _isWindowOpening to tell opening from closing. Continue either hides the window and advances, or
 * logs in and calls PostFeed, whose result events decide between advancing, hiding and re-enabling
 * the buttons. The callback given to ShowWithMessage runs once, when the window finishes closing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ShareWindowController : MonoBehaviour
{

	public enum EShareWindowType
	{
		LevelComplete = 0,
		LevelUnlocked = 1,
	}

	public MyFacebookController FacebookController = null;
	
	[Space(10)]
	public Button ContinueButton;
	public Button CloseButton;
	
	public Text MessageText = null;
	public Toggle ShareOnFacebookToggle = null;

	private bool _isOpened = false;
	public bool IsOpened
	{
		get { return _isOpened; }
	}
	
	private Animator _animatorInst = null;



	private MyGameManager _gameManagerInst = null;
	
	


	private EShareWindowType _shareWindowType;



	// Use this for initialization
	void Start ()
	{
		_animatorInst = GetComponent<Animator> ();
		// Requires a GameObject tagged with the game controller tag that carries MyGameManager,
		// and an assigned FacebookController, or these lines throw.
		_gameManagerInst = GameObject.FindGameObjectWithTag (Tags.GameControllerTag).GetComponent<MyGameManager> ();


		// Subscribed once in Start. The handlers act on whichever window type is current when each
		// event arrives.
		FacebookController.LogInSuccessfull+= FacebookController_LogInSuccessfull;
		FacebookController.LogInFailed += FacebookController_LogInFailed;
		FacebookController.FeedWithoutDialogPostSuccessfull+= FacebookController_FeedPostSuccessfull;
		FacebookController.FeedWithoutDialogPostFailed+= FacebookController_FeedWithoutDialogPostFailed;
	}
	
	
	
	private System.Action _onWindowCloseEvent = null;
	
	
	/// <summary>
	/// Set to true by ShowWithMessage and to false by Hide. OnWindowClosed reads it to tell which
	/// phase just ended.
	/// </summary>
	private bool _isWindowOpening = true;

	private bool _shareOnFacebook = true;
	
	
	
	
	public void ShowWithMessage(EShareWindowType ShareWindowType, Action OnWindowClose)
	{
		// Rejected here because OnWindowClosed invokes the callback without a null check.
		if (OnWindowClose == null)
			throw new ArgumentNullException("OnWindowClose");

		ResetWindow ();

		_isWindowOpening = true;
		
		
		_onWindowCloseEvent = OnWindowClose;
		
		_animatorInst.SetTrigger("show");

		_shareWindowType = ShareWindowType;

		// If the controller is not initialized, sharing is forced off and the toggle hidden, so
		// Continue takes the non-sharing path.
		if (!FacebookController.IsInitialized) {
			_shareOnFacebook = false;
			ShareOnFacebookToggle.gameObject.SetActive (false);
		}
		

		int indexOfCurrentLevel = (int)SettingsManager.SceneNameToEnum ( Application.loadedLevelName);
		
		
		switch (ShareWindowType) {
		
				case ShareWindowController.EShareWindowType.LevelComplete : MessageText.text = "Level Complete"; break;
				// The level number is the current scene's ELevelNames integer plus two, and an
				// unrecognized scene counts as Level1.
				case ShareWindowController.EShareWindowType.LevelUnlocked : MessageText.text = "Level" + (indexOfCurrentLevel + 2).ToString() +" Unlocked"; break;
				default : break;
			


		}



	}
	
	public void Hide()
	{
		// Restores normal time in case OnWindowClosed paused the game for an unlock window.
		Time.timeScale = 1f;
		_isWindowOpening = false;
		
		_animatorInst.SetTrigger("hide");
	}



	

    public void OnWindowClosed()
	{
		// When closing, the callback runs and is then cleared. When opening, LevelUnlocked windows
		// freeze game time, while LevelComplete windows keep it running.
		if (!_isWindowOpening)
		{
			
			
			_onWindowCloseEvent();
			_onWindowCloseEvent = null;
			
			_isOpened = false;
		}
		else
		{

			_isOpened = true;
			

			if (_shareWindowType != EShareWindowType.LevelComplete)
			{
				Time.timeScale = 0;
			}
			

		}
	}

	

	

	public void ContinueBtnClick ()
	{
		// Both buttons stay hidden while login or posting is in progress. A failed post restores
		// them, but a failed login advances to the next level instead.
		if (_shareOnFacebook) {
			ContinueButton.gameObject.SetActive(false);
			CloseButton.gameObject.SetActive(false);

			Debug.Log("Facebook logged in : "+FB.IsLoggedIn);
			Debug.Log ("FB initialized : " + FB.IsInitialized);

			if (!FacebookController.IsLoggedIn) {
				FacebookController.LogIn (true);
			} else {
				Debug.Log("Post feed continue button");
				PostFeed();
			}

		} 

		else {
			Hide();
			// An unlock window simply closes so play resumes, while a completion window moves on
			// to the next level.
			if(_shareWindowType != EShareWindowType.LevelUnlocked)
				GotoNextLevel();
		}

		
		
	}

	public void CloseBtnClick ()
	{
		// Tells the main menu which screen to open once scene 0 has loaded.
		UIMainController.WindowToShowOnMainScreenLoad = UIMainController.EMainUIScreenIDs.MainScreen;

		Application.LoadLevel(0);
	}


	//Perform when the  main screen button is clicked
	public void MainMenuBtnClick()
	{



		if(FacebookController.IsLoggedIn)
		FacebookController.LogOut ();
		
		Application.LoadLevel (0);
		

	}


	public void ShareOnFacebook(bool value)
	{
		_shareOnFacebook = value;
	}

	void ResetWindow()
	{
		ShareOnFacebookToggle.gameObject.SetActive (true);
		  ShareOnFacebookToggle.isOn = true;
		_shareOnFacebook = true;
		ContinueButton.gameObject.SetActive (true);
		CloseButton.gameObject.SetActive (true);
		_isWindowOpening = true ;

	}


	void PostFeed()
	{
		string feedTitle = string.Empty;
		string linkToPost = "https://www.facebook.com/examplegamepage";
		string feedImage = string.Empty;
		string actionTitle = "World Of Adventures";
		string actionDesc = "World Of Adventures";
		string caption =string.Empty;


		switch (_shareWindowType) {
		
				case EShareWindowType.LevelComplete :
				feedTitle = "I have completed level in world of adventures" ; 
					feedImage = SettingsManager.LevelCompletePicURL( SettingsManager.SceneNameToEnum(Application.loadedLevelName));
					actionDesc = "Level Complete";
					caption = "I have completed level in world of adventures";
				break;

				case EShareWindowType.LevelUnlocked :
					
					feedTitle = "I have unlocked level in world of adventures" ; 
					// Picks the image for the level after the current one. An unrecognized scene
					// counts as Level1, so the image would be Level2's.
					int levelToUnlock = (int)SettingsManager.SceneNameToEnum(Application.loadedLevelName) +1;
					feedImage = SettingsManager.LevelUnlockPicURL(((ELevelNames)(levelToUnlock)));
					actionDesc = "Level Unlocked";
					caption = "I have unlocked level in world of adventures";
					break;

				default : break;
		
		}


		Debug.Log (feedImage);
		FacebookController.PostFeedWithoutDialog ( string.Empty, linkToPost, feedImage, actionTitle, actionDesc, caption, MyFacebookController.EPrivacySettings.EVERYONE);

	}


	void FacebookController_LogInFailed ()
	{

		GotoNextLevel ();
	}

	void FacebookController_LogInSuccessfull ()
	{
		PostFeed ();
	}

	void FacebookController_FeedWithoutDialogPostFailed ()
	{
		Debug.Log ("Feed post failed");
		ContinueButton.gameObject.SetActive(true);
		CloseButton.gameObject.SetActive(true);
	}

	void FacebookController_FeedPostSuccessfull ()
	{
		
		// Logs out after every successful post, so the next share has to log in again.
		FacebookController.LogOut ();
		
		if (_shareWindowType != EShareWindowType.LevelUnlocked)
			GotoNextLevel ();
		else
			Hide ();
		
	}
	



	void GotoNextLevel()
	{
		int indexOfCurrentLevelScene =(int)SettingsManager.SceneNameToEnum ( Application.loadedLevelName);

		// The next level's lock state decides the route. If it is unlocked, SettingsManager loads
		// it by scene name. Otherwise scene 0 loads with the level-select screen requested.
		if(SettingsManager.IsLevelUnlocked((ELevelNames)(indexOfCurrentLevelScene+1)))
			SettingsManager.GoToNextLevel(Application.loadedLevelName);
		else
		{
			
			UIMainController.WindowToShowOnMainScreenLoad = UIMainController.EMainUIScreenIDs.LevelSelectScreen;
			Application.LoadLevel(0);
		}
	}

}
