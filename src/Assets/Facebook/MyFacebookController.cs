/*
 * Wraps the static FB API in a component. Awake initializes the SDK once. LogIn and
 * PostFeedWithoutDialog start FB calls, and their results come back as C# events: each callback
 * raises either the success event or the failure event, never both. Subscribers must be attached
 * before the call is made, because the event is raised from inside FB's callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyFacebookController : MonoBehaviour
{
	public enum EPrivacySettings
	{
		EVERYONE,
		SELF
	}

	public event Action LogInSuccessfull;
	public event Action LogInFailed;
	public event Action FeedWithoutDialogPostSuccessfull;
	public event Action FeedWithoutDialogPostFailed;

	public bool IsInitialized
	{
		get { return FB.IsInitialized; }
	}

	public bool IsLoggedIn
	{
		get { return FB.IsLoggedIn; }
	}

	void Awake()
	{
		if (!FB.IsInitialized)
			FB.Init(OnInitComplete);
	}

	void OnInitComplete()
	{
		Debug.Log("FB initialized : " + FB.IsInitialized);
	}

	public void LogIn(bool AskPublishPermission)
	{
		// Asking for publish permission adds publish_actions to the scope, and that permission is
		// what feed posts need.
		FB.Login(AskPublishPermission ? "public_profile,publish_actions" : "public_profile", OnLogInResult);
	}

	public void LogOut()
	{
		FB.Logout();
	}

	public void PostFeedWithoutDialog(string ToId, string Link, string Picture, string Name, string Description, string Caption, EPrivacySettings Privacy)
	{
		Dictionary<string, string> formData = new Dictionary<string, string>();
		formData["link"] = Link;
		formData["picture"] = Picture;
		formData["name"] = Name;
		formData["description"] = Description;
		formData["caption"] = Caption;
		// The enum's name becomes a small JSON object, so EVERYONE gives {"value":"EVERYONE"}.
		formData["privacy"] = "{\"value\":\"" + Privacy + "\"}";

		// A null or empty ToId posts to /me/feed; any other value posts to /ToId/feed.
		FB.API("/" + (string.IsNullOrEmpty(ToId) ? "me" : ToId) + "/feed", formData, OnFeedPostResult);
	}

	void OnLogInResult(FBResult Result)
	{
		Debug.Log("Facebook log in : " + (Result.Error ?? Result.Text));

		// Success needs both no error and FB reporting a logged-in user.
		Action handler = (Result.Error == null && FB.IsLoggedIn) ? LogInSuccessfull : LogInFailed;
		if (handler != null)
			handler();
	}

	void OnFeedPostResult(FBResult Result)
	{
		Debug.Log("Facebook feed post : " + (Result.Error ?? Result.Text));

		Action handler = (Result.Error == null) ? FeedWithoutDialogPostSuccessfull : FeedWithoutDialogPostFailed;
		if (handler != null)
			handler();
	}
}
