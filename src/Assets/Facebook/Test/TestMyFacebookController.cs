/*
 * Test component that drives a MyFacebookController on the same GameObject. Start subscribes to
 * the controller's login and feed-post events. Update asks for a login once the controller reports
 * it is initialized. A successful login then posts a feed entry with no dialog and SELF privacy.
 * Pressing Escape logs out if a session is active, then quits the application.
 */
using UnityEngine;

public class TestMyFacebookController : MonoBehaviour
{
	/// <summary>
	/// This flag is set on the first frame that IsInitialized is true, so LogIn is called only once
	/// instead of every frame.
	/// </summary>
	private bool _appliedForLogin;


	void Start ()
	{
		GetComponent<MyFacebookController>().LogInSuccessfull += FacebookController_LogInSuccessfull;		
		GetComponent<MyFacebookController>().LogInFailed += FacebookController_LogInFailed;
		GetComponent<MyFacebookController>().FeedWithoutDialogPostSuccessfull += FacebookController_FeedPostSuccessfull;
		GetComponent<MyFacebookController>().FeedWithoutDialogPostFailed += FacebookController_FeedWithoutDialogPostFailed;
	}
	
	void Update ()
	{
		if(GetComponent<MyFacebookController>().IsInitialized == true && _appliedForLogin == false)
		{
			_appliedForLogin = true;
			
			GetComponent<MyFacebookController>().LogIn(true);
		}



		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			if(GetComponent<MyFacebookController>().IsLoggedIn == true)
			{
				GetComponent<MyFacebookController>().LogOut();
			}

			Application.Quit();
		}
	}
	
	
	void FacebookController_LogInFailed ()
	{
		
	}
	
	void FacebookController_LogInSuccessfull ()
	{
		GetComponent<MyFacebookController>().PostFeedWithoutDialog(string.Empty, "http://www.facebook.com", "http://www.themepark.example/images/common/logos/park-logo-200x200.png", string.Empty, string.Empty, string.Empty, MyFacebookController.EPrivacySettings.SELF);
	}
	
	void FacebookController_FeedWithoutDialogPostFailed ()
	{
		
	}
	
	void FacebookController_FeedPostSuccessfull ()
	{
		
	}
}
