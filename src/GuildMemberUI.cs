/*
 * Guild member list panel. It keeps member records in m_GuildMemberList and hands the count to a
 * UIDraggablePanel2, which calls RefreshGridItem for each row it shows, so the row receives its
 * record through SetInfo. RequestGuildMemberInfo fills the list with nine random members in local
 * test mode; otherwise it sets the request type and sends a member list request for the current
 * guild. RecvGuildMemberInfo redraws from whatever the list holds. Removal and lookup by account
 * id both scan the list linearly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildMemberUI : MonoBehaviour {
	/// <summary>
	/// Plain data record for one member row; the profile texture and its load step are private
	/// behind getter and setter pairs.
	/// </summary>
	public class GuildMemberUnit {
		public string m_PlatformID;
		public int  m_AccountId;		
		public string m_ProfilePath;                                
		private EnumDefine.LoadStepT m_TexLoadStep;                      
		private Texture2D m_ProfileTexture2D;   
		public bool m_ShowProfile;
		public string m_KakaoName;				
		public string m_Name;		
		public EnumDefine.JobT m_JobT;		
        public int m_Level;
        public int m_PvpLevel = 1;
		public int m_LastConnectSec;
		public int m_OnOff;
		public bool m_MessageBlocked;		
		public int m_GuildExp;
		public int m_GuildFund;
		
		public EnumDefine.LoadStepT GetTexLoadStep() {
			return m_TexLoadStep;
		}
		public void SetTexLoadStep(EnumDefine.LoadStepT step) {
			m_TexLoadStep = step;
		}
		
		public Texture2D GetProfileTexture() {
			return m_ProfileTexture2D;
		}
		public void SetProfileTexture(Texture2D tex) {
			m_ProfileTexture2D = tex;
		}		
	}
	
	//////////////////////////////////////////////////////////////////////////
#region [public field]
	
	public GameObject Item = null;	
	public UIDraggablePanel2 m_DraggablePanel2 = null;
	
#endregion // public field
	

	//////////////////////////////////////////////////////////////////////////
#region [private field]
	
	private List<GuildMemberUnit> m_GuildMemberList = new List<GuildMemberUnit>();
	
#endregion // private field

	//////////////////////////////////////////////////////////////////////////
#region [MonoBehaviour-function]	

	void OnDestroy() {	
		Item = null;			
		m_DraggablePanel2 = null;
	}
	
#endregion // MonoBehaviour-function

	//////////////////////////////////////////////////////////////////////////
#region function
	
	public List<GuildMemberUnit> GetGuildMemberList() {
		return m_GuildMemberList;	
    }
	
	public void ResetGuildMemberList() {	
		// GetGuildMemberList hands out this same list object, so callers still holding it see it
		// emptied as well.
		for (int i=0; i<m_GuildMemberList.Count; ++i) {		
			m_GuildMemberList[i] = null;
		}	
		m_GuildMemberList.Clear();
	}
	
	public void RecvGuildMemberInfo() {
		SetDisplayInfo(true);
	}
	
	public void RequestGuildMemberInfo() {
		if (DebugForTestUI.IsLocalTest()) {
        	
        	for (int i=0; i<9; ++i) {
				GuildMemberUnit unit = new GuildMemberUnit();
				// Integer Random.Range excludes the upper bound. Ids fall in 1000 to 1999 and can
				// repeat, jobs in 0 to 2, levels in 1 to 70, and m_OnOff is 0 or 1.
				unit.m_AccountId = UnityEngine.Random.Range(1000, 2000);
				unit.m_ProfilePath = string.Empty;
				unit.m_ShowProfile = true;
				unit.m_KakaoName = "aabb";
				unit.m_Name = "cccddd";
				unit.m_JobT = (EnumDefine.JobT)UnityEngine.Random.Range(0, 3);
				unit.m_Level = UnityEngine.Random.Range(1, 71);
				unit.m_PvpLevel = UnityEngine.Random.Range(1, 20);
				unit.m_LastConnectSec = (int)(3333333 + UnityEngine.Random.Range(0, 9999999));
				unit.m_OnOff = UnityEngine.Random.Range(0, 2);
				unit.m_MessageBlocked = true;				
				unit.m_GuildExp = UnityEngine.Random.Range(0, 9999);
				
				m_GuildMemberList.Add(unit);
        	}
        	
			SetDisplayInfo(true);
		}else {
			GuildManager.SetRequestGuildMemberType(GuildManager.RequestGuildMemberT.NORMAL);
			HttpSendHelper.Instance.SendMsg_GuildMemberList(GuildManager.GetGuildID());
		}
	}
	
	public void RefreshGridItem(UIListItem item, int index) {
		// With an empty list the row is left as it is, so nothing indexes into an empty list.
		if (m_GuildMemberList.Count <= 0) {
        	return;
		}		
		
		item.Target.SetActive(true);
		
		// This is delivered by SendMessage, so the row object needs a SetInfo method taking a
		// GuildMemberUnit, as GuildMember_UnitUI has.
		item.Target.SendMessage("SetInfo", m_GuildMemberList[index]);
		
    }
	
	private void SetDisplayInfo(bool resetPos) {
			
		// This rebuilds the panel for the current count with RefreshGridItem as the row callback;
		// every caller here passes true for resetPos.
		m_DraggablePanel2.Init(m_GuildMemberList.Count, resetPos, RefreshGridItem);
    }
    
    public void RecvRemoveInGuildMember(int removeacctid) {
    	
    	for (int i=0; i<m_GuildMemberList.Count; ++i) {
			if (m_GuildMemberList[i].m_AccountId == removeacctid) {
				// Only the first member with that id is removed, and break stops the loop right
				// after Remove shifts the list.
				m_GuildMemberList.Remove(m_GuildMemberList[i]);
				break;
			}
		}
			
		SetDisplayInfo(true);
	}
#endregion // function

	//////////////////////////////////////////////////////////////////////////

	public GuildMemberUnit FindInGuildMember(int acctid) {
		for (int i=0; i<m_GuildMemberList.Count; ++i) {
			if (m_GuildMemberList[i].m_AccountId == acctid) {
				return m_GuildMemberList[i];
			}
		}
		// Returns null when no member has that account id.
		return null;
	}	
	
	//////////////////////////////////////////////////////////////////////////
}
