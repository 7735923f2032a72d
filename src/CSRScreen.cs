using UnityEngine;

/// <summary>
/// A screen of the game. It registers with the screen manager when it wakes; the manager shows it
/// while its ID is on top of the screen stack.
/// </summary>
public class CSRScreen : MonoBehaviour
{
	public virtual ScreenID ID
	{
		get { return ScreenID.Home; }
	}

	protected virtual void Awake()
	{
		CSRScreenManager.Instance.RegisterScreen(this);
	}

	/// <summary>
	/// zAlreadyOnStack is true when the screen comes back to the top rather than being pushed anew.
	/// </summary>
	public virtual void OnActivate(bool zAlreadyOnStack)
	{
	}

	public virtual void OnDeactivate()
	{
	}

	/// <summary>
	/// The screen's animation events play sounds by name.
	/// </summary>
	public void PlaySound(string soundName)
	{
		AudioManager.PlaySound(soundName);
	}

	protected virtual void Update()
	{
	}

	public virtual bool HasBackButton()
	{
		return true;
	}

	/// <summary>
	/// The enter key acts on the screen.
	/// </summary>
	protected virtual void OnEnterPressed()
	{
	}

	/// <summary>
	/// While blocked, no tutorial bubble is shown over the screen.
	/// </summary>
	public bool TutorialBubblesBlocked { get; private set; }

	protected void BlockTutorialBubbles()
	{
		TutorialBubblesBlocked = true;
	}

	/// <summary>
	/// The flag asks for nothing more here.
	/// </summary>
	protected void UnblockTutorialBubbles(bool flag)
	{
		TutorialBubblesBlocked = false;
	}
}
