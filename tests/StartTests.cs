/*
 * Covers the menu side of the game: first launch and the start screen, splash and loader, the back
 * key, link and scene buttons, the upgrades shop, fuel and its refill, the fuel drop screen and
 * the bank. Given a scene, Fresh loads sSTART first so its first-launch defaults are written, and
 * tests move on with Host.Load or button taps. Saved values are checked through PlayerPrefs and
 * EncryptedPlayerPrefs. Opened pages are read from Host.Urls and service calls from Host.Log,
 * where the billing, ads and offers objects print one line per call.
 */
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using Xunit;
using static H;

public class StartTests
{
	[Fact]
	public void FirstLaunchWritesDefaultsOnceAndPlayLoadsUpgrades()
	{
		Fresh("sSTART");
		// A first launch writes these defaults, sets TUTORIAL_1, NEW_USER and SOUND to 1, and
		// starts the music.
		Assert.Equal((0, 15, 300, 8, 0, 0), (I("ZEDS"), I("U11"), I("U12"), I("U31"), I("U61"), I("BEST_SCORE")));
		Assert.Equal(8f, EncryptedPlayerPrefs.GetFloat("FUEL"));
		Assert.Equal((1, 0), (I("ACHIEVEMENT0"), I("ACHIEVEMENT15")));
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("TUTORIAL_1"), PlayerPrefs.GetInt("NEW_USER"), PlayerPrefs.GetInt("SOUND")));
		Assert.True(C<AudioSource>("MUSIC_BG").isPlaying);
		EncryptedPlayerPrefs.SetInt("ZEDS", 50);
		// Loading sSTART again keeps the 50 ZEDS, so the defaults are written only once, and still
		// leaves one MUSIC_BG.
		Host.Load("sSTART");
		Host.Step();
		Assert.Equal(50, I("ZEDS"));
		Assert.Equal(1, Count("MUSIC_BG"));
		Tap("button_Play");
		Assert.Equal("sUpgrades", Host.Scene);
		Assert.Equal(1, Count("MUSIC_BG"));
		// With SOUND at 0 and the old music object destroyed, the new one is created without
		// playing.
		PlayerPrefs.SetInt("SOUND", 0);
		Object.Destroy(F("MUSIC_BG"));
		Host.Step();
		Host.Load("sSTART");
		Host.Step();
		Assert.False(C<AudioSource>("MUSIC_BG").isPlaying);
	}

	[Fact]
	public void SoundButtonFlipsSoundSpriteAndMusic()
	{
		Fresh("sSTART");
		var sprite = C<SpriteRenderer>("button_Sound").sprite;
		// Each tap flips SOUND, the button sprite and the music; the second tap brings back the
		// very same sprite object.
		Tap("button_Sound");
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND"));
		Assert.Equal("soundOff", C<SpriteRenderer>("button_Sound").sprite.name);
		Assert.False(C<AudioSource>("MUSIC_BG").isPlaying);
		Tap("button_Sound");
		Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
		Assert.Same(sprite, C<SpriteRenderer>("button_Sound").sprite);
		Assert.True(C<AudioSource>("MUSIC_BG").isPlaying);
		var scene = Game();
		Assert.True(scene.soundBG.isPlaying);
		Tap("button_Pause");
		// In the game, the sound button in the pause overlay stops soundBG.
		Tap("button_Sound");
		Assert.False(scene.soundBG.isPlaying);
	}
}

public class MenuTests
{
	[Fact]
	public void SplashVisitsTheStoreOrGoesStraightToStart()
	{
		Fresh();
		Host.Load("sSplash");
		// TryNow marks DAS_VISITED, opens one page and moves to sSTART between 0.45 and 0.55 s;
		// Later moves at once without marking; sLoader moves to sSTART after one frame.
		Tap("button_TryNow");
		Assert.Equal(1, PlayerPrefs.GetInt("DAS_VISITED"));
		Assert.Single(Host.Urls);
		Host.Run(0.45f);
		Assert.Equal("sSplash", Host.Scene);
		Host.Run(0.1f);
		Assert.Equal("sSTART", Host.Scene);
		Fresh();
		Host.Load("sSplash");
		Tap("button_Later");
		Assert.Equal(("sSTART", 0), (Host.Scene, PlayerPrefs.GetInt("DAS_VISITED")));
		Fresh();
		Host.Load("sLoader");
		Host.Step();
		Assert.Equal("sSTART", Host.Scene);
	}

