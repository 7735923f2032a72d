/*
 * A serializable race event group with no members beyond RaceEventGroup's.
 */
using System;

[Serializable]
public class ManufacturerSpecificEvents : RaceEventGroup
{
}
