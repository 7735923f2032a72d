/*
 * Serializable data holding one integer each for Easy, Challenging and Difficult.
 */
using System;

using Fabric.Core.Properties;
using Fabric.Core.Serialisation;

[Serializable]
public class DifficultyDeltas
{
    public int Easy;
    public int Challenging;
    public int Difficult;
}
