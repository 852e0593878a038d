using StandIn;
using UnityEngine;
using Xunit;
using static H;

public class StartTests
{
	[Fact]
	public void J2_FirstLaunchWritesDefaultsOnceAndPlayLoadsUpgrades()
	{
		Fresh("sSTART");
		Assert.Equal((0, 15, 300, 8, 0, 0), (I("ZEDS"), I("U11"), I("U12"), I("U31"), I("U61"), I("BEST_SCORE")));
		Assert.Equal(8f, EncryptedPlayerPrefs.GetFloat("FUEL"));
		Assert.Equal((1, 0), (I("ACHIEVEMENT0"), I("ACHIEVEMENT15")));
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("TUTORIAL_1"), PlayerPrefs.GetInt("NEW_USER"), PlayerPrefs.GetInt("SOUND")));
		Assert.True(C<AudioSource>("MUSIC_BG").isPlaying);
		EncryptedPlayerPrefs.SetInt("ZEDS", 50);
		Host.Load("sSTART");
		Host.Step();
		Assert.Equal(50, I("ZEDS"));
		Assert.Equal(1, Count("MUSIC_BG"));
		Tap("button_Play");
		Assert.Equal("sUpgrades", Host.Scene);
		Assert.Equal(1, Count("MUSIC_BG"));
	}

	[Fact]
	public void J3_SoundButtonFlipsSoundSpriteAndMusic()
	{
		Fresh("sSTART");
		var sprite = C<SpriteRenderer>("button_Sound").sprite;
		Tap("button_Sound");
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND"));
		Assert.Equal("soundOff", C<SpriteRenderer>("button_Sound").sprite.name);
		Assert.False(C<AudioSource>("MUSIC_BG").isPlaying);
		Tap("button_Sound");
		Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
		Assert.Same(sprite, C<SpriteRenderer>("button_Sound").sprite);
		Assert.True(C<AudioSource>("MUSIC_BG").isPlaying);
	}
}
