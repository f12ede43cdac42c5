using UnityEngine;

namespace Options
{
	/// <summary>
	/// Whether tutorial popups show; kept in PlayerPrefs, on until turned off.
	/// </summary>
	public class ShowTutorial
	{
		private const string KEY = "option_show_tutorial";

		public bool Value
		{
			get { return bool.Parse(PlayerPrefs.GetString(KEY, "true")); }
			set { PlayerPrefs.SetString(KEY, value.ToString()); }
		}
	}
}
