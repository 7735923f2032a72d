/*
 * Design width and height that ScreenRelativeScaler compares with the screen size.
 */
using UnityEngine;

public class ScreenRelativeScaleTarget : MonoBehaviour
{
	public float Width;
	public float Height;
}
