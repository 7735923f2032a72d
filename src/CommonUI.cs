using UnityEngine;

/// <summary>
/// The interface shared by the screens, such as the nav bar on the same object.
/// </summary>
public class CommonUI : MonoBehaviour
{
	public static CommonUI Instance { get; private set; }

	public NavBar NavBar
	{
		get { return GetComponent<NavBar>(); }
	}

	void Awake()
	{
		Instance = this;
	}
}
