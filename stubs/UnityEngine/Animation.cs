// Stand-in for the Unity engine's legacy animation (UnityEngine.Animation, AnimationState,
// AnimationClip, AnimationEvent). Not Unity: clips hold no curves, only their events. A playing clip
// advances with the frame time and delivers each event it passes, by method name, to the components
// of its GameObject; at its end it stops.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public string stringParameter { get; set; }
		public int intParameter { get; set; }
		public float floatParameter { get; set; }
		public float time { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public bool legacy { get; set; }

		/// <summary>With no curves, a clip lasts until its last event.</summary>
		public float length { get { return events.Count == 0 ? 0f : Math.Max(0f, events.Max(e => e.time)); } }

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationState
	{
		/// <summary>Set by Play and Rewind: the next step also delivers the events at or before the start.</summary>
		internal bool atStart = true;

		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public int layer { get; set; }
		public float time { get; set; }

		/// <summary>Whether the clip is playing.</summary>
		public bool enabled { get; set; }

		public float length { get { return clip.length; } }
	}

	public sealed class Animation : Behaviour
	{
		/// <summary>The states and the component they belong to: a copy made by Instantiate gets its own.</summary>
		private sealed class StateTable
		{
			internal Animation owner;
			internal readonly Dictionary<string, AnimationState> byName = new Dictionary<string, AnimationState>();
		}

		private StateTable table;
		private AnimationClip defaultClip;

		private Dictionary<string, AnimationState> States
		{
			get
			{
				if (table == null || !ReferenceEquals(table.owner, this))
				{
					StateTable own = new StateTable { owner = this };
					foreach (AnimationState s in table == null ? Enumerable.Empty<AnimationState>() : table.byName.Values)
						own.byName[s.name] = new AnimationState { clip = s.clip, name = s.name, layer = s.layer };
					table = own;
				}
				return table.byName;
			}
		}

		public AnimationState this[string name]
		{
			get { return States.TryGetValue(name, out AnimationState state) ? state : null; }
		}

		/// <summary>Adds the clip under the name, replacing a clip of that name.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			States[newName] = new AnimationState { clip = clip, name = newName };
		}

		public bool Play() { return defaultClip != null && Play(defaultClip.name); }

		/// <summary>Plays the named clip, stopping the others of its layer; one already playing goes on from where it is.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			foreach (AnimationState other in States.Values.Where(s => s != state && s.layer == state.layer))
				other.enabled = false;
			if (!state.enabled)
			{
				state.time = 0f;
				state.atStart = true;
			}
			state.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in States.Values)
			{
				state.enabled = false;
				state.time = 0f;
				state.atStart = true;
			}
		}

		public void Rewind(string name)
		{
			AnimationState state = this[name];
			if (state != null)
			{
				state.time = 0f;
				state.atStart = true;
			}
		}

		/// <summary>Applies the enabled clips at their times; with no curves there is nothing to pose.</summary>
		public void Sample()
		{
		}

		void Update()
		{
			foreach (AnimationState state in States.Values.ToList())
				if (state.enabled)
					Advance(state);
		}

		private void Advance(AnimationState state)
		{
			float from = state.time, to = from + Time.deltaTime;
			bool ends = to >= state.length;
			bool atStart = state.atStart;
			List<AnimationEvent> due = state.clip.events
				.Where(e => (atStart || e.time > from) && (ends || e.time <= to))
				.OrderBy(e => e.time).ToList();
			state.atStart = false;
			state.time = ends ? state.length : to;
			if (ends)
				state.enabled = false;
			foreach (AnimationEvent e in due)
				Deliver(e);
		}

		private void Deliver(AnimationEvent e)
		{
			foreach (MonoBehaviour receiver in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = Receiver(receiver.GetType(), e.functionName);
				if (method == null)
					continue;
				ParameterInfo[] parameters = method.GetParameters();
				Type type = parameters.Length == 0 ? null : parameters[0].ParameterType;
				object argument = type == typeof(string) ? e.stringParameter : type == typeof(int) ? e.intParameter
					: type == typeof(float) ? e.floatParameter : (object)e;
				try
				{
					method.Invoke(receiver, type == null ? null : new[] { argument });
				}
				catch (TargetInvocationException ex)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				}
			}
		}

		private static MethodInfo Receiver(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && (m.GetParameters().Length == 0 || (m.GetParameters().Length == 1
						&& new[] { typeof(string), typeof(int), typeof(float), typeof(AnimationEvent) }.Contains(m.GetParameters()[0].ParameterType))));
				if (method != null)
					return method;
			}
			return null;
		}
	}
}
