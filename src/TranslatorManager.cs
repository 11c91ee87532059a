/*
 * Loads the translations JSON on the first GetText call into a dictionary keyed by id, and from
 * then on picks the Spanish or English string by AppManager's language.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the app's texts by id in AppManager's current language, read once from Resources/translations.
/// </summary>
public class TranslatorManager : Singleton<TranslatorManager>
{
	[Serializable]
	private class Translation
	{
		public int id;
		public string spanish;
		public string english;
	}

	[Serializable]
	private class Translations
	{
		public Translation[] texts;
	}

	private Dictionary<int, Translation> texts;

	public string GetText (int id)
	{
		if (texts == null) {
			texts = new Dictionary<int, Translation> ();
			TextAsset txt = Resources.Load ("translations") as TextAsset;
			foreach (Translation t in JsonUtility.FromJson<Translations> (txt.text).texts) {
				// Assigning by index means a later entry with a duplicate id replaces an earlier
				// one instead of throwing.
				texts [t.id] = t;
			}
		}
		if (Singleton<AppManager>.Instance.ActualLanguage == AppManager.Language.Spanish) {
			// An id missing from the file throws KeyNotFoundException.
			return texts [id].spanish;
		}
		return texts [id].english;
	}
}
