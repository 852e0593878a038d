// The scenes the game loads, built in their plainest working form with blank sprites for the
// art (Unity scenes are not written as files here). Each builder makes the objects, names, tags,
// layers and prefabs that the scene's scripts look up.
using System;
using System.Linq;
using StandIn;
using UnityEngine;

namespace Example
{
	public static class Scenes
	{
		// Rank thresholds: the scene's 16, and the game-over screen's 17.
		public static readonly int[] Ranks = { 0, 5, 10, 20, 30, 50, 75, 100, 150, 200, 300, 400, 500, 750, 1000, 1500, 2000 };

		/// <summary>
		/// Each scene name maps to the builder Host calls on Load. s1 and s1_small share BuildGame,
		/// so both get the same layout.
		/// </summary>
		public static void RegisterAll()
		{
			Host.Register("sSplash", BuildSplash);
			Host.Register("sLoader", BuildLoader);
			Host.Register("sSTART", BuildStart);
			Host.Register("sCredits", BuildCredits);
			Host.Register("sUpgrades", BuildUpgrades);
			Host.Register("sBank", BuildBank);
			Host.Register("sFuelDrop", BuildFuelDrop);
			Host.Register("s1", BuildGame);
			Host.Register("s1_small", BuildGame);
			Host.Register("sEndOfDemo", BuildEndOfDemo);
			Host.Register("RewardedAdScene", BuildRewardedAd);
		}

		/// <summary>
		/// The parent is set first, so the position, rotation and scale that follow are local to
		/// it; Obj("max", button) therefore sits exactly on its button.
		/// </summary>
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			if (parent) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			return go;
		}

		/// <summary>
		/// Adds the component and runs the optional setter on it before returning it, so builders
		/// can set fields and keep chaining.
		/// </summary>
		public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
		{
			var c = go.AddComponent<T>();
			set?.Invoke(c);
			return c;
		}

		// The number a digit display shows, read from its digits' sprites.
		public static string Shown(GameObject digits) => string.Concat(digits.transform.Cast<Transform>()
			.Where(t => t.gameObject).Select(t => t.GetComponent<SpriteRenderer>().sprite.name.Substring(5)));

		// Presses and releases a button where its camera shows it.
		public static void Tap(GameObject button) => Host.Tap(Host.ScreenPoint(button.transform.position, CameraOf(button)));

		/// <summary>
		/// The main camera is chosen only when a touchSprite or onClick_FreeZedButton on the button
		/// has setCamGUI off. Anything else is aimed through CameraGUI. Example: button_Play goes
		/// through Camera.main, button_TutorialOK through CameraGUI.
		/// </summary>
		static Camera CameraOf(GameObject button) =>
			button.GetComponent<touchSprite>() is touchSprite t && !t.setCamGUI || button.GetComponent<onClick_FreeZedButton>() is onClick_FreeZedButton f && !f.setCamGUI
				? Camera.main : GameObject.Find("CameraGUI").GetComponent<Camera>();

		// A finger from one world point through the others on the main camera, a few frames a unit.
		public static void Drag(params Vector3[] points)
		{
			// Needs at least one point. The finger goes down and a frame runs before any movement,
			// so scripts see Began on its own.
			Host.Touch(Host.ScreenPoint(points[0]), TouchPhase.Began);
			Host.Step();
			for (int p = 1; p < points.Length; p++)
			{
				Vector3 from = points[p - 1], to = points[p];
				// About six moves per world unit, plus one so even a zero-length segment moves
				// once. A 2.5 unit segment gives 16 moves, and the last lands exactly on to, since
				// i/steps reaches 1.
				int steps = (int)(Vector3.Distance(from, to) * 6) + 1;
				for (int i = 1; i <= steps; i++)
				{
					Host.Touch(Host.ScreenPoint(Vector3.Lerp(from, to, (float)i / steps)), TouchPhase.Moved);
					Host.Step();
				}
			}
			// Ended repeats the last point, so the release happens where the final Moved left the
			// finger.
			Host.Touch(Host.ScreenPoint(points[points.Length - 1]), TouchPhase.Ended);
			Host.Step();
		}


		/// <summary>
		/// Car gives every car prefab the explodable tag, so this lists the cars that the tag
		/// search finds active.
		/// </summary>
		public static GameObject[] Cars => GameObject.FindGameObjectsWithTag("explodable");

