// The start: plays the engine's part for the game's scenes on the stand-in from stubs/. It boots a
// scene by name (the boot object "Main" with R, Main and the state that kind of scene sets), runs
// frames of game time, feeds the input named on the command line and boots each scene the game asks for.
//
//   dotnet run --project example -- [SCENE] [--seconds N] [key:KEY@T] [click:PATH@T] ...
//   e.g. dotnet run --project example -- MainMenu --seconds 60 click:VerticalListMainMenu/ButtonStart@25 key:Escape@45
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static bool stop;

	static int Main(string[] args)
	{
		string first = "MainMenu";
		float seconds = 20f;
		var inputs = new List<(float at, string kind, string what)>();
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seconds") seconds = float.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i].StartsWith("key:") || args[i].StartsWith("click:"))
			{
				int colon = args[i].IndexOf(':'), at = args[i].LastIndexOf('@');
				if (at < 0) { Console.Error.WriteLine("input needs @TIME: " + args[i]); return 2; }
				inputs.Add((float.Parse(args[i].Substring(at + 1), CultureInfo.InvariantCulture), args[i].Substring(0, colon), args[i].Substring(colon + 1, at - colon - 1)));
			}
			else first = args[i];
		}

		Engine.sceneLoader = Boot;
		Boot(first);
		const float dt = 1f / 30f;
		while (!stop && Time.time < seconds && !Application.quitRequested)
		{
			foreach (var input in inputs.Where(x => x.at <= Time.time + dt / 2).ToList())
			{
				inputs.Remove(input);
				Console.WriteLine($"[host] {Time.time:F2}s {input.kind} {input.what}");
				if (input.kind == "key") Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), input.what));
				else Engine.Click(GameObject.Find(input.what));
			}
			Engine.Step(dt);
		}
		Console.WriteLine($"[host] stopped at {Time.time:F2}s of game time");
		return 0;
	}

	/// <summary>Starts a scene as the engine does: its boot object wakes R, which starts the managers.</summary>
	static void Boot(string scene)
	{
		string[] words = scene.Split(' ');
		GameState state;
		if (scene == "MainMenu") state = GameState.MAINMENU;
		else if (words[0] == "Cutscene") state = GameState.CUTSCENE;
		else if (words[0] == "Level") state = GameState.LEVEL;
		else { Console.WriteLine("[host] unknown scene " + scene); stop = true; return; }

		Console.WriteLine($"[host] {Time.time:F2}s booting scene \"{scene}\" ({state})");
		int failures = 0;
		Debug.logged = (type, text) => { if (type == LogType.Exception) failures++; };
		GameObject main = Engine.CreateSceneObject("Main");
		main.SetActive(false);
		main.AddComponent<Main>();
		R r = main.AddComponent<R>();
		r.state = state;
		if (state == GameState.CUTSCENE)
		{
			// The cutscene scene's script is the one named after its number, if any, with that ID; its
			// video's length is scene content: a blank video of 30 s stands in for it.
			int id = int.Parse(words[1]);
			Type type = Type.GetType("Cutscene" + id + ", Game") ?? typeof(Cutscene);
			Cutscene cutscene = (Cutscene)main.AddComponent(type);
			cutscene.ID = id;
			cutscene.duration = 30f;
		}
		main.SetActive(true);
		Debug.logged = null;
		if (failures > 0)
		{
			// What the scene's own content (its objects, characters, sounds and prefabs) would have
			// supplied is not part of the sources, and the host does not invent it.
			Console.WriteLine($"[host] scene \"{scene}\" needs content that is not in the sources (see the errors above); stopping.");
			stop = true;
		}
	}
}
