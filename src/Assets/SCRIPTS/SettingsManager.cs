/*
 * Wraps Unity PlayerPrefs as a static store for sound and music switches, high score, last
 * character and colour, character unlocks, level locks, pickup counts and power-up counts. It also
 * maps between level enums, scene names and share-image addresses, and gives store product
 * identifiers. Most getters create a missing key with its default and save, so a first read also
 * writes. Keys are built by joining a prefix with numbers or enum member names, so renaming an
 * ELevelNames or EPowerUpsIndex member changes its key and orphans the saved value.
 */
using UnityEngine;
using System;

public  class SettingsManager
{
	//unique keys for every product on ITunes
	public const string FemaleStripeRedTShirt = "com.woa.girlred";
	public const string FemaleStripeYellowTShirt = "com.woa.stripeyellowgirl";
	public const string MaleStripeRedTShirt = "com.woa.striperedboy";
	public const string MaleStripeYellowTShirt = "com.woa.stripeyellowboy";
	public const string PowerupShield = "com.woa.shield";
	public const string PowerUpMagnet = "com.woa.magnet";
	public const string Level2ID = "com.woa.level2";
	public const string Level3ID = "com.woa.level3";
	public const string Level4ID = "com.woa.level4";
	public const string Level5ID = "com.woa.level5";
	


	//Preference keys for every setting...Most important one
	public const string LastSelectedCharacterKey = "lastselectedcharacter";
	public const string LastSelectedCharacterColorKey = "lastselectedcharactercolor";

	public const string EffectsOnOrOffKey = "soundeffectsettings";
	public const string MusicOnOrOffKey = "musicsettings";

	public const string HighestScoreKey = "highestscore";


	/// <summary>
	/// Counts of enum names, used as the bounds for valid character numbers (1 to TotalCharacters)
	/// and colour indices (0 to TotalCharacterColors - 1).
	/// </summary>
	private static readonly int TotalCharacterColors = Enum.GetNames(typeof(ECharacterShirt)).Length;
	private static readonly int TotalCharacters = Enum.GetNames(typeof(ECharacter)).Length;

	/// <summary>
	/// Joined with numbers or enum names to form keys. Character 2 with colour 1 gives "Char2_1",
	/// and the Level3 member gives "lockLevel3" and "pickupsLevel3".
	/// </summary>
	private const string CharacterNoKeyOffset = "Char";
	private const string PowerUpKeyOffset = "power";
	private const string LevelLockKeyOffset = "lock";
	private const string LevelPickupsKeyOffset = "pickups";
	
	
	/// <summary>
	/// Returned by CollectablesToPassLevel: 50 for each of the first four levels and 100 for
	/// Level5.
	/// </summary>
	private const int NoOfCollectablesForLevel1Clear = 50;
	private const int NoOfCollectablesForLevel2Clear = 50;
	private const int NoOfCollectablesForLevel3Clear = 50;
	private const int NoOfCollectablesForLevel4Clear = 50;
	private const int NoOfCollectablesForLevel5Clear = 100;



	/// <summary>
	/// Stored as 1 or 0. A missing key reads as on, and 1 is written on that first read.
	/// </summary>
	public static bool EffectsOnOrOff {

		get {
			bool valueToRet = true;
			if (PlayerPrefs.HasKey (EffectsOnOrOffKey)) {
				valueToRet = PlayerPrefs.GetInt (EffectsOnOrOffKey, 1) == 1 ? true : false;

			} else {
				//Lets first set a key with value in the playerprefs
				PlayerPrefs.SetInt (EffectsOnOrOffKey, 1);
				PlayerPrefs.Save ();

			}
			return valueToRet;
		}
		
		set {
			// Saves immediately, unlike the HighestScore setter.
			PlayerPrefs.SetInt (EffectsOnOrOffKey, value == true ? 1 : 0);
			PlayerPrefs.Save ();
		}
		
		
		
		
	}

	public static bool MusicOnOrOff {
		
		get {
			bool valueToRet = true;
			if (PlayerPrefs.HasKey (MusicOnOrOffKey)) {
				valueToRet = PlayerPrefs.GetInt (MusicOnOrOffKey, 1) == 1 ? true : false;
				
			} else {
				//Lets first set a key with value in the playerprefs
				PlayerPrefs.SetInt (MusicOnOrOffKey, 1);
				PlayerPrefs.Save ();
				
				
			}
			return valueToRet;
		}
		
		set {
			PlayerPrefs.SetInt (MusicOnOrOffKey, value == true ? 1 : 0);
			PlayerPrefs.Save ();
		}
	}


