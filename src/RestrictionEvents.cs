/*
 * A serializable RaceEventGroup adding nothing; TierEvents holds one as its restriction events.
 */
using System;

[Serializable]
public class RestrictionEvents : RaceEventGroup
{
}
