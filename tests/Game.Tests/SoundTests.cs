// The music by the run's state, the motorbike's sound by rider, effects, and the settings.
using System.Linq;
using InfiniteRunner.Game;
using UnityEngine;
using Xunit;

public class SoundTests : LevelSession
{
	/// <summary>
	/// Returns the i-th AudioSource on the in-game audio manager. Index 0 is checked for music, 1
	/// for the engine, and 2 to 4 are searched for effects.
	/// </summary>
	static AudioSource Source(int i)
	{
		return AudioManagerInGame.instance.GetComponents<AudioSource>()[i];
	}

	/// <summary>
	/// A source counts as playing only when it plays at nonzero volume with a clip, so a silenced
	/// source reads as null.
	/// </summary>
	static string Playing(int i)
	{
		return Source(i).isPlaying && Source(i).volume > 0 && Source(i).clip != null ? Source(i).clip.name : null;
	}

	[Theory]
	[InlineData(0, "1")]
	[InlineData(2, "3")]
	public void TheMusicFollowsTheRunAndTheEngineItsRider(int rider, string bike)
	{
		Level("level_E1_L1", 1, d => d.SetSelectedCharacter(rider));
		Do("wait 0.5");
		// Before Ride, neither the music source nor the engine source is playing.
		Assert.Null(Playing(0));
		Assert.Null(Playing(1));
		Ride();
		Assert.Equal("backgroundMusic", Playing(0));
		Assert.Equal("bikeStartEngine" + bike, Playing(1));
		Do("tap Pause");
		// After the pause, 1.1 seconds pass before both sources must read as silent.
		Do("wait 1.1");
		Assert.Null(Playing(0));
		Assert.Null(Playing(1));
		Do("tap Resume");
		Do("wait 0.2");
		Assert.Equal("backgroundMusic", Playing(0));
		Assert.Equal("bikeGoing" + bike, Playing(1));
		Crash();
		// A crash switches the music to the revive clip at once, while the engine only has to fall
		// silent within 0.5 seconds.
		Assert.Equal("backgroundMusicRevive", Playing(0));
		Do("wait 0.5");
		Assert.Null(Playing(1));
		// Reviving restores the run music and restarts the engine with its start clip, as on the
		// first ride.
		Do("tap Revive/singleButton");
		Assert.Equal("backgroundMusic", Playing(0));
		Assert.Equal("bikeStartEngine" + bike, Playing(1));
	}

	[Theory]
	[InlineData(true, true)]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void TheSettingsSilenceTheMusicOrTheEffects(bool music, bool effects)
	{
		// Both settings are written into the data before the level loads, so the first sounds of
		// the ride already follow them.
		Level("level_E1_L2", 8, d => { d.setAudioMusicOn(music); d.setAudioSFXOn(effects); });
		Ride();
		Assert.Equal(music ? "backgroundMusic" : null, Playing(0));
		Assert.Equal(effects ? "bikeStartEngine1" : null, Playing(1));
		// The boss starts to drive (its engine is an effect).
		Do("wait 3");
		// Effects can land on any of sources 2 to 4, so the check searches all three instead of
		// one index.
		Assert.Equal(effects, new[] { 2, 3, 4 }.Any(i => Playing(i) == "goonsQuadSpeed1"));
		Crash();
		Assert.Equal(effects, new[] { 2, 3, 4 }.Any(i => Playing(i) == "crashHighObstacleSFX"));
	}
}
