/*
 * A serializable group of race events that adds no members to RaceEventGroup.
 */
using System;

[Serializable]
public class CarSpecificEvents : RaceEventGroup
{
}
