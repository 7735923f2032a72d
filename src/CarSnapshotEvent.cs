using System;
using UnityEngine;

/// <summary>
/// The picture of a themed event's car.
/// </summary>
public class CarSnapshotEvent : MonoBehaviour
{
	public SpriteRoot Target;

	/// <summary>
	/// Puts the snapshot of the theme's car on the target, then reports it loaded.
	/// </summary>
	public void Setup(EventTheme theme, Action onLoaded)
	{
		TexturePack.RequestTextureFromBundle("CarSnapshots." + theme.SnapshotCar, tex =>
		{
			Target.SetTexture(tex);
			onLoaded();
		});
	}
}
