/*
 * Boots the game through GameStart, adds a Fabric component on a GameObject named Engine, and
 * checks that each AudioManager call reaches that component by its name; for a name with no
 * component, the bool calls give false, the lookup gives null and SetMute throws
 * NullReferenceException.
 */
using System;
using UnityEngine;
using Xunit;

public class AudioTests : SceneTest
{
	[Fact]
	public void CallsReachRegisteredFabricComponents()
	{
		new GameObject("Boot").AddComponent<GameStart>();
		Fabric.Component engine = new GameObject("Engine").AddComponent<Fabric.Component>();

		Assert.True(AudioManager.PlaySound("Engine"));
		Assert.True(engine.IsPlaying);
		Assert.True(AudioManager.SetVolume("Engine", 0.5f));
		Assert.True(AudioManager.SetPitch("Engine", 2f));
		// SetTime returns nothing, so its effect is read back from the component's Time in the
		// tuple below.
		AudioManager.SetTime("Engine", 3f);
		Assert.Equal((0.5f, 2f, 3f), (engine.Volume, engine.Pitch, engine.Time));
		Assert.True(AudioManager.StopSound("Engine"));
		Assert.False(engine.IsPlaying);
		AudioManager.SetMute("Engine", true);
		Assert.True(engine.Mute);
		Assert.Same(engine, AudioManager.GetComponentByName("Engine"));

		Assert.False(AudioManager.PlaySound("Missing"));
		Assert.Null(AudioManager.GetComponentByName("Missing"));
		Assert.Throws<NullReferenceException>(() => AudioManager.SetMute("Missing", true));
	}
}
