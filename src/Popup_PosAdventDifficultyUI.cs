/*
 * Shows a popup where the player picks one of three difficulties for a chapter. SetInfo fills the
 * three rows from data, registers the back button and preselects Min. Each Push call routes
 * through SelectDifT, which highlights one row and refreshes the reward preview. The OK button
 * opens a confirmation popup naming the difficulty. Confirming calls SelectOK, which either calls
 * RecvDiff directly in local test or sends the choice to the server. RecvDiff then passes the
 * choice to the parent object set through SetParent and closes the popup.
 */
using UnityEngine;
using System;

public class Popup_PosAdventDifficultyUI : MonoBehaviour
{
	private GameObject m_ParentObj;

	public UILabel			m_LabelTitle;
	public UILabel			m_LabelOKBtn;
	
	/// <summary>
	/// Rows are indexed by difficulty value, so slot i must hold the row for (PosAdventDiffT)i.
	/// </summary>
	public Popup_PosAdventDifficulty_UnitUI[]	m_DiffListScript = new Popup_PosAdventDifficulty_UnitUI[3];
	private EnumDefine.PosAdventDiffT			m_SelectDifT = EnumDefine.PosAdventDiffT.None;

	public AdventRewardItemUI	m_AdventRewardItemUIScript;
	
	private int m_Chapter;
	
	public void SetParent( GameObject parent ){ m_ParentObj = parent; }
	
	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelOKBtn );
	}

	void OnDestroy()
	{
		m_ParentObj					= null;
		m_LabelTitle				= null;
		m_LabelOKBtn				= null;
		for( int i=0; i<3; i++ )
		{
			m_DiffListScript[i] = null;
		}
		m_DiffListScript			= null;
		
		m_AdventRewardItemUIScript	= null;
	}

	// Use this for initialization
	void Start ()
	{
		// 難易度:  選択
		UIHelper.SetLabelContent( m_LabelTitle, 5499, false );
		// OK
		UIHelper.SetLabelContent( m_LabelOKBtn, 301, false );
	}
	
	public void SetInfo( int chapterID )
	{
		UIHelper.SetObjForBackBtn( null, null, gameObject, "PushBackBtn" );

		// A row with no data for this chapter is left as it was. If that row is selected later, it
		// still shows its earlier content.
		for(int i=0; i<3; ++i)
		{
			// データ取得
			PosAdventData dat = FileManager.findPosAdventData(chapterID, (EnumDefine.PosAdventDiffT)i);
			if(dat != null)
			{
				m_DiffListScript[i].SetInfo( dat );
			}
		}
		
		// The chapter must be stored before PushEasy, because SelectDifT passes m_Chapter to the
		// reward preview.
		m_Chapter = chapterID;
		
		m_SelectDifT = EnumDefine.PosAdventDiffT.None;
		// イージーを初期選択にしておく
		PushEasy();
	}
	
	public void PushEasy()
	{
		SelectDifT( EnumDefine.PosAdventDiffT.Min );
	}
	public void PushNormal()
	{
		SelectDifT( 	EnumDefine.PosAdventDiffT.Normal );
	}
	public void PushHard()
	{
		SelectDifT( 	EnumDefine.PosAdventDiffT.Hard );
	}
	
	void SelectDifT( EnumDefine.PosAdventDiffT difT )
	{
		m_SelectDifT	= difT;
		
		// Only the row whose index equals the enum value is highlighted. A value outside 0 to 2
		// clears every row.
		for(int i=0; i<3; ++i)
		{
            if (i == (int)difT)
            {
                m_DiffListScript[i].SetSelect(true);
            }
            else
            {
                m_DiffListScript[i].SetSelect(false);
            }
		}
		
		m_AdventRewardItemUIScript.SetRewardItem( m_Chapter, (int)difT, EnumDefine.GameModeT.POSADVENT );
	}
	
	/// <summary>
	/// SelectOK is the OK callback given to the confirmation popup in PushOKBtn. It is not bound to
	/// the row buttons.
	/// </summary>
	public void SelectOK()
	{
		if(DebugForTestUI.IsLocalTest())
		{
			RecvDiff(m_SelectDifT);
		}
		else
		{
			HttpSendHelper.Instance.SendMsg_PosAdventSelect(m_SelectDifT);
		}
	}
	
	public void PushOKBtn()
	{
		// 範囲チェックのみ
		if((int)m_SelectDifT >= 0 && (int)m_SelectDifT < 3)
		{
			// メッセの対応付け
			int msgNameID = EnumDefine.m_PosAdventDiffTID[(int)m_SelectDifT];
			// Each difficulty entry says whether its display text is the desc or the name field of
			// the text entry.
			bool bDesc	= EnumDefine.m_PosAdventDiffTDesc[(int)m_SelectDifT];
			TextData name 	= FileManager.findTextDataFromId( msgNameID );
			// The name stays empty if the text entry is missing, so the popup still opens, with a
			// blank name.
			String nameStr	= String.Empty;
			if (name != null)
			{
				if( bDesc )
				{
					nameStr = name.desc;
				}
				else
				{
					nameStr = name.name; 
				}
			}

			UIHelper.PopupUI_SmallSellEX( null, SelectOK, 	// イベント登録
				 301, true,									// OK
				 301, false,
				 // 本当にY%Nで挑戦しますか？								// タイトル
				 5500, false, nameStr);
		}
	}
	
	/// <summary>
	/// m_ParentObj must be set through SetParent before this runs. The back-button registration
	/// made in SetInfo is removed before the popup hides.
	/// </summary>
	public void RecvDiff( EnumDefine.PosAdventDiffT diffT )
	{
		m_ParentObj.SendMessage( "RecvSelectDiff", diffT );
		UIHelper.BackRemove();
		this.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// Closes without a choice. The parent is told only if one was set.
	/// </summary>
	public void PushBackBtn()
	{
		UIHelper.BackRemove();
		this.gameObject.SetActive(false);

		if( m_ParentObj != null )
		{
			m_ParentObj.SendMessage( "PushBackBtn" );
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
