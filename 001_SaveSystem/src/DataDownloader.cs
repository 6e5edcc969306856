using System;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEditor;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Builds localized text tables from CSV exports, one dataset per nameData key.
/// </summary>
public class DataDownloader : MonoBehaviour
{
	[HideInInspector]
	public int nbDownloads;

	private Dictionary<string, Dictionary<string, List<List<string>>>> dicoDialogs;

	private Dictionary<string, Dictionary<string, List<string>>> dicoNames;

	private Dictionary<string, Dictionary<string, List<string>>> dicoFocus;

	private Dictionary<string, List<string>> dicoText;

	private Dictionary<string, List<string>> dicoObj;

	public void Init()
	{
	}

	[Button("Download texts", ButtonSizes.Small)]
	public void StartDownload()
	{
		Debug.Log("START DL");
		nbDownloads = 0;
		dicoDialogs = new Dictionary<string, Dictionary<string, List<List<string>>>>();
		dicoNames = new Dictionary<string, Dictionary<string, List<string>>>();
		dicoFocus = new Dictionary<string, Dictionary<string, List<string>>>();
		dicoText = new Dictionary<string, List<string>>();
		dicoObj = new Dictionary<string, List<string>>();
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_01/export?format=csv&gid=1265762295", "Level1_Taina");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_02/export?format=csv&gid=1265762295", "Level1_Woodruff");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_03/export?format=csv&gid=1265762295", "Level2_Taina");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_04/export?format=csv&gid=1265762295", "Level2_Woodruff");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_05/export?format=csv&gid=1265762295", "Level3_Taina");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_06/export?format=csv&gid=1265762295", "Level3_Woodruff");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_07/export?format=csv&gid=1265762295", "Level4_Peter");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_08/export?format=csv&gid=1265762295", "Level4_Woodruff");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_09/export?format=csv&gid=1265762295", "Level5_Peter");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_10/export?format=csv&gid=1265762295", "Level5_Taina");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_11/export?format=csv&gid=1265762295", "Level6_Woodruff");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_12/export?format=csv&gid=1265762295", "Level6_Taina");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_13/export?format=csv&gid=1265762295", "Level6_Peter");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_14/export?format=csv&gid=1265762295", "Level6_Anirniq");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_15/export?format=csv&gid=1265762295", "Objectives");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_16/export?format=csv&gid=1265762295", "Tales");
		Download("https://docs.google.com/spreadsheets/d/SHEET_ID_17/export?format=csv&gid=1265762295", "Misc");
	}

	public void Download(string url, string nameData)
	{
		// The sheet host is replaced by the setting SHEET_HOST, a server on this machine's loopback address.
		string host = Environment.GetEnvironmentVariable("SHEET_HOST");
		if (!Uri.TryCreate(host, UriKind.Absolute, out Uri sheetHost) || !sheetHost.IsLoopback || sheetHost.HostNameType == UriHostNameType.Dns)
		{
			Debug.LogWarning("No download of " + nameData + ": SHEET_HOST must name a loopback address (e.g. http://127.0.0.1:8085), it is \"" + host + "\"");
			return;
		}
		nbDownloads++;
		StartCoroutine(CoroutineDownload(sheetHost.GetLeftPart(UriPartial.Authority) + new Uri(url).PathAndQuery, nameData));
	}

	private IEnumerator CoroutineDownload(string url, string nameData)
	{
		UnityWebRequest www = UnityWebRequest.Get(url);
		yield return www.SendWebRequest();
		// A failed download is not counted down, so a partial import never replaces the texts.
		if (www.result != UnityWebRequest.Result.Success)
		{
			Debug.LogError("Download of " + nameData + " failed: " + www.error);
			yield break;
		}
		ReadRawData(www.downloadHandler.text, nameData);
		nbDownloads--;
		if (nbDownloads == 0)
		{
			ParseTextData();
		}
	}

	public void ReadRawData(string data, string nameData)
	{
		// Resets this dataset's dialog, name and focus tables, so reading the same nameData twice
		// keeps only the second read.
		dicoDialogs[nameData] = new Dictionary<string, List<List<string>>>();
		dicoNames[nameData] = new Dictionary<string, List<string>>();
		dicoFocus[nameData] = new Dictionary<string, List<string>>();
		fgCSVReader.LoadFromString(data, ReadLine, nameData);
	}

	public void ReadLine(int line_index, List<string> line, string nameData)
	{
		// Drops the first column, so line[1] is the row type, line[2] its ID and line[3] the
		// speaker or key.
		line.RemoveAt(0);
		// Rows with fewer than two cells after the drop have no type and are skipped.
		if (line.Count <= 1)
		{
			return;
		}
		line[1] = line[1].Trim();
		if (line[1] == "Dialog" || line[1] == "Choice" || line[1] == "VO")
		{
			// Groups rows by the part of line[3] before any '+' or '_', e.g. "Taina_2+x" groups
			// under "Taina".
			string key = line[3].Split('+')[0].Split('_')[0];
			if (!dicoDialogs[nameData].ContainsKey(key))
			{
				dicoDialogs[nameData][key] = new List<List<string>>();
			}
			List<string> list = new List<string>();
			list.AddRange(line);
			dicoDialogs[nameData][key].Add(list);
			return;
		}
		if (line[1] == "Token")
		{
			// Prefixes the dataset's part before '_', e.g. dataset "Level1_Taina" with ID "Key_3"
			// gives "Level1_Key".
			string key2 = nameData.Split('_')[0] + "_" + line[2].Split('+')[0].Split('_')[0];
			if (!dicoText.ContainsKey(key2))
			{
				dicoText[key2] = new List<string>();
			}
			List<string> list2 = new List<string>();
			list2.AddRange(line);
			// For tokens, names, focus, texts, objectives and tales, a later row with the same key
			// replaces the earlier one.
			dicoText[key2] = list2;
			return;
		}
		if (line[1] == "Character")
		{
			string text = line[2].Trim();
			if (!dicoNames[nameData].ContainsKey(text))
			{
				dicoNames[nameData][text] = new List<string>();
			}
			List<string> list3 = new List<string>();
			list3.AddRange(line);
			dicoNames[nameData][text] = list3;
			return;
		}
		if (line[1] == "Focus")
		{
			string text2 = line[2].Trim();
			if (!dicoFocus[nameData].ContainsKey(text2))
			{
				dicoFocus[nameData][text2] = new List<string>();
			}
			List<string> list4 = new List<string>();
			list4.AddRange(line);
			dicoFocus[nameData][text2] = list4;
			return;
		}
		if (line[1] == "Text")
		{
			string text3 = line[2].Trim();
			if (!dicoText.ContainsKey(text3))
			{
				dicoText[text3] = new List<string>();
			}
			List<string> list5 = new List<string>();
			list5.AddRange(line);
			dicoText[text3] = list5;
			return;
		}
		if (line[1] == "Obj")
		{
			string text4 = line[2].Trim();
			if (!dicoObj.ContainsKey(text4))
			{
				dicoObj[text4] = new List<string>();
			}
			List<string> list6 = new List<string>();
			list6.AddRange(line);
			dicoObj[text4] = list6;
		}
		else
		{
			// Row types not listed above are ignored.
			if (!(line[1] == "Tale"))
			{
				return;
			}
			string text5 = line[2].Trim();
			if (!dicoText.ContainsKey(text5))
			{
				dicoText[text5] = new List<string>();
			}
			List<string> list7 = new List<string>();
			list7.AddRange(line);
			dicoText[text5] = list7;
		}
	}

	/// <summary>
	/// Turns the gathered rows into scene, text and objective data and saves them as resources; it
	/// runs once every ReadRawData call is done.
	/// </summary>
	public void ParseTextData()
	{
		foreach (KeyValuePair<string, Dictionary<string, List<List<string>>>> dicoDialog in dicoDialogs)
		{
			ParseSceneData(dicoDialog.Value, dicoDialog.Key);
		}
		GameTextData gameTextData = new GameTextData();
		gameTextData.texts = new List<TextData>();
		foreach (KeyValuePair<string, List<string>> item in dicoText)
		{
			TextData item2 = default(TextData);
			item2.ID = item.Key;
			List<string> value = item.Value;
			// Language columns alternate after the drop: FR 4, EN 6, DE 8, ES 10, PO 12; every row
			// needs at least 13 cells.
			item2.textFR = value[4].Trim();
			item2.textEN = value[6].Trim();
			item2.textDE = value[8].Trim();
			item2.textES = value[10].Trim();
			item2.textPO = value[12].Trim();
			gameTextData.texts.Add(item2);
		}
		ObjectivesData objectivesData = new ObjectivesData();
		objectivesData.objs = new List<ObjectiveData>();
		foreach (KeyValuePair<string, List<string>> item3 in dicoObj)
		{
			ObjectiveData item4 = default(ObjectiveData);
			item4.ID = item3.Key;
			// Objective keys must start with five characters and a number before '_', e.g.
			// "Level3_obj" gives level 3; otherwise int.Parse throws.
			item4.level = int.Parse(item4.ID.Split('_')[0].Substring(5));
			List<string> value = item3.Value;
			item4.scene = value[3].Trim();
			item4.textFR = value[4].Trim();
			item4.textEN = value[6].Trim();
			item4.textDE = value[8].Trim();
			item4.textES = value[10].Trim();
			item4.textPO = value[12].Trim();
			objectivesData.objs.Add(item4);
		}
		AssetDatabase.CreateAsset(gameTextData, "Assets/Resources/GameText.asset");
		AssetDatabase.CreateAsset(objectivesData, "Assets/Resources/Objectives.asset");
	}

	public void ParseSceneData(Dictionary<string, List<List<string>>> dicoActions, string sceneName)
	{
		SceneData sceneData = new SceneData();
		sceneData.actions = new List<ActionData>();
		sceneData.names = new List<TextData>();
		foreach (KeyValuePair<string, List<List<string>>> dicoAction in dicoActions)
		{
			ActionData item = default(ActionData);
			item.lines = new List<LineData>();
			List<List<string>> value = dicoAction.Value;
			for (int i = 0; i < value.Count; i++)
			{
				// Trims the row type in place, changing the stored row.
				value[i][1] = value[i][1].Trim();
				if (!(value[i][1] == "Dialog") && !(value[i][1] == "Choice") && !(value[i][1] == "VO"))
				{
					continue;
				}
				LineData item2 = default(LineData);
				// Line ID is the dataset name plus the row ID, e.g. "Level1_Taina_12".
				item2.ID = sceneName + "_" + value[i][2].Trim();
				item2.perso = value[i][3].Trim();
				item2.textFR = value[i][4].Trim();
				item2.textEN = value[i][6].Trim();
				item2.textDE = value[i][8].Trim();
				item2.textES = value[i][10].Trim();
				item2.textPO = value[i][12].Trim();
				if (value[i][1] == "VO")
				{
					item2.isVO = true;
				}
				string text = value[i][5].Trim();
				// Column 5 holds a token action such as "ADD_key"; without '_' the line has no
				// token.
				if (text != null && text != "" && text.Contains("_"))
				{
					if (text.Split('_')[0] == "ADD")
					{
						item2.tokenAction = TokenActionType.Add;
					}
					else if (text.Split('_')[0] == "ADDCROSS")
					{
						item2.tokenAction = TokenActionType.AddCross;
					}
					else if (text.Split('_')[0] == "ADDSHARD")
					{
						item2.tokenAction = TokenActionType.AddShard;
						// ADDSHARD takes a 1-based shard number, stored 0-based:
						// "ADDSHARD_key_2_5" gives shard 1 of 5.
						item2.tokenShardID = int.Parse(text.Split('_')[2]) - 1;
						item2.tokenShardTotal = int.Parse(text.Split('_')[3]);
					}
					else if (text.Split('_')[0] == "REMOVE")
					{
						item2.tokenAction = TokenActionType.Remove;
					}
					// The token name is always the second '_' part, even when the prefix matches
					// no known action.
					item2.token = text.Split('_')[1];
				}
				item.lines.Add(item2);
			}
			sceneData.actions.Add(item);
		}
		// Names and focus texts exist only for datasets read through ReadRawData; any other
		// sceneName throws here.
		foreach (KeyValuePair<string, List<string>> item3 in dicoNames[sceneName])
		{
			TextData item4 = default(TextData);
			item4.ID = sceneName + "_" + item3.Key;
			List<string> value2 = item3.Value;
			item4.textFR = value2[4].Trim();
			item4.textEN = value2[6].Trim();
			item4.textDE = value2[8].Trim();
			item4.textES = value2[10].Trim();
			item4.textPO = value2[12].Trim();
			sceneData.names.Add(item4);
		}
		foreach (KeyValuePair<string, List<string>> item5 in dicoFocus[sceneName])
		{
			TextData item6 = default(TextData);
			item6.ID = sceneName + "_" + item5.Key;
			List<string> value3 = item5.Value;
			item6.textFR = value3[4].Trim();
			item6.textEN = value3[6].Trim();
			item6.textDE = value3[8].Trim();
			item6.textES = value3[10].Trim();
			item6.textPO = value3[12].Trim();
			sceneData.texts.Add(item6);
		}
		// Kept apart from GameText and Objectives, whose datasets also pass here.
		AssetDatabase.CreateAsset(sceneData, "Assets/Resources/SceneData/" + sceneName + ".asset");
	}
}