		// The first car to come well onto the screen.
		public static GameObject OnScreen()
		{
			GameObject car = null;
			// The predicate stores its match in car. If the wait runs out, the last search was
			// empty and null is returned.
			Host.RunUntil(() => (car = Cars.FirstOrDefault(c => Math.Abs(c.transform.position.x) < 11 && Math.Abs(c.transform.position.z) < 8)) != null, 30);
			return car;
		}

		// Waits for two cars, then draws the first into the second until the game is over.
		public static GameObject[] Crash()
		{
			Host.RunUntil(() => Cars.Length >= 2, 60);
			// The array is taken once, after one more frame, so the same two cars are used in
			// every try even if more spawn.
			Host.Step();
			var cars = Cars;
			// Up to 30 tries, stopping once button_Pause is no longer found active. A drag is
			// drawn only while both cars still exist, and Run(0.3f) lets them move between tries.
			for (int i = 0; i < 30 && GameObject.Find("button_Pause"); i++)
			{
				if (cars[0] && cars[1]) Drag(cars[0].transform.position, cars[1].transform.position);
				Host.Run(0.3f);
			}
			return cars;
		}

		/// <summary>
		/// Sprites carry only a name, and Shown reads numbers back from them. Blanks names the
		/// digit sprites digit0 to digit9, and Substring(5) keeps what follows digit, so digit7
		/// gives 7.
		/// </summary>
		public static Sprite Blank(string name) => new Sprite { name = name };
		static Sprite[] Blanks(string name, int count) => Enumerable.Range(0, count).Select(i => Blank(name + i)).ToArray();

		/// <summary>
		/// SpriteDigitDisplay copies sortingOrder and color from its parent's renderer and sets
		/// each clone's sprite, so a digit display and its digit prefab both need this
		/// SpriteRenderer.
		/// </summary>
		static GameObject Plain(GameObject go)
		{
			go.Add<SpriteRenderer>(r => r.sprite = Blank(go.name));
			return go;
		}

		public static GameObject Digits(string name, GameObject parent, float x, float y)
		{
			var go = Plain(Obj(name, parent, x, y));
			// Ten sprites, so every value int.Parse can give for one digit, 0 to 9, indexes into
			// digitSprites.
			go.Add<SpriteDigitDisplay>(d => { d.spriteDigit = Plain(Host.Prefab("digit")); d.digitSprites = Blanks("digit", 10); });
			return go;
		}

		// A sprite with a button-sized Collider2D, for a script that reads presses itself.
		static GameObject Pressable(string name, GameObject parent, float x, float y)
		{
			var go = Plain(Obj(name, parent, x, y));
			go.Add<Collider2D>(c => c.size = new Vector2(1.5f, 1));
			return go;
		}

		// A sprite button pressed through touchSprite, seen by the main camera or CameraGUI.
		public static GameObject Button(string name, GameObject parent, float x, float y, bool gui = false)
		{
			var go = Pressable(name, parent, x, y);
			go.Add<touchSprite>(t => t.setCamGUI = gui);
			return go;
		}

		/// <summary>
		/// Triggers sit at ground height, y 0, with the given box; the tag defaults to Untagged.
		/// </summary>
		static GameObject Trigger(string name, float x, float z, Vector3 size, string tag = "Untagged", GameObject parent = null)
		{
			var go = Obj(name, parent, x, 0, z);
			go.tag = tag;
			go.Add<Collider>(c => { c.size = size; c.isTrigger = true; });
			return go;
		}

		// The main camera looks along z for the menus, down onto the ground for the game; the
		// GUI camera stands aside. MyAds is made once and kept.
		static Camera Cameras(bool topDown)
		{
			// Top-down, the camera stands 20 above the ground, is pitched 90 degrees to look down
			// and has an orthographic size of 10. For menus it sits at z -10, looking along +z,
			// with size 5.
			var main = Obj("Main Camera", null, 0, topDown ? 20 : 0, topDown ? 0 : -10);
			main.tag = "MainCamera";
			if (topDown) main.transform.rotation = Quaternion.Euler(90, 0, 0);
			main.Add<Camera>(c => c.orthographicSize = topDown ? 10 : 5);
			Ads();
			// The GUI camera stands at x 100, which is why the score, pause, perk, tutorial and
			// game-over objects are all placed around x 100.
			return Obj("CameraGUI", null, 100, 0, -10).Add<Camera>();
		}

