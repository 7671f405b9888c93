/*
 * Controls the instruction window shown in a level. Awake fills the collectables label for the
 * loaded scene; for example, 7 picked up with 20 needed shows "7/20". ShowWindow stores a close
 * callback and fires the animator's show trigger, and Hide fires hide. OnWindowClosed runs and
 * then clears that callback only after Hide has cleared _isWindowOpening, so a call made while the
 * window is opening does nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIInstructionWindowController : MonoBehaviour {

	public Text lblMaxCollectables;

	private Animator _animatorInst;
	private System.Action _onWindowCloseEvent;
	private bool _isWindowOpening = true;

	// Use this for initialization
	void Awake () {
		_animatorInst = GetComponent<Animator>();
		lblMaxCollectables.text = SettingsManager.GetLevelPickUpsAmount(SettingsManager.SceneNameToEnum(Application.loadedLevelName)) + "/" + SettingsManager.CollectablesToPassLevel(SettingsManager.SceneNameToEnum(Application.loadedLevelName));
    }

	public void ShowWindow(System.Action OnWindowClose)
	{
		if(OnWindowClose == null)
		{
			throw new System.ArgumentNullException("OnWindowClose");
		}
		
		_isWindowOpening = true;
		_onWindowCloseEvent = OnWindowClose;
		
		StartCoroutine(WaitIfAnimatorNull());
	}
	
	/// <summary>
	/// Waits frame by frame while the Animator reference is still null, then fires the show
	/// trigger.
	/// </summary>
	private IEnumerator WaitIfAnimatorNull()
	{
		while (_animatorInst == null)
		{
			yield return new WaitForEndOfFrame();
		}
		_animatorInst.SetTrigger("show");
	}
	
	public void Hide () 
	{
		_isWindowOpening = false;
		_animatorInst.SetTrigger("hide");
	}
	
	public void OnWindowClosed()
	{
		if(_isWindowOpening == false)
		{
			_onWindowCloseEvent();
			_onWindowCloseEvent = null;
		}
	}
	
	
	public void OnStartButtonClick()
	{
		Hide();
	}
	
	public void OnMainMenuButtonClick()
	{
		UIMainController.WindowToShowOnMainScreenLoad = UIMainController.EMainUIScreenIDs.MainScreen;
		Application.LoadLevel("MainScreen");
	}
}