	/// <summary>
	/// A missing key reads as 0 and is created.
	/// </summary>
	public static int HighestScore{

		get {
				int valueToRet = 0;
			if (PlayerPrefs.HasKey (HighestScoreKey)) {
				valueToRet = PlayerPrefs.GetInt (HighestScoreKey, 0);
				
			} else {
				//Lets first set a key with value in the playerprefs
				PlayerPrefs.SetInt (HighestScoreKey, 0);
				PlayerPrefs.Save ();
				
				
			}
			return valueToRet;
		}

		set {
			// Negative values are ignored. This setter does not call Save, so the value is flushed
			// by a later Save or when the application quits.
			if (value > -1)
				PlayerPrefs.SetInt(HighestScoreKey, value);
		}
	}



	public static ECharacterShirt LastSelectedColor{

		get {
			int valueToRet = (int)ECharacterShirt.StripeBlue;
			if (PlayerPrefs.HasKey (LastSelectedCharacterColorKey)) {
				// A missing key reads as colour 0 and is stored. The setter ignores negative
				// values.
				valueToRet = PlayerPrefs.GetInt (LastSelectedCharacterColorKey, 0);
				
			} else {
				//Lets first set a key with value in the playerprefs
				PlayerPrefs.SetInt (LastSelectedCharacterColorKey, 0);
				PlayerPrefs.Save ();
				
				
			}
			return (ECharacterShirt)valueToRet;
		}
		
		set {
			if ((int)value > -1)
			{
				PlayerPrefs.SetInt(LastSelectedCharacterColorKey, (int)value);
				PlayerPrefs.Save();
			}
		}

	}

	public static ECharacter GetLastSelectedCharacter()
	{

		// A missing key yields Boy and stores Boy's number.
		int valueToRet = (int)ECharacter.Boy;
		if (PlayerPrefs.HasKey (LastSelectedCharacterKey)) {
			valueToRet = PlayerPrefs.GetInt (LastSelectedCharacterKey, (int)ECharacter.Boy);
			
		} else {
			//Lets first set a key with value in the playerprefs
			PlayerPrefs.SetInt (LastSelectedCharacterKey, (int)ECharacter.Boy);
			PlayerPrefs.Save ();
			
			
		}
		return (ECharacter)valueToRet;
	}
	public static void SetCurrentSelectedCharacter(ECharacter CharacterNo)
	{
		// Values of 0 or below are ignored. No Save is made here, so persistence depends on a
		// later Save, such as the one in the LastSelectedColor setter that
		// UpdateCurrentSelectedCharacterPrefabName calls next.
		if ((int)CharacterNo > 0)
		{
			PlayerPrefs.SetInt(LastSelectedCharacterKey, (int)CharacterNo);
		}
	}


	public static string GetCharacterPrefabName(ECharacter CharacterNo, ECharacterShirt ColorIndex)
	{
		// Any character other than Boy or Girl, or any unlisted colour, keeps this Boy_Blue
		// fallback.
		string prefabName = "Boy_Blue";
		
		if (CharacterNo == ECharacter.Boy)
		{
			switch (ColorIndex)
			{
			case ECharacterShirt.StripeBlue:
				prefabName = "Boy_Blue";
				break;
			case ECharacterShirt.StripeRed:
				prefabName = "Boy_Red";
				break;
			case ECharacterShirt.StripeYellow:
				prefabName = "Boy_Yellow";
				break;
				
			default:
				break;
			}
		}
		else if (CharacterNo == ECharacter.Girl)
		{
			switch (ColorIndex)
			{
			case ECharacterShirt.StripeBlue:
				prefabName = "Girl_Blue";
				break;
			case ECharacterShirt.StripeRed:
				prefabName = "Girl_Red";
				break;
			case ECharacterShirt.StripeYellow:
				prefabName = "Girl_Yellow";
				break;
				
			default:
				break;
			}
		}
		
		
		return prefabName;
	}
	
	//If the requested preference key doesn't exist, set it to 0(locked)
	public static bool IsCharacterUnlocked( ECharacter CharacterNo, ECharacterShirt ColorIndex)
	{
		//Check for array bounds
		if ((int)CharacterNo > TotalCharacters || (int)CharacterNo < 1 || (int)ColorIndex > (TotalCharacterColors - 1) || (int)ColorIndex < 0)
			return false;

		// On the first in-range query, when "Char1_0" is absent, the whole table is written:
		// colour 0 of every character gets 1 (unlocked) and every other colour gets 0. With 2
		// characters and 3 colours this writes Char1_0 and Char2_0 as 1, and Char1_1, Char1_2,
		// Char2_1 and Char2_2 as 0.
		if (!PlayerPrefs.HasKey("Char1_0"))
		{
				Debug.Log("Initializing character unlock keys");
				for (int i = 1; i <= TotalCharacters; i++)
				{
					PlayerPrefs.SetInt(CharacterNoKeyOffset + i.ToString() + "_0" , 1);
				}

				for (int i = 1; i <= TotalCharacters; i++)
				{
					for (int j = 1; j < TotalCharacterColors; j++)
					{
						PlayerPrefs.SetInt(CharacterNoKeyOffset + i.ToString() + "_" + j.ToString() , 0);
					}
				}

				PlayerPrefs.Save();
			}

		// Any nonzero stored value counts as unlocked, and a missing key reads as 0, which is
		// locked.
		bool bIsUnlocked = 
			(PlayerPrefs.GetInt(CharacterNoKeyOffset + ((int)CharacterNo).ToString() + "_" + ((int)ColorIndex).ToString(), 0) == 0)?
			false:true;
		
		return bIsUnlocked;
	}

