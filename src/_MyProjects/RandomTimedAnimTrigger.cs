using UnityEngine;

/// <summary>
/// This script is used to trigger animation in a random time interval
/// between the maxval and min val speceified
/// </summary>

[RequireComponent(typeof(Animator))]
public class RandomTimedAnimTrigger : MonoBehaviour 
{
    private Animator _randomAnimController;
    private float _currentRndTime;
    private float _secondsCounter;

    #region Inspector vars

    [Range(2.0f, 100.0f)]
    public float MaxTriggerTime = 2.0f;
    [Range(1.0f, 50.0f)]
    public float MinTriggerTime = 1.0f;
    #endregion

    void Awake()
    {
        _randomAnimController = GetComponent<Animator>();
        GenerateNewRndTime();
    }

	// Update is called once per frame
	void Update () 
    {
        _secondsCounter += Time.deltaTime;
        if (_secondsCounter >= _currentRndTime) 
        {
            _secondsCounter = 0f;
            GenerateNewRndTime();

            if (_randomAnimController.GetCurrentAnimatorStateInfo(0).IsName("Start"))
            {                
                TriggerAnimation();
            }
        }
	}
    
    /// <summary>
    /// Generates a random time between the set max and min time
    /// </summary>
    void GenerateNewRndTime()
    {
        _currentRndTime = Random.Range(MinTriggerTime, MaxTriggerTime);
    }

    /// <summary>
    /// Triggers the animation that will go to the step loop
    /// </summary>
    void TriggerAnimation()
    {
        _randomAnimController.SetTrigger("trigger");
    }
}