	[Fact]
	public void BackKeyTouchesQuitsOrHandlesPause()
	{
		Fresh("sBank");
		// Escape returns from sBank to sUpgrades and quits from sSTART. In the game it pauses, and
		// a second press resumes and moves the pause button back.
		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.Equal("sUpgrades", Host.Scene);
		Host.Load("sSTART");
		Host.Step();
		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.True(Host.QuitCalled);
		Game();
		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.Equal((0f, 30f, 1), (Time.timeScale, F("button_Pause").transform.position.y, Count("PAUSE(Clone)")));
		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.Equal((1f, 0), (Time.timeScale, Count("PAUSE(Clone)")));
		Assert.NotEqual(30f, F("button_Pause").transform.position.y);
	}

	[Fact]
	public void LinksOpenThePageOfTheirFlag()
	{
		Fresh("sSTART");
		Tap("button_Credits");
		Assert.Equal("sCredits", Host.Scene);
		// The six links open six pages. RateUs with GooglePlay false opens nothing, and with iOS
		// then true opens the itms-apps page, giving 7 in all.
		foreach (var link in new[] { "button_RateUs", "button_MoreGames", "button_Facebook", "button_Site", "button_PrivacyPolicy", "button_MusicBy" }) Tap(link);
		var rate = C<facebook>("button_RateUs");
		rate.GooglePlay = false;
		rate.SendMessage("touch");
		rate.iOS = true;
		rate.SendMessage("touch");
		Assert.Equal(7, Host.Urls.Count);
		Assert.StartsWith("https://play.google.com/store/apps/details", Host.Urls[0]);
		Assert.Contains("developer", Host.Urls[1]);
		Assert.Contains("facebook", Host.Urls[2]);
		Assert.Equal(("http://www.welraria.example", "http://www.welraria.example/privacypolicy.htm"), (Host.Urls[3], Host.Urls[4]));
		Assert.Contains("soundcloud", Host.Urls[5]);
		Assert.StartsWith("itms-apps://", Host.Urls[6]);
		// Escape leaves sCredits for sSTART.
		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.Equal("sSTART", Host.Scene);
	}

	[Fact]
	public void SceneButtonsShowLoadingAndLoad()
	{
		Fresh("sUpgrades");
		// Scene buttons show Loading at once and change scene a frame later.
		F("button_Bank").SendMessage("touch");
		Assert.Equal(1, Count("Loading(Clone)"));
		Host.Step();
		Assert.Equal("sBank", Host.Scene);
		Game();
		F("Managers").SendMessage("setScore", 3);
		Tap("button_Pause");
		Host.Click(F("button_PauseRestart"));
		Host.Step(2);
		// Restart, from pause or from game over, reloads s1 with score 0 and no pause overlay.
		Assert.Equal(("s1", "0", 0), (Host.Scene, Shown("score"), Count("PAUSE(Clone)")));
		F("Managers").SendMessage("setScore", 3);
		Object.Instantiate(C<manager_Scene>("Managers").gameOver);
		Host.Step();
		Tap("button_Restart");
		Host.Step(2);
		Assert.Equal(("s1", "0"), (Host.Scene, Shown("score")));
		Object.Instantiate(C<manager_Scene>("Managers").gameOver);
		Host.Step();
		F("button_GameOverContinue").SendMessage("touch");
		Assert.Equal(1, Count("Loading(Clone)"));
		Host.Step();
		Assert.Equal("sUpgrades", Host.Scene);
		Host.Step();
		Host.Load("sEndOfDemo");
		// sEndOfDemo moves on to sUpgrades between 4.9 and 5.1 s.
		Host.Run(4.9f);
		Assert.Equal("sEndOfDemo", Host.Scene);
		Host.Run(0.2f);
		Assert.Equal("sUpgrades", Host.Scene);
	}
}

