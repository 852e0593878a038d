// The start: plays the host's part. It builds the scenes, feeds touches and frames, and prints
// what the game's scripts computed at each step of a short walk through the game.
using System;
using System.Linq;
using StandIn;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		static void Say(string line) => Console.WriteLine(line);

		static string Zeds => EncryptedPlayerPrefs.GetInt("ZEDS").ToString();
		static string Fuel => EncryptedPlayerPrefs.GetFloat("FUEL").ToString();

		/// <summary>
		/// The prefs file and the scene builders are set up before the first Load, which builds the
		/// named scene through what RegisterAll put in place.
		/// </summary>
		public static void Main()
		{
			Host.Reset(1);
			Host.Echo = Environment.GetEnvironmentVariable("ECHO") != null;
			Host.PrefsFile("example.prefs");
			Scenes.RegisterAll();

			// Read before any scene loads, so it tells whether FIRST_LAUNCH was still zero when
			// the walk began, which decides the wording printed in step 1.
			bool first = EncryptedPlayerPrefs.GetInt("FIRST_LAUNCH") == 0;
			Host.Load("sSplash");
			// One frame after each Load or tap lets the scene's scripts run before the next button
			// is looked up or the scene name is read.
			Host.Step();
			Scenes.Tap(GameObject.Find("button_Later"));
			Host.Step();
			Say($"0. sSplash: tap \"later\" -> {Host.Scene}");
			Say($"1. {Host.Scene}: {(first ? "first launch, defaults written" : "not the first launch, defaults kept")}; zeds {Zeds}, fuel {Fuel}, music playing: {GameObject.Find("MUSIC_BG").GetComponent<AudioSource>().isPlaying}");
			Scenes.Tap(GameObject.Find("button_Play"));
			Host.Step();
			Say($"   tap Play -> {Host.Scene}");

			Say($"2. {Host.Scene}: zeds drawn {Scenes.Shown(GameObject.Find("zeds"))}; stop perk {Scenes.Shown(GameObject.Find("U11"))} s, cooldown {Scenes.Shown(GameObject.Find("U12"))}:{Scenes.Shown(GameObject.Find("U12_seconds"))}, cost {Scenes.Shown(GameObject.Find("UZ11"))}; garage times {string.Join(" ", new[] { "U31", "U32", "U33", "U34" }.Select(n => Scenes.Shown(GameObject.Find(n))))}");
			// At most two rounds. A buy that keeps the walk in sUpgrades ends the loop. A buy that
			// leaves it taps rate us for zeds, goes back, and tries once more.
			for (int round = 0; round < 2; round++)
			{
				Scenes.Tap(GameObject.Find("button_U1"));
				Host.Run(1.1f);
				Say($"   tap upgrade 1 -> its dialog slides in to x {GameObject.Find("dialog1").transform.position.x}");
				// Cost and zeds are read before the tap, so the message shows them as they were
				// before the purchase.
				int cost = EncryptedPlayerPrefs.GetInt("UZ11"), zeds = EncryptedPlayerPrefs.GetInt("ZEDS");
				Scenes.Tap(GameObject.Find("button_UP11"));
				Host.Step();
				if (Host.Scene == "sUpgrades")
				{
					Say($"   buy the stop perk for {cost} -> stop perk {EncryptedPlayerPrefs.GetInt("U11")} s, zeds {Zeds} (drawn {Scenes.Shown(GameObject.Find("zeds"))})");
					Scenes.Tap(GameObject.Find("button_OK"));
					Host.Run(1.1f);
					break;
				}
				Say($"   buy the stop perk for {cost} with {zeds} zeds -> too few: {Host.Scene}");
				Scenes.Tap(GameObject.Find("button_RateUs"));
				Host.Run(1.1f);
				Say($"   tap \"rate us\" -> URL opened: {Host.Urls.LastOrDefault() ?? "none (already used)"}; zeds {Zeds}");
				Scenes.Tap(GameObject.Find("button_Back"));
				Host.Step();
				Say($"   back -> {Host.Scene}");
			}
			string fuelBefore = Fuel;
			Scenes.Tap(GameObject.Find("button_Go"));
			Host.Step();
			// FindGameObjectsWithTag returns active objects only, so this counts the drops the
			// fuel-drop scene has switched on, found by their name prefix.
			Say($"   tap Play in sUpgrades: fuel {fuelBefore} -> {Fuel}; {Host.Scene}, {GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name.StartsWith("drop"))} drops shown");
			Host.RunUntil(() => Host.Scene == "s1", 5);
			Say($"   the last drop falls and fades -> {Host.Scene}");

			Host.Step(5);
			var tutorial = GameObject.Find("tutorial1(Clone)");
			// The cast uses the object's bool conversion, which is false when the tutorial was
			// never made or has been destroyed.
			Say($"3. {Host.Scene}: score {Scenes.Shown(GameObject.Find("score"))}, tutorial 1 shown: {(bool)tutorial}, game paused: {Time.timeScale == 0}");
			if (tutorial) Scenes.Tap(GameObject.Find("button_TutorialOK"));
			Host.Run(1);
			var car = Scenes.OnScreen();
			Say($"   {car.name} drives in at {car.transform.position}");
			// The car's name must be Car followed only by digits: Car3 gives 3, which picks
			// PathBayCar3, garageProgress3 and the U33 garage time.
			int n = int.Parse(car.name.Substring(3));
			var bay = GameObject.Find("PathBayCar" + n);
			Scenes.Drag(car.transform.position, bay.transform.position);
			Say($"   draw its path through PathBayCar{n}: {GameObject.FindGameObjectsWithTag("pathBall").Length} path balls, green: {GameObject.FindGameObjectsWithTag("pathBall").All(b => b.GetComponent<Renderer>().material.color == Color.green)}");
			// The bar is built inactive, and GameObject.Find skips inactive objects, so the host's
			// lookup is used. The bar turning on marks the car parked, and turning off marks the
			// work done.
			var bar = Host.Find("garageProgress" + n);
			Host.RunUntil(() => bar.activeSelf, 10);
			Say($"   {car.name} drives into GarageCar{n}: path cleared ({GameObject.FindGameObjectsWithTag("pathBall").Length} balls), its bay is now {(GameObject.Find("PathBayCar" + n + "Busy") ? "busy" : "free")}, the progress bar grows");
			Host.RunUntil(() => !bar.activeSelf, 30);
			Host.Step(3);
			tutorial = GameObject.Find("tutorial2(Clone)");
			Say($"   after {EncryptedPlayerPrefs.GetInt("U3" + n)} s it turns round and stops at the garage exit; tutorial 2 shown: {(bool)tutorial}");
			if (tutorial) Scenes.Tap(GameObject.Find("button_TutorialOK"));
			Host.Step();
			// Dragging straight down to z -9.8 keeps the car's x and ends near the bottom edge of
			// the top-down view, whose half-height is 10.
			Scenes.Drag(car.transform.position, new Vector3(car.transform.position.x, 0, -9.8f));
			// A destroyed object tests false, so this waits up to 15 for the car to be removed.
			Host.RunUntil(() => !car, 15);
			Say($"   draw it out of the screen: {(car ? "still there" : "it leaves")}, score {Scenes.Shown(GameObject.Find("score"))}, coins {GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "ZedCoin(Clone)")}");

			var cars = Scenes.Crash();
			Say($"4. {cars[0].name} and {cars[1].name} are on the road; draw {cars[0].name} into {cars[1].name}");
			// SCORE is read with plain PlayerPrefs, while zeds and best score come from the
			// encrypted store.
			Say($"   crash: game over, score {PlayerPrefs.GetInt("SCORE")} saved, zeds {Zeds}, best {EncryptedPlayerPrefs.GetInt("BEST_SCORE")}; analytics events: {string.Join(", ", Host.Events.Select(e => e.name))}");
			Host.RunUntil(() => GameObject.Find("GameOver(Clone)"), 5);
			Host.Step(2);
			// Counts log lines carrying the ads prefix, to show how many ads the game over asked
			// for.
			Say($"   ads asked: {Host.Log.Count(l => l.StartsWith("Ads stand-in"))}; the game-over screen shows score {Scenes.Shown(GameObject.Find("lastScore"))}, best {Scenes.Shown(GameObject.Find("bestScore"))}, next rank at {Scenes.Shown(GameObject.Find("nextRankAt"))}");
			Scenes.Tap(GameObject.Find("button_GameOverContinue"));
			Host.Step(2);
			Say($"   continue -> {Host.Scene}, zeds drawn {Scenes.Shown(GameObject.Find("zeds"))}");
		}
	}
}
