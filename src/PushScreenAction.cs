/*
 * Serializable data naming a screen by ID, which defaults to null.
 */
using System;

using Fabric.Core.Properties;
using Fabric.Core.Serialisation;

[Serializable]
public class PushScreenAction
{
    public string ScreenID = null;
}
