using UnityEngine;

/// <summary>
/// A speech bubble pointing at part of a screen.
/// </summary>
public class BubbleMessage : MonoBehaviour
{
}
