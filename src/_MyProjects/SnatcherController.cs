/*
 * Any 2D collider entering fires the "trigger" of an Animator here or in a child.
 */
using UnityEngine;

public class SnatcherController : MonoBehaviour 
{
    void OnTriggerEnter2D(Collider2D obj)
    {
        GetComponentInChildren<Animator>().SetTrigger("trigger");
    }
}
