/*
 * Keeps title-flow state in static fields so it outlives the scene object: the maintenance answer,
 * promotion value, one-shot notice flag, reserved step and cookie string, all read and written
 * through static accessors. ReserveProcess lets any code move the step machine, and the scene's
 * Update applies the change on its next frame.
 */
using UnityEngine;

public partial class TitleScene : MonoBehaviour {

	public class MaintenceAns
	{
		public bool maintenance;
		public string message;
		public bool server_on;
		private string link;
		private string link_th;
		private string link_cn;
		private string link_id;
		private string link_vn;

		public MaintenceAns() 
		{
		}

		public void SetLink( string url ) 
		{
			link = url;
		}

		public void SetLinkTH( string url ) 
		{
			link_th = url;
		}

		public void SetLinkCN( string url ) 
		{
			link_cn = url;
		}

		public void SetLinkID( string url ) 
		{
			link_id = url;
		}

		public void SetLinkVN( string url ) 
		{
			link_vn = url;
		}

		/// <summary>
		/// Chooses the link by the stored sub-language, read as 3 when unset. GL returns link,
		/// GL_CN returns link_cn, and any other value returns an empty string.
		/// </summary>
		public string GetLink()
		{
			EnumDefine.SubLanguage subLanguage = (EnumDefine.SubLanguage)SPlayerPrefs.GetInt(GeneralDefine.m_SubLanguagePrefName, 3);
			
			if( subLanguage == EnumDefine.SubLanguage.GL )
			{
				return link;
			}
			else if( subLanguage == EnumDefine.SubLanguage.GL_CN )
			{
				return link_cn;
			}

			return string.Empty;
		}
	}

	static MaintenceAns m_MaintenceAns = new MaintenceAns();
	static int m_PromotionValue = 0;
	static bool m_bShowNoticeUI = false;
	/// <summary>
	/// Because this is static, a step reserved before the scene exists runs on the scene's first
	/// Update. NICKNAME is the starting value.
	/// </summary>
	static eProcess m_ReserveProcess = eProcess.NICKNAME;
	public static string m_XigncodeCookie = string.Empty;
	
	public static MaintenceAns GetMaintenceInfo()
	{
		return m_MaintenceAns;
	}

	public static void SetPromotionValue( int value )
	{
		m_PromotionValue = value;
	}

	public static int GetPromotionValue()
	{
		return m_PromotionValue;
	}

	public static void SetShowNoticeUI( bool bShow )
	{
		m_bShowNoticeUI = bShow;
	}

	public static bool GetShowNoticeUI()
	{
		return m_bShowNoticeUI;
	}

	public static void ReserveProcess( eProcess process )
	{
		m_ReserveProcess = process;
	}
	
	public static eProcess GetReserveProcess()
	{
		return m_ReserveProcess;
	}
}
