/*
 * Drives an endless-runner player. Start reads the inspector settings and the collider defaults.
 * Update turns the jump flag into a one-time force, ramps the speed and feeds the animator, and
 * FixedUpdate moves the body, drains energy and handles user-controlled walking. Jumps are
 * requested through the Jump coroutine, which raises a flag for one fixed step. Collisions reset
 * the jump count and either end the run or, under a shield, switch off the obstacle's colliders.
 * PowerUP starts a coroutine that reports each second through a delegate and clears the effect
 * when time runs out, and game over reloads the current scene after six seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody2D))]

public class MyRunController : MonoBehaviour
{
	public float minSpeed = 2.5f;
	public float maxSpeed = 3.5f;
	/// <summary>
	/// Speed grows by this many units per second while playing; at 0.03 it takes about 33 seconds
	/// to go from minSpeed 2.5 to maxSpeed 3.5.
	/// </summary>
	public float speedIncreaseFactor = 0.03f;
	public float gravity = 3f;
	public float jumpForce = 5f;
	public bool limitJumps = true;
	public EPlayerControlTypes PlayerControlType;
	public Animator animator;
	public bool tapToStart;
	public int maxJumpCount;
    [Space(10f)]
    public AudioClip deathSFX;
	public AudioClip jumpSFX;
    #region PowerUP

    
	/// <summary>
	/// Energy left; FixedUpdate drains it during play, and reaching 5 or less ends the run.
	/// </summary>
	[HideInInspector] public float _maxEnergy = 100f;
	[Space(10f)]
	public float EnergyDecreaseSpeed = 1f;
    [Space(10f)]
    public KeyCode JumpKey = KeyCode.Space;
    public KeyCode MoveRightKey = KeyCode.RightArrow;
    public KeyCode PowerUpkey = KeyCode.P;

    [Space(10f)] public ParticleSystem ShieldPowerupEffect;
    public int ShieldPowerUpEffectTimeInSec = 5;
    [Space(10f)] public PointEffector2D MagnetPowerUpEffect;
    public int MagnetPowerEffectTimeInSec = 5;

    #endregion
	

	[HideInInspector] public bool play;
	[HideInInspector] public bool gameOver;
	[HideInInspector] public bool levelcomplete;
	[HideInInspector] public bool grounded;

	private Vector3 velocity;
	private BoxCollider2D mainCollider;
	private float speed;
	private float moveSpeed;
	private Rigidbody2D thisRigidbody;
	private bool walkright;
	private int jumpCounter;
	private bool jump;
	private bool jumpForceApplied;
	private float defaultGravity;
	private float defaultColliderCenter;
	private float defaultColliderSize;
	private float hitCount = 0f;
	private AudioSource _audioSourceInst;
	private bool _isPowerUpEnabled = false;
	/// <summary>
	/// Callback handed to PowerUP and invoked once per elapsed second of the active power-up.
	/// </summary>
	private MyGameManager.DPowerUpTick _powerupTickHandlerInst;

	
	public bool IsPowerUpEnabled
	{
		get { return _isPowerUpEnabled; }
	}

	[HideInInspector]
	public EPowerUpsIndex? _enabledPowerUp = null;

	void Awake()
	{
		_audioSourceInst = GetComponent<AudioSource>();
	}

	void Start ()
	{
		ShieldPowerupEffect.gameObject.SetActive(false);

		if(!tapToStart)
		{
			play = true;
		}
		else
		{
			// With tapToStart set, play stays false until something else sets it, such as
			// StartCounterController.OnAnimationComplete.
			play = false;
		}
		speed = minSpeed;  // reStart the speed to the minSpeed
		this.gameObject.tag = Tags.PlayerTag;
		thisRigidbody = GetComponent<Rigidbody2D>();
		thisRigidbody.gravityScale = gravity;
		defaultGravity = gravity;
		mainCollider = GetComponent<BoxCollider2D>();
		// The height offset and size saved here are restored on jumps and on every playing frame,
		// so any other change to the collider height lasts at most one frame.
		defaultColliderCenter = mainCollider.offset.y;
		defaultColliderSize = mainCollider.size.y;
	}
	
	void Update ()
	{		
		// The clamp runs before this frame's increase, so speed is pulled back into range at the
		// start of each frame.
		speed = Mathf.Clamp(speed, minSpeed, maxSpeed);
		
		if(jump)
		{
			mainCollider.size = new Vector2(mainCollider.size.x, defaultColliderSize);
			mainCollider.offset = new Vector2((mainCollider.offset.x), defaultColliderCenter);
		}
		// jump stays true until the next fixed step, so jumpForceApplied limits the force to one
		// push per request. jumpCounter grows only when limitJumps is on; with it off,
		// maxJumpCount never blocks a jump.
		if(jump && !jumpForceApplied && jumpCounter < maxJumpCount && !gameOver && play)
		{
			jumpForceApplied = true;
			grounded = false;
			moveSpeed = speed;
		    if (jumpSFX && SettingsManager.EffectsOnOrOff) _audioSourceInst.PlayOneShot(jumpSFX);
			if(limitJumps)
			{
				jumpCounter++;
			}
			// The vertical force is jumpForce scaled by 100, so 5 gives 500, and moveSpeed
			// supplies the horizontal push.
			thisRigidbody.AddForce(new Vector2(moveSpeed, jumpForce * 100f));
			thisRigidbody.gravityScale = defaultGravity;
		}
		if(!gameOver && !levelcomplete)
		{
			if(play)
			{	
				speed += (speedIncreaseFactor * Time.deltaTime);
				velocity = new Vector2(moveSpeed, thisRigidbody.velocity.y);
				thisRigidbody.gravityScale = defaultGravity;
				mainCollider.size = new Vector2(mainCollider.size.x, defaultColliderSize);
				mainCollider.offset = new Vector2((mainCollider.offset.x), defaultColliderCenter);
				// moveSpeed is the horizontal push that the next jump uses.
				moveSpeed = speed; // this value was needed to make the parallax speed always equal and also to make the player movement speed up 
			} 
			else
			{
				// Zero gravity holds the body in place while it waits to start or after the run
				// ends.
				velocity = Vector2.zero;
				thisRigidbody.gravityScale = 0;
			}	
		}
		else
		{
			velocity = Vector2.zero;
			thisRigidbody.gravityScale = 0;
		}
		if(animator)
		{
			animator.SetBool("GameOver", gameOver); // Dead animation trigger
			animator.SetBool("Grounded", grounded);
			animator.SetBool("Jump", jump);
			animator.SetBool("LevelComplete", levelcomplete); // winning animaton trigger
			animator.SetBool("PlayerControlled", PlayerControlType == EPlayerControlTypes.UserControlled);
			animator.SetBool("WalkRight", walkright);
		}
	}
	
	void FixedUpdate ()
	{
		if(play && !gameOver && !levelcomplete)
		{
			// Lerp toward x + 5 with factor fixedDeltaTime × minSpeed / 5 moves 5 × that factor
			// per step, so the body advances minSpeed units per second. With 0.02 s steps and
			// minSpeed 2.5, each step adds 0.05. This uses minSpeed, not the ramped speed.
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x + 5f,transform.position.y,transform.position.z), Time.fixedDeltaTime * (minSpeed/5f));
		}
		else if(PlayerControlType == EPlayerControlTypes.UserControlled) // user ccontelled moving and jumping
		{
			// Reached only when play is off or the run has ended. Update sets velocity to zero in
			// those states, so this key mainly drives the WalkRight animation flag.
			if(Input.GetKey(MoveRightKey))
			{
				thisRigidbody.velocity  = velocity; // true for walking
				walkright = true;
			} 	
			else
			{
				walkright = false;
				if(!play) // sprite stop on game over  
				{
					thisRigidbody.velocity = velocity; // for stopping m
				}
				else
				{
					thisRigidbody.velocity = new Vector3(0,thisRigidbody.velocity.y);
				}
			}
		}
		
		// After game over, in any scene other than the one named Level3, the player's height is
		// pinned each fixed step to the object named PlayerSpawnPoint.
		if(gameOver && Application.loadedLevelName != "Level3") // checking for non obstacle case
		{
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,GameObject.Find("PlayerSpawnPoint").transform.position.y,gameObject.transform.position.z);
		}

		if (play && !gameOver && !levelcomplete)
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so at EnergyDecreaseSpeed
			// 1 energy falls from 100 to 5 after 95 seconds of play.
			_maxEnergy -= (Time.deltaTime * EnergyDecreaseSpeed);
			if (_maxEnergy <= 5f)
			{
				gameOver = true;							
				StartCoroutine(RestartLevel());
			}
		}
	}
	
	void OnCollisionEnter2D(Collision2D col)
	{
		// Any collision, obstacle or not, restores all jumps.
		jumpCounter = 0;
		if(col.gameObject.CompareTag(Tags.ObstacleTag) && !gameOver)
		{
            if (_isPowerUpEnabled && _enabledPowerUp.GetValueOrDefault() == (EPowerUpsIndex.Shield) && _enabledPowerUp.HasValue)
            {
                // Under a shield the obstacle stays in the scene; all its colliders are switched
                // off so the player passes through.
                Collider2D[] _cols = col.gameObject.GetComponents<Collider2D>();
                Debug.Log("Disabling " + _cols.Length + " box colliders");
                foreach (Collider2D c in _cols) c.enabled = false;
            }
            else
            {
                if (animator) animator.SetTrigger("Death");
                if (deathSFX && SettingsManager.EffectsOnOrOff) _audioSourceInst.PlayOneShot(deathSFX);

                gameOver = true;
                StartCoroutine(RestartLevel());
            }
		} 

		// Ground contact is recorded only while play is on.
		if(play)
		{
			grounded = true;	
		}
	}

	IEnumerator RestartLevel()
	{
		// The scene reloads by its current name six seconds after the run ends.
		yield return new WaitForSeconds(6f);
		Application.LoadLevel(Application.loadedLevelName);
	}

    IEnumerator PowerUpTimerHandler(EPowerUpsIndex PowerUpIndex)
    {
        int SelectedPowerUpTimeInSec = 0;
        switch (PowerUpIndex)
        {
            case(EPowerUpsIndex.Shield):
                SelectedPowerUpTimeInSec = ShieldPowerUpEffectTimeInSec;
                break;
            case(EPowerUpsIndex.Magnet):
                SelectedPowerUpTimeInSec = MagnetPowerEffectTimeInSec;
                break;
        }

        // Ticks once per second: a 5-second shield calls the delegate with elapsed 1 through 5 and
        // total 5, then switches the effect off and clears the power-up.
        for (int i = 0; i < SelectedPowerUpTimeInSec; i++)
        {
            yield return new WaitForSeconds(1);
            // The delegate must be set here; PowerUP stores it before starting this coroutine.
            _powerupTickHandlerInst((int)PowerUpIndex, i + 1, SelectedPowerUpTimeInSec);
        }

        _isPowerUpEnabled = false;
        switch (PowerUpIndex)
        {
            case (EPowerUpsIndex.Shield):
                ShieldPowerupEffect.gameObject.SetActive(false);
                break;
            case (EPowerUpsIndex.Magnet):
                MagnetPowerUpEffect.gameObject.SetActive(false);
                break;
        }

        _enabledPowerUp = null;
    }

    /// <summary>
    /// Clears the end-of-run flags and the speed, and play restarts at once unless tapToStart is
    /// set. Energy, the jump count and the power-up state are left as they are.
    /// </summary>
    public void Reset()
    {
        gameOver = false;
        levelcomplete = false;
        play = false;
        speed = minSpeed;  // reinitialize and make fresh start
        if (!tapToStart)
        {
            play = true;
        }
        else
        {
            play = false;
        }
    }

    public void PowerUP(EPowerUpsIndex PowerUpIndex, MyGameManager.DPowerUpTick PowerUpTickEvent)
    {
        // A single stored delegate serves every timer, so a second power-up replaces the callback
        // for any timer still running.
        _powerupTickHandlerInst = PowerUpTickEvent;
        switch (PowerUpIndex)
        {
            case(EPowerUpsIndex.Shield):
                ShieldPowerupEffect.gameObject.SetActive(true);
                StartCoroutine(PowerUpTimerHandler(PowerUpIndex));
                break;
            case (EPowerUpsIndex.Magnet):
                MagnetPowerUpEffect.gameObject.SetActive(true);
                StartCoroutine(PowerUpTimerHandler(PowerUpIndex));
                break;
            default:
                break;
        }

        _isPowerUpEnabled = true;
        _enabledPowerUp = PowerUpIndex;
    }

    /// <summary>
    /// Must be run with StartCoroutine. The jump flag stays up only until the next fixed step, and
    /// Update applies the force during that window. Requests past maxJumpCount still wait one step
    /// but change nothing.
    /// </summary>
    public IEnumerator Jump()
    {
        if(play && !gameOver && !levelcomplete)
        {
            if(jumpCounter < maxJumpCount)
            {
                jump = true;
                jumpForceApplied = false;
            } 
            yield return new WaitForFixedUpdate();
            jump = false;
        }
    }
}
