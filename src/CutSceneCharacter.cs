using UnityEngine;

/// <summary>
/// A character slot of the character select cut scene. The scene gives it the model of the hero
/// that stands in it, which the cut scene then moves.
/// </summary>
public class CutSceneCharacter : MonoBehaviour
{
	public GameObject	m_FBX	= null;

	/// <summary>
	/// Starts the slot's cut scene animation; the scene sends it to its intro slot once the
	/// screen has faded in.
	/// </summary>
	public void StartAni()
	{
		Animation ani = GetComponent<Animation>();
		if (ani != null)
			ani.Play();
	}

	void OnDestroy()
	{
		m_FBX = null;
	}
}
