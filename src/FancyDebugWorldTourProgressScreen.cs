/*
 * Overrides its base debug button's screen ID so that it returns the world tour progress screen.
 */
using UnityEngine;
using Fabric;
using BossAlien.Localisation.Types;

public class FancyDebugWorldTourProgressScreen : FancyDebugButtonJumpToScreen
{
    public override ScreenID GetScreenID()
    {
        return ScreenID.WorldTourProgress;
    }
}
