// Stands in for the NGUI-style UI library's UISlider: a progress bar the player can drag.
using UnityEngine;

public class UISlider : UIProgressBar
{
}
