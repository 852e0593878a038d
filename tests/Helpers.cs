using System.Linq;
using Example;
using StandIn;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in is one static world: each test starts it anew.
static class H
{
	// A new world with the game's scenes; after a first launch (sSTART) when a scene is named.
	public static void Fresh(string scene = null)
	{
		Host.Reset();
		Host.Echo = false;
		Scenes.RegisterAll();
		if (scene == null) return;
		Host.Load("sSTART");
		Host.Step();
		if (scene != "sSTART") { Host.Load(scene); Host.Step(); }
	}

	public static GameObject F(string name) => GameObject.Find(name) ?? Host.Find(name);
	public static int I(string key) => EncryptedPlayerPrefs.GetInt(key);
	public static void Tap(string button) => Scenes.Tap(F(button));
	public static string Shown(string digits) => Scenes.Shown(F(digits));
	public static int Count(string name) => GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == name);
	public static T C<T>(string name) => F(name).GetComponent<T>();
	public static GameObject Child(string parent, string name) => F(parent).transform.Cast<Transform>().First(t => t.name == name).gameObject;

	// One object with one script, started.
	public static T Make<T>(System.Action<T> set = null) where T : Component
	{
		var c = Scenes.Obj(typeof(T).Name).Add(set);
		Host.Step();
		return c;
	}

	// The game scene after a first launch, without the first game's tutorials.
	public static manager_Scene Game(System.Action<manager_Scene> set = null)
	{
		Fresh("sSTART");
		PlayerPrefs.SetInt("TUTORIAL_1", -1);
		PlayerPrefs.SetInt("TUTORIAL_2", -1);
		Host.Load("s1");
		var scene = C<manager_Scene>("Managers");
		set?.Invoke(scene);
		Host.Step(2);
		return scene;
	}

	public static GameObject[] Cars => Scenes.Cars;
	public static GameObject[] Balls => GameObject.FindGameObjectsWithTag("pathBall");

	public static GameObject OnScreen() => Scenes.OnScreen();

	public static void Drag(GameObject car, Vector3 to) => Scenes.Drag(car.transform.position, to);
	public static Vector3 At(string name) => F(name).transform.position;

	// The game's FUEL_TIME stamp of a time some minutes ago.
	public static int Ago(int minutes) => int.Parse(System.DateTime.Now.AddMinutes(-minutes).ToString("yyMMddHHmm").Substring(1));
}

// Equal to three decimals.
class Near : System.Collections.Generic.IEqualityComparer<(float, float, float)>
{
	static bool Eq(float a, float b) => System.Math.Abs(a - b) < 1e-3f;
	public bool Equals((float, float, float) a, (float, float, float) b) => Eq(a.Item1, b.Item1) && Eq(a.Item2, b.Item2) && Eq(a.Item3, b.Item3);
	public int GetHashCode((float, float, float) v) => 0;
}

// Records the messages a script sends to its object or to Managers.
class Spy : MonoBehaviour
{
	public System.Collections.Generic.List<string> got = new System.Collections.Generic.List<string>();
	void touch() => got.Add("touch");
	void leftItems(int seconds) => got.Add("leftItems " + seconds);
	void lvlFailed() => got.Add("lvlFailed");
}
