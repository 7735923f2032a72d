using UnityEngine;

/// <summary>
/// The interface shared by every screen, such as the navigation bar.
/// </summary>
public class CommonUI : MonoBehaviour
{
	public static CommonUI Instance { get; private set; }

	public NavBar NavBar;

	void Awake()
	{
		Instance = this;
	}
}
