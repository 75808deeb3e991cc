// Stands in for the NGUI-style UI library's UITexture: shows a texture. Nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}
