/*
 * Stretches a three-piece box to fit its text and moves the end caps to its edges.
 */
using UnityEngine;



public class SpotPrizeBarBox : MonoBehaviour
{
	public	SpriteText	Content;
	public	SpriteBase	Left;
	public	SpriteBase	Middle;
	public	SpriteBase	Right;
	public	SpriteBase	Point;
	public	float		Padding;
	
	public	void	SetText(string text)
	{
		Content.Text = text;
		Middle.SetSize(Content.TotalWidth+Padding, Middle.height);

		// Text width 80 plus padding 20 puts the caps at -50 and 50.
		float	halfWidth = 0.5f * Middle.width;
		Left.transform.localPosition = new Vector3(-halfWidth  , 0.0f, 0.0f);
		Right.transform.localPosition = new Vector3( halfWidth  , 0.0f, 0.0f);
	}
	
}
