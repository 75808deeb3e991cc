/*
 * Guild fund donation popup. On start it fills its labels. On confirm it parses the typed amount
 * and checks it against the minimum and the player's gold, then asks for confirmation before
 * donating. In local test mode a confirmed donation is added straight to the guild fund and
 * PF_GuildUI is told to refresh; otherwise a donation request is sent with the guild id. Closing
 * clears the amount, removes the back entry and hides the popup.
 */
using UnityEngine;

public class GuildFundPopupUI : MonoBehaviour {

    //////////////////////////////////////////////////////////////////////////
#region [public field]

	public UILabel m_LabelTitle = null;	
	public UILabel m_LabelDesc = null;	
	public UILabel m_LabelConfirm = null;	
	public UILabel m_LabelCancel = null; 
	public UIInput m_inputFund = null;

#endregion // public field

	//////////////////////////////////////////////////////////////////////////
#region [private field]
	
	private int m_iFundGold;
	
#endregion // private field
	

	//////////////////////////////////////////////////////////////////////////
#region [MonoBehaviour-function]

	void OnDestroy() {
		m_LabelTitle = null;
		m_LabelDesc = null;
		m_LabelConfirm = null;
		m_LabelCancel = null;
		m_inputFund = null;	
	}
	
    void Start() {
		
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelDesc);
		UIHelper.ResetUILabelContent(m_LabelConfirm);
		UIHelper.ResetUILabelContent(m_LabelCancel);
		
		UIHelper.SetLabelContent(m_LabelTitle, 5269, false);
		// The description gets the minimum donation as a format argument, so the player sees the
		// threshold that PushConfirmBtn enforces.
		UIHelper.SetContentArgs(m_LabelDesc, 5269, true, new object[]{ GeneralDefine.m_MinFundNum });
		UIHelper.SetLabelContent(m_LabelConfirm, 301, false);
		UIHelper.SetLabelContent(m_LabelCancel, 301, true);
        
	}
	
#endregion // MonoBehaviour-function

	//////////////////////////////////////////////////////////////////////////
#region function

	private void Init() {
		//뒤로가기 Obj 등록
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCancelBtn");
    }	

	
	private void GuildFund() {
	
		if (DebugForTestUI.IsLocalTest()) {
			
			// In local test mode the fund total is changed here directly, not by a server reply,
			// and PF_GuildUI is asked to redraw from it.
			GuildManager.SetGuildFundNum(GuildManager.GetGuildFundNum() + m_iFundGold);			
			
			GameObject objUI = GameObject.Find("PF_GuildUI");			
			if (objUI != null) {
				objUI.SendMessage("RecvGuildInfoBase");
			}
			
		}else {
			HttpSendHelper.Instance.SendMsg_DonationGuild(GuildManager.GetGuildID(), m_iFundGold);
		}
		
		// This runs on both paths, so the popup closes as soon as the donation is issued.
		PushCancelBtn();
	}
	
	private void GuildFundCancel() {
		m_inputFund.value = string.Empty;
        m_iFundGold = 0;
	}
	
	
#endregion // function


#region event

    public void PushConfirmBtn() {
		
		// Markup symbols are stripped before parsing, and an empty result counts as zero, which
		// ends the method with no message.
		string val = NGUIText.StripSymbols(m_inputFund.value);
        if (val != string.Empty) {
            m_iFundGold = int.Parse(val);
        }else {
			m_iFundGold = 0;
		}
		
		if (m_iFundGold == 0) {			
			return;
		}
	
		//최소 기부
		if (m_iFundGold < GeneralDefine.m_MinFundNum) {
			UIHelper.PopupUI_SmallOk(5270, null, GeneralDefine.m_MinFundNum);
			return;
		}
		
		//보유골드 체크
		if (PlayerDataManager.GetGold() < m_iFundGold) {
			UIHelper.PopupUI_SmallOk(636, null);//보유 골드가 부족합니다.
			return;
		}
    	
		// Gold is spent through GuildFund only if the player confirms. Declining calls
		// GuildFundCancel, which clears the amount but leaves the popup open.
		UIHelper.PopupUI_SmallSell(5263, new PopUpSmallSelUI.FuncOK(GuildFund), 
									new PopUpSmallSelUI.FuncOK(GuildFundCancel), m_iFundGold);//m_iFundGold만큼 기부하시겠습니까?
	}

	public void PushCancelBtn() {
		m_inputFund.value = string.Empty;
        m_iFundGold = 0;
        UIHelper.BackRemove();
        this.gameObject.SetActive(false);
    }

#endregion // event

	//////////////////////////////////////////////////////////////////////////
}
