/*
 * Holds two level-select components. UILevelSelectPannelHandler drives one level card. It shows
 * the lock image and unlock button while SettingsManager reports the level locked, and it displays
 * collected against required pickups. It hands unlocking to PurchasingSystem along with success
 * and failure callbacks, and it loads the level's scene only once the level is unlocked.
 * UILevelSelectWinController pages through the cards with Animator prev/next triggers. It shows or
 * hides the previous and next buttons depending on the current animator state, and it blocks
 * further clicks for one second after each page turn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class UILevelSelectPannelHandler : MonoBehaviour {

	public ELevelNames LevelName;
	public Image LevelLockedImage;
	
	
	[Space (10)]
	public PurchasingSystem PurchasingSystemInst;
	public Button UnlockButton;
	
	public Text lblCurrentCollectedCollectables;

	void Start () {
	
		LevelLockedImage.gameObject.SetActive(!SettingsManager.IsLevelUnlocked(LevelName));
		UnlockButton.gameObject.SetActive(!SettingsManager.IsLevelUnlocked(LevelName));

		int pickUps = SettingsManager.GetLevelPickUpsAmount(LevelName);

		lblCurrentCollectedCollectables.text = pickUps + " / " + SettingsManager.CollectablesToPassLevel(LevelName);

		Debug.Log("Pickups for level " + LevelName + " : " + pickUps);

	}
	
	/// <summary>
	/// Success callback for the purchase. It hides the lock image and unlock button directly,
	/// without reading SettingsManager again; the LevelName parameter is not used.
	/// </summary>
	void OnLevelPurchaseSuccessfull(ELevelNames LevelName)
	{
		UnlockButton.gameObject.SetActive(false);
		LevelLockedImage.gameObject.SetActive(false);
	}
	
	void OnPurchaseUnSuccessfull(string ErrorMessage)
	{
		
	}
	
	/// <summary>
	/// Clicks on a locked card are ignored. Otherwise the enum value is mapped to its scene name
	/// and that scene is loaded.
	/// </summary>
	public void OnBackgroundButtonClick()
	{
        if (SettingsManager.IsLevelUnlocked(LevelName) == false)
		{
			return;
		}
		
		Application.LoadLevel(SettingsManager.LevelEnumToSceneName(LevelName));
        
	}
	
	public void OnUnlockLevelBtnClick()
	{
		PurchasingSystemInst.PurchaseLevelUnlock(LevelName, OnLevelPurchaseSuccessfull, OnPurchaseUnSuccessfull);
	}
}


public class UILevelSelectWinController : MonoBehaviour {

	private Animator _animatorInst;
	void Awake () 
	{
		_animatorInst = GetComponent<Animator>();
	}
	
	public Button PrevButtonInst;
	public Button NextButtonInst;
	
	void Start () 
	{
		PrevButtonInst.gameObject.SetActive(false);
	}
	
	private bool _btnTransitionAllowed = true;

	void OnDisable()
	{
		PrevButtonInst.gameObject.SetActive(false);
	}
	
	public void OnPrevBtnClick()
	{
		// Clicks are ignored while layer 0 is in a transition and while ClickAllowedTimer is still
		// running.
		if(_animatorInst.IsInTransition(0) == false && _btnTransitionAllowed == true)
		{
			// From these states, going back hides the previous button. From Transition3, going
			// back shows the next button again, but only when the previous button is visible.
			if(_animatorInst.GetCurrentAnimatorStateInfo(0).IsName("Transition1") ||
			   _animatorInst.GetCurrentAnimatorStateInfo(0).IsName("Transition2 1") ||
			   _animatorInst.GetCurrentAnimatorStateInfo(0).IsName("Transition2 0"))
			{
				PrevButtonInst.gameObject.SetActive(false);
			}
			
			if(_animatorInst.GetCurrentAnimatorStateInfo(0).IsName("Transition3"))
			{
				if(PrevButtonInst.gameObject.activeSelf == true)
				{
					NextButtonInst.gameObject.SetActive(true);
				}
			}
			
			_animatorInst.SetTrigger("prev");
			
			StartCoroutine(ClickAllowedTimer());
		}
	}
	
	public void OnNextBtnClick()
	{
		if(_animatorInst.IsInTransition(0) == false && _btnTransitionAllowed == true)
		{
			if(_animatorInst.GetCurrentAnimatorStateInfo(0).IsName("Start") || 
			   _animatorInst.GetCurrentAnimatorStateInfo(0).IsName("Transition1 1") ||
			   _animatorInst.GetCurrentAnimatorStateInfo(0).IsName("Transition1 0"))
			{
				PrevButtonInst.gameObject.SetActive(true);
			}
			
			if(_animatorInst.GetCurrentAnimatorStateInfo(0).IsName("Transition2") ||
			   _animatorInst.GetCurrentAnimatorStateInfo(0).IsName("Transition3 0"))
			{
				if(PrevButtonInst.gameObject.activeSelf == true)
				{
					NextButtonInst.gameObject.SetActive(false);
				}
			}
			
			_animatorInst.SetTrigger("next");
			
			StartCoroutine(ClickAllowedTimer());
		}		
	}
	
	/// <summary>
	/// Keeps _btnTransitionAllowed false for one second of scaled time, so clicks stay blocked
	/// while the animator changes state.
	/// </summary>
	private IEnumerator ClickAllowedTimer()
	{
		_btnTransitionAllowed = false;
		
		yield return new WaitForSeconds(1.0f);
		
		_btnTransitionAllowed = true;
	}
}
