/*
 * Shows another player's characters during a visit. AddFriendInfo stores the friend data in a
 * static list, and Init applies it to the three scene heroes it finds by name: skills, level, hair
 * and face, parts, costumes and pets. ChangeFriendInfo then refills the slot grids and stat panel
 * for the job that FriendUserInfo reports. Left and right presses ask the lobby scene to switch
 * characters, behind a 1.5-second cooldown that Update counts down. The back button clears the
 * list, leaves visit mode and reactivates the popup given to Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendVisitUI : MonoBehaviour
{
	public GameObject m_GroupInviteBtnObj;

	public UILabel m_LabelGroupInvite;
	public UILabel m_LabelGuildInvite;
	public UILabel m_LabelTitle;

	/// <summary>
	/// Pair of equip-info roots toggled by the tabs: index 0 is shown for the normal tab and index
	/// 1 for the costume tab.
	/// </summary>
	public GameObject[] m_EqupInfoObjs;

	/// <summary>
	/// Tab buttons, labels and active/inactive visuals are indexed by EquipT value, so each array
	/// needs at least EquipT.Max (2) entries for ChangeTab.
	/// </summary>
	public UIButton[] m_TabBtn;
	public UILabel[] m_LabelTab;
    public GameObject[] m_TabActive;
    public GameObject[] m_TabDeactive;


	public GameObject[] m_objEquipInven;		// 0 : Normal 1: Costume
	public Friend_StatUI m_infoUI;

	/// <summary>
	/// Anchor transforms under which Awake instantiates one slot object each; their counts fix the
	/// lengths of m_EquipInfo and m_CostumeEquipInfo.
	/// </summary>
	public GameObject[] m_GuidePosEquipInfoParts;
	public GameObject[] m_GuidePosEquipInfoCostume;

	/// <summary>
	/// Slot objects created in Awake and driven only through SendMessage ("SetEmpty",
	/// "SetEquipPartsT", "SetInfo"); normal slots are addressed by GetInfoEquipedParts indices 0 to
	/// 7.
	/// </summary>
	private GameObject[] m_EquipInfo;
	private GameObject[] m_CostumeEquipInfo;

	/// <summary>
	/// Static, so every instance shares it; AddFriendInfo replaces it, while PushBackBtn and
	/// OnDestroy empty it.
	/// </summary>
	private static List<FriendUnitInfo> m_FriendList = new List<FriendUnitInfo>();

    public GameObject m_CharInfoObjs;

	public UILabel	m_LabelGuildName;
	public GuildFriendMark m_GuildMark;

    /// <summary>
    /// Min and NORMAL share 0, and Max comes out as 2, which ChangeTab uses as the tab count; None
    /// marks "no tab chosen yet".
    /// </summary>
    private enum EquipT {
        None = -1,

        Min = 0,
        NORMAL = 0,
        COSTUME = 1,

        Max,
    };
    /// <summary>
    /// Starting at None means the first PushTapBasicEquip passes its early-return check and sets up
    /// the tabs.
    /// </summary>
    private EquipT m_EquipT = EquipT.None;

	EnumDefine.JobT m_JobT;

	#region CharRotCtrl
	private bool m_bOnCharRotDrag = false;

	private bool m_DrgMoveStart = false;
	private bool m_bRollBackCharRot = false;
	private float m_RotYInDragStart;
	private float m_DrgOffsetX;
	private float m_DrgTime;
	private float m_MousePosXInPush;
	private float m_CharRotCoolTime;
	#endregion
	

	private EnumDefine.ChEquipT m_CurSelectedRingTabType = EnumDefine.ChEquipT.RG1;
	private FriendUnitInfo m_FriendUnitInfo;

	/// <summary>
	/// Popup passed to Init, reactivated by PushBackBtn; it stays null until Init runs.
	/// </summary>
	private GameObject m_Currentstate;

	/// <summary>
	/// Labels are reset before Start fills them; each slot object is created under its anchor and
	/// switched on so it can take messages later.
	/// </summary>
	private void Awake()
    {
		UIHelper.ResetUILabelContent(m_LabelGroupInvite);
		UIHelper.ResetUILabelContent(m_LabelGuildInvite);
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContentArray(m_LabelTab);
		UIHelper.ResetUILabelContent(m_LabelGuildName);

		m_EquipInfo = new GameObject[m_GuidePosEquipInfoParts.Length];
		for (int i = 0; i < m_GuidePosEquipInfoParts.Length; ++i)
		{
			UIManager.LoadPrefabUI(UIManager.ResPFT.Min , m_GuidePosEquipInfoParts[i].transform , ref m_EquipInfo[i]);
            m_EquipInfo[i].SetActive(true);             
		}

        m_CostumeEquipInfo = new GameObject[m_GuidePosEquipInfoCostume.Length];
        for (int i = 0; i < m_GuidePosEquipInfoCostume.Length; ++i)
        {
            UIManager.LoadPrefabUI(UIManager.ResPFT.Min, m_GuidePosEquipInfoCostume[i].transform, ref m_CostumeEquipInfo[i]);
            m_CostumeEquipInfo[i].SetActive(true);
        }
    }

	/// <summary>
	/// Linear search for the first list entry whose job equals FriendUserInfo.GetJob(); returns
	/// null when the list is empty or no entry matches.
	/// </summary>
	private FriendUnitInfo CurrentFriendUnitInfo()
	{
		foreach (FriendUnitInfo info in m_FriendList)
		{
			if(info.JobT == FriendUserInfo.GetJob())
				return info;
		}

		return null;
	}

	/// <summary>
	/// Locates the hero by the object name "Friend_" plus the numeric job, e.g. job 2 gives
	/// "Friend_2"; GameObject.Find returns null if no such active object exists, and callers then
	/// fail on GetComponent.
	/// </summary>
	public GameObject HeroInfo(EnumDefine.JobT _JobT)
	{
		string strHeroName = "Friend_" + ((int)_JobT).ToString();
		GameObject heroObj = GameObject.Find(strHeroName);
		return heroObj;
	}

	/// <summary>
	/// Maps an equip slot type to its index in m_EquipInfo, e.g. RG2 gives 7 and HM gives 1; any
	/// other type is logged and yields -1, which SetEquipInventoy skips. Costume items use the same
	/// map, so their indices must fall inside m_CostumeEquipInfo.
	/// </summary>
	private int GetInfoEquipedParts(EnumDefine.ChEquipT equipedT)
	{
		// EquipInfo배열엔 일반 장비만 들어가는 순서로 박혀있음. 
		int returnval = -1;
		switch(equipedT)
		{
			case EnumDefine.ChEquipT.Min: returnval = 0; break;
            case EnumDefine.ChEquipT.HM: returnval = 1; break;
            case EnumDefine.ChEquipT.UP: returnval = 2; break;
            case EnumDefine.ChEquipT.LW: returnval = 3; break;
            case EnumDefine.ChEquipT.BK: returnval = 4; break;

			case EnumDefine.ChEquipT.MAX_COSTUME: returnval = 5 ; break;
			case EnumDefine.ChEquipT.RG1: returnval = 6; break;
			case EnumDefine.ChEquipT.RG2: returnval = 7; break;
            default:
                SDebug.Log("Error : " + equipedT.ToString());
                return -1;
		}
		return returnval;		
	}
	#region MonoBehaviourMessage
	/// <summary>
	/// Registers PushBackBtn by name as this panel's back handler and locks character switching for
	/// 1.5 seconds after the panel opens.
	/// </summary>
	private void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushBackBtn");
        m_CharRotCoolTime = 1.5f;
	}

	/// <summary>
	/// Only references are dropped here; the shared static list is also emptied, so any other
	/// holder of that list sees it cleared.
	/// </summary>
	private void OnDestroy()
	{
		m_GroupInviteBtnObj = null;

		m_LabelGroupInvite = null;
		m_LabelGuildInvite = null;
		m_LabelTitle = null;

		for(int i = 0 ; i < m_EqupInfoObjs.Length ; i++)
			m_EqupInfoObjs[i] = null;
		m_EqupInfoObjs = null;

		for(int i = 0 ; i < m_TabBtn.Length ; i++)
			m_TabBtn[i] = null;
		m_TabBtn = null;

		for(int i = 0 ; i < m_LabelTab.Length ; i++)
			m_LabelTab[i] = null;
		m_LabelTab = null;

        for(int i = 0 ; i < m_TabActive.Length ; i++)
            m_TabActive[i] = null;
        m_TabActive = null;

        for(int i = 0 ; i < m_TabDeactive.Length ; i++)
            m_TabDeactive[i] = null;
        m_TabDeactive = null;
		
		for(int i = 0 ; i < m_objEquipInven.Length ; i++)
			m_objEquipInven[i] = null;
		m_objEquipInven = null;

		m_infoUI = null;

		for(int i = 0 ; i < m_FriendList.Count ; i ++)
			m_FriendList[i] = null;
		m_FriendList.Clear();

		for(int i = 0 ; i < m_GuidePosEquipInfoParts.Length ; i ++)
			m_GuidePosEquipInfoParts[i] = null;
		m_GuidePosEquipInfoParts = null;

        for (int i = 0; i < m_GuidePosEquipInfoCostume.Length; i++)
            m_GuidePosEquipInfoCostume[i] = null;
        m_GuidePosEquipInfoCostume = null;

		for(int i = 0 ; i < m_EquipInfo.Length ; i ++)
			m_EquipInfo[i] = null;
		m_EquipInfo = null;

        for (int i = 0; i < m_CostumeEquipInfo.Length; i++)
            m_CostumeEquipInfo[i] = null;
        m_CostumeEquipInfo = null;

		m_LabelGuildName = null;
		m_GuildMark = null;
	}

	/// <summary>
	/// Both invite labels and both tab labels use the same text IDs and differ only in the flag;
	/// PushTapBasicEquip then selects the normal tab.
	/// </summary>
	private void Start()
	{
		UIHelper.SetLabelContent(m_LabelGroupInvite, 989, false);
		UIHelper.SetLabelContent(m_LabelGuildInvite, 989, true);

		UIHelper.SetLabelContent(m_LabelTab[0], 559, false);
        UIHelper.SetLabelContent(m_LabelTab[1], 559, true);
		PushTapBasicEquip();
	}

    void Update()
    {
        // Cooldown for the left and right character buttons, clamped so it never goes below zero;
        // e.g. 0.01 left with a 0.02 frame becomes 0.
        m_CharRotCoolTime -= Time.deltaTime;

        if (m_CharRotCoolTime < 0f)
            m_CharRotCoolTime = 0f;
    } 
	#endregion

	#region HeroRotCtrl
	/// <summary>
	/// Fills every hero before refreshing the panels. m_FriendUnitInfo is read here and again in
	/// SetFriendInventory, so the current job must already be set in FriendUserInfo when this runs.
	/// </summary>
	void Init(GameObject objPopup)
	{
		m_Currentstate = objPopup;

		m_FriendUnitInfo = CurrentFriendUnitInfo();

		// Guild
		SetGuild(FriendUserInfo.GetGuildName() , FriendUserInfo.GetEmblemLayer1() , FriendUserInfo.GetEmblemLayer2());

		// Skill
		SetFriendSkill();

		// Level
		SetFriedLevel();

		// 머리 얼굴 변경
		SetFriendHairFace();

		// visual아이템
		SetVisualParts();

		// UIReset
		ChangeFriendInfo();
	}

	private void SetGuild(string strname , int Mark1 , int Mark2)
	{
		m_LabelGuildName.text = strname;
		m_GuildMark.SetMark(strname , Mark1 , Mark2);
	}

	private void SetFriendSkill()
	{
		// Jobs 0 to 2 are cleared first so a hero whose job is not in the list keeps no skills
		// from an earlier visit.
		for(int i = 0 ; i < 3 ; i ++)
		{
			_BaseHero hero = HeroInfo((EnumDefine.JobT)i).GetComponent<_BaseHero>();	
			hero.ResetSkillInfo();
			hero.ResetGuildSkillInfo();
			hero.ResetSubPartsInfo();
		}

		// Each list entry writes onto the hero of its own job; if two entries share a job, the
		// later one adds to the earlier one.
		foreach(FriendUnitInfo info in m_FriendList)
		{
			GameObject heroObj = HeroInfo(info.JobT);	
			_BaseHero hero = heroObj.GetComponent<_BaseHero>();	
			for(int j = 0 ; j < info.skillInfo.Count ; j++)
			{
				hero.SetSkillInfo(info.skillInfo[j].m_Id , info.skillInfo[j].m_Lv);
			}

			for(int j = 0 ; j < info.m_GuildSkillInfo.Count ; j++)
			{
				hero.SetGuildSkillInfo(info.m_GuildSkillInfo[j].m_Id , info.m_GuildSkillInfo[j].m_Lv);
			}
		}
	}

	private void SetFriedLevel()
	{
		foreach(FriendUnitInfo info in m_FriendList)
		{
			GameObject heroObj = HeroInfo(info.JobT);	
			_BaseHero hero = heroObj.GetComponent<_BaseHero>();	
			hero.SetLevel(info.iLv);
		}
	}

	private void SetFriendHairFace()
	{
		// Hair and face index 1 is the default given to all three heroes; heroes present in the
		// list are overridden below.
		for(int i = 0 ; i < 3 ; i ++)
		{
			GameObject heroObj = HeroInfo((EnumDefine.JobT)i);	
			_BaseHero hero = heroObj.GetComponent<_BaseHero>();	

			hero.ChangeHair(1);
			hero.ChangeFace(1);
		}

		foreach(FriendUnitInfo info in m_FriendList)
		{
			GameObject heroObj = HeroInfo(info.JobT);	
			_BaseHero hero = heroObj.GetComponent<_BaseHero>();	

			hero.ChangeHair(info.m_HairIndex);
			hero.ChangeFace(info.m_FaceIndex);
		}
	}

	private void SetVisualParts()
	{
		// All heroes are stripped first and the lobby's pet dummies cleared, so heroes not in the
		// list show no gear from a previous visit.
		ResetVisualParts();

		GameObject go = GameObject.Find("_LobbyScene");        
		LobbyScene ls = null;
		if (go != null)
		{
			ls = go.GetComponent<LobbyScene>();
			ls.ClearPetDummys();
		}

		// Sub parts and normal items go in as ItemT.Min and costume items as ItemT.Costume; pets
		// are added only when the lobby scene exists, and visuals are refreshed once after all
		// parts are set.
		foreach(FriendUnitInfo info in m_FriendList)
		{
			GameObject heroObj = HeroInfo(info.JobT);	
			_BaseHero hero = heroObj.GetComponent<_BaseHero>();	

			for(int i = 0 ; i < info.m_SubPartsInfo.Count ; i ++)
			{
				_BaseItem item = info.m_SubPartsInfo[i];
				EnumDefine.ChEquipT equipT = item.GetEquip();
				hero.EquipParts(EnumDefine.ItemT.Min , equipT , item);
			}

			for(int i = 0 ; i < info.eitem.Count ; i ++)
			{
				_BaseItem item = info.eitem[i];
				EnumDefine.ChEquipT equipT = item.GetEquip();
				hero.EquipParts(EnumDefine.ItemT.Min , equipT , item);
			}

			for(int i = 0 ; i < info.ecostumeitem.Count ; i ++)
			{
				_BaseItem item = info.ecostumeitem[i];
				EnumDefine.ChEquipT equipT = item.GetEquip();
				hero.EquipParts(EnumDefine.ItemT.Costume , equipT , item);
			}

            if (ls != null)
            {
                ls.AddFriendPets(hero, info.epetitem);
            }

			PartsManager.RefreshPartsVisual(heroObj);

			// Visual장비를 장착하면 Skinned Mesh Renderer의 바운딩 문제로 다른 케릭터들이 사라지는 현상들이 발생함
			SkinnedMeshRenderer spi = heroObj.GetComponentInChildren<SkinnedMeshRenderer>();
			// Only the first SkinnedMeshRenderer found in the hero's children gets this setting.
			if (spi != null) { spi.updateWhenOffscreen = true; }
		}
	}
	
	private void ChangeFriendInfo()
	{
		// Turning the object off and on makes Unity call OnDisable and OnEnable again on its
		// components, so the character info panel sets itself up anew.
		m_CharInfoObjs.SetActive(false);
		m_CharInfoObjs.SetActive(true);

        // The rest works on the job FriendUserInfo reports now, which the lobby may have just
        // changed through a left or right press.
        SndManager.PlayHeroSelectSnd(FriendUserInfo.GetJob());

		SetFriendInventory();
		SetFriendStatUI();
        PushTapBasicEquip();
    }

	private void SetFriendInventory()
	{
		m_FriendUnitInfo = CurrentFriendUnitInfo();
		SetEquipInventoy();
	}

	private void SetFriendStatUI()
	{
		FriendUnitInfo info0 = CurrentFriendUnitInfo();
		m_infoUI.SetInfo(info0);
	}
	#endregion

	private void ResetVisualParts()
	{
		// Clears normal slots 0 to 8 and costume slots 0 to 5 on each of the three heroes by
		// equipping null.
		for(int i = 0 ; i < 3 ; i ++)
		{
			GameObject heroObj = HeroInfo((EnumDefine.JobT)i);	
			_BaseHero hero = heroObj.GetComponent<_BaseHero>();	

			for(int j = 0 ; j < 9 ; j ++)
			{
				hero.EquipParts(EnumDefine.ItemT.Min , (EnumDefine.ChEquipT)j , null);
			}

            for (int j = 0; j < 6; j++)
            {
                hero.EquipParts(EnumDefine.ItemT.Costume, (EnumDefine.ChEquipT)j, null);
            }

			PartsManager.RefreshPartsVisual(hero.gameObject);

			// Visual장비를 장착하면 Skinned Mesh Renderer의 바운딩 문제로 다른 케릭터들이 사라지는 현상들이 발생함
			SkinnedMeshRenderer spi = heroObj.GetComponentInChildren<SkinnedMeshRenderer>();
			if (spi != null) { spi.updateWhenOffscreen = true; }
		}
	}

	/// <summary>
	/// Both inventory roots are switched on while the slots are messaged and then set back to their
	/// earlier state, so the visible tab does not change. This needs at least eight normal and five
	/// costume slot objects.
	/// </summary>
	public void ResetEquipInventoy()
	{
		bool bPreActiveNor = m_objEquipInven[0].activeSelf;
		bool bPreActiveCos = m_objEquipInven[1].activeSelf;

		m_objEquipInven[0].SetActive(true);
		m_objEquipInven[1].SetActive(true);

		// Normal
		for(int i = 0 ; i < m_EquipInfo.Length ; i ++)
		{
			m_EquipInfo[i].SendMessage("SetEmpty");
		}

		// Costume
		for(int i = 0 ; i < m_CostumeEquipInfo.Length ; i ++)
		{
			m_CostumeEquipInfo[i].SendMessage("SetEmpty");
		}

		// 장비타입별 수납
		// Normal
		m_EquipInfo[0].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.Min);
		m_EquipInfo[1].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.HM);
		m_EquipInfo[2].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.UP);
		m_EquipInfo[3].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.LW);
		m_EquipInfo[4].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.BK);
		m_EquipInfo[5].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.VisualMax);
		m_EquipInfo[6].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.RG);
		m_EquipInfo[7].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.RG);

		// Costume
		m_CostumeEquipInfo[0].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.Min);
		m_CostumeEquipInfo[1].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.HM);
		m_CostumeEquipInfo[2].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.UP);
		m_CostumeEquipInfo[3].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.LW);
		m_CostumeEquipInfo[4].SendMessage("SetEquipPartsT" , EnumDefine.PartsT.BK);

		m_objEquipInven[0].SetActive(bPreActiveNor);
		m_objEquipInven[1].SetActive(bPreActiveCos);
	}

	/// <summary>
	/// m_FriendUnitInfo must be non-null here, since its item lists are read without a check. Items
	/// whose slot maps to -1 are skipped, and a later item with the same slot overwrites an earlier
	/// one.
	/// </summary>
	private void SetEquipInventoy()
	{
		ResetEquipInventoy();

		bool bPreActiveNor = m_objEquipInven[0].activeSelf;
		bool bPreActiveCos = m_objEquipInven[1].activeSelf;

		m_objEquipInven[0].SetActive(true);
		m_objEquipInven[1].SetActive(true);

		for(int i = 0 ; i < m_FriendUnitInfo.eitem.Count ; i++)
		{
			_BaseItem item = m_FriendUnitInfo.eitem[i];
			int nSendParts = GetInfoEquipedParts(item.GetEquip());
			if(nSendParts < 0)
				continue;
			m_EquipInfo[nSendParts].SendMessage("SetInfo" , item);
		}

		for(int i = 0 ; i < m_FriendUnitInfo.ecostumeitem.Count ; i++)
		{
			_BaseItem item = m_FriendUnitInfo.ecostumeitem[i];
			int nSendParts = GetInfoEquipedParts(item.GetEquip());
			if(nSendParts < 0)
				continue;
			m_CostumeEquipInfo[nSendParts].SendMessage("SetInfo" , item);
		}

		// The pet loop reads each item but sends nothing to any slot.
		for(int i = 0 ; i < m_FriendUnitInfo.epetitem.Count ; i++)
		{
			_BaseItem item = m_FriendUnitInfo.epetitem[i];
		}

		m_objEquipInven[0].SetActive(bPreActiveNor);
		m_objEquipInven[1].SetActive(bPreActiveCos);

	}

	/// <summary>
	/// For each entry this fills basehero from the lobby when the scene exists, otherwise it only
	/// logs. The field then points to the caller's own list object, so a later Clear also empties
	/// the caller's list.
	/// </summary>
	public void AddFriendInfo(List<FriendUnitInfo> infoList)
	{
        GameObject go = GameObject.Find("_LobbyScene");        
        LobbyScene ls = null;
        if (go != null)
        {
            ls = go.GetComponent<LobbyScene>();
        }

		for(int i = 0 ; i < infoList.Count ; i ++)
		{
            if (ls != null)
			    infoList[i].basehero = ls.GetFriendHero(infoList[i].JobT);
            else
                SDebug.Log("Error");
			
			// Called once per entry, so the job left in FriendUserInfo is that of the last entry.
			FriendUserInfo.SetKeepJob( infoList[i].JobT );
		}

		m_FriendList = infoList;
	}

	/// <summary>
	/// A repeated call for the current tab does nothing. Otherwise each tab's active and inactive
	/// visuals are swapped, and its label takes the button's default or disabled colour.
	/// </summary>
	private void ChangeTab(EquipT type)
	{
        if (m_EquipT == type)
            return;

        m_EquipT = type;

        for (int i = 0; i < (int)EquipT.Max; ++i)
        {
            if (i == (int)type)
            {
                m_TabActive[i].SetActive(true);
                m_TabDeactive[i].SetActive(false);

                m_LabelTab[i].color = m_TabBtn[i].defaultColor;
            }
            else
            {
                m_TabActive[i].SetActive(false);
                m_TabDeactive[i].SetActive(true);

                m_LabelTab[i].color = m_TabBtn[i].disabledColor;
            }
        }
	}

	#region PushButon
	public void PushInviteGuildBtn()
	{
		// Opens a confirm popup with the friend's nickname as its argument; InviteGuild runs only
		// if OK is chosen.
		UIHelper.PopupUI_SmallSell(955, new PopUpSmallSelUI.FuncOK(InviteGuild), null, new object[]{FriendUserInfo.GetNickName()});
	}

    private void InviteGuild()
	{
        // The request goes out only while the player is in a guild; otherwise popup 650 is shown
        // instead.
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            HttpSendHelper.Instance.SendMsg_JoinGuildMember(GuildManager.GetGuildID(), FriendUserInfo.GetUID());
        }
        else
        {
            UIHelper.PopupUI_SmallOk(650, null);
        }
	}

	public void PushInviteGroupBtn()
	{
		UIHelper.PopupUI_SmallSell(954, new PopUpSmallSelUI.FuncOK(InviteGroup), null, new object[]{FriendUserInfo.GetNickName()});
	}

    private void InviteGroup()
    {
        // With no group chats at all, popup 881 is shown and nothing is sent.
        if (PlayerDataManager.GetGroupChatList().Count > 0)
        {
            // 그룹채팅방이 입장중인가( 1. 시작시에는 무조건 모든채팅 2. 중계에서 리다이렉트시 처리) 
            int groupID = PlayerDataManager.GetCurrentGroup().m_iGroupID;

            if ( groupID == 0 )
            {
            	// 만약 선택된 그룹채팅이 없을때
            	// 그룹채팅목록에서 0번은 고정값이며 다른 채팅이 있을 경우 그 채팅을 보낸다(서버로직)
            	for( int i = 0 ; i < PlayerDataManager.GetGroupChatList().Count; i ++ )
            	{
            		if(PlayerDataManager.GetGroupChatList()[i].m_iGroupID != 0)
            		{
		            	groupID = PlayerDataManager.GetGroupChatList()[i].m_iGroupID;
		            	break;
            		}
            	}
            }

            // Both the group ID and the player's active job are cast to uint for the request.
            TcpSendHelper.Instance.sendMsg_InviteGroupReq((uint)groupID, FriendUserInfo.GetNickName(), (uint)PlayerDataManager.GetActiveJobT());
        }
        else
        {
            UIHelper.PopupUI_SmallOk(881, null);
            return;
        }
    }

	public void PushBackBtn()
	{
		// Clears the shared list before the lobby leaves visit mode. m_Currentstate must have been
		// set by Init, or reactivating it fails.
		for(int i = 0 ; i < m_FriendList.Count ; i ++)
			m_FriendList[i] = null;

		m_FriendList.Clear();

		GameObject go = GameObject.Find("_LobbyScene");
		if (go != null)
			go.SendMessage("OnExitVisitMode");
		
		m_Currentstate.SetActive(true);
		UIHelper.BackRemove();
		gameObject.SetActive(false);
	}

	public void PushSelectRightChar()
	{
        // UI 터치 막기
        if (m_CharRotCoolTime > 0f)
            return;
        
        // Each accepted press restarts the 1.5-second lock; e.g. a second press 0.4 seconds later
        // is ignored.
        m_CharRotCoolTime = 1.5f;
            	
		bool bPush = false;
                
		GameObject go = GameObject.Find("_LobbyScene");
        if (go != null)
        {
		    LobbyScene ls = go.GetComponent<LobbyScene>();
            if (ls != null)
            {
                // The panels are refreshed only when the lobby reports that it actually switched
                // characters.
                bPush = ls.PushSelectRightInFriendVisit();                
            }
        }

		if(bPush == true)
		{
			ChangeFriendInfo();
		    PushTapBasicEquip();
		}
	}
	public void PushSelectLeftChar()
	{
        // UI 터치 막기
        if (m_CharRotCoolTime > 0f)
            return;
            	
        // Mirrors PushSelectRightChar with the lobby's left-switch call.
        m_CharRotCoolTime = 1.5f;

		bool bPush = false;
               
		GameObject go = GameObject.Find("_LobbyScene");
        if (go != null)
        {
		    LobbyScene ls = go.GetComponent<LobbyScene>();
            if (ls != null)
            {
                bPush = ls.PushSelectLeftInFriendVisit();
            }
        }

		if(bPush == true)
		{
		    ChangeFriendInfo();
            PushTapBasicEquip();
		}
	}
	
	/// <summary>
	/// Press and release of the rotation area are only forwarded to the lobby scene object by
	/// message, and only when it exists.
	/// </summary>
	public void PushCharRotRect()
    {          
        GameObject go = GameObject.Find("_LobbyScene");
        if (go != null)
            go.SendMessage("PushCharRotRect");
    }

    public void PopCharRotRect()
    {         
        GameObject go = GameObject.Find("_LobbyScene");
        if (go != null)
            go.SendMessage("PopCharRotRect");
    }

	public void PushTapBasicEquip()
	{
        // Since NORMAL equals Min, this returns when the normal tab is already showing.
        if (m_EquipT == EquipT.Min)
            return;

        m_EqupInfoObjs[0].SetActive(true);
        m_EqupInfoObjs[1].SetActive(false);

		ChangeTab(EquipT.Min);
		m_objEquipInven[0].SetActive(true);
		m_objEquipInven[1].SetActive(false);
	}

	public void PushTapCostumeEquip()
	{
        if (m_EquipT == EquipT.COSTUME)
            return;

        // Shows the costume info root and costume inventory and hides the normal ones, the reverse
        // of PushTapBasicEquip.
        m_EqupInfoObjs[0].SetActive(false);
        m_EqupInfoObjs[1].SetActive(true);

		ChangeTab(EquipT.COSTUME);
		m_objEquipInven[0].SetActive(false);
		m_objEquipInven[1].SetActive(true);
	}
	#endregion
	
	public void SetSiegeDefender(  EnumDefine.PlayerInfoT infoType )
	{
		// Siege views hide the group invite button and guild mark and use title 5564. Other views
		// use title 711 and show only the group invite button again; the guild mark is left as it
		// is.
		if(infoType == EnumDefine.PlayerInfoT.GVG_SIEGE || infoType == EnumDefine.PlayerInfoT.GVG_SIEGE_DUMMY)
		{
			UIHelper.SetLabelContent(m_LabelTitle, 5564, true);
			m_GroupInviteBtnObj.SetActive(false);
			m_GuildMark.gameObject.SetActive(false);
		}
		else
		{
			UIHelper.SetLabelContent(m_LabelTitle, 711, false);		
			m_GroupInviteBtnObj.SetActive(true);
		}
	}
}
