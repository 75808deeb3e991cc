using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Loads the profile pictures of ranking rows in the background and keeps the default picture
/// shown until a load ends. One instance lives across scenes; it is made on first use.
/// </summary>
public class UtilManager : MonoBehaviour
{
	public Texture2D		m_DefaultProfileTex		= null;

	static UtilManager		gInstance				= null;

	/// <summary>
	/// Rows whose picture is being loaded, so a row asked again while loading starts no second load.
	/// </summary>
	HashSet<object>			m_LoadingInfos			= new HashSet<object>();

	public static UtilManager Instance
	{
		get
		{
			if (gInstance == null)
			{
				GameObject obj = new GameObject("_UtilManager");
				gInstance = obj.AddComponent<UtilManager>();
				DontDestroyOnLoad(obj);
			}
			return gInstance;
		}
	}

	void OnDestroy()
	{
		if (gInstance == this)
		{
			gInstance = null;
		}
		m_LoadingInfos.Clear();
	}

	/// <summary>
	/// Downloads the picture; onLoaded gets the texture, or null when the download failed.
	/// </summary>
	IEnumerator LoadProfileTexture(object rankInfo, string path, System.Action<Texture2D> onLoaded)
	{
		Texture2D tex = null;
		if (string.IsNullOrEmpty(path) == false)
		{
			WWW www = new WWW(path);
			yield return www;

			if (string.IsNullOrEmpty(www.error))
			{
				tex = www.texture;
			}
			else
			{
				SDebug.Log("Image Load Error : " + www.error + ", path :" + path);
			}
			www.Dispose();
		}

		m_LoadingInfos.Remove(rankInfo);
		onLoaded(tex);
	}

	bool BeginLoad(object rankInfo)
	{
		if (rankInfo == null || m_LoadingInfos.Contains(rankInfo))
		{
			return false;
		}
		m_LoadingInfos.Add(rankInfo);
		return true;
	}

	public void LoadProfileTexureForIFRank(InfinityTowerUI.RankInfo rankInfo)
	{
		if (BeginLoad(rankInfo) == false)
		{
			return;
		}
		StartCoroutine(LoadProfileTexture(rankInfo, rankInfo.m_ProfilePath, delegate(Texture2D tex)
		{
			rankInfo.SetProfileTexture(tex);
			rankInfo.SetTexLoadStep(EnumDefine.LoadStepT.LOADEND);
		}));
	}

	public void LoadProfileTexureForPvpPrivateRank(PvpPrivateUI.RankInfo rankInfo)
	{
		if (BeginLoad(rankInfo) == false)
		{
			return;
		}
		StartCoroutine(LoadProfileTexture(rankInfo, rankInfo.m_ProfilePath, delegate(Texture2D tex)
		{
			rankInfo.SetProfileTexture(tex);
			rankInfo.SetTexLoadStep(EnumDefine.LoadStepT.LOADEND);
		}));
	}

	public void LoadProfileTexureForPvpTeamRank(PvpTeamUI.RankInfo rankInfo)
	{
		if (BeginLoad(rankInfo) == false)
		{
			return;
		}
		StartCoroutine(LoadProfileTexture(rankInfo, rankInfo.m_ProfilePath, delegate(Texture2D tex)
		{
			rankInfo.SetProfileTexture(tex);
			rankInfo.SetTexLoadStep(EnumDefine.LoadStepT.LOADEND);
		}));
	}

	public void LoadProfileTexureForPosAdventRank(PosAdventUI.RankInfo rankInfo)
	{
		if (BeginLoad(rankInfo) == false)
		{
			return;
		}
		StartCoroutine(LoadProfileTexture(rankInfo, rankInfo.m_ProfilePath, delegate(Texture2D tex)
		{
			rankInfo.SetProfileTexture(tex);
			rankInfo.SetTexLoadStep(EnumDefine.LoadStepT.LOADEND);
		}));
	}
}
