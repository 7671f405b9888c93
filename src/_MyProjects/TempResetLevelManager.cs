using UnityEngine;

public class TempResetLevelManager : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	    Application.LoadLevel(PlayerPrefs.GetString("transferfrom","Level1"));
	}
}
