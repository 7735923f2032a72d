/*
 * Holds one theme ID with the list of animations already completed for it.
 */
using System.Collections.Generic;

public class WorldTourAnimationsCompleted
{
    public string ThemeID = string.Empty;
    public List<string> AmimCompletedForTheme = new List<string>();
}
