/*
 * Shows one emoticon bubble built from one child object per emoticon type. SetEmoticon activates
 * only the chosen child, mirrors it for a right-slot actor and plays the bubble animation, either
 * looped or once. SetEmoticonDefault uses the unmirrored left-slot orientation.
 */
using UnityEngine;

public class StoryEmoticon : MonoBehaviour 
{
	public enum Emoticon
	{
		Sweat = 0,
		Exclamation = 1,
		Silence = 2,
		Question = 3,
		Excite = 4,
		Angry = 5,
		Sleep = 6,

		Max = 7,
	}
	
	public GameObject[] m_TypeObjs;

	void OnEnable()
	{

	}

	void OnDisable()
	{
	}

	void OnDestroy()
	{
		for (int i = 0; i < m_TypeObjs.Length; ++i)
		{
			m_TypeObjs[i] = null;
		}
		m_TypeObjs = null;
	}

	public void SetEmoticonDefault(int emoticonId, bool bLoop)
	{
		SetEmoticon(emoticonId, StoryActor.AttachSlotType.Left, bLoop);
	}

	/// <summary>
	/// emoticonId is 1-based, so 3 selects m_TypeObjs[2]. An out-of-range id returns before
	/// anything is hidden, which leaves the current display unchanged.
	/// </summary>
	public void SetEmoticon(int emoticonId, StoryActor.AttachSlotType slotType, bool bLoop = false)
	{
		int objIdx = emoticonId - 1;
		if (objIdx < 0 || objIdx >= m_TypeObjs.Length)
		{
			return;
		}

		for (int i = 0; i < m_TypeObjs.Length; ++i)
		{
			m_TypeObjs[i].SetActive(false);
		}

		m_TypeObjs[objIdx].SetActive(true);

		// Only the chosen child is turned, so it faces the same way as a mirrored Right-slot
		// actor.
		if (slotType == StoryActor.AttachSlotType.Right)
		{
			Vector3 scale_ang = m_TypeObjs[objIdx].transform.localEulerAngles;
			scale_ang.y = 180f;
			m_TypeObjs[objIdx].transform.localEulerAngles = scale_ang;
		}
		else
		{
			Vector3 scale_ang = m_TypeObjs[objIdx].transform.localEulerAngles;
			scale_ang.y = 0;
			m_TypeObjs[objIdx].transform.localEulerAngles = scale_ang;
		}

		if (bLoop == true)
		{
			gameObject.animation.Play("Ani_UI_EmoticonActive_Loop");
		}
		else
		{
			gameObject.animation.Play("Ani_UI_EmoticonActive");
		}
	}
		
	protected void Update()
	{
	}
}
