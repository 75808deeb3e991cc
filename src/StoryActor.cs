/*
 * Displays one story character: a body sprite, an optional backdrop sprite, a set of face overlays
 * and an emoticon bubble that is loaded as a child prefab. On enable it caches the sprites,
 * applies the focused look, loads the hidden emoticon and records the body's local X.
 * SetAttachSlotType mirrors the body for the right slot, and OnDisable undoes that. FadeIn and
 * FadeOut set alpha end points, and Update blends the body, backdrop and current face over 0.2
 * seconds. FocusIn and FocusOut tint the same three sprites and restack their depths so the face
 * draws above the body and the backdrop below it.
 */
using UnityEngine;

public class StoryActor : MonoBehaviour 
{
	public enum AttachSlotType
	{
		None = -1,
		Left = 0,
		Center = 1,
		Right = 2,
	}

	public enum FaceType
	{
		Smile = 0,
		Bang = 1,
		Sad = 2,
		Anger = 3,
		Sweet = 4,
		Sulky = 5,
	}

	public GameObject m_CharObj;
	public GameObject m_EmoticonPos;

	public GameObject[] m_FaceObjs;

	public GameObject m_CharBGObj;

	protected GameObject m_EmoticonSrc = null;
	protected GameObject m_EmoticonObj = null;
	protected StoryEmoticon m_Emoticon = null;

	protected UISprite m_CharSprite = null;
	protected UISprite m_CharBGSprite = null;

	protected UISprite m_CurFaceSprite = null;

	protected AttachSlotType m_AttachSlotType = AttachSlotType.None;

	protected bool m_bUpdateAlpha = false;
	protected float m_FromAlpha = 0f;
	protected float m_ToAlpha = 0f;
	protected float m_FadeTimer = 0f;

	/// <summary>
	/// Local X of the body as captured on enable. The Right slot uses its negation; every other
	/// slot, and OnDisable, put it back.
	/// </summary>
	protected float m_AdjustX;

	void OnEnable()
	{
		if (m_CharSprite == null)
		{
			m_CharSprite = m_CharObj.GetComponent<UISprite>();
		}

		if (m_CharBGObj != null)
		{
			if (m_CharBGSprite == null)
			{
				m_CharBGSprite = m_CharBGObj.GetComponent<UISprite>();
			}
		}

		FocusIn();

		m_bUpdateAlpha = false;
		m_FromAlpha = 0f;
		m_ToAlpha = 0f;

		// Fills both the source and instance references. The instance is hidden until SetEmoticon
		// receives a positive id.
		UIHelper.LoadPrefabUIEx( m_EmoticonPos.transform, ref m_EmoticonSrc, ref m_EmoticonObj, "UIs/StoryModeUI/", "PF_StoryEmoticon", "StoryModeUI.unity3d", true );
		if (m_EmoticonObj != null)
		{
			m_Emoticon = m_EmoticonObj.GetComponent<StoryEmoticon>();
			m_EmoticonObj.SetActive(false);
		}

		// OnDisable restores this X before the next enable, so the value read here is always the
		// unmirrored one.
		m_AdjustX = m_CharObj.transform.localPosition.x;
	}

	void OnDisable()
	{
		// Undoes any Right-slot mirroring so that the next OnEnable captures the unmirrored X.
		Vector3 scale_l = m_CharObj.transform.localPosition;
		scale_l.x = m_AdjustX;
		m_CharObj.transform.localPosition = scale_l;
	}

	void OnDestroy()
	{
		m_CharObj = null;
		m_CharSprite = null;
		m_CharBGSprite = null;
		m_EmoticonPos = null;
		for (int i = 0; i < m_FaceObjs.Length; ++i)
		{
			m_FaceObjs[i] = null;
		}
		m_FaceObjs = null;
		m_EmoticonObj = null;
		m_EmoticonSrc = null;
		m_Emoticon = null;
	}

	/// <summary>
	/// Right mirrors the body by negating X and turning it 180 degrees around Y; for example, an
	/// m_AdjustX of 40 becomes -40. Left, Center and None restore X and set the yaw to 0.
	/// </summary>
	public void SetAttachSlotType(AttachSlotType type)
	{
		m_AttachSlotType = type;

		if (m_AttachSlotType == AttachSlotType.Right)
		{
			Vector3 scale_l = m_CharObj.transform.localPosition;
			scale_l.x = -m_AdjustX;
			m_CharObj.transform.localPosition = scale_l;

			Vector3 scale_ang = m_CharObj.transform.localEulerAngles;
			scale_ang.y = 180f;
			m_CharObj.transform.localEulerAngles = scale_ang;
		}
		else
		{
			Vector3 scale_l = m_CharObj.transform.localPosition;
			scale_l.x = m_AdjustX;
			m_CharObj.transform.localPosition = scale_l;

			Vector3 scale_ang = m_CharObj.transform.localEulerAngles;
			scale_ang.y = 0;
			m_CharObj.transform.localEulerAngles = scale_ang;
		}
	}

	public AttachSlotType GetAttackSlotType()
	{
		return m_AttachSlotType;
	}

	/// <summary>
	/// faceId is 1-based, so 1 shows m_FaceObjs[0]. An id of 0 or below, an id past the array, or a
	/// null slot leaves every face hidden and m_CurFaceSprite null, so fading and focus then skip
	/// the face.
	/// </summary>
	public void SetFace(int faceId)
	{
		m_CurFaceSprite = null;

		for (int i = 0; i < m_FaceObjs.Length; ++i)
		{
			if (m_FaceObjs[i] != null)
			{
				m_FaceObjs[i].SetActive(false);
			}
		}

		int objIdx = faceId - 1;
		if (objIdx < 0)
		{
			return;
		}

		if (objIdx >= m_FaceObjs.Length)
		{
			return;
		}

		if (m_FaceObjs[objIdx] == null)
		{
			return;
		}

		m_FaceObjs[objIdx].SetActive(true);
		m_CurFaceSprite = m_FaceObjs[objIdx].GetComponent<UISprite>();
		// Copies the body's colour so that the new face matches the current focus tint.
		m_CurFaceSprite.color = m_CharSprite.color;
	}

