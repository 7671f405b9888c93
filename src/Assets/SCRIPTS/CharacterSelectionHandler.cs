/*
 * Shows the character and shirt-colour picker: it drives an Animator to preview the chosen pair,
 * starts purchases for locked colours, and stores the selection through SettingsManager. OnEnable
 * restores the saved character and colour. The next, previous and colour buttons change the two
 * private fields. Every change ends in UpdateCurrentSelectedCharacterPrefabName, which saves the
 * pair, refreshes the shared prefab name and redraws the buy button. OnDisable falls back to the
 * first colour if the chosen one is still locked, so a locked colour is never saved as the last
 * selection.
 */
using UnityEngine;
using System;
using UnityEngine.UI;



public class CharacterSelectionHandler : MonoBehaviour {
	
	/// <summary>
	/// Shared by all instances and rewritten by UpdateCurrentSelectedCharacterPrefabName on every
	/// change of character or colour; until the first update it holds Boy_Blue.
	/// </summary>
	public static string CurrentSelectedCharacterPrefabName = "Boy_Blue";

	public Button BuyButton;

	public Sprite BuyButtonImage;
	public Sprite PurchasedImage;

	/// <summary>
	/// Indexed by the colour's ECharacterShirt integer: OnEnable and OnShirtColorBtnClick use that
	/// number directly as the array index, and slot 0 is the fallback colour in OnDisable.
	/// </summary>
	public Toggle[] ColorSelectionToggles;
	public PurchasingSystem _purchasingSystemInst;
	private ECharacter _currentCharacter = ECharacter.Boy;
	private ECharacterShirt _currentColorIndex;
	private Animator _animator;

	void Awake() // Use this for initialization
	{
		// OnEnable uses this without a null check, and Unity runs Awake before OnEnable on the
		// same object.
		_animator = GetComponentInChildren<Animator>();
		if(_animator == null)
			Debug.LogError("Animator in children not found");
	}


	public void OnEnable()
	{
		//Switch to the last selected character
		_currentColorIndex = SettingsManager.LastSelectedColor;
		_animator.SetInteger("color",(int)_currentColorIndex);
		
		_currentCharacter = SettingsManager.GetLastSelectedCharacter();
		// Character triggers are named by the character's integer, so character 2 fires trigger
		// "2". The colour integer is set first, so the triggered state picks it up.
		_animator.SetTrigger(((int)_currentCharacter).ToString());
		ColorSelectionToggles[(int)_currentColorIndex].isOn = true;

		UpdateCurrentSelectedCharacterPrefabName();
	}
	
	void OnDisable()
	{
		// A colour that is not unlocked is not kept. All toggles are cleared, slot 0 is switched
		// on and StripeBlue is restored before the selection is saved.
		if (!SettingsManager.IsCharacterUnlocked(_currentCharacter, _currentColorIndex))
		{
			for (int i =0;i<  ColorSelectionToggles.Length;i++)
			{
				if (ColorSelectionToggles[i].isOn)
					ColorSelectionToggles[i].isOn = false;
			}
			
			ColorSelectionToggles[0].isOn = true;
			_currentColorIndex = ECharacterShirt.StripeBlue;
		}

		SettingsManager.SetCurrentSelectedCharacter(_currentCharacter);
		SettingsManager.LastSelectedColor = _currentColorIndex;
	}

	public void OnCharacterSelectNextBtnClick()
	{
		// The animator's trigger list sets how many characters the forward step reaches. With
		// triggers "1" and "2", stepping from 2 to 3 finds no trigger named "3" and wraps to Boy.
		_currentCharacter++;
		
		AnimatorControllerParameter[] animatorParameters = _animator.parameters;
		foreach (AnimatorControllerParameter parameter in animatorParameters) {
			if(parameter.name == ((int)_currentCharacter).ToString() && parameter.type == AnimatorControllerParameterType.Trigger)
			{
				_animator.SetTrigger(((int)_currentCharacter).ToString());
				UpdateCurrentSelectedCharacterPrefabName();
				return;
			}
		}
		
		_currentCharacter = ECharacter.Boy;
		_animator.SetTrigger(((int)_currentCharacter).ToString());
		UpdateCurrentSelectedCharacterPrefabName();
		
		
		return;
	}
	
