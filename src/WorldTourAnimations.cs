/*
 * Plain data holders for world tour visuals: boss pins made of pieces sharing one texture, and
 * intro animation clips with a 3D offset.
 */
using UnityEngine;

public class WorldTourBossPinPieceDetails
{
    public Vector2 StartPosition;
    public Vector2 EndPosition;
    public string SequenceID;
    public EventPin EventPin;
}

[System.Serializable]
public class WorldTourBossPinDetais
{
    public string PieceTexture;
    /// <summary>
    /// Each entry gives one piece its start and end positions, a sequence ID and an event pin.
    /// </summary>
    public WorldTourBossPinPieceDetails[] PinDetails;
}

public class WorldTourAnimationClips
{
    public string PreIntroClip = string.Empty;
    public string IntroClip = string.Empty;
    public Vector3 IntroOffset = Vector3.zero;

    public WorldTourAnimationClips(string preIntro, string intro, Vector3 offset)
    {
        PreIntroClip = preIntro;
        IntroClip = intro;
        IntroOffset = offset;
    }
}
