/*
 * Each fact first loads the default level and keeps the SoundPlayer singleton, the first
 * background music clip and the Man's scream clip, then checks one-shot lifetimes, the main loop
 * against postfixed loops, delayed loops, mute and pitch, and unknown clips.
 */
using UnityEngine;
using Xunit;

public class SoundTests : Play {

	readonly SoundPlayer sound;
	readonly AudioClip music, scream;

	public SoundTests () {
		Level();
		sound = SoundPlayer.Instance;
		music = BroGame.Instance.bckMusic[0];
		scream = Get<ManTerrified>("Man").scream;
	}

	[Fact]
	public void ClipsComeFromTheSoundsFolderAndAOneShotLastsItsLength () {
		Assert.True(sound.loopSoundSource.isPlaying);
		// The one-shot object is expected to exist at 0.4 s and be gone by 0.6 s, which brackets
		// the clip's length.
		sound.PlaySound(BroGame.Instance.pickUpItemSound);
		Run("wait 0.4");
		Assert.True(Find("OneShotObject_pickup"));
		Run("wait 0.2");
		Assert.False(Find("OneShotObject_pickup"));
	}

	[Fact]
	public void TheMainLoopIsLeftAloneWhilePostfixedLoopsStopOnTheirOwn () {
		// Without a postfix the main loop keeps the music clip; the steps postfix gets its own
		// object, which SetLoopVolume and StopLoopSound reach by name.
		sound.PlayLoopSound(scream);
		Assert.Equal(music.name, sound.loopSoundSource.clip.name);
		sound.PlayLoopSound(scream, 0f, "steps");
		sound.SetLoopVolume(0.5f);
		Assert.Equal(0.5f, Get<AudioSource>("LoopSoundObject_steps").volume);
		Assert.Equal(0.5f, sound.loopSoundSource.volume);
		sound.StopLoopSound("steps");
		Assert.False(Find("LoopSoundObject_steps"));
		Assert.True(sound.loopSoundSource.isPlaying);
		sound.StopLoopSound();
		Assert.False(sound.loopSoundSource.isPlaying);
	}

	[Fact]
	public void ADelayedLoopStartsAfterItsDelayUnlessStopped () {
		sound.StopLoopSound();
		sound.PlayLoopSound(scream, 1f);
		Run("wait 0.9");
		Assert.False(sound.loopSoundSource.isPlaying);
		Run("wait 0.2");
		Assert.Equal(scream.name, sound.loopSoundSource.clip.name);
		sound.StopLoopSound();
		sound.PlayLoopSound(music, 1f);
		// Stopping before the 1 s delay ends is expected to cancel the start, so nothing plays at
		// 1.5 s.
		sound.StopLoopSound();
		Run("wait 1.5");
		Assert.False(sound.loopSoundSource.isPlaying);
	}

	[Fact]
	public void MuteAndPitchReachTheSources () {
		sound.MuteSounds(true);
		Assert.All(sound.sources, s => Assert.True(s.mute));
		sound.SetLoopPitch(2f);
		Assert.Equal(2f, sound.loopSoundSource.pitch);
	}

	[Fact]
	public void AnUnknownOrMissingClipOnlyWarns () {
		AudioClip unknown = new AudioClip { name = "unknown" };
		string said = Said("SoundPlayer PlaySound");
		sound.PlaySound(unknown);
		sound.PlayLoopSound(unknown, 0f, "x");
		Assert.Contains("Warning: Audioclip not attached to script", said);
		Assert.DoesNotContain(Engine.objects, o => o.name.EndsWith("_unknown") || o.name.EndsWith("_x"));
	}
}
