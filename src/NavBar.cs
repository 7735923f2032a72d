using UnityEngine;

/// <summary>
/// The bar across the top of the screens.
/// </summary>
public class NavBar : MonoBehaviour
{
	/// <summary>
	/// The bar's height without the margin around it.
	/// </summary>
	public float HeightTight = 64f;

	public float GetHeightTight()
	{
		return HeightTight;
	}
}
