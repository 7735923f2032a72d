// Stand-in for Unity's immediate-mode GUI (UnityEngine: GUI, GUILayout, GUIStyle, GUILayoutOption).
// Not Unity: nothing is drawn or laid out. Each pass (one frame's OnGUI calls) records the controls
// drawn, in order; a caller acts on a recorded control (presses a button, flips a toggle, moves a
// slider, picks in a grid, scrolls), and the control of that kind drawn at the same place in the
// next pass takes the act, as a click between two passes would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUIStyle
	{
		public int fontSize { get; set; }
	}

	/// <summary>Layout is not computed here, so options carry nothing.</summary>
	public sealed class GUILayoutOption
	{
	}

	public class GUI
	{
		/// <summary>Not Unity: one control drawn in a pass, with the text and value it showed.</summary>
		public sealed class Control
		{
			public string Kind;
			public string Text;
			public object Value;
		}

		/// <summary>Not Unity: the controls drawn in this pass, or in the last one between passes.</summary>
		public static readonly List<Control> Drawn = new List<Control>();

		private static Dictionary<int, Control> acts = new Dictionary<int, Control>();
		private static Dictionary<int, Control> nextActs = new Dictionary<int, Control>();

		/// <summary>True once a control of this OnGUI call has changed its value.</summary>
		public static bool changed { get; private set; }

		/// <summary>Not Unity: the caller acts on a control drawn in this pass; a button takes true.</summary>
		public static void Act(Control control, object value)
		{
			nextActs[Drawn.IndexOf(control)] = new Control { Kind = control.Kind, Value = value };
		}

		/// <summary>A new pass: the acts made since the last one apply to it.</summary>
		internal static void BeginPass()
		{
			Drawn.Clear();
			acts = nextActs;
			nextActs = new Dictionary<int, Control>();
		}

		/// <summary>Each OnGUI call starts unchanged.</summary>
		internal static void BeginGUI()
		{
			changed = false;
		}

		internal static T Draw<T>(string kind, string text, T value)
		{
			Control act;
			if (acts.TryGetValue(Drawn.Count, out act) && act.Kind == kind && !Equals(act.Value, value))
			{
				value = (T)act.Value;
				changed = true;
			}
			Drawn.Add(new Control { Kind = kind, Text = text, Value = value });
			return value;
		}

		public static void Label(Rect position, string text)
		{
			Draw<object>("Label", text, null);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			return Draw("Toggle", text, value);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return Math.Clamp(Draw("HorizontalSlider", null, value), leftValue, rightValue);
		}

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			return Draw("SelectionGrid", string.Join("|", texts), selected);
		}
	}

	/// <summary>Controls placed by automatic layout; groups only arrange them, so they record nothing.</summary>
	public class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Draw<object>("Label", text, null);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.Draw("Button", text, false);
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return GUI.Draw("ScrollView", null, scrollPosition);
		}

		public static void EndScrollView()
		{
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}
	}
}
