// Stand-in for the Fabric audio middleware (namespace Fabric). Not the real package: components are
// registered by name with the FabricManager and hold their playback state; no sound is played.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
	public enum EventAction
	{
		PlaySound,
		StopSound,
		SetVolume,
		SetPitch,
		SetTimeSample,
	}

	/// <summary>An audio component, known by its GameObject's name.</summary>
	public class Component : MonoBehaviour
	{
		public bool Mute { get; set; }
		public bool IsPlaying { get; private set; }
		public int Plays { get; private set; }
		public float Volume { get; private set; } = 1f;
		public float Pitch { get; private set; } = 1f;
		public float Time { get; private set; }
		public readonly Dictionary<string, float> Parameters = new Dictionary<string, float>();

		void Awake()
		{
			FabricManager.Instance.components[gameObject.name] = this;
		}

		internal void Act(EventAction action, object parameter)
		{
			switch (action)
			{
				case EventAction.PlaySound: IsPlaying = true; Plays++; break;
				case EventAction.StopSound: IsPlaying = false; break;
				case EventAction.SetVolume: Volume = (float)parameter; break;
				case EventAction.SetPitch: Pitch = (float)parameter; break;
				case EventAction.SetTimeSample: Time = (float)parameter; break;
			}
		}

		internal void Fade(float volume)
		{
			Volume = volume;
		}
	}

	public class FabricManager : MonoBehaviour
	{
		public static FabricManager Instance { get; private set; }

		internal readonly Dictionary<string, Component> components = new Dictionary<string, Component>();

		void Awake()
		{
			Instance = this;
		}

		/// <summary>The registered component of that name, or null.</summary>
		public Component GetComponentByName(string name)
		{
			return components.TryGetValue(name, out Component c) && c != null ? c : null;
		}

		public void FadeOutComponent(string name, float targetMS, float curve)
		{
			GetComponentByName(name)?.Fade(0f);
		}

		public void FadeInComponent(string name, float targetMS, float curve)
		{
			GetComponentByName(name)?.Fade(1f);
		}
	}

	/// <summary>Posts events to the component of the event's name; answers whether one took it.</summary>
	public class EventManager : MonoBehaviour
	{
		public static EventManager Instance { get; private set; }

		void Awake()
		{
			Instance = this;
		}

		public bool PostEvent(string eventName, EventAction eventAction, object parameter, GameObject parentGameObject)
		{
			Component c = FabricManager.Instance.GetComponentByName(eventName);
			c?.Act(eventAction, parameter);
			return c != null;
		}

		public bool PostEvent(string eventName, EventAction eventAction, object parameter)
		{
			return PostEvent(eventName, eventAction, parameter, null);
		}

		public bool PostEvent(string eventName, GameObject parentGameObject)
		{
			return PostEvent(eventName, EventAction.PlaySound, null, parentGameObject);
		}

		public void SetParameter(string eventName, string parameterName, float value, GameObject parentGameObject)
		{
			Component c = FabricManager.Instance.GetComponentByName(eventName);
			if (c != null)
				c.Parameters[parameterName] = value;
		}
	}
}

namespace Fabric.Core.Properties { }
namespace Fabric.Core.Serialisation { }
