using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the game's texts for the current language and looks keys up in them. The texts ship as a
/// tab-separated table: sheet, key, then one column per locale ("en-GB").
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
			get
			{
				string text = texts[sheet + "/" + key];
				foreach(KeyValuePair<string, StringItem> parameter in parameters)
				{
					text = text.Replace("{" + parameter.Key + "}", parameter.Value.Value);
				}
				return text;
			}
		}
	}

	private const string DATA_PATH = "Data/Localization.txt";

	/// <summary>
	/// Where ForceWebReload gets the texts: a local copy standing in for the web localizer's data.
	/// </summary>
	[SerializeField]
	private string webDataPath = DATA_PATH;

	private static string[][] rows;
	private static Dictionary<string, string> texts;

	public static bool loadingFinished { get; private set; }

	private static Locale currentLocale;

	public static LocaleIndex currentIndex { get; private set; }

	private void Awake()
	{
		Load(DATA_PATH);
		ChangeLanguage(currentIndex.environmentLocale);
		loadingFinished = true;
	}

	/// <summary>
	/// Reads the table; the environment's locale is the one of the system's language, else the first.
	/// </summary>
	private static void Load(string path)
	{
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, path));
		rows = new string[lines.Length][];
		for(int i = 0; i < lines.Length; i++)
		{
			rows[i] = lines[i].Split('\t');
		}

		LocaleIndex index = new LocaleIndex();
		index.locales = new List<Locale>();
		for(int column = 2; column < rows[0].Length; column++)
		{
			string[] parts = rows[0][column].Split('-');
			index.locales.Add(new Locale { language = parts[0], country = parts[1] });
		}
		string systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		index.environmentLocale = index.locales.Find(l => l.language == systemLanguage) ?? index.locales[0];
		currentIndex = index;
	}

	/// <summary>
	/// Labels show the new language at once, since items look their text up when read.
	/// </summary>
	public void ChangeLanguage(Locale locale)
	{
		int column = 2 + currentIndex.locales.FindIndex(l => l.language == locale.language && l.country == locale.country);
		texts = new Dictionary<string, string>();
		for(int i = 1; i < rows.Length; i++)
		{
			texts[rows[i][0] + "/" + rows[i][1]] = rows[i][column];
		}
		currentLocale = locale;
	}

	/// <summary>
	/// Loads the texts again from webDataPath and keeps the current language.
	/// </summary>
	public void ForceWebReload(Action onFinished)
	{
		loadingFinished = false;
		Load(webDataPath);
		ChangeLanguage(currentLocale);
		loadingFinished = true;
		if(onFinished != null)
		{
			onFinished();
		}
	}
}
