using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's texts for the current language and looks keys up in them.
/// </summary>
public class Localization : MonoBehaviour
{
	public class Locale
	{
		public string language;
		public string country;
	}

	/// <summary>
	/// The languages on offer and the one the environment asks for.
	/// </summary>
	public class LocaleIndex
	{
		public List<Locale> locales;
		public Locale environmentLocale;
	}

	/// <summary>
	/// Text looked up by sheet and key, with {name} parameters filled in.
	/// </summary>
	public class LocalizedStringItem : StringItem
	{
		private string sheet;
		public string key;
		private Dictionary<string, StringItem> parameters = new Dictionary<string, StringItem>();

		public LocalizedStringItem(string sheet, string key, Effect effect = Effect.NoEffect) : base(effect)
		{
			this.sheet = sheet;
			this.key = key;
		}

		public void SetParameter(string name, StringItem value)
		{
			parameters[name] = value;
		}

		protected override string Text
		{
			get { throw new NotImplementedException(); }
		}
	}

	private static bool _loadingFinished;
	public static bool loadingFinished
	{
		get { return _loadingFinished; }
	}

	private static LocaleIndex _currentIndex;
	public static LocaleIndex currentIndex
	{
		get { return _currentIndex; }
	}

	public void ChangeLanguage(Locale locale)
	{
		throw new NotImplementedException();
	}

	public void ForceWebReload(Action onFinished)
	{
		throw new NotImplementedException();
	}
}
