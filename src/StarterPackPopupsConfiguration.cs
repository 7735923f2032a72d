/*
 * Serializable root object that the JSON configuration asset deserializes into.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StarterPackPopupsConfiguration
{
	public List<PopupStatusData> PopupsData = new List<PopupStatusData>();
}
