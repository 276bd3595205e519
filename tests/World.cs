using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine and a PlayerPrefs file of its own.
public abstract class World
{
	protected World()
	{
		Engine.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "shark-prefs-" + Guid.NewGuid() + ".txt");
	}

	protected static void Run(float seconds) { Engine.Run(seconds); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<UILabel>(name).text; }
	protected static void Click(string name) { Find(name).SendMessage("OnClick"); }
	protected static void Press(string name, bool pressed) { Find(name).SendMessage("OnPress", pressed); }
	protected static bool Shown(string name) { return Find(name).transform.localPosition.x == 0; }

	// The start, as far as the lobby on screen.
	protected static void Lobby()
	{
		Scenes.Start();
		Run(0.2f);
	}

	// The start, through the lobby's Go and the loading scene into a started game; the spawner
	// spawns nothing unless a setup says otherwise.
	protected static GameObject Game(Action<ObjSpawner> setup = null)
	{
		Lobby();
		Click("btn_go");
		while (Application.loadedLevelName != "3_game") Engine.Step();
		(setup ?? (spawner => spawner.maxObjCount = 0))(UnityEngine.Object.FindObjectOfType<ObjSpawner>());
		Engine.Step();
		return Find("player");
	}

	// A copy of the game's prefab of that creature (0 eatable fish, 1 hostile fish, 2 jellyfish,
	// 3 boat, 4 swimmer).
	protected static GameObject Spawn(int creature, Vector3 position, float yaw = 0)
	{
		var prefab = UnityEngine.Object.FindObjectOfType<ObjSpawner>().spawnObjInfos[creature].prefab;
		return (GameObject)UnityEngine.Object.Instantiate(prefab, position, Quaternion.Euler(0, yaw, 0));
	}

	protected static Vector3 Mouth() { return Find("pos_mouth").transform.position; }
}
