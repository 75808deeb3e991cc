// Stands in for the NGUI-style UI library's UIAtlas: the sprite sheet a UISprite draws from. The game
// only passes atlases around; there is no art, so an atlas holds nothing.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
