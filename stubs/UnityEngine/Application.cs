// Stand-in for Unity's Application: platform flags, quitting and calls to the hosting web page, all through the host.
namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor { get { return Host.isEditor; } }

		public static bool isPlaying { get { return true; } }

		public static bool isWebPlayer { get { return Host.isWebPlayer; } }

		public static string absoluteURL { get { return Host.absoluteURL; } }

		public static int targetFrameRate { get; set; } = -1;

		// As in Unity, ignored in the editor and the web player.
		public static void Quit()
		{
			if(!Host.isEditor && !Host.isWebPlayer) Host.quitRequested = true;
		}

		// What the main camera would render is not drawn: the shot is recorded by its file name.
		public static void CaptureScreenshot(string filename)
		{
			Host.screenshots.Add(filename);
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			if(Host.externalCall != null) Host.externalCall(functionName, args);
		}
	}

	public static partial class Host
	{
		public static bool isWebPlayer;
		public static string absoluteURL = "";
		// Receives Application.ExternalCall as the hosting page would.
		public static System.Action<string, object[]> externalCall;
		public static readonly System.Collections.Generic.List<string> screenshots = new System.Collections.Generic.List<string>();

		// The page's answer: SendMessage to an object by name, as the web player delivers it.
		public static void SendMessage(string objectName, string methodName, string value)
		{
			GameObject go = GameObject.all.Find(g => g.name == objectName && g.activeInHierarchy);
			if(go == null) Debug.LogError("SendMessage: object " + objectName + " not found!");
			else go.SendMessage(methodName, value);
		}
	}
}