		static void Ads()
		{
			// The check keeps MyAds to one object. DontDestroyOnLoad carries it over scene loads,
			// so later builders find it and skip making another.
			if (!Host.Find("MyAds")) UnityEngine.Object.DontDestroyOnLoad(Obj("MyAds").Add<AdsStandIn>());
		}

		static GameObject Music()
		{
			var music = Host.Prefab("musicBG");
			music.Add<AudioSource>();
			return music;
		}

		static void Loading(GameObject managers) => managers.Add<show_Loading>(s => s.loading = Plain(Host.Prefab("Loading")));

		/// <summary>
		/// By default the sound button sits top right at (5.5, 4) under the main camera; the pause
		/// menu passes its own place and the GUI camera.
		/// </summary>
		static void SoundButton(GameObject parent = null, float x = 5.5f, float y = 4, bool gui = false) =>
			Button("button_Sound", parent, x, y, gui).Add<onClick_Sound>(s => s.soundIsOffSprite = Blank("soundOff"));

		// A back button, also pressed by the device's back key.
		static void Back(string scene)
		{
			var back = Button("button_Back", null, -5, -4);
			back.Add<onClick_LoadScene>(l => l.loadScene = scene);
			back.Add<back_DeviceButton>(b => b.thisIsBack = true);
		}

		// The game's first scene: "try now" visits the store page first, "later" goes straight on.
		public static void BuildSplash()
		{
			Cameras(false);
			Button("button_TryNow", null, -2, -2).Add<on_Splash>(s => s.tryNow = true);
			Button("button_Later", null, 2, -2).Add<on_Splash>(s => s.later = true);
		}

		public static void BuildLoader() => Obj("GoogleCenter").Add<GoogleCenter>();

		public static void BuildStart()
		{
			Cameras(false);
			var managers = Obj("Managers_START");
			managers.Add<manager_START>(m => m.musicBG = Music());
			Loading(managers);
			Button("button_Play", null, 0, -2).Add<onClick_Play>(p => p.thisIsSTART = true);
			SoundButton();
			Button("button_Credits", null, -5.5f, 4).Add<onClick_LoadScene>(l => l.loadScene = "sCredits");
			// Here the back key belongs to a plain object, marked thisIsSTART rather than
			// thisIsBack.
			Obj("backKey").Add<back_DeviceButton>(b => b.thisIsSTART = true);
		}

		public static void BuildCredits()
		{
			Cameras(false);
			var ui = Obj("Managers_UI");
			// The credits screen reuses manager_Upgrades, switched by thisIsCredits.
			ui.Add<manager_Upgrades>(u => u.thisIsCredits = true);
			Loading(ui);
			Button("button_RateUs", null, -4.5f, 2).Add<facebook>(f => { f.thisIsRateUs = true; f.GooglePlay = true; });
			Button("button_MoreGames", null, -1.5f, 2).Add<facebook>(f => { f.thisIsMoreGames = true; f.GooglePlay = true; });
			Button("button_Facebook", null, 1.5f, 2).Add<facebook>(f => f.thisIsFacebook = true);
			Button("button_Site", null, 4.5f, 2).Add<facebook>(f => f.thisIsWelraRia = true);
			Button("button_PrivacyPolicy", null, 0, 0).Add<facebook>(f => f.thisIsPrivacyPolicy = true);
			Button("button_MusicBy", null, 0, -2).Add<onClick_MusicBy>();
			Back("sSTART");
		}

		// Each upgrade's step and its maximum.
		static readonly (string num, int add, int max)[][] upgrades =
		{
			new[] { ("11", 5, 40), ("12", -30, 60) },
			new[] { ("21", -2, 0), ("22", -30, 60) },
			new[] { ("31", -1, 2), ("32", -1, 2), ("33", -1, 2), ("34", -1, 2) },
			new[] { ("41", 10, 100), ("42", 1, 1) },
			new[] { ("51", 1, 1) },
		};

