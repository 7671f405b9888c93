using System;
using UnityEngine;
using UnityEngine.UI;

public class QuitWindowController : MonoBehaviour
{
	
	public Text MessageTextbox = null;

	/// <summary>
	/// Becomes true only when OnWindowClosed runs after a show, and false when it runs after a
	/// hide.
	/// </summary>
	private bool _isOpened = false;
	public bool IsOpened
	{
		get { return _isOpened; }
	}
	
	private Animator _animatorInst = null;

	private void Awake()
	{
		_animatorInst = GetComponent<Animator>();
	}
	
	
	
	private System.Action _onWindowCloseEvent = null;
	
	
	private bool _isWindowOpening = true;

	
	
	/// <summary>
	/// Same flow as the purchase window: the flag chooses what OnWindowClosed does, and a null
	/// callback is rejected up front.
	/// </summary>
	public void ShowWithMessage(string Message, Action OnWindowClose)
	{
		if (OnWindowClose == null)
			throw new ArgumentNullException("OnWindowClose");
		
		
		_isWindowOpening = true;

		MessageTextbox.text = Message;
		_onWindowCloseEvent = OnWindowClose;

		_animatorInst.SetTrigger("show");
	}
	
	public void Hide()
	{
		// Restores normal time before hiding, reversing the pause applied when the window finished
		// opening.
		Time.timeScale = 1f;
		_isWindowOpening = false;
		
		_animatorInst.SetTrigger("hide");
	}

	public void OnQuitBtnClick()
	{
		// Quit exits the application only from the main screen; from any other scene it returns to
		// the main screen's main view.
		if(Application.loadedLevelName == "MainScreen")
		{
			Application.Quit();
		}
		else
		{
			UIMainController.WindowToShowOnMainScreenLoad = UIMainController.EMainUIScreenIDs.MainScreen;
			Application.LoadLevel("MainScreen");
		}
	}
	
	
	/// <summary>
	/// With opening set, it marks the window open and pauses the game; otherwise it marks it closed
	/// and fires the callback.
	/// </summary>
	public void OnWindowClosed()
	{
		if (!_isWindowOpening)
		{
			_isOpened = false;
			_onWindowCloseEvent();
			_onWindowCloseEvent = null;
		}
		else
		{
			_isOpened = true;
			Time.timeScale = 0;
		}
	}
	
	
}
