// Stand-in for the Unity engine (UnityEngine): renderers, materials, meshes, textures and the audio
// listener's spectrum. Not Unity: they hold what they are given; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color value) { colors[name] = value; }

		/// <summary>The colour set under the name; clear black when none is.</summary>
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color value) ? value : new Color(0f, 0f, 0f, 0f); }
	}

	public class Renderer : Component
	{
		private Material materialValue;

		/// <summary>The renderer's own material, made on first use.</summary>
		public Material material { get { return materialValue ?? (materialValue = new Material { name = name }); } }
	}

	public sealed class Mesh : Object
	{
		private Vector3[] verticesValue = new Vector3[0];
		private Vector2[] uvValue = new Vector2[0];
		private int[] trianglesValue = new int[0];

		// As in Unity, the arrays are copied in and out.
		public Vector3[] vertices { get { return (Vector3[])verticesValue.Clone(); } set { verticesValue = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvValue.Clone(); } set { uvValue = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])trianglesValue.Clone(); } set { trianglesValue = (int[])value.Clone(); } }
	}

	public sealed class MeshFilter : Component
	{
		private Mesh meshValue;

		/// <summary>The filter's own mesh, made on first use.</summary>
		public Mesh mesh { get { return meshValue ?? (meshValue = new Mesh { name = name }); } }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	/// <summary>A texture of the given size; its pixels are blank.</summary>
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public enum FFTWindow
	{
		Rectangular,
		Triangle,
		Hamming,
		Hanning,
		Blackman,
		BlackmanHarris,
	}

	public sealed class AudioListener : Behaviour
	{
		/// <summary>There is no audio device, so the spectrum is silent: every sample is zero.</summary>
		public static void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			Array.Clear(samples, 0, samples.Length);
		}
	}
}
