// The start: plays Unity's part. Creates the first scene's GameObject with GameStart, runs the
// frame loop for the number of frames given (60 by default), prints the scene as text and quits.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 60;
		new GameObject("GameStart").AddComponent<GameStart>();
		for (int i = 0; i < frames; i++)
			Scene.RunFrame();
		Console.WriteLine("Scene after " + frames + " frames:");
		foreach (GameObject root in Scene.RootObjects)
			Print(root);
		Scene.ApplicationQuit();
		return 0;
	}

	private static void Print(GameObject go)
	{
		if (!go.activeSelf)
			return;
		SpriteText text = go.GetComponent<SpriteText>();
		Console.WriteLine(Scene.PathOf(go) + (text != null && !string.IsNullOrEmpty(text.Text) ? ": " + text.Text : string.Empty));
		foreach (Transform child in go.transform)
			Print(child.gameObject);
	}
}
