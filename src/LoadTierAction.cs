/*
 * Serializable data of four strings: event pane title, description and sprite, plus a theme to
 * load.
 */
using System;
using BossAlien.Localisation.Types;

using Fabric.Core.Serialisation;

[Serializable]
public class LoadTierAction
{
    public string eventPaneTitle;
    public string eventPaneDesc;
    public string eventPaneSprite;
    public string themeToLoad;
}
