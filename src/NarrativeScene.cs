using System;

/// <summary>
/// A story scene the crew progression screen plays, from a theme's data.
/// </summary>
[Serializable]
public class NarrativeScene
{
	public string ID { get; set; }
}
