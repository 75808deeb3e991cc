using UnityEngine;

/// <summary>
/// Fog and ambient light of a lobby map, set on the map in the editor; the lobby applies them when
/// the map is shown.
/// </summary>
public class RenderSettingAgent : MonoBehaviour
{
	public bool			fog					= false;
	public Color		fogColor			= Color.gray;
	public FogMode		fogMode				= FogMode.Linear;
	public float		fogDensity			= 0.01f;
	public float		fogStartDistance	= 0f;
	public float		fogEndDistance		= 300f;
	public Color		ambientLight		= Color.gray;
}
