/*
 * Plays the game scene frame by frame through Host and the H helpers, and checks what a player
 * would see: car spawning, path drawing, garage visits, crashes, scoring, perks, bonuses, pause,
 * tutorials, screen recording and the rewarded-ad close button. Most tests begin with Game. It
 * loads s1 after a first launch with both tutorials marked done, and lets the test set
 * manager_Scene fields before the first frames run. Time moves only through Host.Step, which
 * counts frames, and Host.Run or RunUntil, which count seconds, so every assertion depends on how
 * long the test has waited. Saved state goes through PlayerPrefs and EncryptedPlayerPrefs keys,
 * read back with I.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using Xunit;
using static H;

public class GameTests
{
	[Fact]
	public void CarsSpawnAtFreePointsFacingTheirTargetNeverTwiceTheSame()
	{
		// Every target point is moved to (0, 0.2, 0), so each car's expected heading is simply the
		// direction from its spawn point to that one spot.
		var scene = Game(m => { m.spawnInterval = 7.3f; foreach (var t in m.targetPoints) t.transform.position = new Vector3(0, 0.2f, 0); });
		var names = new List<string>();
		(int point, float time) car3 = (-1, 0);
		// 2400 frames of play. Each car found is checked and destroyed in the same pass, so spawn
		// points are released only by the game's own flags and not by cars driving away.
		for (int f = 0; f < 60 * 40; f++)
		{
			foreach (var car in Cars)
			{
				// A car counts as spawned at a point only if it lies within 1e-4 of it; otherwise
				// FindIndex returns -1 and the next assertion fails.
				int point = System.Array.FindIndex(scene.spawnPoints, p => Vector3.Distance(p.transform.position, car.transform.position) < 1e-4f);
				Assert.True(point >= 0);
				// Car3's latest spawn point and time are kept, and that point must be flagged
				// unavailable right after the spawn.
				if (car.name == "Car3(Clone)") { car3 = (point, Time.time); Assert.False(scene.flagSpawnPointsAvailable[point]); }
				// Two frames pass before the car's rotation is read.
				Host.Step(2);
				Vector3 toCentre = (new Vector3(0, 0.2f, 0) - scene.spawnPoints[point].transform.position).normalized;
				// A dot product above 0.99 allows about 8 degrees between the car's forward and
				// the line to the centre, since cos 8° is about 0.990.
				Assert.True(Vector3.Dot(car.transform.rotation * Vector3.forward, toCentre) > 0.99f);
				names.Add(car.name);
				Object.Destroy(car);
			}
			Host.Step();
		}
		Assert.True(names.Count >= 5);
		// Zip pairs each name with the next one, so two cars of the same model must not spawn back
		// to back.
		Assert.DoesNotContain(names.Zip(names.Skip(1)), p => p.First == p.Second);
		// The 7.3 set at the start is expected to read as 7 by the end.
		Assert.Equal(7f, scene.spawnInterval);
		Assert.True(car3.point >= 0);
		// Both sides are booleans, so the point must be free exactly when more than 15 s have
		// passed since Car3 took it. Taken at 20 s with the clock at 40 s, 20 > 15 and the flag
		// must be true; taken at 30 s, 10 < 15 and it must still be false.
		Assert.Equal(Time.time - car3.time > 15, scene.flagSpawnPointsAvailable[car3.point]);
	}

	[Fact]
	public void TheFirstGamesTutorialForcesCar4()
	{
		Fresh("s1");
		Host.Step(3);
		// In the first game the tutorial gives Car4 as the only car, with score 0, no MUSIC_BG
		// object carried into the scene and the game's own background sound playing.
		Assert.Equal("Car4", Cars.Single().name);
		Assert.Equal((0, "0", true), (Count("MUSIC_BG"), Shown("score"), C<manager_Scene>("Managers").soundBG.isPlaying));
	}

	[Fact]
	public void DrawnPathIsFollowedBallByBall()
	{
		Game(m => m.spawnInterval = 100);
		var car = OnScreen();
		Vector3 start = car.transform.position, end = new Vector3(0, 0, 0);
		Drag(car, end);
		// Sorted nearest first, so balls[0] is the first ball the car drives over.
		var balls = Balls.OrderBy(b => Vector3.Distance(b.transform.position, car.transform.position)).ToArray();
		Assert.True(balls.Length >= 5);
		// Neighbouring balls along a straight drag lie 0.5 apart, to three decimals.
		Assert.Equal(0.5f, Vector3.Distance(balls[2].transform.position, balls[3].transform.position), 3);
		Host.Run(1);
		// After a second of driving some balls are gone, the nearest among them, so balls are
		// removed as the car passes them.
		Assert.True(Balls.Length < balls.Length);
		Assert.False(balls[0]);
		var heading = (end - start).normalized;
		// Only the yaw is kept, so the check is made on the ground plane; 0.95 allows about 18
		// degrees off the drag direction.
		Assert.True(Vector3.Dot(Quaternion.Euler(0, car.transform.eulerAngles.y, 0) * Vector3.forward, heading) > 0.95f);
		float yaw = car.transform.eulerAngles.y - 90;
		// The sprite index is yaw minus 90, wrapped into 0–360, in 45-degree steps modulo 8. A yaw
		// of 180 gives 90/45 = 2, "car2"; 45 gives -45, wrapped to 315, so 7, "car7"; 90 gives 0,
		// "car0".
		int sprite = Mathf.RoundToInt((yaw < 0 ? yaw + 360 : yaw) / 45) % 8;
		Assert.Equal("car" + sprite, C<SpriteRenderer>("CarSprite(Clone)").sprite.name);
	}

	[Fact]
	public void PathOverItsBayTurnsGreenAndLeadsToTheGarage()
	{
		Game(m => m.spawnInterval = 100);
		var car = OnScreen();
		// Car names start with "CarN", so character 3 minus '0' is the car's number: "Car2(Clone)"
		// gives 2.
		int n = car.name[3] - '0';
		Drag(car, At("PathBayCar" + n));
		Host.Run(0.5f);
		// A path ending on the car's own bay is all green and reaches more than 1.5 units past the
		// bay in z, and no busy sign shows.
		Assert.All(Balls, b => Assert.Equal(Color.green, b.GetComponent<Renderer>().material.color));
		Assert.Contains(Balls, b => b.transform.position.z > At("PathBayCar" + n).z + 1.5f);
		Assert.False(F("busy" + n).activeSelf);
	}

	[Fact]
	public void BusyBayShowsTheBusySignAndABumpTurnsThePathRed()
	{
		Game(m => m.spawnInterval = 100);
		var car = OnScreen();
		int n = car.name[3] - '0';
		// A "Busy" suffix on the bay's name marks it occupied, as the garage visit test shows the
		// game doing; here the suffix is added by hand.
		F("PathBayCar" + n).name += "Busy";
		var busy = F("busy" + n);
		float y = busy.transform.position.y;
		Drag(car, At("PathBayCar" + n + "Busy"));
		Host.Step();
		Assert.True(busy.activeSelf);
		Assert.All(Balls, b => Assert.Equal(Color.green, b.GetComponent<Renderer>().material.color));
		Host.Run(0.5f);
		// Half a second on, the sign has risen and faded; by 1.7 s it is hidden and back at its
		// starting height.
		Assert.True(busy.transform.position.y > y && busy.GetComponent<SpriteRenderer>().color.a < 1);
		Host.Run(1.2f);
		Assert.Equal((false, y), (busy.activeSelf, busy.transform.position.y));

		// A path to the bump object turns every ball red, and drawing sideways from the bump adds
		// no balls.
		Drag(car, At("Bump"));
		Host.Step();
		int count = Balls.Length;
		Assert.All(Balls, b => Assert.Equal(Color.red, b.GetComponent<Renderer>().material.color));
		Scenes.Drag(At("Bump"), At("Bump") + new Vector3(3, 0, 0));
		Assert.True(Balls.Length <= count);
	}

	[Fact]
	public void OtherCarsGarageTurnsThePathRed()
	{
		Game(m => m.spawnInterval = 100);
		var car = OnScreen();
		// Car1 is sent to garage 2 and any other car to garage 1.
		int other = car.name[3] == '1' ? 2 : 1;
		Drag(car, At("GarageCar" + other));
		Host.Step();
		Assert.Contains(Balls, b => b.GetComponent<Renderer>().material.color == Color.red);
	}

	[Fact]
	public void GarageVisitThenExitGivesAPointAndACoin()
	{
		var scene = Game(m => m.spawnInterval = 100);
		// With TUTORIAL_2 at 1, the second tutorial shows once the visit ends.
		PlayerPrefs.SetInt("TUTORIAL_2", 1);
		EncryptedPlayerPrefs.SetInt("U31", 2); EncryptedPlayerPrefs.SetInt("U32", 2); EncryptedPlayerPrefs.SetInt("U33", 2); EncryptedPlayerPrefs.SetInt("U34", 2);
		var car = OnScreen();
		int n = car.name[3] - '0';
		var bar = F("garageProgress" + n);
		Drag(car, At("PathBayCar" + n));
		// Within 10 s the progress bar appears, every ball has been driven over and the bay
		// carries the Busy suffix.
		Assert.True(Host.RunUntil(() => bar.activeSelf, 10));
		Assert.Empty(Balls);
		Assert.True(F("PathBayCar" + n + "Busy"));
		Host.Run(1.5f);
		Assert.True(bar.transform.localScale.y > 3);
		Assert.True(Host.RunUntil(() => !bar.activeSelf, 10));
		// When the bar goes, the bay loses the suffix and the car faces 180 degrees.
		Assert.True(F("PathBayCar" + n));
		Assert.Equal(180f, car.transform.eulerAngles.y, 1);
		Host.Step(2);
		Assert.Equal(1, Count("tutorial2(Clone)"));
		Vector3 waiting = car.transform.position;
		// With timeScale back at 1, the car must stay where it is for a full second until it is
		// given a new path.
		Time.timeScale = 1;
		Host.Run(1);
		Assert.Equal(waiting, car.transform.position);
		// Dragging it to z -9.8 sends it out; the visit then scores 1, drops one ZedCoin and plays
		// the coin sound.
		Drag(car, new Vector3(car.transform.position.x, 0, -9.8f));
		Assert.True(Host.RunUntil(() => !car, 10));
		Assert.Equal(("1", 1), (Shown("score"), Count("ZedCoin(Clone)")));
		Assert.True(scene.soundCoin.isPlaying);
	}

	[Fact]
	public void CarEnteringItsGarageFromTheSideWaitsAndTurnsRound()
	{
		Game(m => { m.spawnInterval = 100; for (int i = 1; i <= 4; i++) EncryptedPlayerPrefs.SetInt("U3" + i, 2); });
		var car = OnScreen();
		int n = car.name[3] - '0';
		float x = At("GarageCar" + n).x;
		Vector3 p = car.transform.position;
		// The path runs down to z 0, across to 3 left of the garage, up to z 6.75, then in from
		// the side to 1.2 short of the garage's x.
		Scenes.Drag(p, new Vector3(p.x, 0, 0), new Vector3(x - 3, 0, 0), new Vector3(x - 3, 0, 6.75f), new Vector3(x - 1.2f, 0, 6.75f));
		var bar = F("garageProgress" + n);
		Assert.True(Host.RunUntil(() => bar.activeSelf, 15));
		Host.Run(0.5f);
		// While the bar shows, the car holds still; at the end it stands at the garage's x, facing
		// 180 degrees, with the bay free again.
		Vector3 waiting = car.transform.position;
		Host.Run(1);
		Assert.Equal(waiting, car.transform.position);
		Assert.True(Host.RunUntil(() => !bar.activeSelf, 3));
		Assert.Equal((180f, x), (car.transform.eulerAngles.y, car.transform.position.x));
		Assert.True(F("PathBayCar" + n));
	}

	[Fact]
	public void CarOnNoPathTurnsRoundAtTheLineBetweenTheBays()
	{
		Game(m => m.spawnInterval = 100);
		var car = OnScreen();
		Vector3 p = car.transform.position;
		// The path stops at z 1.5 between the bays. Within 10 s the car must face backwards, with
		// no balls left and z between 1 and 3.
		Scenes.Drag(p, new Vector3(p.x, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 1.5f));
		Assert.True(Host.RunUntil(() => Vector3.Dot(car.transform.rotation * Vector3.forward, Vector3.forward) < 0, 10));
		Assert.Empty(Balls);
		Assert.InRange(car.transform.position.z, 1, 3);
	}

	[Fact]
	public void CarReachingAnExitWithoutAVisitTurnsRound()
	{
		Game(m => m.spawnInterval = 100);
		var car = OnScreen();
		float yaw = car.transform.eulerAngles.y;
		Host.RunUntil(() => System.Math.Abs(car.transform.eulerAngles.y - yaw) > 1, 20);
		// Adding 360 before the modulo keeps the result positive: a yaw of 90 turning to 270 gives
		// (90 - 270 + 360) % 360 = 180, inside 170–190.
		float turn = (yaw - car.transform.eulerAngles.y + 360) % 360;
		Assert.InRange(turn, 170, 190);
		Assert.True(car);
	}

	[Fact]
	public void CrashEndsTheGameOnce()
	{
		var scene = Game(m => { m.spawnInterval = 3; EncryptedPlayerPrefs.SetInt("U61", 1); });
		scene.SendMessage("setScore", 4);
		EncryptedPlayerPrefs.SetInt("ZEDS", 10);
		Scenes.Crash();
		// Game over stores the score of 4 as SCORE and BEST_SCORE, and adds it to the 10 ZEDS,
		// giving 14.
		Assert.Equal((4, 14, 4), (PlayerPrefs.GetInt("SCORE"), I("ZEDS"), I("BEST_SCORE")));
		Assert.Equal(2, Count("Explosion(Clone)"));
		Assert.False(F("button_Pause").activeSelf || F("button_PerkStop").activeSelf || F("button_PerkExplode").activeSelf || F("button_PerkSpeed").activeSelf || F("button_PerkSpeed5x").activeSelf);
		Assert.True(scene.soundCarCrash.isPlaying);
		var (name, data) = Host.Events.Single();
		// Exactly one analytics event is sent, carrying the score, the coin total and the fuel
		// left; 8 is the first-launch FUEL.
		Assert.Equal(("gameOver", 4, 14, 8f), (name, data["score"], data["totalCoins"], data["fuelLeft"]));
		var where = Cars.Select(c => c.transform.position).ToArray();
		Host.Step(20);
		// For 20 frames after the crash no car moves.
		Assert.Equal(where, Cars.Select(c => c.transform.position));
		// The interstitial is asked for within 2 s, and the GameOver screen appears only 1.05 s
		// after that.
		Assert.True(Host.RunUntil(() => Host.Log.Any(l => l.StartsWith("Ads stand-in: no interstitial")), 2));
		Assert.Equal(0, Count("GameOver(Clone)"));
		Host.Run(1.05f);
		Assert.Equal(1, Count("GameOver(Clone)"));
		scene.SendMessage("setFlagGameOver");
		scene.SendMessage("setScore", 5);
		Host.Run(3.1f);
		// A second game over and a later score change send no second event, pay no more ZEDS and
		// add no second GameOver screen.
		Assert.Equal((1, 14, 1), (Host.Events.Count, I("ZEDS"), Count("GameOver(Clone)")));
	}

	[Fact]
	public void GameOverSendsNoAnalyticsEventWithoutNewUser()
	{
		var scene = Game();
		// With NEW_USER at 0, game over sends no event.
		PlayerPrefs.SetInt("NEW_USER", 0);
		scene.SendMessage("setFlagGameOver");
		Assert.Empty(Host.Events);
	}

	[Fact]
	public void GameOverScreenShowsScoresAndRank()
	{
		var scene = Game();
		PlayerPrefs.SetInt("SCORE", 7);
		EncryptedPlayerPrefs.SetInt("BEST_SCORE", 12);
		EncryptedPlayerPrefs.SetInt("ACHIEVEMENT1", 1);
		Object.Instantiate(scene.gameOver);
		Host.Step(2);
		// Score 7, best 12 and ACHIEVEMENT1 give "10" for the next rank, the best score in two
		// places, 10 in rankDigits and the rank1 badge; Continue loads sUpgrades.
		Assert.Equal(("7", "12", "10", "12", "10"), (Shown("lastScore"), Shown("bestScore"), Shown("nextRankAt"), Shown("bestScoreDigits"), Shown("rankDigits")));
		Assert.Equal("rank1", C<SpriteRenderer>("overRank").sprite.name);
		Tap("button_GameOverContinue");
		Assert.Equal("sUpgrades", Host.Scene);
	}

	[Fact]
	public void ScoreNeverBelowZeroAndANewRankPaysItsBonus()
	{
		var scene = Game();
		scene.SendMessage("setScore", 3);
		Host.Step();
		Assert.Equal("3", Shown("score"));
		scene.SendMessage("setScore", -10);
		Host.Step();
		// A negative score shows as 0, and no NewRank banner appears.
		Assert.Equal("0", Shown("score"));
		Assert.Equal(0, Count("NewRank(Clone)"));
		scene.SendMessage("setScore", 5);
		Host.Step(2);
		// The later score reaches the first rank: ACHIEVEMENT1 is set, the rank1 sprite shows, one
		// NewRank banner appears and its bonus of 10 ZEDS is paid.
		Assert.Equal((1, "rank1", 1, 10), (I("ACHIEVEMENT1"), C<SpriteRenderer>("rank").sprite.name, Count("NewRank(Clone)"), I("ZEDS")));
		Assert.Equal("10", Shown("bonus"));
		float y = F("NewRank(Clone)").transform.position.y;
		Host.Run(1);
		// The banner rises more than 2 units in a second and is gone after 2.1 s.
		Assert.True(F("NewRank(Clone)").transform.position.y > y + 2);
		Host.Run(1.1f);
		Assert.Equal(0, Count("NewRank(Clone)"));
	}

	[Fact]
	public void StopPerkPausesSpawningThenCoolsDown()
	{
		var scene = Game(m => EncryptedPlayerPrefs.SetInt("U12", 4));
		var perk = C<SpriteRenderer>("button_PerkStop");
		// With U12 at 4, the perk starts in cooldown, which has ended by 1.1 s.
		Assert.Equal("cooldown", perk.sprite.name);
		Host.Run(1.1f);
		Assert.Equal("button_PerkStop", perk.sprite.name);
		Host.Run(2);
		Tap("button_PerkStop");
		Assert.True(F("redLight0").activeSelf);
		// A tap turns on red light 0, starts a cooldown shown as 0 minutes 04 from U12, and shows
		// the perk tutorial; tapping again while it cools adds no second tutorial.
		Assert.Equal(("cooldown", 1, "0", "04"), (perk.sprite.name, Count("tutorialPerk(Clone)"), Shown("timerMinutes"), Shown("timerSeconds")));
		Host.Run(1);
		Assert.Equal("03", Shown("timerSeconds"));
		Tap("button_PerkStop");
		Assert.Equal(1, Count("tutorialPerk(Clone)"));
		Host.Run(3.1f);
		Assert.Equal("button_PerkStop", perk.sprite.name);
		int cars = Cars.Length;
		// No car spawns for the next 10 s. 2.1 s later the red light is off, spawnInterval reads
		// 15 and exactly one more car is on the road.
		Host.Run(10);
		Assert.Equal(cars, Cars.Length);
		Host.Run(2.1f);
		Assert.False(F("redLight0").activeSelf);
		Assert.Equal(15f, scene.spawnInterval);
		Assert.Equal(cars + 1, Cars.Length);
	}

	[Fact]
	public void ExplodePerkArmsCarsAndBlowsUpTheTouchedOne()
	{
		var scene = Game(m => m.spawnInterval = 100);
		var car = OnScreen();
		scene.SendMessage("setScore", 15);
		Host.Run(1);
		Tap("button_PerkExplode");
		Host.Step();
		Assert.Equal(Color.red, C<SpriteRenderer>("button_PerkExplode").color);
		// The first tap arms the perk (red) and the second disarms it (white). Once it is armed
		// again, a tap on the car destroys the car and its path.
		Tap("button_PerkExplode");
		Assert.Equal(Color.white, C<SpriteRenderer>("button_PerkExplode").color);
		Drag(car, Vector3.zero);
		Tap("button_PerkExplode");
		Host.Step();
		Host.Tap(Host.ScreenPoint(car.transform.position));
		Assert.False(car);
		Assert.Empty(Balls);
		// The score drops from 15 to 5, and the perk goes into cooldown with 5 on its timer.
		Assert.Equal(("5", "cooldown", "5"), (Shown("score"), C<SpriteRenderer>("button_PerkExplode").sprite.name, Scenes.Shown(scene.perkExplodeTimer)));
		var explosion = F("ExplosionPerk(Clone)");
		Host.Run(0.3f);
		// The particles stop within 0.3 s, and the object is destroyed within 5 s more.
		Assert.False(explosion.GetComponent<ParticleSystem>().isPlaying);
		Host.Run(5);
		Assert.False(explosion);
	}

	[Fact]
	public void SpeedPerkHeldSpeedsTheGameAndIsRemovedWhenNotOwned()
	{
		Game();
		Assert.False(F("button_PerkSpeed5x"));
		var at = Host.ScreenPoint(At("button_PerkSpeed"), C<Camera>("CameraGUI"));
		// Holding the speed button runs the game at 3x through Stationary and Moved touches; Ended
		// restores 1.
		Host.Touch(at, TouchPhase.Began); Host.Step();
		Assert.Equal(3f, Time.timeScale);
		Host.Touch(at, TouchPhase.Stationary); Host.Step();
		Host.Touch(at, TouchPhase.Moved); Host.Step();
		Assert.Equal(3f, Time.timeScale);
		Host.Touch(at, TouchPhase.Ended); Host.Step();
		Assert.Equal(1f, Time.timeScale);
		Fresh("sSTART");
		Host.Load("sSTART");
		Host.Step();
		// After a fresh first launch, U42 at 0 makes s1 lack button_PerkSpeed; button_PerkSpeed5x
		// is there, and a touch on it sets timeScale to 5.
		EncryptedPlayerPrefs.SetInt("U42", 0);
		PlayerPrefs.SetInt("TUTORIAL_1", -1);
		Host.Load("s1");
		Host.Step(2);
		Assert.False(F("button_PerkSpeed"));
		Scenes.Tap(F("button_PerkSpeed5x"));
		Host.Touch(Host.ScreenPoint(At("button_PerkSpeed5x"), C<Camera>("CameraGUI")), TouchPhase.Began); Host.Step();
		Assert.Equal(5f, Time.timeScale);
	}

	[Fact]
	public void BonusShowsEveryThirtySecondsACarCollectsItOrItHides()
	{
		// Only BonusZed is left in the bonus list, and U41 is set to 100.
		Game(m => { m.spawnInterval = 100; m.bonuses = new[] { m.bonuses[0] }; EncryptedPlayerPrefs.SetInt("U41", 100); });
		var bonus = F("BonusZed");
		Vector3 home = bonus.transform.position;
		// The bonus first shows between 29.9 and 30.1 s, with its shadow, within 2 units of its
		// home x.
		Host.Run(29.9f);
		Assert.False(bonus.activeSelf);
		Host.Run(0.2f);
		Assert.True(bonus.activeSelf && F("BonusZedShadow").activeSelf);
		Assert.InRange(bonus.transform.position.x - home.x, -2, 2);
		var car = Cars.Single();
		// It is placed 2 units ahead of the car, so the car drives into it within 2 s, scoring 1
		// and dropping one coin.
		bonus.transform.position = car.transform.position + car.transform.rotation * Vector3.forward * 2;
		Assert.True(Host.RunUntil(() => !bonus.activeSelf, 2));
		Assert.Equal(("1", 1, false), (Shown("score"), Count("ZedCoin(Clone)"), F("BonusZedShadow").activeSelf));
		Host.Run(15);
		// 15 s after it is collected, it is back at its home x.
		Assert.Equal(home.x, bonus.transform.position.x);
		var time = F("BonusTime");
		time.SetActive(true);
		// BonusTime, shown by hand, hides itself after 10 s: it is still on at 9.9 s and off at
		// 10.1 s.
		Host.Run(9.9f);
		Assert.True(time.activeSelf);
		Host.Run(0.2f);
		Assert.False(time.activeSelf);
		time.SetActive(true);
		Host.Run(9.9f);
		Assert.True(time.activeSelf);
		// BonusZed shows again within 20 s and hides 10.1 s later when no car collects it.
		Assert.True(Host.RunUntil(() => bonus.activeSelf, 20));
		Host.Run(10.1f);
		Assert.False(bonus.activeSelf);
	}

	[Fact]
	public void BonusTimeTakesTenSecondsOffRunningPerkTimers()
	{
		Game();
		Host.Run(3.1f);
		Tap("button_PerkStop");
		F("Managers").SendMessage("giveBonus", "BonusTime");
		Host.Run(1);
		// U12 is 300 s after a first launch. The perk is tapped after its start cooldown, cut by
		// 10 s and run for 1 s, so the timer reads 300 - 10 - 1 = 289 s, shown as 4 minutes 49.
		Assert.Equal(("4", "49"), (Shown("timerMinutes"), Shown("timerSeconds")));
	}

	[Fact]
	public void PauseFreezesAndMovesButtonsAwayUntilContinue()
	{
		Game();
		float y = At("button_Pause").y, speed = At("button_PerkSpeed").y;
		Tap("button_Pause");
		// Pause sets timeScale to 0, moves the pause and speed buttons to y 30, shows the PAUSE
		// overlay and asks for an interstitial; Continue restores all of it.
		Assert.Equal((0f, 30f, 30f, 1), (Time.timeScale, At("button_Pause").y, At("button_PerkSpeed").y, Count("PAUSE(Clone)")));
		Assert.Contains(Host.Log, l => l.StartsWith("Ads stand-in: no interstitial"));
		Tap("button_PauseContinue");
		Host.Step();
		Assert.Equal((1f, y, speed, 0), (Time.timeScale, At("button_Pause").y, At("button_PerkSpeed").y, Count("PAUSE(Clone)")));
	}

	[Fact]
	public void TutorialsPauseMoveTheHandAndCloseOnOK()
	{
		Fresh("s1");
		Host.Step(4);
		var hand = F("hand");
		// On a fresh s1, the first tutorial shows after 4 frames and stops time.
		Assert.Equal((1, 0f), (Count("tutorial1(Clone)"), Time.timeScale));
		Host.Run(0.75f);
		// The hand keeps moving while timeScale is 0; its path is checked at 0.75, 1.55 and 2.65
		// s.
		Assert.InRange(hand.transform.localPosition.x, 2.1f, 2.5f);
		Host.Run(0.8f);
		Assert.Equal(-1.8f, hand.transform.localPosition.y, 3);
		Host.Run(1.1f);
		Assert.InRange(hand.transform.localPosition.x, 0, 1);
		// TUTORIAL_1 stays 1 while the tutorial is open. OK restores time and closes it, and about
		// a second later the key is -1.
		Assert.Equal(1, PlayerPrefs.GetInt("TUTORIAL_1"));
		Tap("button_TutorialOK");
		Host.Step();
		Assert.Equal((1f, 0), (Time.timeScale, Count("tutorial1(Clone)")));
		Host.Run(1.1f);
		Assert.Equal(-1, PlayerPrefs.GetInt("TUTORIAL_1"));
		F("Managers").SendMessage("showTutorial", 2);
		// showTutorial 2 opens tutorial2 and sets TUTORIAL_2 to -1 straight away.
		Assert.Equal((1, -1), (Count("tutorial2(Clone)"), PlayerPrefs.GetInt("TUTORIAL_2")));
	}

	[Fact]
	public void RecordingStartsWithTheSceneStoppingARunningOne()
	{
		Game();
		// Loading s1 starts a recording with a 2-minute limit; loading it again stops the running
		// recording and starts a new one.
		Assert.Equal((true, 2), (Host.Recording, Host.RecordingMaxMinutes));
		Host.Load("s1");
		Host.Step();
		Assert.True(Host.Recording);
		Assert.Contains(Host.Log, l => l.Contains("recording stopped"));
	}

	[Fact]
	public void RewardedCloseSitsAtItsCamerasCornerAndResumes()
	{
		Fresh();
		Host.Load("RewardedAdScene");
		Host.Step();
		var close = At("button_RewardedClose");
		// The close button sits 3 in from x 6.667 and 2 up from y -5, at z -9.6; tapping it asks
		// the ad service to resume the game.
		Assert.Equal((6.667f - 3, -5f + 2, -9.6f), (close.x, close.y, close.z), new Near());
		Tap("button_RewardedClose");
		Assert.Contains(Host.Log, l => l.StartsWith("Ads stand-in: resumeTheGame"));
	}
}
