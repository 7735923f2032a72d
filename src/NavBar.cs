using UnityEngine;

/// <summary>
/// The bar across the top of the screens.
/// </summary>
public class NavBar : MonoBehaviour
{
	/// <summary>
	/// The bar's height before scaling, as its prefab sets it, and its height without the margin
	/// around it.
	/// </summary>
	public float Height;
	public float HeightTight = 64f;

	public float GetHeight()
	{
		return Height * transform.lossyScale.y;
	}

	public float GetHeightTight()
	{
		return HeightTight;
	}
}
