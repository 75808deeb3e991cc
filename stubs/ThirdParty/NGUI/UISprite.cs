// Stands in for the NGUI-style UI library's UISprite: names a picture in an atlas. Nothing is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName = string.Empty;
}