public class UpgradeTests
{
	[Fact]
	public void UpgradesScreenDrawsZedsRowsAndMakesMusic()
	{
		Fresh("sSTART");
		EncryptedPlayerPrefs.SetInt("ZEDS", 42);
		UnityEngine.Object.Destroy(F("MUSIC_BG"));
		Time.timeScale = 0;
		Host.Step();
		Host.Load("sUpgrades");
		Host.Step(2);
		// sUpgrades sets timeScale back to 1 and makes one MUSIC_BG when none survived; sCredits
		// also sets it back to 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, Count("MUSIC_BG"));
		// Among the drawn defaults, U12's 300 shows as 5 minutes and 00 seconds.
		Assert.Equal(("42", "15", "5", "00", "10", "8", "40", "50"), (Shown("zeds"), Shown("U11"), Shown("U12"), Shown("U12_seconds"), Shown("UZ11"), Shown("U34"), Shown("U41"), Shown("UZ42")));
		Time.timeScale = 0;
		Host.Load("sCredits");
		Host.Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void DialogSlidesInAndOut()
	{
		Fresh("sUpgrades");
		Tap("button_U2");
		Host.Run(1.1f);
		// Opening dialog 2 slides it to x 0 and pushes the button rows down; OK sends it back to x
		// 30 and brings the rows up.
		Assert.Equal((0f, -20f, -24f, -24f), (F("dialog2").transform.position.x, F("UButtons").transform.position.y, F("bottomButtons").transform.position.y, F("button_Go").transform.position.y));
		Assert.Equal(30f, F("dialog1").transform.position.x);
		Scenes.Tap(Child("dialog2", "button_OK"));
		Host.Run(1.1f);
		Assert.Equal((30f, 0f, -4f), (F("dialog2").transform.position.x, F("UButtons").transform.position.y, F("button_Go").transform.position.y));
	}

	[Fact]
	public void BuyingAnUpgradeRaisesValueAndCostAndSpendsZeds()
	{
		Fresh("sSTART");
		EncryptedPlayerPrefs.SetInt("ZEDS", 100);
		Host.Load("sUpgrades");
		Host.Step();
		F("button_UP11").SendMessage("touch");
		Host.Step();
		// Buying U11 for 10 raises it from 15 to 20, its cost UZ11 from 10 to 20, and lowers ZEDS
		// from 100 to 90.
		Assert.Equal((20, 20, 90), (I("U11"), I("UZ11"), I("ZEDS")));
		Assert.Equal(("20", "20", "90"), (Shown("U11"), Shown("UZ11"), Shown("zeds")));
		EncryptedPlayerPrefs.SetFloat("FUEL", 2);
		F("button_UP51").SendMessage("touch");
		Host.Step();
		// U51 costs 10 more (90 to 80), fills FUEL from 2 to 8 and shows its max marker.
		Assert.Equal((8f, "fuel8", 1, 80), (EncryptedPlayerPrefs.GetFloat("FUEL"), C<SpriteRenderer>("Fuel_Progress").sprite.name, I("U51"), I("ZEDS")));
		Assert.True(Child("button_UP51", "max").activeSelf);
	}

	[Fact]
	public void UpgradeAtItsMaxIsInactiveAndTooFewZedsGoToTheBank()
	{
		Fresh("sSTART");
		EncryptedPlayerPrefs.SetInt("ZEDS", 100);
		EncryptedPlayerPrefs.SetInt("U11", 35);
		EncryptedPlayerPrefs.SetInt("U42", 1);
		Host.Load("sUpgrades");
		Host.Step();
		Assert.True(Child("button_UP42", "max").activeSelf);
		F("button_UP11").SendMessage("touch");
		F("button_UP11").SendMessage("touch");
		F("button_UP42").SendMessage("touch");
		// U11 at 35 reaches 40 on the first touch and shows max; the second touch and the touch on
		// U42, already at max, spend nothing.
		Assert.Equal((40, 90, 1), (I("U11"), I("ZEDS"), I("U42")));
		Assert.True(Child("button_UP11", "max").activeSelf);
		EncryptedPlayerPrefs.SetInt("ZEDS", 5);
		F("button_UP12").SendMessage("touch");
		Host.Step();
		// With only 5 ZEDS for U12, the touch goes to sBank and changes nothing.
		Assert.Equal(("sBank", 300, 5), (Host.Scene, I("U12"), I("ZEDS")));
	}

	[Fact]
	public void PlaySpendsFuelOrShowsTheNoFuelDialog()
	{
		Fresh("sSTART");
		EncryptedPlayerPrefs.SetFloat("FUEL", 0.5f);
		Host.Load("sUpgrades");
		Host.Step();
		Tap("button_Go");
		Host.Run(1);
		// With under one unit of fuel, Go opens dialog5 and spends nothing.
		Assert.Equal(("sUpgrades", 0f, 0.5f), (Host.Scene, F("dialog5").transform.position.x, EncryptedPlayerPrefs.GetFloat("FUEL")));
		EncryptedPlayerPrefs.SetFloat("FUEL", 3);
		EncryptedPlayerPrefs.SetInt("U51", 1);
		F("button_Go").SendMessage("touch");
		Host.Step();
		// With fuel, Go spends one unit, sets U51 from 1 to 0, counts the use in FUEL_USED_N_TIMES
		// and loads sFuelDrop.
		Assert.Equal(("sFuelDrop", 2f, 0, 1), (Host.Scene, EncryptedPlayerPrefs.GetFloat("FUEL"), I("U51"), PlayerPrefs.GetInt("FUEL_USED_N_TIMES")));
	}

	[Fact]
	public void FuelRefillsByTheMinutesSinceTheStampUpToEight()
	{
		Fresh("sSTART");
		EncryptedPlayerPrefs.SetFloat("FUEL", 3);
		EncryptedPlayerPrefs.SetInt("FUEL_TIME", Ago(60));
		Host.Load("sUpgrades");
		Host.Step();
		// Sixty minutes on the stamp adds 4 units to 3, one unit per 15 minutes; the upper bound
		// allows for the stamp's whole minutes. The stamp moves to now.
		Assert.InRange(EncryptedPlayerPrefs.GetFloat("FUEL"), 7, 7.07f);
		Assert.True(I("FUEL_TIME") >= Ago(1));
		Assert.Equal("fuel7", C<SpriteRenderer>("Fuel_Progress").sprite.name);
		EncryptedPlayerPrefs.SetFloat("FUEL", 7);
		EncryptedPlayerPrefs.SetInt("FUEL_TIME", Ago(10));
		Host.Run(5);
		// Ten minutes is less than one unit and leaves FUEL at 7; ninety minutes would give 7 + 6
		// = 13, which is capped at 8.
		Assert.Equal(7f, EncryptedPlayerPrefs.GetFloat("FUEL"));
		EncryptedPlayerPrefs.SetInt("FUEL_TIME", Ago(90));
		Host.Run(5);
		Assert.Equal((8f, "fuel8"), (EncryptedPlayerPrefs.GetFloat("FUEL"), C<SpriteRenderer>("Fuel_Progress").sprite.name));
	}

	[Fact]
	public void FuelDropShowsOneDropAUnitAndTheLastFalls()
	{
		Fresh("sSTART");
		EncryptedPlayerPrefs.SetFloat("FUEL", 6.5f);
		EncryptedPlayerPrefs.SetInt("ZEDS", 12);
		PlayerPrefs.SetInt("TUTORIAL_1", -1);
		Host.Load("sFuelDrop");
		Host.Step(30);
		Assert.Equal("12", Shown("zeds"));
		// At 6.5 fuel, drops 1 to 7 show; drop7 falls and fades while drop6 stays at y 0, and 2 s
		// later s1 loads.
		Assert.Equal(new[] { false, true, true, true, true, true, true, true, false }, Enumerable.Range(0, 9).Select(i => F("drop" + i).activeSelf));
		Assert.True(F("drop7").transform.position.y < -0.1f && C<SpriteRenderer>("drop7").color.a < 0.8f);
		Assert.Equal(0f, F("drop6").transform.position.y);
		Host.Run(2);
		Assert.Equal("s1", Host.Scene);
		Host.SetScreen(800, 600);
		Host.Load("sFuelDrop");
		Host.Run(2.2f);
		// On an 800×600 screen, the same screen loads s1_small instead.
		Assert.Equal("s1_small", Host.Scene);
	}
}

public class BankTests
{
	[Fact]
	public void OwnedItemIsGreyedAndBillingGrantsNothing()
	{
		Fresh("sSTART");
		EncryptedPlayerPrefs.SetInt("U61", 1);
		Host.Load("sBank");
		Host.Step();
		// With U61 owned, Speed5x is dimmed to 0.2 and its tap calls no billing; UpgradeAll calls
		// billing, which grants neither U71 nor ZEDS.
		Assert.Equal((0.2f, 1f), (C<SpriteRenderer>("button_Speed5x").color.a, C<SpriteRenderer>("button_UpgradeAll").color.a));
		Tap("button_Speed5x");
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Billing"));
		Tap("button_UpgradeAll");
		Assert.Contains(Host.Log, l => l.StartsWith("Billing stand-in: com.welraria.ttc.upgradeall_ not bought"));
		Assert.Equal((0, 0), (I("U71"), I("ZEDS")));
	}

