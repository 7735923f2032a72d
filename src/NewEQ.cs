/*
 * Draws a mirrored audio spectrum as a strip of 30 quads on this object's mesh. Start tints the
 * material, allocates the vertex, UV and triangle arrays and draws once; after that every
 * FixedUpdate samples the listener spectrum, rebuilds each bar and pushes the arrays to the mesh.
 * Each bar's height is the peak of its last three rounded readings, kept in a ring buffer indexed
 * by pos.
 */
using System;
using UnityEngine;

public class NewEQ : MonoBehaviour
{
    private const int numberOfSamples = 64;
	private const float XScale = 2.0f;
	private const float YScale = 10.0f;
	private	const int	NumBarsH = 30;
	private const int	NumBarsV = 10;
	private const float BarSpacing = 2.0f;
    private float OffsetX;
	
	private const	int history = 3;
	
	private float[] samples = new float[numberOfSamples];
    private Vector3[] vertices;
    private Vector2[] uvs;
    private int[] triangles;

    private int[,] sampleHistory;
	
	private Mesh	mesh;
	private	int		pos;
	
	void Start ()
	{
		bool useTheming = VSDummy.VSMode == VSDummy.eVSMode.International && CSRScreenManager.Instance.ActiveCSRScreen is VSDummy;
        Color c;
        if (useTheming)
        {
            DataSerialization.ThemeOptionLayoutDetails details = TierXManager.Instance.ThemeDescriptor.GetThemeOptionLayoutDetails();
            c = details.Colour.AsUnityColor();
        }
        else
        {
            c = MultiplayerUtils.GetMultiplayerColor();
        }

		GetComponent<Renderer>().material.SetColor("_Tint", c);

		// Four vertices and six triangle indices per bar; the sizes never change, so each frame
		// overwrites these arrays in place.
		vertices = new Vector3[4 * NumBarsH];
		uvs = new Vector2[4 * NumBarsH];
		triangles = new int[6 * NumBarsH];

        sampleHistory = new int[history, numberOfSamples];

		mesh = GetComponent<MeshFilter>().mesh;
		
		OffsetX = -31.0f;
		
		DrawEQ();
	}
	
	private void DrawEQ()
	{
		AudioListener.GetSpectrumData(samples, 0, FFTWindow.BlackmanHarris);
		
		for (int i = 0; i < NumBarsH; i++)
		{
			DrawBar(i);
		}
		
		// Advanced only after all bars are written, so every bar in one frame stores into the same
		// history slot, cycling 0, 1, 2.
		pos++;
		if (pos >= history)
		{
			pos = 0;
		}
		
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = triangles;
	}
	
    private void DrawBar(int index)
    {
        int borderFromCentre = 15;
        // Mirrors the spectrum around bar 15: bar 0 reads bin 15, bar 15 reads bin 0 and bar 29
        // reads bin 14, so only bins 0 to 15 are shown. A reading of 0.05 times 100 rounds to a
        // height of 5.
        sampleHistory[pos, index] = Mathf.RoundToInt(samples[Math.Abs(index - borderFromCentre)] * YScale * YScale);
        int max = 0;

        for (int i = 0; i < history; i++)
        {
            max = Mathf.Max(sampleHistory[i, index], max);
        }

		// Each quad is two units wide and spans -max to +max; with spacing equal to width the bars
		// touch, bar 0 covering x from -31 to -29.
		vertices[index  * 4].x = OffsetX + (index  * BarSpacing) + 0.0f;
		vertices[index  * 4].y = max;
		vertices[index  * 4].z = 0.0f;
		
		vertices[index  * 4 + 1].x = OffsetX + (index  * BarSpacing) + 2.0f;
		vertices[index  * 4 + 1].y = max;
		vertices[index  * 4 + 1].z = 0.0f;
		
		vertices[index  * 4 + 2].x = OffsetX + (index  * BarSpacing) + 0.0f;
		vertices[index  * 4 + 2].y =-max;
		vertices[index  * 4 + 2].z = 0.0f;
		
		vertices[index  * 4 + 3].x = OffsetX + (index  * BarSpacing) + 2.0f;
		vertices[index  * 4 + 3].y =-max;
		vertices[index  * 4 + 3].z = 0.0f;

        uvs[index * 4].x = 0;
        uvs[index * 4].y = max;

        uvs[index * 4 + 1].x = 1;
        uvs[index * 4 + 1].y = max;

        uvs[index * 4 + 2].x = 0;
        uvs[index * 4 + 2].y = -max;

        uvs[index * 4 + 3].x = 1;
        uvs[index * 4 + 3].y = -max;

        triangles[index * 6 + 0] = index * 4 + 0;
        triangles[index * 6 + 1] = index * 4 + 1;
        triangles[index * 6 + 2] = index * 4 + 2;
        triangles[index * 6 + 3] = index * 4 + 3;
        triangles[index * 6 + 4] = index * 4 + 2;
        triangles[index * 6 + 5] = index * 4 + 1;
    }

	private void FixedUpdate()
	{
		DrawEQ();
	}
}