	public void SetEmoticon(int emoticonId)
	{
		// Hiding the bubble first means that an id of 0 or below clears the emoticon.
		m_EmoticonObj.SetActive(false);

		if (emoticonId <= 0)
		{
			return;
		}

		m_EmoticonObj.SetActive(true);
		// Passes the slot so the bubble is mirrored for a Right-side actor.
		m_Emoticon.SetEmoticon(emoticonId, m_AttachSlotType, false);

		SndManager.PlaySnd(156);
	}

	public void PlayAni(string aniName)
	{
		gameObject.animation.Play(aniName);
	}

	/// <summary>
	/// Starts at alpha 0, and Update blends up to 1. The body object is turned off and on again
	/// before the alpha is set.
	/// </summary>
	public void FadeIn()
	{
		m_FromAlpha = 0f;
		m_ToAlpha = 1f;
		m_FadeTimer = 0f;

		m_bUpdateAlpha = true;

		m_CharObj.SetActive(false);
		m_CharObj.SetActive(true);

		m_CharSprite.alpha = m_FromAlpha;

		if (m_CharBGSprite != null)
		{
			m_CharBGSprite.alpha = m_FromAlpha;
		}

		if (m_CurFaceSprite != null)
		{
			m_CurFaceSprite.alpha = m_FromAlpha;
		}
	}

	/// <summary>
	/// Always starts from full alpha, whatever the current alpha is, and Update blends down to 0.
	/// The actor object stays active.
	/// </summary>
	public void FadeOut()
	{
		m_FromAlpha = 1f;
		m_ToAlpha = 0f;
		m_FadeTimer = 0f;

		m_bUpdateAlpha = true;

		m_CharSprite.alpha = m_FromAlpha;

		if (m_CharBGSprite != null)
		{
			m_CharBGSprite.alpha = m_FromAlpha;
		}

		if (m_CurFaceSprite != null)
		{
			m_CurFaceSprite.alpha = m_FromAlpha;
		}
	}

	/// <summary>
	/// Keeps the alpha and sets RGB to white. The depths become body 2, backdrop 1 and face 3.
	/// </summary>
	public void FocusIn()
	{
		Color color = m_CharSprite.color;
		color.r = 1f;
		color.g = 1f;
		color.b = 1f;
		m_CharSprite.depth = 2;
		m_CharSprite.color = color;

		if (m_CharBGSprite != null)
		{
			m_CharBGSprite.color = color;
			m_CharBGSprite.depth = (m_CharSprite.depth - 1);
		}

		if (m_CurFaceSprite != null)
		{
			m_CurFaceSprite.color = color;
			m_CurFaceSprite.depth = m_CharSprite.depth + 1;
		}
	}

	/// <summary>
	/// Greys RGB to 0.5 and lowers the depths to body 0, backdrop -1 and face 1. This keeps a
	/// focused actor, at depth 2, drawn above the unfocused ones.
	/// </summary>
	public void FocusOut()
	{
		Color color = m_CharSprite.color;
		color.r = 0.5f;
		color.g = 0.5f;
		color.b = 0.5f;
		m_CharSprite.depth = 0;
		m_CharSprite.color = color;

		if (m_CharBGSprite != null)
		{
			m_CharBGSprite.color = color;
			m_CharBGSprite.depth = (m_CharSprite.depth - 1);
		}

		if (m_CurFaceSprite != null)
		{
			m_CurFaceSprite.color = color;
			m_CurFaceSprite.depth = m_CharSprite.depth + 1;
		}
	}

	protected void Update()
	{
		if (m_bUpdateAlpha)
		{
			UpdateFadeEff(Time.deltaTime);
		}
	}

	/// <summary>
	/// Example: during a FadeIn, once 0.1 s has accumulated, the ratio is 0.5 and every sprite gets
	/// alpha 0.5.
	/// </summary>
	protected void UpdateFadeEff(float delta)
	{
		m_FadeTimer += delta;
		// On completion body, backdrop and face sprite are snapped to the target.
		if (m_FadeTimer >= 0.2f)
		{
			m_FadeTimer = 0f;
			m_bUpdateAlpha = false;

			m_CharSprite.alpha = m_ToAlpha;

			if (m_CharBGSprite != null)
			{
				m_CharBGSprite.alpha = m_ToAlpha;
			}

			if (m_CurFaceSprite != null)
			{
				m_CurFaceSprite.alpha = m_ToAlpha;
			}
			return;
		}

		// The fade always lasts 0.2 s. The ratio runs from 0 toward 1 and is never above 1 here,
		// because the branch above catches that case.
		float ratio = (m_FadeTimer / 0.2f);

		m_CharSprite.alpha = m_FromAlpha + ((m_ToAlpha - m_FromAlpha) * ratio);

		if (m_CharBGSprite != null)
		{
			m_CharBGSprite.alpha = m_FromAlpha + ((m_ToAlpha - m_FromAlpha) * ratio);
		}

		if (m_CurFaceSprite != null)
		{
			m_CurFaceSprite.alpha = m_FromAlpha + ((m_ToAlpha - m_FromAlpha) * ratio);
		}
	}
}
