/*
 * Pulls the game's texts from a set of CSV sheets and turns them into editor assets. StartDownload
 * resets the row tables and starts one download per named dataset. Each finished download is read
 * row by row by ReadLine, which files rows by their type column into dialog, name, focus, text and
 * objective tables. A counter rises with every download started and falls with every one read, and
 * when it reaches zero ParseTextData builds a SceneData asset per dataset plus the GameText and
 * Objectives assets. It uses AssetDatabase, so it only works inside the editor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEditor;
using UnityEngine;
using UnityEngine.Networking;

public class DataDownloader : MonoBehaviour
{
	/// <summary>
	/// This counts downloads started but not yet read; ParseTextData runs when it returns to 0.
	/// </summary>
	[HideInInspector]
	public int nbDownloads;

	/// <summary>
	/// Per dataset, dialog rows are grouped under a key cut from their column 3, kept in file
	/// order.
	/// </summary>
	private Dictionary<string, Dictionary<string, List<List<string>>>> dicoDialogs;

	private Dictionary<string, Dictionary<string, List<string>>> dicoNames;

	private Dictionary<string, Dictionary<string, List<string>>> dicoFocus;

	/// <summary>
	/// This table is shared by all datasets: Text and Tale rows sit under their own ID, and Token
	/// rows under a level-prefixed ID. A repeated key keeps only the last row read.
	/// </summary>
	private Dictionary<string, List<string>> dicoText;

	private Dictionary<string, List<string>> dicoObj;

	public void Init()
	{
	}

	[Button("Download texts", ButtonSizes.Small)]
	public void StartDownload()
	{
		Debug.Log("START DL");
		// Every table is rebuilt, so a new run never mixes with rows from the previous one.
		nbDownloads = 0;
		dicoDialogs = new Dictionary<string, Dictionary<string, List<List<string>>>>();
		dicoNames = new Dictionary<string, Dictionary<string, List<string>>>();
		dicoFocus = new Dictionary<string, Dictionary<string, List<string>>>();
		dicoText = new Dictionary<string, List<string>>();
		dicoObj = new Dictionary<string, List<string>>();
		// All Download calls finish before any request completes, because each coroutine pauses at
		// its first yield. The counter therefore reaches its full value before the first
		// decrement.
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
		// Only an absolute URI whose host is a loopback IP literal is accepted. A host name is
		// refused even if it resolves to loopback, because its HostNameType is Dns.
		if (!Uri.TryCreate(host, UriKind.Absolute, out Uri sheetHost) || !sheetHost.IsLoopback || sheetHost.HostNameType == UriHostNameType.Dns)
		{
			Debug.LogWarning("No download of " + nameData + ": SHEET_HOST must name a loopback address (e.g. http://127.0.0.1:8085), it is \"" + host + "\"");
			return;
		}
		// The counter rises only when the request will really start, so a refused dataset doesn't
		// hold back ParseTextData.
		nbDownloads++;
		// Only the scheme, host and port of SHEET_HOST are kept, joined to the path and query of
		// the given URL.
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
		// Rows are read before the decrement, so the last dataset's rows are already in the tables
		// when ParseTextData runs.
		ReadRawData(www.downloadHandler.text, nameData);
		nbDownloads--;
		if (nbDownloads == 0)
		{
			ParseTextData();
		}
	}

	public void ReadRawData(string data, string nameData)
	{
		// Fresh per-dataset tables replace any from an earlier read under the same name. dicoText
		// and dicoObj are shared across datasets and are not reset here.
		dicoDialogs[nameData] = new Dictionary<string, List<List<string>>>();
		dicoNames[nameData] = new Dictionary<string, List<string>>();
		dicoFocus[nameData] = new Dictionary<string, List<string>>();
		// ReadLine is passed as the per-line callback, with nameData handed along so each row
		// lands in this dataset's tables.
		fgCSVReader.LoadFromString(data, ReadLine, nameData);
	}

	public void ReadLine(int line_index, List<string> line, string nameData)
	{
		// The first column is dropped. From here on, column 1 is the row type, 2 the ID, 3 the
		// speaker (dialog) or scene (objective), 4 French and 5 the token cell. Columns 6, 8, 10
		// and 12 hold English, German, Spanish and Portuguese.
		line.RemoveAt(0);
		// Rows without a type column are ignored.
		if (line.Count <= 1)
		{
			return;
		}
		line[1] = line[1].Trim();
		if (line[1] == "Dialog" || line[1] == "Choice" || line[1] == "VO")
		{
			// Dialog, Choice and VO rows are grouped by column 3, cut at the first + and then at
			// the first _; for example, "Guard_1+Extra" becomes "Guard". Each group later becomes
			// one ActionData.
			string key = line[3].Split('+')[0].Split('_')[0];
			if (!dicoDialogs[nameData].ContainsKey(key))
			{
				dicoDialogs[nameData][key] = new List<List<string>>();
			}
			List<string> row = new List<string>();
			row.AddRange(line);
			dicoDialogs[nameData][key].Add(row);
			return;
		}
		if (line[1] == "Token")
		{
			// Token IDs take the level part of the dataset name. For example, dataset "Level2_A"
			// and ID "Key_3" give "Level2_Key", which keeps tokens of different levels apart in
			// the shared dicoText.
			string tokenKey = nameData.Split('_')[0] + "_" + line[2].Split('+')[0].Split('_')[0];
			if (!dicoText.ContainsKey(tokenKey))
			{
				dicoText[tokenKey] = new List<string>();
			}
			List<string> row = new List<string>();
			row.AddRange(line);
			dicoText[tokenKey] = row;
			return;
		}
		if (line[1] == "Character")
		{
			string characterKey = line[2].Trim();
			if (!dicoNames[nameData].ContainsKey(characterKey))
			{
				dicoNames[nameData][characterKey] = new List<string>();
			}
			List<string> row = new List<string>();
			row.AddRange(line);
			dicoNames[nameData][characterKey] = row;
			return;
		}
		if (line[1] == "Focus")
		{
			string focusKey = line[2].Trim();
			if (!dicoFocus[nameData].ContainsKey(focusKey))
			{
				dicoFocus[nameData][focusKey] = new List<string>();
			}
			List<string> row = new List<string>();
			row.AddRange(line);
			dicoFocus[nameData][focusKey] = row;
			return;
		}
		if (line[1] == "Text")
		{
			string textKey = line[2].Trim();
			if (!dicoText.ContainsKey(textKey))
			{
				dicoText[textKey] = new List<string>();
			}
			List<string> row = new List<string>();
			row.AddRange(line);
			dicoText[textKey] = row;
			return;
		}
		if (line[1] == "Obj")
		{
			string objKey = line[2].Trim();
			if (!dicoObj.ContainsKey(objKey))
			{
				dicoObj[objKey] = new List<string>();
			}
			List<string> row = new List<string>();
			row.AddRange(line);
			dicoObj[objKey] = row;
		}
		else
		{
			// Any other row type is skipped; Tale rows go into dicoText just like Text rows.
			if (!(line[1] == "Tale"))
			{
				return;
			}
			string taleKey = line[2].Trim();
			if (!dicoText.ContainsKey(taleKey))
			{
				dicoText[taleKey] = new List<string>();
			}
			List<string> row = new List<string>();
			row.AddRange(line);
			dicoText[taleKey] = row;
		}
	}

	/// <summary>
	/// Turns the gathered rows into scene, text and objective data and saves them as resources; it
	/// runs once every ReadRawData call is done.
	/// </summary>
	public void ParseTextData()
	{
		// Scene assets are written first, one per dataset that went through ReadRawData.
		foreach (KeyValuePair<string, Dictionary<string, List<List<string>>>> dicoDialog in dicoDialogs)
		{
			ParseSceneData(dicoDialog.Value, dicoDialog.Key);
		}
		GameTextData gameTextData = new GameTextData();
		gameTextData.texts = new List<TextData>();
		foreach (KeyValuePair<string, List<string>> textEntry in dicoText)
		{
			TextData textData = default(TextData);
			textData.ID = textEntry.Key;
			List<string> row = textEntry.Value;
			// A row shorter than 13 cells throws ArgumentOutOfRangeException here and stops the
			// run before GameText and Objectives are written.
			textData.textFR = row[4].Trim();
			textData.textEN = row[6].Trim();
			textData.textDE = row[8].Trim();
			textData.textES = row[10].Trim();
			textData.textPO = row[12].Trim();
			gameTextData.texts.Add(textData);
		}
		ObjectivesData objectivesData = new ObjectivesData();
		objectivesData.objs = new List<ObjectiveData>();
		foreach (KeyValuePair<string, List<string>> objEntry in dicoObj)
		{
			ObjectiveData objective = default(ObjectiveData);
			objective.ID = objEntry.Key;
			// The level is taken from the ID's first part after a five-character prefix:
			// "Level4_Obj2" gives "Level4", then "4", so level 4. int.Parse throws if what remains
			// isn't a number.
			objective.level = int.Parse(objective.ID.Split('_')[0].Substring(5));
			List<string> row = objEntry.Value;
			objective.scene = row[3].Trim();
			objective.textFR = row[4].Trim();
			objective.textEN = row[6].Trim();
			objective.textDE = row[8].Trim();
			objective.textES = row[10].Trim();
			objective.textPO = row[12].Trim();
			objectivesData.objs.Add(objective);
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
			ActionData actionData = default(ActionData);
			actionData.lines = new List<LineData>();
			List<List<string>> rows = dicoAction.Value;
			for (int i = 0; i < rows.Count; i++)
			{
				rows[i][1] = rows[i][1].Trim();
				if (!(rows[i][1] == "Dialog") && !(rows[i][1] == "Choice") && !(rows[i][1] == "VO"))
				{
					continue;
				}
				LineData lineData = default(LineData);
				// Line IDs join the dataset name and column 2, so "Level1_A" and "12" give
				// "Level1_A_12".
				lineData.ID = sceneName + "_" + rows[i][2].Trim();
				lineData.perso = rows[i][3].Trim();
				lineData.textFR = rows[i][4].Trim();
				lineData.textEN = rows[i][6].Trim();
				lineData.textDE = rows[i][8].Trim();
				lineData.textES = rows[i][10].Trim();
				lineData.textPO = rows[i][12].Trim();
				if (rows[i][1] == "VO")
				{
					lineData.isVO = true;
				}
				// A token cell splits on _ into action and token, plus a 1-based shard number and
				// a total for ADDSHARD. For example, "ADDSHARD_Key_2_5" gives AddShard, shard 1,
				// total 5 and token "Key". A cell without _ leaves the token fields at their
				// defaults.
				string tokenCell = rows[i][5].Trim();
				if (tokenCell != null && tokenCell != "" && tokenCell.Contains("_"))
				{
					if (tokenCell.Split('_')[0] == "ADD")
					{
						lineData.tokenAction = TokenActionType.Add;
					}
					else if (tokenCell.Split('_')[0] == "ADDCROSS")
					{
						lineData.tokenAction = TokenActionType.AddCross;
					}
					else if (tokenCell.Split('_')[0] == "ADDSHARD")
					{
						lineData.tokenAction = TokenActionType.AddShard;
						// The shard number is stored zero-based, so the sheet's shard 1 becomes 0.
						lineData.tokenShardID = int.Parse(tokenCell.Split('_')[2]) - 1;
						lineData.tokenShardTotal = int.Parse(tokenCell.Split('_')[3]);
					}
					else if (tokenCell.Split('_')[0] == "REMOVE")
					{
						lineData.tokenAction = TokenActionType.Remove;
					}
					lineData.token = tokenCell.Split('_')[1];
				}
				actionData.lines.Add(lineData);
			}
			sceneData.actions.Add(actionData);
		}
		// ReadRawData created dicoNames and dicoFocus for this dataset, so these lookups find an
		// entry even when the dataset had no Character or Focus rows.
		foreach (KeyValuePair<string, List<string>> nameEntry in dicoNames[sceneName])
		{
			TextData nameText = default(TextData);
			nameText.ID = sceneName + "_" + nameEntry.Key;
			List<string> row = nameEntry.Value;
			nameText.textFR = row[4].Trim();
			nameText.textEN = row[6].Trim();
			nameText.textDE = row[8].Trim();
			nameText.textES = row[10].Trim();
			nameText.textPO = row[12].Trim();
			sceneData.names.Add(nameText);
		}
		foreach (KeyValuePair<string, List<string>> focusEntry in dicoFocus[sceneName])
		{
			TextData focusText = default(TextData);
			focusText.ID = sceneName + "_" + focusEntry.Key;
			List<string> row = focusEntry.Value;
			focusText.textFR = row[4].Trim();
			focusText.textEN = row[6].Trim();
			focusText.textDE = row[8].Trim();
			focusText.textES = row[10].Trim();
			focusText.textPO = row[12].Trim();
			sceneData.texts.Add(focusText);
		}
		// Kept apart from GameText and Objectives, whose datasets also pass here.
		AssetDatabase.CreateAsset(sceneData, "Assets/Resources/SceneData/" + sceneName + ".asset");
	}
}
