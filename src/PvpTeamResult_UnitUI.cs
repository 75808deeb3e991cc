/*
 * Fills one row of the team PvP result list from a player record passed to SetInfo. SetInfo shows
 * the row number, switches on the job portrait that matches the player's job, and sets the PvP
 * level sprite and label and the name and score labels. When profile images are turned on and the
 * player allows it, the LoadProfileImg coroutine downloads the picture into m_UITextureProfile
 * after SetInfo returns.
 */
using UnityEngine;
using System.Collections;

public class PvpTeamResult_UnitUI : MonoBehaviour
{
	PlayerDataManager.GamePlayerInfo m_Info = null;
	public UILabel 		m_LabelNum; // New / Rank/ -> 숫자
	public GameObject[]	m_JobProfileObj; // 프로필 이미지 넣어질부분
	public GameObject 	m_UITextureProfileObj; // 서버에서 프로필 이미지를 받아오는 부분
	public UITexture 	m_UITextureProfile; // 실제 프로필 이미지
	public UISprite 	m_SprPvpLv;
	public UILabel 		m_LabelPvpLv;
	public UILabel		m_LabelName; // 닉네임
	public UILabel		m_LabelScore; // 랭크 점수
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelNum);
		UIHelper.ResetUILabelContent(m_LabelPvpLv);
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelScore);
	}
	
	void OnDestroy()
	{
		m_Info = null;
		m_LabelNum = null;
		for (int i = 0; i < m_JobProfileObj.Length; ++i)
		{
			m_JobProfileObj[i] = null;
		}
		m_JobProfileObj = null;
		m_UITextureProfileObj = null;
		m_UITextureProfile = null;
		m_SprPvpLv = null;
		m_LabelPvpLv = null;
		m_LabelName = null;
		m_LabelScore = null;
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}

	/// <summary>
	/// Runs as a coroutine and resumes once the download finishes. On success it swaps in the
	/// downloaded texture. On failure it only logs the error and path, so the profile texture keeps
	/// whatever it showed before.
	/// </summary>
	IEnumerator	LoadProfileImg()
	{
		WWW www = new WWW(m_Info.m_ProfilePath);
		yield return www;
		
		if (string.IsNullOrEmpty(www.error))
		{
			m_UITextureProfile.mainTexture = www.texture as Texture;
		}
		else
		{
			SDebug.Log("Image Load Error : " + www.error + ", path :" + m_Info.m_ProfilePath);
		}
		
		www.Dispose();
		www = null;
	}
	
	public void	SetInfo(int num, PlayerDataManager.GamePlayerInfo info)
	{
		m_Info = info;

		m_LabelNum.text 	= num.ToString();

		// Expects at least three job portrait objects, one per job value. For example, a job value
		// of 1 turns on only m_JobProfileObj[1] and hides slots 0 and 2.
		for (int i = 0; i < 3; ++i)
		{
			if (i == (int)m_Info.m_JobT)	m_JobProfileObj[i].SetActive(true);
			else							m_JobProfileObj[i].SetActive(false);
		}

		if (GeneralDefine.m_bUseProfileImg == true)
		{
			m_UITextureProfileObj.SetActive(true);

			// The download starts only for a non-empty path with m_bShowProfile set; otherwise the
			// profile object stays visible without a fetched image.
			if (string.IsNullOrEmpty(m_Info.m_ProfilePath) == false
				&& m_Info.m_bShowProfile == true)
			{
				StartCoroutine(LoadProfileImg());
			}
		}
		else
		{
			m_UITextureProfileObj.SetActive(false);
		}

		if (GeneralDefine.m_bShowPvPSprAndLabel == true)
		{
			// If no PvP level data matches m_PvpLevel, the sprite and label keep their earlier
			// content.
			PvpExpData pvpExpData = FileManager.findPvpExpFromId(m_Info.m_PvpLevel);
			if (pvpExpData != null)
			{
				m_SprPvpLv.spriteName = pvpExpData.SpriteName;
				UIHelper.SetContent(m_LabelPvpLv, pvpExpData.NameID);
			}
		}
		else
		{
			m_SprPvpLv.gameObject.SetActive(false);
			m_LabelPvpLv.gameObject.SetActive(false);
		}
		
		m_LabelName.text 	= m_Info.m_NickName;

		TextData pvpTeamText = FileManager.findTextDataFromId(219);
		// GeneralDefine.m_SB is a shared builder, so its length is cleared before each use. The
		// score label is the score followed by the desc of text entry 219.
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0}{1}", m_Info.m_PvpTeamScore, pvpTeamText.desc);
		m_LabelScore.text = GeneralDefine.m_SB.ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
