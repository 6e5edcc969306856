/*
 * Builds lookup tables of game text by ID, answers queries against them, and converts between
 * languages and integer ids. Init fills the line, name and focus tables from the current level's
 * scene data, and the text and objective tables from the GameText and Objectives resources. When
 * an ID is absent, the getters answer from an object built from "MISSING" values. The language
 * methods map SystemLanguage values to their position in a fixed list of five and to native names,
 * and read loose string codes, falling back to English.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

using Object = UnityEngine.Object;

public class TextManager : MonoBehaviour
{
	[HideInInspector]
	public SystemLanguage lang = SystemLanguage.Unknown;
	[HideInInspector]
	public Dictionary<string, LineData> dicoLines;
	public Dictionary<string, TextData> dicoNames;
	public Dictionary<string, TextData> dicoFocus;
	public Dictionary<string, TextData> dicoTexts;
	public Dictionary<string, ObjectiveData> dicoObjs;


    /// <summary>
    /// The order sets each language's integer id: English 0, French 1, German 2, Spanish 3,
    /// Portuguese 4. Only Init fills it, so the language methods below need Init to have run.
    /// </summary>
    List<SystemLanguage> availableLanguages;

	public void Init()
	{
		// Each Init replaces every table, so entries from an earlier level do not carry over.
		dicoLines = new Dictionary<string, LineData>();
		dicoNames = new Dictionary<string, TextData> ();
		dicoFocus = new Dictionary<string, TextData> ();

		availableLanguages = new List<SystemLanguage>();
        availableLanguages.Add(SystemLanguage.English);
		availableLanguages.Add(SystemLanguage.French);
		availableLanguages.Add(SystemLanguage.German);
		availableLanguages.Add(SystemLanguage.Spanish);
		availableLanguages.Add(SystemLanguage.Portuguese);

		// Scene data is only read in the LEVEL state. Otherwise dicoLines, dicoNames and dicoFocus
		// stay empty, and every lookup returns "MISSING".
		if (R.@get.state == GameState.LEVEL)
		{
			foreach (SceneData sceneData in R.@get.level.listSceneData)
			{
				foreach (ActionData ad in sceneData.actions)
				{
					foreach (LineData ldata in ad.lines)
					{
						// The first entry with a given ID wins; later duplicates, even from
						// another scene, are skipped instead of making Add throw.
						if (!dicoLines.ContainsKey(ldata.ID))
							dicoLines.Add(ldata.ID, ldata);
					}
				}
				foreach (TextData td in sceneData.names)
				{
					if (!dicoNames.ContainsKey(td.ID))
						dicoNames.Add(td.ID, td);
				}

				foreach (TextData td in sceneData.texts)
				{
					if (!dicoFocus.ContainsKey(td.ID))
						dicoFocus.Add(td.ID, td);
				}
			}
		}

		dicoTexts = new Dictionary<string, TextData>();
		// Resources.Load returns null when the asset is absent, and reading texts then throws
		// here; the same holds for Objectives below.
		foreach (TextData td in Resources.Load<GameTextData>("GameText").texts)
		{
			if (!dicoTexts.ContainsKey(td.ID))
				dicoTexts.Add(td.ID, td);
		}

		dicoObjs = new Dictionary<string, ObjectiveData>();
		foreach (ObjectiveData od in Resources.Load<ObjectivesData>("Objectives").objs)
		{
			if(!dicoObjs.ContainsKey(od.ID))
				dicoObjs.Add(od.ID, od);
		}
	}

	public LineData GetLine(string id)
	{
		// Null is checked first because Dictionary.ContainsKey throws on a null key.
		if(id == null || !dicoLines.ContainsKey(id))
        {
			// A new LineData is built on each miss and never added to dicoLines.
			return new LineData("MISSING", "MISSING", "MISSING", "MISSING", "MISSING", "MISSING");
        }
		return dicoLines[id];
	}

	public string GetText(string id)
	{
		if(id == null || !dicoTexts.ContainsKey(id))
		{
			return new TextData("MISSING", "MISSING", "MISSING", "MISSING", "MISSING").GetText();
		}
		return dicoTexts[id].GetText();
	}

	public string GetIdFromTranslatedText(string textToLookFor)
	{
		string id = string.Empty;

		// Matches only the English and French fields, by exact case-sensitive comparison, taking
		// the first hit in dictionary enumeration order.
		id = dicoLines
				.Where(keyValuePair => keyValuePair.Value.textEN.Equals(textToLookFor) || keyValuePair.Value.textFR.Equals(textToLookFor))
				.Select(keyValuePair => keyValuePair.Key)
				.FirstOrDefault();

		// dicoTexts is searched only when no line matched; if neither matches, FirstOrDefault
		// yields null, not string.Empty.
		if (!string.IsNullOrEmpty(id))
			return id;

		id = dicoTexts
				.Where(keyValuePair => keyValuePair.Value.textEN.Equals(textToLookFor) || keyValuePair.Value.textFR.Equals(textToLookFor))
				.Select(keyValuePair => keyValuePair.Key)
				.FirstOrDefault();

		return id;
	}

	public string GetName(string id)
	{
		if(!dicoNames.ContainsKey(id))
		{
			return new TextData("MISSING", "MISSING", "MISSING", "MISSING", "MISSING").GetText();
		}
		else
		{
			return dicoNames[id].GetText();
		}
	}

	public string GetFocus(string id)
	{
		if(!dicoFocus.ContainsKey(id))
		{
			return new TextData("MISSING", "MISSING", "MISSING", "MISSING", "MISSING").GetText();
		}
		else
		{
			return dicoFocus[id].GetText();
		}
	}

	public string GetObj(string id)
	{
		if(!dicoObjs.ContainsKey(id))
		{
			return new ObjectiveData("MISSING", "MISSING", "MISSING", "MISSING", "MISSING").GetText();
		}
		else
		{
			return dicoObjs[id].GetText();
		}
	}

    #region language
    /// <summary>
    /// Example: a system set to Italian is not in the list, so a warning is logged and English, id
    /// 0, is used.
    /// </summary>
    SystemLanguage GetDefaultLanguage()
    {
        SystemLanguage defaultLanguage = Application.systemLanguage;

        if (availableLanguages.Contains(defaultLanguage))
        {
            return defaultLanguage;
        }
        else
        {
            Debug.LogWarning(string.Format("Language {0} is not supported. Fallback to English", defaultLanguage));
            return SystemLanguage.English;
        }
    }

    public SystemLanguage GetLanguageFromId(int languageId)
    {
        // An id outside 0 to 4 makes the list indexer throw ArgumentOutOfRangeException.
        return availableLanguages[languageId];
    }

    public int GetIdFromLanguage(SystemLanguage language)
    {
        // Returns -1 for a language not in the list.
        return availableLanguages.IndexOf(language);
    }

    public int GetDefaultLanguageId()
    {
        return GetIdFromLanguage(GetDefaultLanguage());
    }

    /// <summary>
    /// Gives the five native names in id order, so an index into this array is also a language id.
    /// </summary>
    public string[] GetAvailableLanguagesStringArray()
    {
        return availableLanguages
                                .Select(GetLanguageOnItsOwnLanguage)
                                .ToArray();
    }

    string GetLanguageOnItsOwnLanguage(SystemLanguage lang)
    {
        Dictionary<SystemLanguage, string> languages = new Dictionary<SystemLanguage, string>
    {
        { SystemLanguage.English,    "English"    },
        { SystemLanguage.French,     "Français"   },
        { SystemLanguage.German,     "Deutsch"    },
        { SystemLanguage.Spanish,    "Español"    },
        { SystemLanguage.Portuguese, "Português"  },
    };

        if (languages.TryGetValue(lang, out string languageName))
            return languageName;
        else
            return "unknown";
    }

    public SystemLanguage GetLanguageFromString(string langStr)
    {
        // Matching is case-sensitive on the listed spellings only; anything else, such as
        // "ENGLISH" or "it", falls back to English.
        switch (langStr)
        {
            case "english":
            case "English":
            case "en":
            case "En":
            case "EN":
                return SystemLanguage.English;
            case "french":
            case "French":
            case "fr":
            case "Fr":
            case "FR":
                return SystemLanguage.French;
            case "german":
            case "German":
            case "Deutsch":
            case "de":
            case "De":
            case "DE":
                return SystemLanguage.German;
            case "spanish":
            case "Spanish":
            case "es":
            case "Es":
            case "ES":
                return SystemLanguage.Spanish;
            case "portuguese":
            case "Portuguese":
            case "pt":
            case "Pt":
            case "PT":
                return SystemLanguage.Portuguese;
            default:
                return SystemLanguage.English;
        }
    }
    #endregion
}
