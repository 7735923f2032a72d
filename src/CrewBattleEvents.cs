/*
 * A race-event group type with no members beyond RaceEventGroup's own.
 */
using System;

[Serializable]
public class CrewBattleEvents : RaceEventGroup
{
}
