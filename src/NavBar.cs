using UnityEngine;

/// <summary>
/// The navigation bar across the top of the screens.
/// </summary>
public class NavBar : MonoBehaviour
{
	/// <summary>
	/// The bar's height before scaling.
	/// </summary>
	public float Height;

	public float GetHeight()
	{
		return Height * transform.lossyScale.y;
	}
}
