using UnityEngine;

/// <summary>
/// A character slot of the character select cut scene. The scene gives it the model of the hero
/// that stands in it, which the cut scene then moves.
/// </summary>
public class CutSceneCharacter : MonoBehaviour
{
	public GameObject	m_FBX	= null;

	void OnDestroy()
	{
		m_FBX = null;
	}
}
