/*
 * Holds three string lists: crew sprite paths, pre-race text and post-race text, all starting
 * empty.
 */
using System.Collections.Generic;

public class TierXStoryLayout
{
    public  List<string> crewMembersSprites = new List<string>();
    public  List<string> preRaceText = new List<string>();
    public  List<string> postRaceText = new List<string>();

    public TierXStoryLayout() { }

    /// <summary>
    /// Appends two entries to each list; nothing is cleared first, so a second call adds
    /// duplicates.
    /// </summary>
    public void PopulateWithFakeInfo()
    {
        crewMembersSprites.Add("CharacterCards/Crew/1/1");
        crewMembersSprites.Add("CharacterCards/crew_class_3_card");
        preRaceText.Add(" Pre Race 1 ");
        preRaceText.Add(" Pre Race 2 ");
        postRaceText.Add(" Post Race 1 ");
        postRaceText.Add(" Post race 2 ");
        
    }
}
