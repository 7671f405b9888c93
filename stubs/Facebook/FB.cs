// Stand-in for the Facebook SDK, not the real thing: no network. A local user signs in with the
// permissions asked for, and feed posts are kept here and printed.
using System;
using System.Collections.Generic;
using System.Linq;

public class FBResult
{
	public string Error;
	public string Text;
}

public static class FB
{
	static string[] permissions;

	public static readonly List<Dictionary<string, string>> Posts = new List<Dictionary<string, string>>();

	public static bool IsInitialized { get; private set; }

	public static bool IsLoggedIn { get { return permissions != null; } }

	public static void Init(Action onInitComplete)
	{
		IsInitialized = true;
		onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		permissions = scope.Split(',');
		callback(new FBResult { Text = "logged in with " + scope });
	}

	public static void Logout()
	{
		permissions = null;
	}

	/// <summary>A Graph API call; a post to "/ID/feed" (ID "me": the user's own feed).</summary>
	public static void API(string query, Dictionary<string, string> formData, Action<FBResult> callback)
	{
		if (!IsLoggedIn)
			callback(new FBResult { Error = "Not logged in" });
		else if (!permissions.Contains("publish_actions"))
			callback(new FBResult { Error = "No publish permission" });
		else
		{
			Dictionary<string, string> post = new Dictionary<string, string>(formData) { { "to", query.Split('/')[1] } };
			Posts.Add(post);
			Console.WriteLine("FB: post " + string.Join(", ", post.Select(p => p.Key + "=" + p.Value)));
			callback(new FBResult { Text = "{\"id\":\"" + Posts.Count + "\"}" });
		}
	}
}
