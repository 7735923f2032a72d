using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that has no component of its own.
/// </summary>
public class CoroutineManager : MonoBehaviour
{
	public delegate IEnumerator CoroutineMethod();

	public static CoroutineManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void StartCoroutineDelegate(CoroutineMethod method)
	{
		StartCoroutine(method());
	}
}