	[Fact]
	public void FreeZedsAreGivenOnceEachAndServicesAsked()
	{
		Fresh("sBank");
		Tap("button_RateUs");
		Tap("button_Facebook");
		Tap("button_MoreGames");
		Host.Run(0.6f);
		// The three free-ZEDS buttons together pay 100, open three pages and leave their FREEZEDS
		// keys at 0. RateUs is then dimmed, and a second tap pays and opens nothing.
		Assert.Equal((100, 0, 0, 0), (I("ZEDS"), I("FREEZEDS_6"), I("FREEZEDS_5"), I("FREEZEDS_4")));
		Assert.Equal(3, Host.Urls.Count);
		Assert.Equal(0.2f, C<SpriteRenderer>("button_RateUs").color.a);
		Tap("button_RateUs");
		Host.Run(1);
		Assert.Equal(("100", 3), (Shown("zeds"), Host.Urls.Count));
		Tap("button_Offers");
		Tap("button_Video");
		// Offers and Video only call their services.
		Assert.Contains(Host.Log, l => l.StartsWith("Offers stand-in"));
		Assert.Contains(Host.Log, l => l.StartsWith("Ads stand-in: no rewarded video"));
		Host.Load("sBank");
		Host.Step();
		Tap("button_Facebook");
		// After a reload, Facebook stays dimmed and pays nothing again.
		Assert.Equal((100, 0.2f), (I("ZEDS"), C<SpriteRenderer>("button_Facebook").color.a));
		F("button_Video").SendMessage("showNoVideoDialog");
		Assert.Equal(1, Count("NoVideo(Clone)"));
		Host.Run(1);
		// The no-video dialog is about half faded after 1 s and gone by 2.1 s.
		Assert.InRange(C<SpriteRenderer>("NoVideo(Clone)").color.a, 0.45f, 0.55f);
		Host.Run(1.1f);
		Assert.Equal(0, Count("NoVideo(Clone)"));
		Host.Load("sUpgrades");
		F("Managers_UI").SendMessage("showDialogYouEarned1Zed");
		Host.Run(1);
		// The earned-one-ZED dialog rises past y 1.9 within a second and is gone within 21 s.
		Assert.True(F("DialogYouEarned1Zed(Clone)").transform.position.y > 1.9f);
		Host.Run(20);
		Assert.Equal(0, Count("DialogYouEarned1Zed(Clone)"));
	}
}
