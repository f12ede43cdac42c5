// Stand-in for the Facebook service: never signed in, so it has no access token and every graph request answers with an error.
using System;

public class Facebook : SocialPlatform
{
	public static readonly Facebook instance = new Facebook();

	public string accessToken
	{
		get { return string.Empty; }
	}

	public void graphRequest(string query, Action<string, object> callback)
	{
		callback("Not signed in: the network cannot be reached.", null);
	}
}