	public static void SetCharacterUnlocked(ECharacter CharacterNo, ECharacterShirt ColorIndex, bool Unlocked)
	{
		// Uses the same range check as IsCharacterUnlocked. Out-of-range pairs are ignored without
		// an error.
		if ((int)CharacterNo > TotalCharacters || (int)CharacterNo < 1 || (int)ColorIndex > (TotalCharacterColors - 1) || (int)ColorIndex < 0)
			return;
		
		PlayerPrefs.SetInt(CharacterNoKeyOffset + ((int)CharacterNo).ToString() + "_" + ((int)ColorIndex).ToString(), Unlocked?1:0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Only the red and yellow shirts of Boy or Girl have product identifiers. StripeBlue, other
	/// colours and other characters return null.
	/// </summary>
	public static string  GetCharacterSKUID(ECharacter CharacterNo, ECharacterShirt ColorIndex)
	{
		

		if (CharacterNo == ECharacter.Boy)
		{
			switch (ColorIndex)
			{
				case ECharacterShirt.StripeRed : 
					return MaleStripeRedTShirt; 


				case ECharacterShirt.StripeYellow : 
					return MaleStripeYellowTShirt; 

					default: 
					break;
			}

		}
		else if (CharacterNo == ECharacter.Girl)
		{
			switch (ColorIndex)
			{
				case ECharacterShirt.StripeRed : 
				return FemaleStripeRedTShirt; 

				case ECharacterShirt.StripeYellow : 
				return FemaleStripeYellowTShirt; 

				default: 
				break;
			}
		}


		return null;


	}


	public static bool IsLevelUnlocked(ELevelNames LevelName)
	{
		// Level1 needs no stored key. Every other level stays locked until UnlockLevel writes 1
		// for it.
		if (LevelName == ELevelNames.Level1)
			return true;

		bool bIsUnlocked = 
		(PlayerPrefs.GetInt(LevelLockKeyOffset + LevelName.ToString(), 0) == 0)?
			false:true;

		return bIsUnlocked;
		
	}
	
	public static void UnlockLevel(ELevelNames LevelName)
	{
		PlayerPrefs.SetInt(LevelLockKeyOffset + LevelName.ToString(), 1);
		PlayerPrefs.Save();
	}
	
	public static void SetLevelPickUpsAmount(ELevelNames LevelName, int AmountOfPickups)
	{
		string key = LevelPickupsKeyOffset + LevelName.ToString();
		// Overwrites the stored amount rather than adding to it. The getter below returns 0 for a
		// missing key without creating it.
		PlayerPrefs.SetInt(key, AmountOfPickups );
		PlayerPrefs.Save();
	}
	
	public static int GetLevelPickUpsAmount(ELevelNames LevelName)
	{
		string key = LevelPickupsKeyOffset + LevelName.ToString();
		return PlayerPrefs.GetInt(key,0);
	}

	public static ELevelNames SceneNameToEnum(string LevelName)
	{
		// Matching ignores case. Unknown names return Level1, so callers cannot tell an unknown
		// scene from Level1.
		LevelName = LevelName.ToLower ();

		switch (LevelName) {

				case "level1" :return ELevelNames.Level1;
				case "level2" :return ELevelNames.Level2;
				case "level3" :return ELevelNames.Level3;
				case "level4" :return ELevelNames.Level4;
				case "level5" :return ELevelNames.Level5;

				default : break;


		}
		return ELevelNames.Level1;
	}


	public static string LevelEnumToSceneName(ELevelNames LevelName)
	{
		// Returns the exact scene names that GoToNextLevel compares against, or null for any other
		// value.
		switch (LevelName) {
		
				case ELevelNames.Level1 :return "Level1";
				case ELevelNames.Level2 :return "Level2";
				case ELevelNames.Level3 : return "Level3";
				case ELevelNames.Level4 : return "Level4";
				case ELevelNames.Level5 : return "Level5";

				default : break;

		
		
		}
		return null;
	}


	public static string LevelCompletePicURL(ELevelNames LevelName)
	{
		string ImageFolderURL = "http://images.gamestudio.example/worldofadventure/fbimages/lvlcomplete/";
		switch (LevelName) {
			
			case ELevelNames.Level1 :return ImageFolderURL + "lvl1complete.png";
			case ELevelNames.Level2 :return ImageFolderURL +"lvl2complete.png";
			case ELevelNames.Level3 : return ImageFolderURL +"lvl3complete.png";
			case ELevelNames.Level4 : return ImageFolderURL +"lvl4complete.png";
			case ELevelNames.Level5 : return ImageFolderURL +"lvl5complete.png";
			
			default : break;
			
			
		}
		// Unlisted levels give an empty string.
		return string.Empty;


	}

	public static string LevelUnlockPicURL(ELevelNames LevelName)
	{
		string ImageFolderURL = "http://images.gamestudio.example/worldofadventure/fbimages/lvlunlock/";
		// Level1 has no unlock image and returns an empty string, like any other unlisted value.
		switch (LevelName) {
			
			case ELevelNames.Level2 :return ImageFolderURL +"lvl2unlock.png";
			case ELevelNames.Level3 : return  ImageFolderURL +"lvl3unlock.png";
			case ELevelNames.Level4 : return  ImageFolderURL +"lvl4unlock.png";
			case ELevelNames.Level5 : return ImageFolderURL + "lvl5unlock.png";
			
			default : break;
			
			
		}
		return string.Empty;
		
		
	}



	public static void GoToNextLevel(string CurrentLoadedLevelName)
	{
		// Compares names exactly, including case, unlike SceneNameToEnum. After Level5 it loads
		// scene index 0, and any other name loads nothing.
		if (CurrentLoadedLevelName == LevelEnumToSceneName(ELevelNames.Level1))
			Application.LoadLevel(LevelEnumToSceneName(ELevelNames.Level2));

		else if (CurrentLoadedLevelName == LevelEnumToSceneName(ELevelNames.Level2))
			Application.LoadLevel(LevelEnumToSceneName(ELevelNames.Level3));
		
		else if (CurrentLoadedLevelName == LevelEnumToSceneName(ELevelNames.Level3))
			Application.LoadLevel(LevelEnumToSceneName(ELevelNames.Level4));
		
		else if (CurrentLoadedLevelName == LevelEnumToSceneName(ELevelNames.Level4))
			Application.LoadLevel(LevelEnumToSceneName(ELevelNames.Level5));
		
		else if (CurrentLoadedLevelName == LevelEnumToSceneName(ELevelNames.Level5))
			Application.LoadLevel(0);
	}
	
	
	
	public static int GetNoOfPurchasedPowerUp(EPowerUpsIndex PowerUpIndex)
	{
		string key = PowerUpKeyOffset + PowerUpIndex.ToString();
		// Creates the key as 0 on first read.
		if(!PlayerPrefs.HasKey(key))
		{
			PlayerPrefs.SetInt(key, 0);
			PlayerPrefs.Save();
		}
		
		return PlayerPrefs.GetInt(key,0);
	}
	
	public static bool ConsumePowerUp(EPowerUpsIndex PowerUpIndex)
	{
		
		string key = PowerUpKeyOffset + PowerUpIndex.ToString();
		
		int noOfPurchased = PlayerPrefs.GetInt(key,0);
		
		// Decrements only while the count is above 0. It returns true even when nothing was there
		// to consume.
		if (noOfPurchased > 0 )
		{
			noOfPurchased -- ;
			PlayerPrefs.SetInt(key, noOfPurchased);
			PlayerPrefs.Save();
		}
		
		return true;
	}

	public static void AddPowerUp(EPowerUpsIndex PowerUpIndex)
	{
		string key = PowerUpKeyOffset + PowerUpIndex.ToString();
		
		int noOfPurchased = PlayerPrefs.GetInt(key,0);
		
		// The count has no upper limit.
		noOfPurchased ++ ;
		PlayerPrefs.SetInt(key, noOfPurchased);
		PlayerPrefs.Save();
	}

	public static int CollectablesToPassLevel(ELevelNames LevelName)
	{
		switch (LevelName) {
			
			case ELevelNames.Level1 :return NoOfCollectablesForLevel1Clear;
			case ELevelNames.Level2 :return NoOfCollectablesForLevel2Clear;
			case ELevelNames.Level3 : return NoOfCollectablesForLevel3Clear;
			case ELevelNames.Level4 : return NoOfCollectablesForLevel4Clear;
			case ELevelNames.Level5 : return NoOfCollectablesForLevel5Clear;
			
			default : break;
			
			
		}
		return 0;
	}

	public static void ResetAllSettings()
	{
		Debug.LogWarning("Resetting all settings");
		// Deletes every PlayerPrefs key, including ones written outside this class. Later reads
		// recreate the defaults, and IsCharacterUnlocked rebuilds the unlock table.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

}
