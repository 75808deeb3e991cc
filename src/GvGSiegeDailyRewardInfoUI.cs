/*
 * Shows the daily siege reward info panel: fixed texts, plus an icon, a reward name and a count
 * for each of three result types. Start fills the labels and calls SetRewardLabel for types 0 to
 * 2. Each type indexes the sprite, name and count arrays, so those arrays need at least three
 * entries. SetInfo only registers PushBackBtn as the back button handler. PushBackBtn calls
 * UIHelper.BackRemove and hides the panel.
 */
using UnityEngine;

// 일일 보상을 표시해 주는 설명UI
public class GvGSiegeDailyRewardInfoUI : MonoBehaviour 
{
	public UILabel m_LabelUITitle;
	public UILabel m_LabelUIDesc;
	public UILabel m_LabelBackBtn;
	public UILabel m_LabelRewardWin;
	public UILabel m_LabelRewardWinCnt;
	public UILabel m_LabelRewardLose;
	public UILabel m_LabelRewardLoseCnt;
	public UILabel m_LabelRewardDraw;
	public UILabel m_LabelRewardDrawCnt;
	/// <summary>
	/// Indexed by result type 0 to 2, in step with m_LabelRewardWinCnts and m_RewardSpr.
	/// </summary>
	public UILabel[] m_LabelRewardItemNames;
	public UILabel[] m_LabelRewardWinCnts;
	public UISprite[] m_RewardSpr;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelUITitle);
		UIHelper.ResetUILabelContent(m_LabelUIDesc);
		UIHelper.ResetUILabelContent(m_LabelBackBtn);
		UIHelper.ResetUILabelContent(m_LabelRewardWin);
		UIHelper.ResetUILabelContent(m_LabelRewardLose);
		UIHelper.ResetUILabelContent(m_LabelRewardDraw);
		UIHelper.ResetUILabelContentArray(m_LabelRewardItemNames);
		UIHelper.ResetUILabelContentArray(m_LabelRewardWinCnts);
	}

	public void SetInfo()
	{
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");
	}

	void OnDestroy()
	{
		m_LabelUITitle	= null;
		m_LabelBackBtn	= null;
		m_LabelRewardWin = null;
		m_LabelRewardLose = null;
		m_LabelRewardDraw = null;
		m_LabelUIDesc = null;

		for( int i = 0; i < m_RewardSpr.Length; ++i )					m_RewardSpr[i] = null;
		m_RewardSpr = null;

		for( int i = 0; i < m_LabelRewardItemNames.Length; ++i )		m_LabelRewardItemNames[i] = null;
		m_LabelRewardItemNames = null;
		for( int i = 0; i < m_LabelRewardWinCnts.Length; ++i )			m_LabelRewardWinCnts[i] = null;
		m_LabelRewardWinCnts = null;
	}
	
	// Use this for initialization
	void Start () 
	{
		UIHelper.SetLabelContent(m_LabelUITitle, 5596, true);				// "일일 보상 안내"
		UIHelper.SetLabelContent(m_LabelUIDesc, 5604, true);				// "종족전에 참여하시면 종족전 결과에 따라 보상을 하루에 한번 받으실 수 있습니다.\n보상은 훈장으로 지급됩니다."
		UIHelper.SetLabelContent(m_LabelBackBtn, 5549, true);				// "닫기"
		UIHelper.SetLabelContent(m_LabelRewardWin, 5595, false);				// 승리 : "승리시 :"
		UIHelper.SetLabelContent(m_LabelRewardLose, 5595, true);				// 패배 : "패배시 :"
		UIHelper.SetLabelContent(m_LabelRewardDraw, 5596, false);				// 무승부 :  "무승부 :"

		// Each i is cast to GVGSiegeResultT inside SetRewardLabel and also serves as the array
		// index.
		for(int i = 0; i < 3; ++i)
			SetRewardLabel(i);
	}


	// 0 : 승, 1: 패, 2: 무승부 - 에 대한 보상을 표시
	public void SetRewardLabel(int type)
	{
		// If no reward record exists for this type, its icon and labels are left as they were.
		GvGSiegeDailyRewardData data = FileManager.findSiegeDailyRewardData((EnumDefine.GVGSiegeResultT)type);
		if(data == null) return ;

		// The icon atlas is loaded by the atlas name in the reward record from the BasicUI bundle,
		// then the sprite is picked by name.
		UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", data.AtlasName, "BasicUI.unity3d");
		m_RewardSpr[type].atlas = atlas;
		m_RewardSpr[type].spriteName = data.SprName;

		// 보상(훈장에 따른 정보 이용)
		if(data.MailT == EnumDefine.MailT.ITEM )
		{
			// Item rewards use data.Value as the item id and show the referenced item's name with
			// data.Count, so a Count of 3 shows "x3". If either lookup fails, the method returns
			// after the icon is set and both labels stay unfilled.
			ItemData item = FileManager.findItemFromId(data.Value, false);
			if(item == null) return ;
			ItemRefData itemRef = FileManager.findItemRefFromId(item.Ref);
			if(itemRef == null) return ;

			m_LabelRewardItemNames[type].text = itemRef.Name;
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("x{0}", data.Count);
			m_LabelRewardWinCnts[type].text = GeneralDefine.m_SB.ToString();
		}
		else if(data.MailT == EnumDefine.MailT.FSPOINT)
		{	// 명예도
			// Point and currency rewards take their name from text data 5597 to 5599, using both
			// bool variants of each id, and show data.Value as the amount. For example, a Value of
			// 500 gives "x500".
			UIHelper.SetLabelContent(m_LabelRewardItemNames[type], 5597, true);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("x{0}", data.Value);
			m_LabelRewardWinCnts[type].text = GeneralDefine.m_SB.ToString();
		}
		else if(data.MailT == EnumDefine.MailT.GOLD)
		{
			UIHelper.SetLabelContent(m_LabelRewardItemNames[type], 5597, false);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("x{0}", data.Value);
			m_LabelRewardWinCnts[type].text = GeneralDefine.m_SB.ToString();
		}
		else if(data.MailT == EnumDefine.MailT.HORN)
		{
			UIHelper.SetLabelContent(m_LabelRewardItemNames[type], 5598, false);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("x{0}", data.Value);
			m_LabelRewardWinCnts[type].text = GeneralDefine.m_SB.ToString();
		}
		else if(data.MailT == EnumDefine.MailT.INSTANTCLEARTICKET)
		{
			UIHelper.SetLabelContent(m_LabelRewardItemNames[type], 5598, true);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("x{0}", data.Value);
			m_LabelRewardWinCnts[type].text = GeneralDefine.m_SB.ToString();
		}
		else if(data.MailT == EnumDefine.MailT.RUBY)
		{
			UIHelper.SetLabelContent(m_LabelRewardItemNames[type], 5599, false);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("x{0}", data.Value);
			m_LabelRewardWinCnts[type].text = GeneralDefine.m_SB.ToString();
		}
		else if(data.MailT == EnumDefine.MailT.TORCH)
		{
			// Any mail type not handled here gets only its icon, and its name and count labels
			// keep their previous text.
			UIHelper.SetLabelContent(m_LabelRewardItemNames[type], 5599, true);
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("x{0}", data.Value);
			m_LabelRewardWinCnts[type].text = GeneralDefine.m_SB.ToString();
		}

	}


	// 정보UI 내리기
	public void PushBackBtn()
	{
		// The panel is hidden rather than destroyed, so it keeps its filled labels for the next
		// SetInfo.
		UIHelper.BackRemove();

		this.gameObject.SetActive(false);
	}
}
