/*
 * Shows a status panel for one of several tracked monsters, picked by name. Add, Remove and
 * ChangeDsp keep a list of names and choose which one is active, and UpdateActiveObj resolves that
 * name to a scene object and its _BaseMonster. While an object is resolved, Update lays its buffs
 * into icon slots from the front and its debuffs from the back, and refreshes the score. Otherwise
 * Update hides every slot. m_SprBuffDebuff and m_SprVariationBuffDebuff are indexed with the same
 * slot index as m_BuffDebuffObj, so they need at least as many entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class PosAdventMonStatusUI : MonoBehaviour
{
	/// <summary>
	/// Names of every tracked monster in the order added; when the shown monster is removed, the
	/// first remaining name takes over.
	/// </summary>
	List<string> m_NameList = new List<string>();

	public GameObject		m_MainObj;
	public UISlider			m_SliderHP;
	/// <summary>
	/// Per-slot timer labels; every access checks the length, so this array may be shorter than the
	/// slot array.
	/// </summary>
	public UILabel[]		m_LabelBuffCoolTime = null;

	GameObject				m_ActiveObj = null;
	_BaseMonster			m_ActiveObjScript = null;
	string					m_CurActiveName = string.Empty;

	/// <summary>
	/// Truncated integer copy of PosAdventManager.GetScore; it is reset to 0 when the panel first
	/// fills or empties.
	/// </summary>
	int						m_curScore = 0;

	// Base
	public GameObject[]			m_BuffDebuffObj = null;
	public UISprite[]			m_SprBuffDebuff = null;
	public UISprite[]			m_SprVariationBuffDebuff = null;

	// Comment
	public UILabel				m_LabelGaugeComment;

	// Score
	public UILabel				m_LabelScoreText;
	public UILabel				m_LabelScore;

	void Awake()
	{
		UIHelper.ResetUILabelContentArray( m_LabelBuffCoolTime );

		UIHelper.ResetUILabelContent( m_LabelGaugeComment );

		UIHelper.ResetUILabelContent( m_LabelScoreText );
		UIHelper.ResetUILabelContent( m_LabelScore );



		// The panel starts hidden until the first Add.
		m_MainObj.SetActive( false );
		HideBuffDeffIcon();
	}

	void OnDestroy()
	{
		m_MainObj = null;
		m_SliderHP = null;
		m_NameList.Clear();
		m_NameList = null;
		m_ActiveObj = null;
		m_ActiveObjScript = null;

		for(int i=0; i<m_LabelBuffCoolTime.Length; i++)
		{
			m_LabelBuffCoolTime[i] = null;
		}
		m_LabelBuffCoolTime = null;

		for(int i=0; i<m_BuffDebuffObj.Length; i++)
		{
			m_BuffDebuffObj[i] = null;
		}
		m_BuffDebuffObj = null;

		for(int i=0; i<m_SprBuffDebuff.Length; i++)
		{
			m_SprBuffDebuff[i] = null;
		}
		m_SprBuffDebuff = null;

		for(int i=0; i<m_SprVariationBuffDebuff.Length; i++)
		{
			m_SprVariationBuffDebuff[i] = null;
		}
		m_SprVariationBuffDebuff = null;

		m_LabelGaugeComment = null;
		m_LabelScoreText = null;
		m_LabelScore = null;
	}

	void Start()
	{
		UIHelper.SetLabelContent( m_LabelScoreText, 555 );
		UIHelper.SetLabelContent( m_LabelGaugeComment, 5519 );

		// The HP slider is set once here from the manager's gauge value; nothing in this class
		// updates it afterward.
		m_SliderHP.value = PosAdventManager.GetBossGageValue();
	}

	public void Add( string name )
	{
		// A name already in the list is logged and ignored, so each name appears once.
		if( m_NameList.Find( x => x == name ) != null )
		{
			SDebug.Log( "Exist posAdventMon - Name : " + name );
			return;
		}

		m_NameList.Add( name );

		// Only the first name added to an empty panel becomes active; later adds wait in the list.
		if( m_CurActiveName == string.Empty )
		{
			m_curScore = 0;
			m_CurActiveName = name;
			m_MainObj.SetActive( true );
			UpdateActiveObj();
		}
	}

	public void Remove( string name )
	{
		if( m_NameList.Find( x => x == name ) == null )
		{
			SDebug.Log( "Not Found Boss In BossStatusUI  - Name : " + name );
			return;
		}

		m_NameList.Remove( name );

		// Removing the shown monster switches to the earliest remaining name, or clears and hides
		// the panel when none remain.
		if( m_CurActiveName == name )
		{
			if( m_NameList.Count > 0 )
			{
				m_CurActiveName = m_NameList[0];
				UpdateActiveObj();
			}
			else
			{
				m_curScore = 0;
				m_CurActiveName = string.Empty;
				m_ActiveObj = null;
				m_ActiveObjScript = null;
				m_MainObj.SetActive( false );
			}
		}
	}

	public void ChangeDsp( string name )
	{
		if( m_CurActiveName == name ) return;
		if( m_NameList.Find( x => x == name ) == null )
		{
			SDebug.Log( "Not Found Boss In BossStatusUI  - Name : " + name );
			return;
		}

		m_CurActiveName = name;
		UpdateActiveObj();
	}

	void UpdateCurScore()
	{
		m_curScore = (int)PosAdventManager.GetScore();

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat( "{0} PT", m_curScore );
		m_LabelScore.text = GeneralDefine.m_SB.ToString();
	}

    void UpdateActiveObj()
    {
        // When no object has this name, m_ActiveObj becomes null, and Update then hides the icons
        // instead of reading the monster.
        m_ActiveObj = ObjectManager.FindObject( m_CurActiveName );
        if( m_ActiveObj == null )
        {
            SDebug.Log( "Not Found Active Boss - Name : " + m_CurActiveName );
            return;
        }

        m_ActiveObjScript = m_ActiveObj.GetComponent<_BaseMonster>();
    }

	void Update()
	{
		if( m_ActiveObj != null )
		{
			UpdateBuffDebuff();
			UpdateCurScore();
		}
		else
		{
			HideBuffDeffIcon();
		}
	}

	// =============
	// Remove Buff Effect
	public void PlayRemoveBuffEff( _BaseMonster srcMon, EnumDefine.BuffT buffT )
	{
		// The effect plays only for the monster currently shown.
		if( srcMon != m_ActiveObjScript )
			return;

		for( int i=0; i<m_BuffDebuffObj.Length; i++ )
		{
			if( m_BuffDebuffObj[i].activeSelf == false )
				continue;

			// The slot is matched by sprite name. Only the first active match gets the removal
			// effect, placed at that slot's local position under the same parent.
			if( m_SprBuffDebuff[i].spriteName == PlayHelper.GetBuffSprName( buffT ) )
			{
				GameObject eff = FxManager.PlayEff( _EFF_FILEID.ANIMEFF_BUFF_ICON_REMOVE, Vector3.zero, 0.0f );
				eff.transform.parent = m_BuffDebuffObj[i].transform.parent;
				eff.transform.localPosition = m_BuffDebuffObj[i].transform.localPosition;
				eff.transform.localRotation = Quaternion.identity;
				eff.transform.localScale = Vector3.one;
				eff.SendMessage( "SetBuffType", buffT );
			
				return;
			}
		}
	}

	// Buff Debuff

	void UpdateBuffDebuff()
	{
		List<BaseBuff> buffList = m_ActiveObjScript.GetBuffList();
		List<BaseDebuff> debuffList = m_ActiveObjScript.GetDebuffList();

		// Counts the debuffs that will be drawn: count-type debuffs only while their display time
		// is positive, all other debuffs always.
		int dspDebuffTotalNum = 0;
		for( int i=0; i<debuffList.Count; i++ )
		{
			if( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Count )
			{
				if( debuffList[i].GetDspTime() > 0f )
					dspDebuffTotalNum++;
			}
			else
			{
				dspDebuffTotalNum++;
			}
		}

		int buffDeffMax = m_BuffDebuffObj.Length;
		int buffListSize = buffList.Count;
		// With 8 slots, 2 buffs and 3 shown debuffs, slots 0-1 hold buffs and slots above 8-1-3 =
		// 4 (5, 6 and 7) hold debuffs. Slots 2-4 are hidden.
		for( int i=0; i<buffDeffMax; i++ )
		{
			if( i < buffListSize )
			{
				if( m_BuffDebuffObj[i].activeSelf == false )
					m_BuffDebuffObj[i].SetActive( true );
			}
			else if( i > (m_BuffDebuffObj.Length-1-dspDebuffTotalNum) )
			{
				if( m_BuffDebuffObj[i].activeSelf == false )
					m_BuffDebuffObj[i].SetActive( true );
			}
			else
			{
				if( m_BuffDebuffObj[i].activeSelf == true )
					m_BuffDebuffObj[i].SetActive( false );
			}
		}

		// Buff
		int skillSlotIndex = 0;
		for( int i=0; i<buffList.Count; i++ )
		{
			if( skillSlotIndex >= buffDeffMax )
				break;

			EnumDefine.BuffT buffT = buffList[i].GetBuffType();
			
			if( m_LabelBuffCoolTime.Length > skillSlotIndex )
			{
				m_LabelBuffCoolTime[skillSlotIndex].gameObject.SetActive( buffList[i].GetLifeCycleType() == EnumDefine.BuffLifeCycleType.Timer );
				
				if( buffList[i].GetLifeCycleType() == EnumDefine.BuffLifeCycleType.Timer )
				{
					// Timers under 2 s show one decimal (1.46 gives "1.5"); others round to whole
					// seconds (3.7 gives "4").
					m_LabelBuffCoolTime[skillSlotIndex].text = buffList[i].m_Time<2f?buffList[i].m_Time.ToString("F1"):buffList[i].m_Time.ToString("F0");
				}
			}

			// 버프 변경형 이팩트표
			// 현제 3버프 - 3개의 아이콘
			SetBuffVariation( buffT, skillSlotIndex );
			
			//스킬 버프 id설정
			if( m_SprBuffDebuff[skillSlotIndex].spriteName != PlayHelper.GetBuffSprName( buffT ) )
			{
				m_SprBuffDebuff[skillSlotIndex].spriteName = PlayHelper.GetBuffSprName( buffT );
			}

			// Each slot learns its entry through a SetSkill message that carries the buff flag,
			// the type id and the sprite name.
			BossInfoUI.BuffDebuff buffDeBuff = new BossInfoUI.BuffDebuff();
			buffDeBuff.m_bBuff = true;
			buffDeBuff.m_iBuffDebuffID = (int)buffList[i].GetBuffType();
			buffDeBuff.m_strBuffName = PlayHelper.GetBuffSprName( buffT );
			m_BuffDebuffObj[skillSlotIndex].SendMessage("SetSkill", buffDeBuff );

			skillSlotIndex++;
		}
		
		// Debuff
		int skillSlotIndexRev = m_BuffDebuffObj.Length-1;
		// Debuffs fill slots from the last one backward and stop before reaching a slot a buff
		// already used, so buffs keep their slots when space runs out.
		for( int i=0; i<debuffList.Count; i++ )
		{
			if( skillSlotIndexRev < skillSlotIndex )
				break;

			float dspTime = debuffList[i].GetDspTime();
			EnumDefine.DebuffT debuffT = debuffList[i].GetDebuffType();
			if( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Count )
			{
				// A skipped debuff does not use up a slot, which matches the count made above.
				if( dspTime <= 0.0f )
					continue;
			}
			
			// Debuff
			{
				if( m_LabelBuffCoolTime.Length > skillSlotIndexRev )
				{
					m_LabelBuffCoolTime[skillSlotIndexRev].gameObject.SetActive( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer );
					
					if( debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer )
					{
						m_LabelBuffCoolTime[skillSlotIndexRev].text = dspTime<2f?dspTime.ToString("F1"):dspTime.ToString("F0");
					}
				}

				// 현제 3버프 - 3개의 아이콘이 제일 마지막
				if( m_SprVariationBuffDebuff[skillSlotIndexRev].gameObject.activeSelf == true )
				{
					// Debuff slots never show a variation icon.
					m_SprVariationBuffDebuff[skillSlotIndexRev].gameObject.SetActive( false );
				}
				
				//스킬 버프 id설정
				if( m_SprBuffDebuff[skillSlotIndexRev].spriteName != PlayHelper.GetDebuffSprName( debuffT ) )
				{
					m_SprBuffDebuff[skillSlotIndexRev].spriteName = PlayHelper.GetDebuffSprName( debuffT );
				}
				
				BossInfoUI.BuffDebuff buffDeBuff = new BossInfoUI.BuffDebuff();
				buffDeBuff.m_bBuff = false;
				buffDeBuff.m_iBuffDebuffID = (int)debuffList[i].GetDebuffType();
				buffDeBuff.m_strBuffName = PlayHelper.GetDebuffSprName( debuffT );
				m_BuffDebuffObj[skillSlotIndexRev].SendMessage("SetSkill", buffDeBuff );
			}

			skillSlotIndexRev--;
		}
	}

	void SetBuffVariation( EnumDefine.BuffT buffT, int uiIndex )
	{
		// A null name means the buff has no variation icon. The sprite name is assigned only at
		// the moment the icon is switched on.
		string sprName = PlayHelper.GetBuffVariationSprName( buffT );
		
		// Hide
		if( sprName == null )
		{
			if( m_SprVariationBuffDebuff[uiIndex].gameObject.activeSelf == true )
			{
				m_SprVariationBuffDebuff[uiIndex].gameObject.SetActive( false );
			}
		}
		else
		{
			if( m_SprVariationBuffDebuff[uiIndex].gameObject.activeSelf == false )
			{
				m_SprVariationBuffDebuff[uiIndex].gameObject.SetActive( true );
				m_SprVariationBuffDebuff[uiIndex].spriteName = sprName;
			}
		}
	}

	void HideBuffDeffIcon()
	{
		// Deactivates only the slot roots; their labels and sprites keep their last values.
		for( int ui=0; ui<m_BuffDebuffObj.Length; ui++ )
		{
			if( m_BuffDebuffObj[ui].activeSelf == true )
				m_BuffDebuffObj[ui].SetActive( false );
		}
	}
}
