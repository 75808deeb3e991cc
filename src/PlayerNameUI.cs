using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Name tags of the heroes in a battle scene (PlayerNameRoot). Slot i follows the i-th hero of
/// ObjectManager and shows its nickname; party chat from the TCP handlers appears as a bubble (and
/// an emoticon) on the speaker's slot for a few seconds.
/// </summary>
public class PlayerNameUI : MonoBehaviour
{
	public GameObject[]		m_NameObjs;			// 슬롯 루트
	public UILabel[]		m_LabelNames;		// 닉네임
	public GameObject[]		m_ChatObjs;			// 말풍선
	public UILabel[]		m_LabelChats;		// 말풍선 내용
	public SocialEmoticon[]	m_Emoticons;		// 이모티콘

	/// <summary>
	/// Height above the hero's position at which its tag is held.
	/// </summary>
	public float			m_NameHeight = 2.5f;

	/// <summary>
	/// Hero shown by each slot, in the order of ObjectManager.m_HeroScripts at the last refresh.
	/// </summary>
	List<_BaseHero>			m_SlotHeros = new List<_BaseHero>();
	float[]					m_ChatRemainTimes;

	void Awake()
	{
		for (int i = 0; i < m_LabelNames.Length; ++i)
		{
			UIHelper.ResetUILabelContent(m_LabelNames[i]);
		}
		for (int i = 0; i < m_LabelChats.Length; ++i)
		{
			UIHelper.ResetUILabelContent(m_LabelChats[i]);
		}
		m_ChatRemainTimes = new float[m_NameObjs.Length];
	}

	void OnDestroy()
	{
		m_NameObjs = null;
		m_LabelNames = null;
		m_ChatObjs = null;
		m_LabelChats = null;
		m_Emoticons = null;
		m_SlotHeros.Clear();
	}

	/// <summary>
	/// Sent by the scenes whenever heroes join or respawn: every slot is given the hero of the same
	/// index, and slots past the number of heroes are hidden.
	/// </summary>
	public void RefreshPlayerNames()
	{
		m_SlotHeros.Clear();

		for (int i = 0; i < m_NameObjs.Length; ++i)
		{
			_BaseHero hero = null;
			if (i < ObjectManager.m_HeroScripts.Count)
			{
				hero = ObjectManager.m_HeroScripts[i];
			}
			m_SlotHeros.Add(hero);

			if (hero == null)
			{
				m_NameObjs[i].SetActive(false);
				continue;
			}

			m_NameObjs[i].SetActive(true);
			if (i < m_LabelNames.Length)
			{
				m_LabelNames[i].text = hero.GetNickName();
			}
			HideChat(i);
		}
	}

	/// <summary>
	/// The bubble goes to the slot whose hero has this nickname; an emoticon of 0 or less, or
	/// emoticons switched off in the options, shows none.
	/// </summary>
	public void PrintPartyChat(string nickName, string msg, int emoticon)
	{
		int slot = -1;
		for (int i = 0; i < m_SlotHeros.Count; ++i)
		{
			if (m_SlotHeros[i] != null && m_SlotHeros[i].GetNickName() == nickName)
			{
				slot = i;
				break;
			}
		}

		if (slot < 0)
		{
			SDebug.Log("Not Found PlayerName : " + nickName);
			return;
		}

		if (string.IsNullOrEmpty(msg) == false && slot < m_ChatObjs.Length && slot < m_LabelChats.Length)
		{
			m_ChatObjs[slot].SetActive(true);
			m_LabelChats[slot].text = msg;
			m_ChatRemainTimes[slot] = GeneralDefine.m_TownChatDispTimeMax;

			SndManager.PlaySnd(26);
		}

		if (emoticon > 0 && OptionUI.GetEmoticon() > 0 && slot < m_Emoticons.Length)
		{
			m_Emoticons[slot].gameObject.SetActive(true);
			m_Emoticons[slot].SetEmoticon(emoticon, false);
			m_ChatRemainTimes[slot] = GeneralDefine.m_TownChatDispTimeMax;

			SndManager.PlaySnd(156);
		}
	}

	void HideChat(int slot)
	{
		m_ChatRemainTimes[slot] = 0f;
		if (slot < m_ChatObjs.Length)
		{
			m_ChatObjs[slot].SetActive(false);
		}
		if (slot < m_Emoticons.Length)
		{
			m_Emoticons[slot].gameObject.SetActive(false);
		}
	}

	void Update()
	{
		for (int i = 0; i < m_SlotHeros.Count; ++i)
		{
			_BaseHero hero = m_SlotHeros[i];
			// A hero whose object is switched off shows no tag until it is switched on again.
			if (hero == null || hero.gameObject.activeSelf == false)
			{
				if (m_NameObjs[i].activeSelf)
				{
					m_NameObjs[i].SetActive(false);
				}
				continue;
			}

			if (m_NameObjs[i].activeSelf == false)
			{
				m_NameObjs[i].SetActive(true);
			}
			m_NameObjs[i].transform.position = hero.transform.position + Vector3.up * m_NameHeight;

			if (m_ChatRemainTimes[i] > 0f)
			{
				m_ChatRemainTimes[i] -= Time.deltaTime;
				if (m_ChatRemainTimes[i] <= 0f)
				{
					HideChat(i);
				}
			}
		}
	}
}
