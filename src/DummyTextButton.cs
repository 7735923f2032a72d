using UnityEngine;

/// <summary>
/// A button with a text label, built from sprites and texts under it.
/// </summary>
public class DummyTextButton : MonoBehaviour
{
	public BaseRuntimeControl Runtime { get; private set; }

	void Awake()
	{
		Runtime = new BaseRuntimeControl();
	}

	/// <summary>
	/// Sets the button up now, should its object not have woken yet.
	/// </summary>
	public void ForceAwake()
	{
		if (Runtime == null)
		{
			Awake();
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
