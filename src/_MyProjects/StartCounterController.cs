/*
 * Polls once per frame for the object tagged as the player until it finds its run controller. When
 * the countdown animation completes, it starts the run by setting grounded and play.
 */
using UnityEngine;
using System.Collections;

public class StartCounterController : MonoBehaviour
{
    public MyGameManager gameManagerInstance;
    
    MyRunController _myRunController;

    IEnumerator Start()
    {
        while (_myRunController == null)
        {
            GameObject player = GameObject.FindGameObjectWithTag(Tags.PlayerTag);
            if (player != null) _myRunController = player.GetComponent<MyRunController>();
            yield return new WaitForEndOfFrame();
        }
    }

    public void OnAnimationComplete()
    {
        if (_myRunController != null)
        {
            _myRunController.grounded = true;
            _myRunController.play = true;
        }
    }
}