		public static void BuildUpgrades()
		{
			Cameras(false);
			var ui = Obj("Managers_UI");
			// One manager_Upgrades drives the screen. The lines below fill its digit rows, fuel
			// sprite, dialogs and buttons through its fields.
			var m = ui.Add<manager_Upgrades>(u => { u.thisIsUpgrades = true; u.musicBG = Music(); u.DialogYouEarned1Zed = Plain(Host.Prefab("DialogYouEarned1Zed")); });
			Loading(ui);
			ui.Add<OffersStandIn>();
			m.scoreSprite = Digits("zeds", null, 0, 4.5f);
			// Row names double as manager_Upgrades field names and are laid out eight to a line,
			// in column i % 8 and line i / 8, so U32 at i 9 lands at x -4.5, y 2.
			string[] rows = { "U11", "U12", "UZ11", "UZ12", "U21", "U22", "UZ21", "UZ22", "U31", "U32", "U33", "U34", "UZ31", "UZ32", "UZ33", "UZ34", "U41", "UZ41", "UZ42" };
			for (int i = 0; i < rows.Length; i++)
			{
				var row = Digits(rows[i], null, -6 + 1.5f * (i % 8), 3 - i / 8);
				// The two cooldown rows get a seconds display 0.7 to the right and a colon object,
				// which upgradeTime_Draw uses for minutes and seconds.
				if (rows[i] == "U12" || rows[i] == "U22")
				{
					var seconds = Digits(rows[i] + "_seconds", null, row.transform.position.x + 0.7f, row.transform.position.y);
					row.Add<upgradeTime_Draw>(t => { t.secondsObj = seconds; t.semicolon = Obj("semicolon"); });
				}
				// Set by reflection. A name with no public instance field makes GetField return
				// null, and SetValue then throws.
				typeof(manager_Upgrades).GetField(rows[i]).SetValue(m, row);
			}
			var fuel = Plain(Obj("Fuel_Progress", null, 4, 4.5f));
			fuel.Add<fuel_Progress>(f => f.progresses = Blanks("fuel", 9));
			fuel.Add<fuelTimer>();
			m.fuelSprite = fuel;
			m.UButtons = Obj("UButtons");
			// Four upgrade buttons, at x -4.5, -1.5, 1.5 and 4.5, each given its number.
			for (int n = 1; n <= 4; n++)
			{
				int num = n;
				Button("button_U" + n, m.UButtons, -4.5f + 3 * (n - 1), -1).Add<onClick_UButton>(b => b.upgradeNum = num);
			}
			for (int d = 1; d <= 5; d++)
			{
				int dialogNum = d;
				// Each dialog starts at x 30, off to the side, and is stored in the manager field
				// with the same name.
				var dialog = Obj("dialog" + d, null, 30, 0);
				typeof(manager_Upgrades).GetField("dialog" + d).SetValue(m, dialog);
				var items = upgrades[d - 1];
				for (int j = 0; j < items.Length; j++)
				{
					var item = items[j];
					// Item buttons step 2 apart from x -3 and take their step and cap from the
					// table, so button_UP11 gets 5 with maxValue 40 and button_UP12 gets -30 with
					// maxValue 60.
					var button = Button("button_UP" + item.num, dialog, -3 + 2 * j, 1);
					var max = Obj("max", button);
					max.SetActive(false);
					button.Add<onClick_UDIalogButton>(u => { u.upgradeNum = item.num; u.valueToAdd = item.add; u.maxValue = item.max; u.maxSprite = max; });
				}
				// Each dialog has its own button_OK, which carries the dialog's number.
				Button("button_OK", dialog, 0, -3).Add<onClick_UpgradeOK>(o => o.upgradeNum = dialogNum);
			}
			m.buttonGo = Button("button_Go", null, 4.5f, -4);
			m.buttonGo.Add<onClick_Play>(p => p.thisIsUpgrades = true);
			m.bottomButtons = Obj("bottomButtons", null, 0, -4);
			Button("button_Bank", m.bottomButtons, -4.5f, 0).Add<onClick_LoadScene>(l => l.loadScene = "sBank");
			SoundButton();
		}

		/// <summary>
		/// Free-zed buttons are Pressables with onClick_FreeZedButton in place of touchSprite; that
		/// component's setCamGUI picks the camera Tap aims through.
		/// </summary>
		static void FreeZeds(string name, float x, float y, Action<onClick_FreeZedButton> set) => Pressable(name, null, x, y).Add(set);

