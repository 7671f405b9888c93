/*
 * Sets the Animator's integer "trigger" to a random value at start, and again on every frame its
 * base layer is in the "Start" state.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class RandomAnimationTrigger : MonoBehaviour 
{
    public int TotalTriggers;
    
    private Animator _animator;

    void Awake()
    {
        if (TotalTriggers < 1)
        {
            enabled = false;
            return;
        }

        _animator = GetComponent<Animator>();
    }

	// Use this for initialization
	void Start () 
    {
        TriggerRndAnimation();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("Start"))
        {
            TriggerRndAnimation();
        }
	}

    void TriggerRndAnimation()
    {
        // Integer Random.Range excludes the maximum, so TotalTriggers 3 gives 0, 1 or 2.
        _animator.SetInteger("trigger", Random.Range(0, TotalTriggers));
    }
}
