/*
 * Controls the More menu. Awake enables the music AudioSource according to the stored music
 * setting. The link buttons hand fixed store and social URLs to Application.OpenURL. The two
 * toggles write the effects and music flags to SettingsManager, and the music toggle also switches
 * the AudioSource.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class UIMoreWindowController : MonoBehaviour 
{
	public AudioSource UIBackgroundMusicSource;


	[Space(10)]
	public Toggle EffectsToggleButton;
	public Toggle SoundToggleButton;


	void Awake ()
	{
		// A disabled AudioSource component does not play, so a saved music-off setting carries
		// over into the menu.
		UIBackgroundMusicSource.enabled = SettingsManager.MusicOnOrOff;
	}

	public void OnRateAppBtnClick () 
	{
		Application.OpenURL("market://details?id=com.examplestudio.examplegame");
	}
	
	public void OnFollowUsFBBtnClick () 
	{
		Application.OpenURL("https://www.facebook.com/examplestudiogame");
	}
	
	public void OnFollowUsTwitterBtnClick () 
	{
		Application.OpenURL("https://twitter.com/examplestudio");
	}
	
	public void OnStatsBtnClick () 
	{
		
	}
	
	public void OnOtherAppsBtnClick () 
	{
		Application.OpenURL("market://search?q=Example+Studio");
	}

	public void OnAchievementsBtnClick()
	{

	}
	
	public void OnLevelBtnClick()
	{

	}
	
	public void OnEffectsBtnValueChange (bool value) 
	{
		SettingsManager.EffectsOnOrOff = value;
	}
	
	public void OnSoundBtnValueChange (bool value) 
	{
		SettingsManager.MusicOnOrOff = SoundToggleButton.isOn;
		UIBackgroundMusicSource.enabled = value;
	}
}
