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
}
