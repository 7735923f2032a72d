using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The stack of screen IDs and the registered screen of each. Pushes and pops wait for the next
/// frame, or for UpdateImmediately; a copy of the screen on top is the active one.
/// </summary>
public class CSRScreenManager : MonoBehaviour
{
	public static CSRScreenManager Instance { get; private set; }

	private readonly List<ScreenID> stack = new List<ScreenID>();
	private readonly Dictionary<ScreenID, CSRScreen> screens = new Dictionary<ScreenID, CSRScreen>();
	private readonly Queue<System.Action> pending = new Queue<System.Action>();
	private CSRScreen shown;

	void Awake()
	{
		Instance = this;
	}

	public ScreenID CurrentScreen
	{
		get { return stack.Count > 0 ? stack[stack.Count - 1] : ScreenID.Home; }
	}

	/// <summary>
	/// The copy of the current screen ID's registered screen made when it was shown; null when none is.
	/// </summary>
	public CSRScreen ActiveCSRScreen
	{
		get { return shown; }
	}

	/// <summary>
	/// The checked backdrop behind the screens.
	/// </summary>
	public CheckerGradientBackground CheckerGradientBackground { get; } = new CheckerGradientBackground();

	public void RegisterScreen(CSRScreen screen)
	{
		// The shown copy, waking, does not take its registered screen's place.
		if (screen != shown)
		{
			screens[screen.ID] = screen;
			screen.gameObject.SetActive(false);
		}
	}

	public void PushScreen(ScreenID screen)
	{
		pending.Enqueue(() => Show(screen, () => stack.Add(screen)));
	}

	/// <summary>
	/// Pushes the history (oldest first) under the screen, so that back goes through it.
	/// </summary>
	public void PushScreenWithFakedHistory(ScreenID screen, ScreenID[] fakedHistory)
	{
		pending.Enqueue(() => Show(screen, () =>
		{
			stack.AddRange(fakedHistory);
			stack.Add(screen);
		}));
	}

	public void PopScreen()
	{
		pending.Enqueue(() => Show(null, () => stack.RemoveAt(stack.Count - 1)));
	}

	public void PopToScreen(ScreenID screen)
	{
		pending.Enqueue(() => Show(null, () =>
		{
			while (stack.Count > 0 && CurrentScreen != screen)
			{
				stack.RemoveAt(stack.Count - 1);
			}
		}));
	}

	/// <summary>
	/// Applies the pushes and pops waiting for the next frame now.
	/// </summary>
	public void UpdateImmediately()
	{
		while (pending.Count > 0)
		{
			pending.Dequeue()();
		}
	}

	void Update()
	{
		UpdateImmediately();
	}

	private void Show(ScreenID? pushed, System.Action changeStack)
	{
		if (shown != null)
		{
			shown.OnDeactivate();
			Destroy(shown.gameObject);
		}
		bool alreadyOnStack = pushed.HasValue && stack.Contains(pushed.Value);
		changeStack();
		CSRScreen screen;
		// As a screen is made from its prefab each time it is shown, the shown screen is a fresh copy.
		shown = stack.Count > 0 && screens.TryGetValue(CurrentScreen, out screen) ? Instantiate(screen) : null;
		if (shown != null)
		{
			shown.gameObject.SetActive(true);
			shown.OnActivate(alreadyOnStack || !pushed.HasValue);
		}
		if (ObjectiveManager.Instance != null)
		{
			ObjectiveManager.Instance.ScreenHasChanged(CurrentScreen);
		}
	}
}
