// Stand-in for the Facebook SDK, not the real one: only the members SocialManager calls. Facebook
// sign-in is not available here, so Login always answers with an error and the player stays signed
// out; requests and feed posts answer the same way.
using System;

/// <summary>The answer to a Facebook call: Error is null when the call succeeded.</summary>
public class FBResult
{
	public string Error;
}

public static class FB
{
	const string NOT_SIGNED_IN = "Facebook sign-in is not available";

	public static bool IsInitialized { get; private set; }

	public static bool IsLoggedIn { get { return false; } }

	public static void Init()
	{
		IsInitialized = true;
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		callback(new FBResult { Error = NOT_SIGNED_IN });
	}

	/// <summary>Sends a request (an invite or an ask) to friends the player picks.</summary>
	public static void AppRequest(string message, Action<FBResult> callback)
	{
		callback(new FBResult { Error = NOT_SIGNED_IN });
	}

	/// <summary>Posts a story to the player's feed.</summary>
	public static void Feed(string text, Action<FBResult> callback)
	{
		callback(new FBResult { Error = NOT_SIGNED_IN });
	}
}
