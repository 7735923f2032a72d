using UnityEngine;

/// <summary>
/// Textures from the game's downloadable bundles.
/// </summary>
public static class TexturePack
{
	public delegate void TextureLoadedDelegate(Texture2D texture);

	private const int PlaceholderSize = 64;

	/// <summary>
	/// No texture bundle ships here, so each texture arrives at once as a blank placeholder named
	/// after its ID.
	/// </summary>
	public static void RequestTextureFromBundle(string textureID, TextureLoadedDelegate onLoaded)
	{
		onLoaded(new Texture2D(PlaceholderSize, PlaceholderSize) { name = textureID });
	}
}
