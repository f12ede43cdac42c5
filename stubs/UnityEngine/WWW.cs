// Stand-in for Unity's WWW: only its URL unescaping.
namespace UnityEngine
{
	public class WWW
	{
		public static string UnEscapeURL(string s)
		{
			return System.Uri.UnescapeDataString(s.Replace('+', ' '));
		}
	}
}
