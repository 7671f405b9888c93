using UnityEngine;

/// <summary>
/// Plays the cloud's flight animation at the speed given by the spawner and destroys the cloud when it ends
/// </summary>
[RequireComponent(typeof(Animator))]
public class CloudDestroyer : MonoBehaviour
{
    public float Speed = 1f;

    void Start()
    {
        GetComponent<Animator>().speed = Speed;
    }

    /// <summary>
    /// Animation event at the end of the flight animation
    /// </summary>
    public void OnAnimationComplete()
    {
        Destroy(gameObject);
    }
}
