/*
 * Counts a coin with the game manager and destroys the coin when a player-tagged object enters its
 * trigger.
 */
using UnityEngine;

public class CoinController : MonoBehaviour 
{
    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.CompareTag(Tags.PlayerTag))
        {
            GameObject.FindGameObjectWithTag(Tags.GameControllerTag).GetComponent<MyGameManager>().UpdateCurrentCollectedCoins();
            Destroy(gameObject);
        }
    }
}
