using System;
using System.IO;
using Cinemachine;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Boots a scene through R as the engine does, and builds the small level that a level boot looks up:
/// the level script, its scenes with their plans and the named objects that the code asks for, and the
/// sounds and camera parts that the managers need. The stand-in's placeholders supply every other object.
/// </summary>
public static class TestLevel
{
	/// <summary>A fresh persistent-data folder, with a Resources folder holding the given texts and objectives (JSON items).</summary>
	public static string Folders(string texts = "", string objectives = "")
	{
		string dir = Directory.CreateTempSubdirectory("game-").FullName;
		string resources = Directory.CreateDirectory(Path.Combine(dir, "Resources")).FullName;
		File.WriteAllText(Path.Combine(resources, "GameText.json"), "{ \"texts\": [" + texts + "] }");
		File.WriteAllText(Path.Combine(resources, "Objectives.json"), "{ \"objs\": [" + objectives + "] }");
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
		Environment.SetEnvironmentVariable("RESOURCES_PATH", resources);
		return dir;
	}

	public static R Boot(GameState state, Action<GameObject> beforeWake = null)
	{
		GameObject main = Engine.CreateSceneObject("Main");
		main.SetActive(false);
		main.AddComponent<Main>();
		R r = main.AddComponent<R>();
		r.state = state;
		beforeWake?.Invoke(main);
		main.SetActive(true);
		return r;
	}

	/// <summary>Makes the level object with its script; boot it with BootLevel once its scenes are added.</summary>
	public static TLevel MakeLevel<TLevel>() where TLevel : Level
	{
		return Engine.CreateSceneObject("Level").AddComponent<TLevel>();
	}

	/// <summary>Adds a scene with the given number of plans, its gradient on the map, and objects "Name" of the given types under Objects.</summary>
	public static TScene AddScene<TScene>(Level level, int plans, params (string name, Type type)[] objects) where TScene : Scene
	{
		GameObject go = Engine.CreateSceneObject(typeof(TScene).Name, level.transform);
		TScene scene = go.AddComponent<TScene>();
		scene.listTransformMap.Add(new FogSphereData());
		for (int i = 0; i < plans; i++)
			Engine.CreateSceneObject("Plan" + i, go.transform.Find("Plans")).AddComponent<Plan>();
		Engine.CreateSceneObject(go.name, level.transform.Find("Map/Gradients")).AddComponent<SpriteRenderer>();
		foreach (var (name, type) in objects)
		{
			Component c = Engine.CreateSceneObject(name, go.transform.Find("Objects")).AddComponent(type);
			if (c is InteractiveObject interactive)
				interactive.name = name;
			if (c is InteractiveCharacter character)
			{
				character.names.Add(name);
				character.portraits.Add(new Sprite());
				Engine.CreateSceneObject("Model", c.transform).AddComponent<Animator>();
				c.transform.Find("Model").gameObject.AddComponent<SkinnedMeshRenderer>();
			}
		}
		return scene;
	}

	static readonly string[] sounds =
	{
		"ClickMap", "EnterMap", "EnterMindMode", "EnterObjMenu", "LoopMap", "LoopMindMode", "LoopObjMenu",
		"UnlockToken1", "UnlockToken2", "UnlockToken3", "UnlockTokenShard1", "UnlockTokenShard2",
		"NewDialog1", "NewDialog2", "NewDialog3", "NewDialog4", "NewDialog5", "NewDialog6",
	};

	public static R BootLevel()
	{
		PostProcessProfile profile = GameObject.Find("PostProcessing").GetComponent<PostProcessVolume>().profile;
		profile.settings.Add(ScriptableObject.CreateInstance<ChromaticAberration>());
		profile.settings.Add(ScriptableObject.CreateInstance<DepthOfField>());
		GameObject.Find("CameraManager/VirtualCam").GetComponent<CinemachineVirtualCamera>().AddCinemachineComponent<CinemachineTrackedDolly>();
		GameObject.Find("UI").GetComponent<UIManager>().dicoColor = new System.Collections.Generic.Dictionary<string, Color> { { "Base", Color.white } };
		return Boot(GameState.LEVEL, main =>
		{
			SoundManager audio = main.AddComponent<SoundManager>();
			foreach (string name in sounds)
				audio.soundAssets.Add(new SoundAsset { name = name, clip = new AudioClip { name = name }, loop = name.StartsWith("Loop") });
		});
	}
}
