using UnityEngine;

/// <summary>
/// The scene's lightmap, fog and ambient light, saved before a lobby zone changes them and written
/// back afterwards. A value type, so the saved copy needs no allocation.
/// </summary>
public struct ZoneRenderInfo
{
	public LightmapData		lightMap;

	public bool				fog;
	public Color			fogColor;
	public FogMode			fogMode;
	public float			fogDensity;
	public float			fogStartDistance;
	public float			fogEndDistnace;

	public Color			ambientLight;
}
