using System;
using UnityEngine;

/// <summary>
/// A theme's colours.
/// </summary>
[Serializable]
public class ColourSwatch
{
	public Color Primary { get; set; }
}
