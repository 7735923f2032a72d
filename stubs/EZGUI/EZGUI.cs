// Stand-in for the EZ GUI user-interface kit (global namespace). Not the real package: sprites and
// texts hold their size, colour, texture, text and visibility; nothing is drawn.
using UnityEngine;

public abstract class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;

	public void SetSize(float width, float height)
	{
		this.width = width;
		this.height = height;
	}

	public Color color = Color.white;

	/// <summary>The texture the sprite draws; null until one is set.</summary>
	public Texture2D Texture { get; private set; }

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetTexture(Texture2D tex)
	{
		Texture = tex;
	}

	private bool hidden;

	public void Hide(bool hide) { hidden = hide; }
}

public abstract class SpriteBase : SpriteRoot
{
}

public class SpriteText : MonoBehaviour
{
	/// <summary>Width of one character; TotalWidth is the longest line's length times this.</summary>
	public float characterSize = 1f;

	public string text;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public float TotalWidth
	{
		get
		{
			int longest = 0;
			foreach (string line in (text ?? string.Empty).Split('\n'))
				longest = System.Math.Max(longest, line.Length);
			return longest * characterSize;
		}
	}

	private bool hidden;

	public void Hide(bool hide) { hidden = hide; }

	public bool IsHidden() { return hidden; }
}

public class PackedSprite : SpriteBase
{
}

public class SimpleSprite : SpriteBase
{
}

public class UIButton : SpriteBase
{
}