		public static void BuildBank()
		{
			Cameras(false);
			var zeds = Digits("zeds", null, 0, 4.5f);
			var ui = Obj("Managers_UI");
			ui.Add<manager_Upgrades>(u => { u.thisIsBank = true; u.scoreSprite = zeds; });
			Loading(ui);
			ui.Add<OffersStandIn>();
			Obj("IAP_UNITY").Add<BillingStandIn>();
			Button("button_Speed5x", null, -3, 2).Add<onClick_BankButton>(b => b.productName = "com.welraria.ttc.speed5x_");
			Button("button_UpgradeAll", null, 0, 2).Add<onClick_BankButton>(b => b.productName = "com.welraria.ttc.upgradeall_");
			FreeZeds("button_RateUs", -4.5f, 0, z => { z.thisIsRateUs = true; z.GooglePlay = true; });
			FreeZeds("button_Facebook", -1.5f, 0, z => z.thisIsFacebook = true);
			FreeZeds("button_MoreGames", 1.5f, 0, z => { z.thisIsMoreGames = true; z.GooglePlay = true; });
			FreeZeds("button_Offers", 4.5f, 0, z => z.thisIsOffers = true);
			FreeZeds("button_Video", 0, -2, z => { z.thisIsVideo1 = true; z.noVideoTexture = Plain(Host.Prefab("NoVideo")); });
			Back("sUpgrades");
		}

		public static void BuildFuelDrop()
		{
			Cameras(false);
			var drops = Enumerable.Range(0, 9).Select(i =>
			{
				var drop = Plain(Obj("drop" + i, null, -4 + i, 0));
				drop.Add<Rigidbody2D>(r => r.gravityScale = 0);
				// The drops start inactive, with no gravity, one unit apart from x -4 to 4. Only
				// those the manager later switches on are found by tag searches.
				drop.SetActive(false);
				return drop;
			}).ToArray();
			var zeds = Digits("zeds", null, 0, 4.5f);
			var managers = Obj("Managers_FuelDrop");
			managers.Add<manager_FuelToDrop>(f => { f.drops = drops; f.scoreSprite = zeds; });
			Loading(managers);
		}

		/// <summary>
		/// Each car prefab gets three colliders: a solid box with the Rigidbody, a trigger body
		/// tagged car, and a smaller trigger for the path. All cars share the path ball, sprites,
		/// coin and explosion passed in.
		/// </summary>
		static GameObject Car(int n, GameObject ball, GameObject sprite, GameObject shadow, GameObject coin, GameObject explosion)
		{
			var car = Host.Prefab("Car" + n);
			car.tag = "explodable";
			car.layer = 8;
			car.Add<Rigidbody>();
			car.Add<Collider>(c => c.size = new Vector3(1, 1, 2));
			var body = Obj("body", car);
			body.tag = "car";
			body.Add<Collider>(c => { c.size = new Vector3(1, 1, 2); c.isTrigger = true; });
			body.Add<carBodyCollision>();
			var path = Obj("pathTrigger", car);
			path.Add<Collider>(c => { c.size = new Vector3(0.6f, 1, 0.6f); c.isTrigger = true; });
			path.Add<carPathCollision>();
			var point = Obj("explosionPoint", car);
			car.Add<carManager>(m =>
			{
				m.pathBall = ball; m.speed = 3; m.spriteCar = sprite; m.spriteCarShadow = shadow;
				m.carBody = body; m.zedCoin = coin; m.explosion = explosion; m.explosionPoint = point;
			});
			return car;
		}

		static GameObject Tutorial(int n)
		{
			var tutorial = Plain(Host.Prefab("tutorial" + n));
			// Moved to x 100 so the GUI camera shows it; its OK button is aimed through CameraGUI
			// as well.
			tutorial.transform.position = new Vector3(100, 0, 0);
			Obj("hand", tutorial).Add<tutorialHand>(h => { h.thisIsTut1 = n == 1; h.thisIsTut2 = n == 2; });
			Button("button_TutorialOK", tutorial, 0, -3, true).Add<onClick_TutorialOK>();
			return tutorial;
		}

		// The perk button, with its cooldown timer (minutes digits, seconds digits, a colon).
		static GameObject Perk(string name, bool stop)
		{
			// The button sits at x 106 for the GUI camera. tutStop and tutExplode point to the
			// same tutorial object, and the minutes display is returned for the manager's timer
			// field.
			var button = Button(name, null, 106, 0, true);
			button.Add<buttons_Pos>(p => { p.thisIsPerkStop = stop; p.thisIsPerkExplode = !stop; p.setCamGUI = true; });
			var timer = Digits("timerMinutes", button, -0.4f, 0);
			var seconds = Digits("timerSeconds", button, 0.4f, 0);
			var colon = Obj("semicolon", button);
			timer.Add<timerPerkCooldown>(t => { t.secondsObj = seconds; t.semicolon = colon; });
			var tutorial = Plain(Host.Prefab("tutorialPerk"));
			tutorial.Add<tutorial_Perk>();
			button.Add<onClick_Perk>(p =>
			{
				p.thisIsPerkStop = stop; p.thisIsPerkExplode = !stop; p.perkBGCooldown = Blank("cooldown"); p.perkSprite = Blank(name);
				p.timerMinutes = timer; p.tutStop = tutorial; p.tutExplode = tutorial;
			});
			return timer;
		}

