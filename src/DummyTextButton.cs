using UnityEngine;

/// <summary>
/// A text button laid out in the scene as a placeholder; the real button is built when it wakes.
/// </summary>
public class DummyTextButton : MonoBehaviour
{
	private string text;

	public RuntimeButton Runtime { get; private set; }

	void Awake()
	{
		ForceAwake();
	}

	/// <summary>
	/// Builds the real button now, if it is not built yet.
	/// </summary>
	public void ForceAwake()
	{
		if (Runtime == null)
		{
			GameObject button = new GameObject("Button");
			button.transform.parent = transform;
			Runtime = new RuntimeButton(button.AddComponent<UIButton>(), button.AddComponent<SpriteText>());
			Runtime.Label.Text = text;
		}
	}

	public void SetText(string text)
	{
		this.text = text;
		if (Runtime != null)
		{
			Runtime.Label.Text = text;
		}
	}

	/// <summary>
	/// Shows or hides the button's sprites and texts; the object itself stays active.
	/// </summary>
	public void Show(bool show)
	{
		foreach (SpriteRoot sprite in GetComponentsInChildren<SpriteRoot>())
		{
			sprite.Hide(!show);
		}
		foreach (SpriteText text in GetComponentsInChildren<SpriteText>())
		{
			text.Hide(!show);
		}
	}
}
