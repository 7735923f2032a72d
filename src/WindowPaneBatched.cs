using UnityEngine;

/// <summary>
/// A window pane drawn from nine pieces; the pieces' objects are wired in.
/// </summary>
public class WindowPaneBatched : MonoBehaviour
{
	public GameObject MiddleLeft;
	public GameObject MiddleRight;
	public GameObject TopCenter;
	public GameObject BottomCenter;
}
