/*
 * Serializable pin layout data: a name, a position, four offset vectors and several sprite or
 * texture names, starting at zero, empty or null.
 */
using System;

using UnityEngine;

using BossAlien.Localisation.Types;

using Fabric.Core.Properties;
using Fabric.Core.Serialisation;

[Serializable]
public class PinTemplate
{
    public string TemplateName = string.Empty;
    public Vector2 Position = Vector2.zero;
    public Vector2 PositionOffset = Vector2.zero;
    public Vector2 OverlayOffset = Vector2.zero;
    public Vector2 BossOffset = Vector2.zero;
    public Vector2 BackgroundOffset = Vector2.zero;

    /// <summary>
    /// These three default to null rather than empty, so readers must allow for null.
    /// </summary>
    public string OverlaySprite = null;
    public string BossSprite = null;
    public string Background = null;

    public string EventBackgroundTexture = string.Empty;
    public string EventPaneBossSprite = string.Empty;
}
