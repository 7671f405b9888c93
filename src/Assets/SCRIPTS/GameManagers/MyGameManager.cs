/*
 * Runs one level of a side-scrolling runner. It spawns the selected player prefab, counts down the
 * level timer, scales the energy bar, counts collected pickups and unlocks the next level, and
 * shows the fail, complete, share, quit and instruction windows. Nearly every step reads or writes
 * flags on the spawned MyRunController: play, gameOver and levelcomplete gate the timer, the end
 * checks and the power-up buttons. Progress is stored through SettingsManager: the best pickup
 * count per level, unlocked levels and power-up stock. Awake must build the player before Update
 * and FixedUpdate run, since both use playerControls and Player unchecked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Groups the HUD references so they show as one nested block in the inspector.
/// </summary>
[System.Serializable]
public class SGameUI
{
    public Text TimerLabel;
    public Image EnergyBarTop;
    public Text CollectedDiamondsLabel;

    [Space(10)]
    public Button[] NoOfPowerUpAvailable;
}

[RequireComponent(typeof(AudioSource))]
public class MyGameManager : MonoBehaviour
{
    public GameObject StartGameCounter;
    public GameObject TapToStartAnim;
    public GameObject ClickToStartAnim;
    
    [Space(15)]
    public GameObject ShareWindow;

    public GameObject QuitWindow;
    public GameObject InstructionWindow;
    public GameObject PowerupPurchaseAlertWindow;
    public Image PlayerBarShowOffImage;
    public Sprite PlayerUIBarSprite;
    public Image PlayerUIBarImage;

    [Space(15)]
    public Sprite BoyUIBarSprite;

    public Sprite GirlUIBarSprite;

    [Space(15)]
    public Transform PlayerSpawnPoint;

    public Transform GameEndPoint;
    public AudioClip backGroundMusic;
    public AudioClip LevelClear;

    [Space(15)]
    public GameObject LevelFailed;

    public GameObject LevelCompleted;
    public SGameUI GameUI;

    [Space(15)]
    public float LevelTime;

    [Space(15)]
    public string PlayerPrefabName = "Boy_Blue";

    [Space(15)]
    public KeyCode FullScreenKeycode = KeyCode.F;

    public bool limitJumps = true;
    public int maxJumpCount;

    private Transform Player;
    private bool hasAdded = false;
    private float distanceInterval;
    private float nextDistance;
    private BoxCollider2D col;

    private Transform[] level;

    private Vector3 newObstaclePos;

    private int rnd;

    private int passed;

    private MyRunController playerControls;

    private float score;

    private int wholeCoinsCount;

    /// <summary>
    /// Width and x of the energy bar as laid out in the scene, read once in Awake; UpdateEnergyBar
    /// scales from these.
    /// </summary>
    private int _startingEnergyBarWidth;
    private int _startingEnergyBarX;
    /// <summary>
    /// Set once the fail or complete panel is shown, so FixedUpdate does not show it again every
    /// physics step.
    /// </summary>
    private bool IsLevelCompleteOrFailShowing = false;

    /// <summary>
    /// Pickups gathered in this run. It starts at -1 in ResetCurrentCollectedCoins, so the first
    /// UpdateCurrentCollectedCoins call brings it to 0.
    /// </summary>
    private int _currentCollectedCoins;

    private AudioSource _audioSourceInst;
    
    // Public

    [HideInInspector]
    public bool musicOn;

    [HideInInspector]
    public bool sfxOn;

    [HideInInspector]
    public int collectedCoins;

    // Types
    public delegate void DPowerUpTick(int PowerUpIndex, int CurrentTimeInPercentage, int TotalTime);

    // MonoBehaviour methods
    void Awake()
    {
        gameObject.tag = Tags.GameControllerTag;

        _startingEnergyBarWidth = (int)GameUI.EnergyBarTop.rectTransform.sizeDelta.x;
        _startingEnergyBarX = (int)GameUI.EnergyBarTop.rectTransform.anchoredPosition.x;
        
        musicOn = SettingsManager.MusicOnOrOff;
        sfxOn = SettingsManager.EffectsOnOrOff;
        
        Debug.Log("Music On: " + musicOn);
        Debug.Log("SFX On : " + sfxOn);

        _audioSourceInst = GetComponent<AudioSource>();

        // Player is private and assigned only below, so this branch runs on every Awake.
        if (Player == null)
        {
            PlayerPrefabName = CharacterSelectionHandler.CurrentSelectedCharacterPrefabName;
            GameObject ps = Resources.Load(PlayerPrefabName, typeof(GameObject)) as GameObject;

            // The HUD portrait is chosen from the prefab name. A name with neither "boy" nor
            // "girl" only logs an error and keeps the current sprite.
            if (PlayerPrefabName.ToLower().Contains("boy"))
            {
                PlayerBarShowOffImage.sprite = BoyUIBarSprite;
            }
            else if (PlayerPrefabName.ToLower().Contains("girl"))
            {
                PlayerBarShowOffImage.sprite = GirlUIBarSprite;
            }
            else
            {
                Debug.LogError("No type found");
            }

            if (ps == null)
            {
                throw new System.Exception("Prefab with name " + PlayerPrefabName + " not found in Resources folder");
            }

            Player = (Transform)Instantiate(ps.transform, PlayerSpawnPoint.position, Quaternion.identity);
            playerControls = Player.GetComponent<MyRunController>();

            // The jump limits set on this manager in the inspector override the prefab's own
            // values.
            playerControls.limitJumps = limitJumps;
            playerControls.maxJumpCount = maxJumpCount;
        }

        // With tap-to-start, the instruction window opens first; closing it activates
        // StartGameCounter.
        if (playerControls.tapToStart)
        {
            InstructionWindow.GetComponent<UIInstructionWindowController>().ShowWindow(OnInstructionWindowClose);
        }

        ResetCurrentCollectedCoins();

        //Play background audio
        if (backGroundMusic && musicOn)
        {
            _audioSourceInst.clip = backGroundMusic;
            _audioSourceInst.loop = true;

            // The clip and loop are set even if already playing; Play is called only when the
            // source is idle.
            if (!_audioSourceInst.isPlaying)
            {
                _audioSourceInst.Play();
            }
        }

        UpdatePowerUpButtons();
    }

    void Update()
    {
        // The timer and energy bar advance only while the run is active, so a paused game (play
        // false) freezes both.
        if (!playerControls.gameOver && !playerControls.levelcomplete && playerControls.play)
        {
            LevelTime -= Time.deltaTime;
            // Shows minutes and seconds of the remaining time without padding, e.g. 65.4 s gives
            // "Time : 1:5".
            GameUI.TimerLabel.text = "Time : " + System.TimeSpan.FromSeconds(LevelTime).Minutes + ":" + System.TimeSpan.FromSeconds(LevelTime).Seconds;

            UpdateEnergyBar();
        }

        // Only the looping background clip is stopped on game over. Clips started with PlayOneShot
        // leave clip unchanged, so the check still matches.
        if (playerControls.gameOver && _audioSourceInst.clip == backGroundMusic && _audioSourceInst.isPlaying)
        {
            _audioSourceInst.Stop();
            _audioSourceInst.loop = false;
        }

        // F turns full screen on but never off; N and R jump to the next level or reload this one,
        // and only one key is handled per frame.
        if (Input.GetKeyDown(FullScreenKeycode))
        {
            if (!Screen.fullScreen)
            {
                Screen.fullScreen = true;
            }
        }
        else if (Input.GetKeyDown(KeyCode.N))
        {
            SettingsManager.GoToNextLevel(Application.loadedLevelName);
        }
        else if (Input.GetKeyDown(KeyCode.R))
        {
            Application.LoadLevel(Application.loadedLevelName);
        }

        // Escape pauses only while playing and not while the share window is open; closing the
        // quit window sets play back to true.
        if (Input.GetKeyDown(KeyCode.Escape) && playerControls.play)
        {
            if (!ShareWindow.GetComponent<ShareWindowController>().IsOpened)
            {
                QuitWindow.GetComponent<QuitWindowController>().ShowWithMessage("ARE YOU SURE YOU WANT TO GO TO MAIN MENU", OnQuitWindowClose);
                PauseGame();
            }
        }
    }
    void FixedUpdate()
    {
        // Crossing the end point marks the level complete once: it saves the pickup count and
        // plays the clear sound, and the panel is shown below in the same step.
        if (Player.transform.position.x >= GameEndPoint.position.x && !playerControls.levelcomplete)
        {
            playerControls.levelcomplete = true;

            SaveCurrentCollectedCollectables();
            PlaySound(LevelClear);
        }

        if (!IsLevelCompleteOrFailShowing)
        {
            // Failure is reported only if the level was not already completed, so dying past the
            // end point still counts as a clear.
            if (playerControls.gameOver && !playerControls.levelcomplete)
            {
                LevelFailed.SetActive(true);
                IsLevelCompleteOrFailShowing = true;

                SaveCurrentCollectedCollectables();
            }
            else if (playerControls.levelcomplete)
            {
                LevelCompleted.SetActive(true);
                IsLevelCompleteOrFailShowing = true;

                //Show share window
                ShareWindow.GetComponent<ShareWindowController>().ShowWithMessage(ShareWindowController.EShareWindowType.LevelComplete, OnShareWindowClose);
            }
        }
    }

    // Public methods
    
    public void UpdateCurrentCollectedCoins()
    {
        // Updates the "collected/required" label. Once the count reaches the level's requirement,
        // it unlocks the level whose enum value is one higher. Example: requirement 10, the tenth
        // pickup unlocks level currentLevel + 1, and the IsLevelUnlocked check keeps later pickups
        // from opening the share window again.
        _currentCollectedCoins++;
        GameUI.CollectedDiamondsLabel.text = _currentCollectedCoins + "/" + SettingsManager.CollectablesToPassLevel(SettingsManager.SceneNameToEnum(Application.loadedLevelName));

        //Unlock level
        int currentLevel = (int)SettingsManager.SceneNameToEnum(Application.loadedLevelName);
        if (_currentCollectedCoins >= SettingsManager.CollectablesToPassLevel(SettingsManager.SceneNameToEnum(Application.loadedLevelName)) && 
            !SettingsManager.IsLevelUnlocked((ELevelNames)(currentLevel + 1)))
        {
            SettingsManager.UnlockLevel((ELevelNames)(currentLevel + 1));
            ShareWindow.GetComponent<ShareWindowController>().ShowWithMessage(ShareWindowController.EShareWindowType.LevelUnlocked, OnShareWindowClose);

            Debug.Log(((ELevelNames)(currentLevel + 1)).ToString() + " unlocked");
        }
    }
    
    /// <summary>
    /// Starts at -1 so the shared update path sets the count to 0 and refreshes the label to
    /// "0/required".
    /// </summary>
    public void ResetCurrentCollectedCoins()
    {
        _currentCollectedCoins = -1;
        UpdateCurrentCollectedCoins();
    }

    /// <summary>
    /// Takes the button's index, cast directly to EPowerUpsIndex. Nothing happens while a power-up
    /// is running or the run has ended. With no stock left, it offers the shop alert instead.
    /// </summary>
    public void PowerUpBtnClick(int PowerUpIndex)
    {
        //Check if a powerup is enabled or is the game over due to some event
        if (!playerControls.IsPowerUpEnabled && !playerControls.gameOver && !playerControls.levelcomplete && playerControls)
        {
            //Check if there is a powerup of this type available
            if (SettingsManager.GetNoOfPurchasedPowerUp((EPowerUpsIndex)PowerUpIndex) > 0)
            {
                EPowerUpsIndex eIndex = (EPowerUpsIndex)PowerUpIndex;

                // The buttons are refreshed only after ConsumePowerUp succeeds, so their counts
                // match the stored stock. The fill drops to 0 and then grows through
                // OnPowerUpTimerTick.
                if (SettingsManager.ConsumePowerUp((EPowerUpsIndex)PowerUpIndex))
                {
                    UpdatePowerUpButtons();
                    playerControls.PowerUP(eIndex, OnPowerUpTimerTick);

                    GameUI.NoOfPowerUpAvailable[PowerUpIndex].GetComponent<Image>().fillAmount = 0;
                }
            }
            else
            {
                PowerupPurchaseAlertWindow.GetComponent<PurchasePowerupWinController>().ShowWithMessage("You have to purchase this power up from shop, would you like to go to shop to purchase powerup ?", OnPowerUpPurchaseAlertClose);
            }
        }
    }

    public void OnJumpButtonClick()
    {
        // Jump is a coroutine on the player, so it must be started from a MonoBehaviour to run at
        // all.
        StartCoroutine(playerControls.Jump());
    }

    // Private methods

    private void RestartLevel()
    {
    }

    private void PauseGame()
    {
        // Pausing only clears play; Update then stops the timer and Escape handling until play is
        // set again.
        playerControls.play = false;
    }
    
    private void StopGame()
    {
        Debug.Log("Stop game");
        playerControls.Reset();
    }
    
    private void PlaySound(AudioClip ac)
    {
        // One-shot effects respect the SFX setting read in Awake; a null clip is ignored.
        if (ac && sfxOn)
        {
            _audioSourceInst.PlayOneShot(ac);
        }
    }
    
    private void UpdateEnergyBar()
    {
        // The bar width is a percentage of its starting width, e.g. starting width 200 and
        // _maxEnergy 50 give a width of 100.
        float energyBarWidth = (_startingEnergyBarWidth * playerControls._maxEnergy) / 100.0f;

        GameUI.EnergyBarTop.rectTransform.sizeDelta = new Vector2(energyBarWidth, GameUI.EnergyBarTop.rectTransform.sizeDelta.y);
        GameUI.EnergyBarTop.rectTransform.anchoredPosition = new Vector2((_startingEnergyBarX - 80 + energyBarWidth) / 2.0f, GameUI.EnergyBarTop.rectTransform.anchoredPosition.y);
    }

    private void OnQuitWindowClose()
    {
        if (!playerControls.gameOver || !playerControls.levelcomplete)
        {
            playerControls.play = true;
        }
    }

    private void OnInstructionWindowClose()
    {
        StartGameCounter.SetActive(true);
    }

    private void OnPowerUpPurchaseAlertClose()
    {

    }

    private void OnShareWindowClose()
    {
        
    }

    /// <summary>
    /// Keeps the best count per level: a lower count from a later run never replaces a higher
    /// stored one.
    /// </summary>
    private void SaveCurrentCollectedCollectables()
    {
        ELevelNames eName = SettingsManager.SceneNameToEnum(Application.loadedLevelName);

	    if (SettingsManager.GetLevelPickUpsAmount(eName) < _currentCollectedCoins)
	    {
	    	SettingsManager.SetLevelPickUpsAmount(eName, _currentCollectedCoins);
	    }
    }

    private void UpdatePowerUpButtons()
    {
        for (int i = 0; i < GameUI.NoOfPowerUpAvailable.Length; i++)
        {
            int count = SettingsManager.GetNoOfPurchasedPowerUp((EPowerUpsIndex)i);

            // Buttons whose stored count is negative keep their existing label text.
            if (count >= 0)
            {
                GameUI.NoOfPowerUpAvailable[i].gameObject.GetComponentInChildren<Text>().text = count.ToString();
            }
        }
    }

    private void OnPowerUpTimerTick(int PowerUpIndex, int CurrentTimeInPercentage, int TotalTime)
    {
        // The fill is the ratio of the two tick values, e.g. 30 and 60 give a half-filled button.
        GameUI.NoOfPowerUpAvailable[PowerUpIndex].GetComponent<Image>().fillAmount = (float)CurrentTimeInPercentage / TotalTime;
    }
}
