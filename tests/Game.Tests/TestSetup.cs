using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with its own saved-data folder.</summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Scene.Clear();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString("N"));
	}

	public void Dispose()
	{
		Scene.Clear();
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Scene.RunFrame();
	}
}