		public static void BuildGame()
		{
			var gui = Cameras(true);
			var ground = Obj("Ground", null, 0, -0.05f, 0);
			ground.layer = 9;
			ground.Add<Collider>(c => c.size = new Vector3(80, 0.1f, 80));

			var managers = Obj("Managers");
			var ms = managers.Add<manager_Scene>();
			Loading(managers);
			managers.Add<Analytics>();
			managers.Add<EveryplayMy>();
			AudioSource Sound(string name) => Obj(name, managers).Add<AudioSource>(a => a.playOnAwake = false);
			ms.soundCar1 = Sound("soundCar1"); ms.soundCar2 = Sound("soundCar2"); ms.soundCar3 = Sound("soundCar3"); ms.soundCar4 = Sound("soundCar4");
			ms.soundBG = Sound("soundBG"); ms.soundCarCrash = Sound("soundCarCrash"); ms.soundCoin = Sound("soundCoin");

			var ball = Host.Prefab("pathBall");
			ball.tag = "pathBall";
			ball.transform.localScale = Vector3.one * 0.25f;
			Plain(ball).Add<Collider>(c => c.isTrigger = true);
			ball.Add<Rigidbody>();
			var ballChild = Obj("pathChild", ball);
			ballChild.Add<Collider>(c => c.isTrigger = true);
			ballChild.Add<pathChild_Collision>();
			ball.Add<pathBall_Collision>(p => p.child = ballChild);
			var sprite = Plain(Host.Prefab("CarSprite"));
			sprite.Add<setRotation>(r => r.sprites = Blanks("car", 8));
			var shadow = Plain(Host.Prefab("CarShadow"));
			shadow.Add<setRotation>(r => r.sprites = Blanks("shadow", 8));
			var coin = Plain(Host.Prefab("ZedCoin"));
			var explosion = Host.Prefab("Explosion");
			explosion.Add<ParticleSystem>();
			ms.cars = Enumerable.Range(1, 4).Select(n => Car(n, ball, sprite, shadow, coin, explosion)).ToArray();

			// Spawn points beyond the screen's edges, each facing its target point.
			(float x, float z, float yaw)[] spawns = { (-16, -3, 90), (16, -5, 270), (-5, -13, 0), (5, -13, 0) };
			// Spawn and target points start at the same place, then the loop turns each spawn to
			// its yaw and moves its target 5 units forward. Example: spawn 0 at (-16, -3) with yaw
			// 90 faces +x, so its target ends at (-11, 0.2, -3); spawn 2 at yaw 0 gets (-5, 0.2,
			// -8).
			ms.spawnPoints = spawns.Select((s, i) => Obj("spawnPoint" + i, null, s.x, 0.2f, s.z)).ToArray();
			ms.targetPoints = spawns.Select((s, i) => Obj("targetPoint" + i, null, s.x, 0.2f, s.z)).ToArray();
			for (int i = 0; i < spawns.Length; i++)
			{
				ms.spawnPoints[i].transform.rotation = Quaternion.Euler(0, spawns[i].yaw, 0);
				ms.targetPoints[i].transform.position += ms.spawnPoints[i].transform.rotation * Vector3.forward * 5;
			}
			// One flag per spawn point, all false at the start.
			ms.flagSpawnPointsAvailable = new bool[spawns.Length];

			// Each exit line at its screen edge, a U-turn line just beyond it (the spawn points
			// overlap it, while a new car ignores what it touches).
			void Exit(string name, Vector3 size, float x, float z, Action<exit_Position> set)
			{
				// The exit trigger is made at the origin, and the U-turn trigger is its child one
				// unit outward, so the pair moves together.
				var exit = Trigger(name, 0, 0, size, "exit");
				exit.Add(set);
				Trigger(name + "Beyond", x, z, size, "uturn_2", exit);
			}
			Exit("exitRight", new Vector3(1, 2, 40), 1, 0, e => e.exitRight = true);
			Exit("exitLeft", new Vector3(1, 2, 40), -1, 0, e => e.exitLeft = true);
			Exit("exitTop", new Vector3(40, 2, 1), 0, 1, e => e.exitTop = true);
			Exit("exitBottom", new Vector3(40, 2, 1), 0, -1, e => e.exitBottom = true);
			Trigger("Bump", 0, -7, new Vector3(2, 2, 2)).Add<Bump_Collision>();

			// Garages along the top, open towards -z: the bay in front, then the garage with its
			// exit line near the door and its centre where the car is steered; between the bays,
			// U-turn lines for a car on no path.
			ms.garageProgresses = new GameObject[4];
			// busy is indexed by garage number 1 to 4, so slot 0 stays null, while
			// garageProgresses uses n - 1.
			ms.busy = new GameObject[5];
			for (int n = 1; n <= 4; n++)
			{
				// Garages stand at x -9, -3, 3 and 9, with the U-turn lines between them at -6, 0
				// and 6.
				float x = -9 + 6 * (n - 1);
				// Garage, centre and exit triggers share the garage tag. Going up the screen, the
				// bay at z 3 comes first, then the exit line at z 5.15, then the garage box
				// centred at 6.75.
				Trigger("GarageCar" + n, x, 6.75f, new Vector3(2, 2, 4.5f), "garage").Add<garage_Collision>(g => g.thisIsGarage = true);
				Trigger("GarageCenterCar" + n, x, 6.75f, new Vector3(1, 2, 0.5f), "garage");
				Trigger("GarageExitCar" + n, x, 5.15f, new Vector3(2, 2, 0.3f), "garage").Add<garage_Collision>(g => g.thisIsGarageExit = true);
				Trigger("PathBayCar" + n, x, 3, new Vector3(2, 2, 1.5f));
				if (n < 4) Trigger("uturnLine" + n, x + 3, 3, new Vector3(4, 2, 0.3f), "uturn");
				var background = Plain(Obj("garageProgressBG" + n, null, x, 1, 4));
				background.SetActive(false);
				// The progress bar and busy marker start inactive. Program waits on the bar's
				// activeSelf, and garage_Progress is given the bar's background.
				ms.garageProgresses[n - 1] = Plain(Obj("garageProgress" + n, null, x, 1, 4));
				ms.garageProgresses[n - 1].Add<garage_Progress>(g => g.progressBG = background);
				ms.garageProgresses[n - 1].SetActive(false);
				ms.busy[n] = Plain(Obj("busy" + n, null, x, 1, 3));
				ms.busy[n].SetActive(false);
			}
			// Two bonuses, BonusZed at x -6 and BonusTime at x 6, each with a hidden shadow, start
			// inactive.
			ms.bonuses = new[] { ("BonusZed", -6f), ("BonusTime", 6f) }.Select(b =>
			{
				var bonus = Trigger(b.Item1, b.Item2, 0, new Vector3(1, 2, 1));
				var bonusShadow = Obj(b.Item1 + "Shadow");
				bonusShadow.SetActive(false);
				bonus.Add<bonus_Collision>(c => { c.shadow = bonusShadow; c.zedCoin = coin; });
				bonus.SetActive(false);
				return bonus;
			}).ToArray();
			ms.redLights = Enumerable.Range(0, 2).Select(i => { var l = Plain(Obj("redLight" + i, null, -2 + 4 * i, 1, 0)); l.SetActive(false); return l; }).ToArray();

			// What the GUI camera shows.
			ms.scoreSprite = Digits("score", null, 100, 4.5f);
			ms.scoreSprite.Add<buttons_Pos>(b => { b.thisIsScore = true; b.setCamGUI = true; });
			// The scene's ranks are the first 16 thresholds, 0 up to 1500; the game-over screen
			// gets all 17, up to 2000.
			ms.achievements = Ranks.Take(16).ToArray();
			ms.rankSprite = Plain(Obj("rank", null, 94, 4.5f));
			ms.rankSprite.Add<set_Rank>(r => r.ranks = Blanks("rank", 16));
			var newRank = Plain(Host.Prefab("NewRank"));
			// New-rank bonuses grow by 5 a rank: 5, 10, and so on up to 80 for the sixteenth.
			Digits("bonus", newRank, 0, 0).Add<newRankAchieved>(r => r.zedBonuses = Enumerable.Range(1, 16).Select(i => 5 * i).ToArray());
			ms.newAchievement = newRank;
			// Crash keeps drawing only while this button is found active.
			ms.pauseButton = Button("button_Pause", null, 106, 4.5f, true);
			var pause = Plain(Host.Prefab("PAUSE"));
			pause.transform.position = new Vector3(100, 0, 0);
			Button("button_PauseContinue", pause, 0, 0, true).Add<onClick_PauseContinue>();
			SoundButton(pause, 2, 0, true);
			// Restart is a Pressable with no touchSprite, so CameraOf aims at it through
			// CameraGUI.
			Pressable("button_PauseRestart", pause, -2, 0).Add<restartLevel>();
			ms.pauseButton.Add<onClick_Pause>(p => p.PAUSE = pause);
			// The pause button also answers the device back key.
			ms.pauseButton.Add<back_DeviceButton>(b => b.thisIsPause = true);
			ms.pauseButton.Add<buttons_Pos>(b => { b.thisIsPause = true; b.setCamGUI = true; });
			ms.perkStopTimer = Perk("button_PerkStop", true);
			ms.perkExplodeTimer = Perk("button_PerkExplode", false);
			foreach (var five in new[] { false, true })
			{
				// Both speed buttons share the spot at (94, 0) and the GUI camera.
				var speed = Pressable(five ? "button_PerkSpeed5x" : "button_PerkSpeed", null, 94, 0);
				speed.Add<buttons_Pos>(p => { p.thisIsSpeed = !five; p.thisIsSpeed5x = five; p.setCamGUI = true; });
				speed.Add<onClick_PerkSpeed>(p => { p.thisIsSpeed = !five; p.thisIsSpeed5x = five; p.cam = gui; });
			}
			ms.tutorial1 = Tutorial(1);
			ms.tutorial2 = Tutorial(2);

			// The game-over screen sits at x 100 for the GUI camera, and its three displays are
			// told apart by their gameOver_Scores flags.
			var over = Plain(Host.Prefab("GameOver"));
			over.transform.position = new Vector3(100, 0, 0);
			Digits("lastScore", over, 0, 2).Add<gameOver_Scores>(g => g.thisIsScore = true);
			Digits("bestScore", over, 0, 1).Add<gameOver_Scores>(g => g.thisIsBestScore = true);
			Digits("nextRankAt", over, 0, 0).Add<gameOver_Scores>(g => { g.thisIsNextRankAt = true; g.achievements = Ranks; });
			Digits("bestScoreDigits", over, 3, 1).Add<draw_BestScore>();
			Digits("rankDigits", over, 3, 0).Add<rank_Digits>(r => { r.thisIsNextRank = true; r.achievements = Ranks; });
			Plain(Obj("overRank", over, -3, 1)).Add<set_Rank>(r => r.ranks = Blanks("rank", 16));
			Button("button_GameOverContinue", over, 2, -3, true).Add<onClick_GameOverContinue>();
			Button("button_Restart", over, -2, -3, true).Add<onClickSprite_Restart>();
			ms.gameOver = over;

			// The perk explosion gets its own particle systems, one of them on a sparks child, and
			// is stored as the scene's explosion.
			var perkExplosion = Host.Prefab("ExplosionPerk");
			perkExplosion.Add<ParticleSystem>();
			perkExplosion.Add<explosionPerk>();
			Obj("sparks", perkExplosion).Add<ParticleSystem>();
			ms.explosion = perkExplosion;
		}

		public static void BuildEndOfDemo()
		{
			Cameras(false);
			Plain(Obj("endOfDemo")).Add<endofdemo>();
		}

		// The rewarded-ad screen: its own camera, the close button at its corner. Only the host
		// loads it (the ads stand-in shows no ad).
		public static void BuildRewardedAd()
		{
			// The rewarded screen's camera is tagged MainCamera so Camera.main finds it, and the
			// close button is its child, placed at its position.
			var cam = Obj("RewardedCamera", null, 0, 0, -10);
			cam.tag = "MainCamera";
			cam.Add<Camera>();
			// Ads() makes MyAds only if no earlier scene left one.
			Ads();
			Obj("RewardedAdScene").Add<RewardedAdScene>();
			Button("button_RewardedClose", cam, 0, 0).Add<onClick_RewardedClose>();
		}
	}
}
