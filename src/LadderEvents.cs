/*
 * A serializable race event group that adds nothing to RaceEventGroup.
 */
using System;

[Serializable]
public class LadderEvents : RaceEventGroup
{
}
