/*
 * Imports CSV sheets from a local server into the game's texts and checks that only a loopback
 * sheet host is used. Sheets writes the numbered CSV files, FreePort picks a port, and Download
 * boots the main menu and steps frames until a condition on the DataDownloader holds. Each test
 * sets SHEET_HOST and clears it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ImportTests
{
	// One CSV per sheet ID that DataDownloader.StartDownload asks for; columns after the first: type, ID,
	// speaker or key, FR, token action, EN, -, DE, -, ES, -, PO.
	static string Sheets(Dictionary<int, string> sheets)
	{
		// Files go in a sheets folder of fresh folders, named SHEET_ID_01 to SHEET_ID_17; a sheet
		// ID absent from the dictionary gets no file.
		string dir = MainMenuBoot.FreshFolders();
		string folder = Path.Combine(dir, "sheets");
		Directory.CreateDirectory(folder);
		for (int i = 1; i <= 17; i++)
			if (sheets.TryGetValue(i, out string csv)) File.WriteAllText(Path.Combine(folder, "SHEET_ID_" + i.ToString("00") + ".csv"), csv);
		return folder;
	}

	static int FreePort()
	{
		// Port 0 lets the system pick a free loopback port, and the listener stops at once so the
		// sheet server can bind that port.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static DataDownloader Download(Func<DataDownloader, bool> done)
	{
		TestLevel.Boot(GameState.MAINMENU);
		// What the inspector's button runs on the component of the scene's boot object.
		DataDownloader data = GameObject.Find("Main").GetComponent<DataDownloader>();
		data.StartDownload();
		// At most 1000 frames of 1/30 s, each with 10 ms of real time, pass before the downloader
		// is returned, whether or not done holds.
		for (int i = 0; i < 1000 && !done(data); i++)
		{
			Engine.Step(1f / 30f);
			Thread.Sleep(10);
		}
		return data;
	}

	[Fact]
	public void SheetsServedOnThisMachineComeBackFromTheTextManager()
	{
		Engine.Reset();
		var sheets = new Dictionary<int, string>();
		for (int i = 1; i <= 17; i++) sheets[i] = "";
		// The quoted "Hello, you" stays one field, and the token column ADD_Key comes back as an
		// Add action on the token Key.
		sheets[1] = ",,Type,ID,Perso,FR,Token,EN,,DE,,ES,,PO\n"
			+ ",,Character,Taina,,Taïna,,Taina,,Taina,,Taina,,Taina\n"
			+ ",,Dialog,12,Taina_2,Bonjour,ADD_Key,\"Hello, you\",,Hallo,,Hola,,Olá\n"
			+ ",,Focus,Book,,Un livre,,A book,,Ein Buch,,Un libro,,Um livro\n";
		sheets[15] = ",,Obj,Level1_obj,Harbour,Trouver la clé,,Find the key,,Den Schlüssel finden,,Buscar la llave,,Encontrar a chave\n";
		sheets[17] = ",,Text,MainMenu_ButtonStart,,Commencer,,Start,,Starten,,Empezar,,Começar\n";
		using (var server = new SheetServer.SheetServer(Sheets(sheets), FreePort()))
		{
			Environment.SetEnvironmentVariable("SHEET_HOST", server.Address);
			Assert.Equal(0, Download(d => d.nbDownloads == 0).nbDownloads);
		}
		Environment.SetEnvironmentVariable("SHEET_HOST", null);

		// A second, fresh boot reads the imported texts back, with language 1 giving the French
		// column.
		Engine.Reset();
		TestLevel.Boot(GameState.MAINMENU);
		R.get.settings.SetAndApplyLanguage(1);
		Assert.Equal("Commencer", R.get.textManager.GetText("MainMenu_ButtonStart"));
		Assert.Equal("Trouver la clé", R.get.textManager.GetObj("Level1_obj"));

		// A level's scene data list holds the imported scene data.
		R.get.state = GameState.LEVEL;
		R.get.level = new GameObject("Level").AddComponent<Level>();
		R.get.level.listSceneData = new List<SceneData> { Resources.Load<SceneData>("SceneData/Level1_Taina") };
		R.get.textManager.Init();
		R.get.settings.SetAndApplyLanguage(0);
		// Sheet 1's dialog row 12 is read through the Level1_Taina scene data as Level1_Taina_12,
		// and language 0 gives the English column.
		LineData line = R.get.textManager.GetLine("Level1_Taina_12");
		Assert.Equal("Hello, you", line.GetText());
		Assert.Equal(TokenActionType.Add, line.tokenAction);
		Assert.Equal("Key", line.token);
		Assert.Equal("Taina", R.get.textManager.GetName("Level1_Taina_Taina"));
		Assert.Equal("A book", R.get.textManager.GetFocus("Level1_Taina_Book"));
	}

	[Fact]
	public void NothingIsDownloadedWithoutALoopbackSheetHostNorReplacedWhenASheetIsMissing()
	{
		Engine.Reset();
		var logs = new List<string>();
		Debug.logged = (type, text) => logs.Add(text);
		try
		{
			string folder = Sheets(new Dictionary<int, string> { [17] = ",,Text,MainMenu_ButtonStart,,Commencer,,Start,,Starten,,Empezar,,Começar\n" });
			string gameText = Path.Combine(Environment.GetEnvironmentVariable("RESOURCES_PATH"), "GameText.json");
			string before = File.ReadAllText(gameText);
			// Unset, a non-loopback address and the name localhost are each refused with the same
			// log line and no download.
			foreach (string host in new[] { null, "http://192.0.2.1:8085", "http://localhost:8085" })
			{
				Environment.SetEnvironmentVariable("SHEET_HOST", host);
				Assert.Equal(0, Download(d => true).nbDownloads);
				Assert.Contains(logs, l => l.Contains("SHEET_HOST must name a loopback address"));
				logs.Clear();
				Engine.Reset();
			}

			using (var server = new SheetServer.SheetServer(folder, FreePort()))
			{
				Environment.SetEnvironmentVariable("SHEET_HOST", server.Address);
				// Only sheet 17 is served, so the other 16 requests each log a failure, and the
				// saved GameText.json must come out unchanged.
				Assert.Equal(16, Download(d => d.nbDownloads == 16 && logs.Count(l => l.Contains(" failed: ")) == 16).nbDownloads);
			}
			Assert.Contains(logs, l => l.StartsWith("Download of Level1_Taina failed"));
			Assert.Equal(before, File.ReadAllText(gameText));
		}
		finally
		{
			Debug.logged = null;
			Environment.SetEnvironmentVariable("SHEET_HOST", null);
		}
	}
}
