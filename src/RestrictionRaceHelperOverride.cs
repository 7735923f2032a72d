/*
 * Serializable plain record of an event ID with text, a graphic path and a flag.
 */
using System;

[Serializable]
public class RestrictionRaceHelperOverride
{
    public int EventID;
    public string BundledGraphicPath;
    public bool IsCrewLeader;
    public string BodyText;
    public string ImageCaption;
}
