using System;
using UnityEngine;
using UnityEngine.UI;

public class PurchasePowerupWinController : MonoBehaviour
{
	
	public Text MessageTextbox = null;
	
	private Animator _animatorInst = null;

	private void Awake()
	{
		_animatorInst = GetComponent<Animator>();
	}
	
	
	
	private void Start()
	{
		
		
	}
	private System.Action _onWindowCloseEvent = null;
	
	
	private bool _isWindowOpening = true;
	
	
	
	
	/// <summary>
	/// Arms the window for opening and stores the close callback; the game is not paused here but
	/// only when OnWindowClosed later runs with the opening flag still set.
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
		// Undoes the timeScale of 0 set in OnWindowClosed before the hide transition starts.
		Time.timeScale = 1f;
		_isWindowOpening = false;
		
		_animatorInst.SetTrigger("hide");
	}



	public void OnMainMenuBtnClick()
	{
		// The static field is set before the scene load so the main screen opens on the shop
		// screen.
		UIMainController.WindowToShowOnMainScreenLoad = UIMainController.EMainUIScreenIDs.ShopScreen;
		Application.LoadLevel("MainScreen");
	}


	/// <summary>
	/// One handler serves both directions: after ShowWithMessage it pauses the game, and after Hide
	/// it runs the stored callback once and then clears it.
	/// </summary>
	public void OnWindowClosed()
	{
		if (!_isWindowOpening)
		{
			_onWindowCloseEvent();
			_onWindowCloseEvent = null;
		}
		else
		{
			Time.timeScale = 0;
		}
	}


}
