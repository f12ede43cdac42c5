/*
 * Social tab that shows Facebook and Twitter side by side, each with its login state and a login
 * or logout button. A Facebook panel shows the access token, sends a typed graph request and
 * displays the result text once the callback arrives.
 */
using UnityEngine;

public class DebugSocialComponent : DebugMenuComponent
{
	private Vector2 scroll;
	private string facebookRequest = string.Empty;
	private string facebookResponse = string.Empty;

	protected void Start()
	{
		TabName = "Social";
	}

	public override void DrawGUI()
	{
		scroll = GUILayout.BeginScrollView(scroll);

		GUILayout.BeginHorizontal();

		// The Facebook column is capped at half the screen width, and Twitter takes the rest of
		// the row.
		GUILayout.BeginVertical(GUILayout.MaxWidth(Screen.width / 2f));
		DrawSocialPlatform(SocialPlatformId.FACEBOOK);
		GUILayout.FlexibleSpace();
		DrawFacebookRequester();
		GUILayout.EndVertical();

		DrawSocialPlatform(SocialPlatformId.TWITTER);

		GUILayout.EndHorizontal();

		GUILayout.EndScrollView();
	}

	private void DrawSocialPlatform(SocialPlatformId id)
	{
		var platform = SocialManager.GetPlatform(id);
		// GUI.enabled is saved and restored, so the busy state disables only this platform's
		// controls and leaves the caller's state as it was.
		var saveEnabled = GUI.enabled;

		GUILayout.BeginVertical();

		GUILayout.Box(id.ToString());

		var busy = platform.LoginStatus == SocialPlatform.OperationStatus.BUSY;
		GUI.enabled = saveEnabled && !busy;
		if(busy)
		{
			GUILayout.Label("Busy...", GUI.skin.box, GUILayout.Height(100));
		}
		else if(platform.LoggedIn)
		{
			if(GUILayout.Button("Logout", GUILayout.Height(100)))
			{
				platform.Logout();
			}
			GUILayout.Label(platform.CurrentUser.name, GUI.skin.box);
		}
		else if(GUILayout.Button("Login", GUILayout.Height(100)))
		{
			// Leaves full screen before starting login.
			FullScreen.SetFullScreen(false);
			platform.Login();
		}

		GUILayout.EndVertical();
		GUI.enabled = saveEnabled;
	}

	private void DrawFacebookRequester()
	{
		GUILayout.BeginVertical();

		GUILayout.Label("Access Token:");
		GUILayout.Box(Facebook.instance.accessToken);

		GUILayout.Space(30);

		GUILayout.Label("Request:");
		facebookRequest = GUILayout.TextField(facebookRequest, GUILayout.MinHeight(40));
		GUILayout.Label("Response:");
		GUILayout.TextArea(facebookResponse, GUILayout.Height(100));

		if(GUILayout.Button("Submit", GUILayout.Height(40)))
		{
			RunFacebookRequest();
		}

		GUILayout.EndVertical();
	}

	private void RunFacebookRequest()
	{
		facebookResponse = "Connecting to Facebook...";

		// The callback only writes facebookResponse, and the next DrawGUI shows it. A null or
		// empty error counts as success.
		Facebook.instance.graphRequest(facebookRequest, delegate(string error, object data)
		{
			facebookResponse = string.IsNullOrEmpty(error)
				? string.Format("Request successful:\n{0}", data)
				: string.Format("Request failed:\n{0}", error);
		});
	}
}
