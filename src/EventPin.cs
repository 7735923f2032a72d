using UnityEngine;

/// <summary>
/// An event's pin on the world-tour map.
/// </summary>
public class EventPin : MonoBehaviour
{
}
