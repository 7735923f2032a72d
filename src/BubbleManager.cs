using UnityEngine;

/// <summary>
/// Shows the bubble messages, each as a child of its own.
/// </summary>
public class BubbleManager : MonoBehaviour
{
	public static BubbleManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// A bubble with the text at the position. Its look (nipple, style, placement) is art and is not
	/// drawn here.
	/// </summary>
	public BubbleMessage ShowMessage(string text, bool dismissible, Vector3 position, BubbleMessage.NippleDir nippleDir, float nippleOffset, BubbleMessageConfig.ThemeStyle style, BubbleMessageConfig.PositionType positionType, float boxOffset)
	{
		GameObject bubble = new GameObject("BubbleMessage");
		bubble.transform.parent = transform;
		bubble.transform.position = position;
		bubble.AddComponent<SpriteText>().Text = text;
		return bubble.AddComponent<BubbleMessage>();
	}

	/// <summary>
	/// Nothing is drawn, so the fade ends at once.
	/// </summary>
	public void FadeAllOut()
	{
		foreach (BubbleMessage bubble in GetComponentsInChildren<BubbleMessage>())
		{
			bubble.KillNow();
		}
	}
}