	public void OnCharacterSelectPrevBtnClick()
	{
		_currentCharacter -- ;
		
		// Below 1 it wraps to the count of ECharacter names. With two names, stepping back from 1
		// gives 0 and lands on 2, which assumes the characters are numbered from 1 with no gaps.
		if((int)_currentCharacter < 1)
		{
			_currentCharacter = (ECharacter)Enum.GetNames(typeof(ECharacter)).Length;
		}
		
		_animator.SetTrigger(((int)_currentCharacter).ToString());
		UpdateCurrentSelectedCharacterPrefabName();
		
	}

	public void OnShirtColorBtnClick(int ColorIndex)
	{
		//If the toggle is on
		if (ColorSelectionToggles[ColorIndex].isOn)
		{
			// The colour index serves at once as the animator "color" integer, the toggle index
			// and the ECharacterShirt value.
			_animator.SetInteger("color",ColorIndex);
			_animator.SetTrigger(((int)_currentCharacter).ToString());
			_currentColorIndex = (ECharacterShirt)ColorIndex;
			UpdateCurrentSelectedCharacterPrefabName();
		}
	}

	public void OnBuyBtnClick()
	{
		// Only a locked pair starts a purchase. The result comes back through the success or
		// failure callback below.
		if (!SettingsManager.IsCharacterUnlocked(_currentCharacter, _currentColorIndex))
		{
			_purchasingSystemInst.PurchaseCharacterColor(_currentCharacter, _currentColorIndex,
				new PurchasingSystem.OnCharacterPurchaseSuccessfull(OnPurchaseSucceeded),
				new PurchasingSystem.OnPurchaseUnSuccessfull(OnPurchaseFailed));
		}
	}

	void OnPurchaseSucceeded(ECharacter CharacterNo, ECharacterShirt CharacterColorIndex)
	{
		// In test purchasing mode the unlock uses this handler's current fields rather than the
		// values the purchasing system passes back.
		if (_purchasingSystemInst.TestPuchasing)
			SettingsManager.SetCharacterUnlocked(_currentCharacter, _currentColorIndex, true);
		else
			SettingsManager.SetCharacterUnlocked(CharacterNo, CharacterColorIndex, true);

		// Gives the same look UpdateBuyButton shows for an unlocked pair: the first child is
		// hidden and the purchased sprite is shown.
		BuyButton.transform.GetChild(0).gameObject.SetActive(false);
		BuyButton.image.sprite = PurchasedImage;
	}


	void OnPurchaseFailed(string ErrorMessage)
	{
		BuyButton.gameObject.SetActive(true);
	}

	void UpdateCurrentSelectedCharacterPrefabName()
	{
		// Every selection change is saved at once, not only when the picker closes.
		SettingsManager.SetCurrentSelectedCharacter(_currentCharacter);
		SettingsManager.LastSelectedColor = _currentColorIndex;
		CurrentSelectedCharacterPrefabName = 
			SettingsManager.GetCharacterPrefabName(_currentCharacter, _currentColorIndex);
		UpdateBuyButton();
		UpdateToggleBtn();
	}


	void UpdateBuyButton()
	{
		// StripeBlue always shows as purchased without reading the stored unlock state.
		if (_currentColorIndex == ECharacterShirt.StripeBlue)
		{
			BuyButton.transform.GetChild(0).gameObject.SetActive(false);
			BuyButton.image.sprite = PurchasedImage;
			return;
		}

		else	if (SettingsManager.IsCharacterUnlocked(_currentCharacter, _currentColorIndex))
		{
			BuyButton.transform.GetChild(0).gameObject.SetActive(false);
			BuyButton.image.sprite = PurchasedImage;
		}
		else
		{
			BuyButton.transform.GetChild(0).gameObject.SetActive(true);
			BuyButton.image.sprite = BuyButtonImage;
		}
	}

	void UpdateToggleBtn()
	{

	}
}
