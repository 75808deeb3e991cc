/*
 * Shows a status bar for one boss at a time, chosen from a list of registered boss names. Add,
 * Remove and ChangeDsp manage that list and the shown name. UpdateActiveObj then resolves the name
 * to a scene object, reads its _BaseMonster, and derives a scale that splits health into stacked
 * lines of equal size. Each frame, Update redraws the line slider, the line count, the front and
 * back line colors, a delayed yellow trail after damage, and the buff and debuff icons, which fill
 * one slot row from opposite ends. ChangeDsp is refused while the yellow trail runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossStatusUI : MonoBehaviour
{
	public GameObject m_MainObj;
	public UILabel m_LabelName;
	public UILabel m_LabelLv;
	public UILabel m_LabelCurLevel;
	public UISlider m_SliderHP;
	public UISprite m_SpriteFrontHP;
	public UISprite m_SpriteBackHP;
	public GameObject m_BackHPObj;
	public UISprite m_SpriteYellowHP;
	public GameObject m_GageCountObj;
	public UILabel m_LabelCount;
	public UILabel[] m_LabelBuffCoolTime;
	public UISprite m_SpriteAttribute;
	public GameObject m_EnemyBG;
	public GameObject m_TeamBG;

	/// <summary>
	/// Registered boss names, kept unique by Add. When the shown boss is removed, the first
	/// remaining name becomes the shown one.
	/// </summary>
	private List<string> m_NameList = new List<string>();
	private string m_CurActiveName = string.Empty;
	/// <summary>
	/// Cached object and script of the shown boss. A null m_ActiveObj stops Update from drawing the
	/// slider and icons.
	/// </summary>
	private GameObject m_ActiveObj;
	private _BaseMonster m_ActiveObjScript;
	/// <summary>
	/// m_YellowDelayTime counts down before the yellow trail starts shrinking. m_YellowTime then
	/// runs from 1 to 0 as the trail's blend weight, and while it is above 0 it also blocks
	/// ChangeDsp.
	/// </summary>
	private float m_YellowDelayTime;
	private float m_YellowTime;
	/// <summary>
	/// m_PrevHP is last frame's scaled HP and is used to detect damage. m_YellowHP is the scaled HP
	/// the trail starts from.
	/// </summary>
	private float m_PrevHP;
	private float m_YellowHP;
	/// <summary>
	/// Both hold the HP of one gauge line. UpdateActiveObj sets them to the same value, replacing
	/// the starting 100.
	/// </summary>
	private int m_HPPerLine;
	private int m_HPPERLINE = 100;
	/// <summary>
	/// Factor applied to both current and maximum HP so that the maximum fills a whole number of
	/// lines.
	/// </summary>
	private float m_RateForLowHp;

	private List<Color> m_GageColorList = new List<Color>();

	public GameObject[] m_BuffDebuffObj;
	public UISprite[] m_SprBuffDebuff;
	public UISprite[] m_SprVariationBuffDebuff;

    private void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelName);
		UIHelper.ResetUILabelContent(m_LabelLv);
		UIHelper.ResetUILabelContent(m_LabelCurLevel);
		UIHelper.ResetUILabelContent(m_LabelCount);
		UIHelper.ResetUILabelContentArray(m_LabelBuffCoolTime);

		// The bar stays hidden until Add registers the first boss.
		m_MainObj.SetActive(false);
        HideBuffDeffIcon();
    }

    private void OnDestroy()
    {
        m_MainObj = null;
        m_LabelName = null;
        m_LabelLv = null;
        m_LabelCurLevel = null;
        m_SliderHP = null;
        m_SpriteFrontHP = null;
        m_SpriteBackHP = null;
        m_BackHPObj = null;
        m_SpriteYellowHP = null;
        m_GageCountObj = null;
        m_LabelCount = null;
        m_SpriteAttribute = null;
        m_EnemyBG = null;
        m_TeamBG = null;
        
        this.m_NameList.Clear();
        this.m_NameList = null;
        
        m_ActiveObj = null;
        m_ActiveObjScript = null;
	
		this.m_GageColorList.Clear();
		this.m_GageColorList = null;
	
		for(int i=0; i<m_LabelBuffCoolTime.Length; ++i)
		{
			m_LabelBuffCoolTime[i] = null;
		}
		m_LabelBuffCoolTime = null;
		for(int i=0; i<m_BuffDebuffObj.Length; ++i)
		{
			m_BuffDebuffObj[i] = null;
		}
		m_BuffDebuffObj = null;
		
		for(int i=0; i<m_SprBuffDebuff.Length; ++i)
		{
			m_SprBuffDebuff[i] = null;
		}
		m_SprBuffDebuff = null;
		
		for(int i=0; i<m_SprVariationBuffDebuff.Length; ++i)
		{
			m_SprVariationBuffDebuff[i] = null;
		}
		m_SprVariationBuffDebuff = null;
    }
	
	private void Start()
	{
		m_LabelLv.text = "Lv";

		m_GageColorList.Add(new Color(1.0f, 0.0f, 0.0f));
		m_GageColorList.Add(new Color(1.0f, 0.0f, 0.6431373f));
		m_GageColorList.Add(new Color(0.5294118f, 1.0f, 0.0f));
		m_GageColorList.Add(new Color(0.0f, 1.0f, 1.0f));
		m_GageColorList.Add(new Color(0.0f, 0.2549020f, 1.0f));
		m_GageColorList.Add(new Color(1.0f, 0.0f, 1.0f));
	}

	public void Add(string name)
	{
		// Find returns null for a missing string, so this rejects a name that is already in the
		// list.
		if(m_NameList.Find(x => (x == name)) != null)
		{
			SDebug.Log("Exist Boss - Name : " + name);
			return;
		}

		m_NameList.Add(name);

		// Only a boss added while none is shown becomes visible. Later bosses wait for ChangeDsp
		// or for removal of the shown one.
		if(m_CurActiveName == string.Empty)
		{
			m_CurActiveName = name;

			m_MainObj.SetActive(true);

			UpdateActiveObj();
		}
	}

	public void Remove(string name)
	{
		if(m_NameList.Find(x => (x == name)) == null)
		{
			SDebug.Log("Not Found Boss In BossStatusUI  - Name : " + name);
			return;
		}

		m_NameList.Remove(name);

		// Removing a boss that isn't shown leaves the display untouched.
		if(m_CurActiveName == name)
		{
			if(m_NameList.Count > 0)
			{
				// change dsp.
				m_CurActiveName = m_NameList[0];

				UpdateActiveObj();
			}
			else
			{
				// With no bosses left, the cached references are dropped so Update stops drawing.
				// The trail timer is reset so that a later ChangeDsp is not blocked.
				m_CurActiveName = string.Empty;
				m_ActiveObj = null;
				m_ActiveObjScript = null;

				m_MainObj.SetActive(false);
				m_YellowTime = 0.000000f;
			}
		}
	}

	public void ChangeDsp(string name)
	{
		if(m_CurActiveName == name)
		{
			return;
		}
		
		// The switch is ignored, not queued, while the yellow trail animates, so callers have to
		// ask again later.
		if(m_YellowTime > 0.0f)
		{
			return;
		}

		if(m_NameList.Find(x => (x == name)) == null)
		{
			SDebug.Log("Not Found Boss In BossStatusUI  - Name : " + name);
			return;
		}

		m_CurActiveName = name;
		UpdateActiveObj();
	}

	public void RefreshMonAttributeType(string name)
	{
		// Only the shown boss's attribute icon is refreshed, and calls for other names are
		// ignored.
		if(m_CurActiveName != name)
		{
			return;
		}
		
		if(m_SpriteAttribute != null)
		{
			m_SpriteAttribute.spriteName = CommonHelper.GetAttributeSpriteName(m_ActiveObjScript.GetDefAttributT());
		}
	}

	private void UpdateActiveObj()
	{
		m_ActiveObj = ObjectManager.FindObject(m_CurActiveName);
		// A failed lookup leaves m_ActiveObj null, so Update skips the slider and icons until
		// another boss resolves.
		if(m_ActiveObj == null)
		{
			SDebug.Log("Not Found Active Boss - Name : " + m_CurActiveName);
			return;
		}

		m_ActiveObjScript = m_ActiveObj.GetComponent<_BaseMonster>();

		if((m_EnemyBG != null) && (m_TeamBG != null))
		{
			// Team ID 0 selects the team background, and any other ID selects the enemy one.
			if(m_ActiveObjScript.GetTeamId() == 0)
			{
				m_EnemyBG.SetActive(false);
				m_TeamBG.SetActive(true);
			}
			else
			{
				m_EnemyBG.SetActive(true);
				m_TeamBG.SetActive(false);
			}
		}

		m_LabelName.text = m_ActiveObjScript.GetDspName();
		m_LabelCurLevel.text = m_ActiveObjScript.GetGrowth(EnumDefine.GrowthT.Min).ToString();
		if(m_SpriteAttribute != null)
		{
			m_SpriteAttribute.spriteName = CommonHelper.GetAttributeSpriteName(m_ActiveObjScript.GetDefAttributT());
		}

		m_YellowTime = 0.000000f;

		float hp = m_ActiveObjScript.GetStatusBase(EnumDefine.BaseStatT.MHP);
		// One line holds MHP divided by half the value read with GrowthT.Min, truncated to int.
		// Example: MHP 1000 and a value of 6 give 1000 / 3 = 333.33, so a line holds 333.
		float hpPerLevel = hp / (m_ActiveObjScript.GetGrowth(EnumDefine.GrowthT.Min) / 2.0f);
		m_HPPERLINE = (int)hpPerLevel;
		// This branch is reached when the divisor is below 1. The scale then stretches HP to about
		// one line: a divisor of 0.5 gives a line of 2 × hp and a scale of 2.
		if(hp < m_HPPERLINE)
		{
			m_HPPerLine = m_HPPERLINE;
			m_RateForLowHp = m_HPPERLINE / hp;
		}
		else
		{
			// Otherwise the scale rounds MHP up to whole lines. 1000 % 333 leaves a partial fourth
			// line, so the count becomes 4 and the scale is 333 × 4 / 1000 = 1.332, making the
			// scaled maximum 1332, exactly four lines. An exact multiple keeps the scale at 1.
			m_HPPerLine = m_HPPERLINE;
			m_RateForLowHp = 1.0f;
			
			int ignoreLine = 0;
			float ignoreRate = 0.0f;
			GetLineNumAndRate(hp, hp, ref ignoreLine, ref ignoreRate);
			if(ignoreRate > 0)
			{
				++ignoreLine;
			}
			
			m_RateForLowHp = (m_HPPERLINE * ignoreLine) / hp;
		}
		

		// Seeding both values with the current scaled HP keeps the switch itself from looking like
		// damage and starting a yellow trail.
		m_PrevHP = m_ActiveObjScript.GetStatusBase(EnumDefine.BaseStatT.Min) * m_RateForLowHp;
		m_YellowHP = m_ActiveObjScript.GetStatusBase(EnumDefine.BaseStatT.Min) * m_RateForLowHp;

		if(m_ActiveObj != null)
		{
			UpdateSlider();
		}
	}

	private void Update()
	{
		if(m_ActiveObj != null)
		{
			UpdateSlider();
			UpdateBuffDebuff();
		}
		else
		{
			HideBuffDeffIcon();
		}
	}

	public void PlayRemoveBuffEff(_BaseMonster srcMon, EnumDefine.BuffT buffT)
	{
		// Only the shown boss plays this effect. It appears at the first visible slot whose sprite
		// matches the removed buff, is parented beside that slot, and is told the buff type.
		if(srcMon != m_ActiveObjScript)
		{
			return;
		}
		
		for(int i = 0; i < m_BuffDebuffObj.Length; ++i)
		{
			if(m_BuffDebuffObj[i].activeSelf == false)
			{
				continue ;
			}

			if(m_SprBuffDebuff[i].spriteName == PlayHelper.GetBuffSprName(buffT))
			{
				GameObject fxObj = FxManager.PlayEff(180, Vector3.zero);
				fxObj.transform.parent = m_BuffDebuffObj[i].transform.parent;
				fxObj.transform.localPosition = m_BuffDebuffObj[i].transform.localPosition;
				fxObj.transform.localRotation = Quaternion.identity;
				fxObj.transform.localScale = Vector3.one;
				fxObj.SendMessage("SetBuffType", buffT);
				return ;
			}
		}
	}

	void GetLineNumAndRate(float hp, float maxHP, ref int lineNum, ref float rate)
	{
		// Splits a scaled HP into the full lines below the current one (lineNum) and the fill of
		// the current line (rate). Example: 1000 with 333-point lines gives lineNum 3 and rate
		// 1/333. If rate comes out exactly 1, that line counts as the current line rather than a
		// full one.
		if(hp < 0.0f)
		{
			hp = 0.0f;
		}
		
		float ignoreHP = hp % m_HPPerLine;
		rate = ignoreHP / m_HPPerLine;
		lineNum = (int)(hp / m_HPPerLine);
		if(rate == 1.0f)
		{
			--lineNum;
		}
	}

	void UpdateSlider()
	{
		if(m_ActiveObjScript == null)
		{
			return;
		}

		// hp
		float curHP = (float)m_ActiveObjScript.GetStatusBase(EnumDefine.BaseStatT.Min) * m_RateForLowHp;
		float maxHP = (float)m_ActiveObjScript.GetStatusBase(EnumDefine.BaseStatT.MHP) * m_RateForLowHp;
		if(curHP < 0)
		{
			curHP = 0.0f;
		}
		
		// Worked through: scaled HP 1000 with 333-point lines gives lineNum 3 and rate ≈0.003, so
		// the count shows 4, the front bar uses color 3 and the back bar color 2. At an exact
		// multiple such as 999, rate is 0, the front slider is empty, and the back bar shows full
		// in the color of the line below.
		int lineNum = 0;
		float rate = 0.0f;
		GetLineNumAndRate(curHP, maxHP, ref lineNum, ref rate);
		m_SliderHP.value = rate;
		
		int hppcount = lineNum;
		if(rate > 0.0f)
		{
			++hppcount;
		}
		// The count label appears only when more than one line is left, counting a partial line.
		if(hppcount > 1)
		{
			if(m_GageCountObj.activeSelf == false)
			{
				m_GageCountObj.SetActive(true);
			}
		
			m_LabelCount.text = hppcount.ToString(); 
		}
		else
		{
			if(m_GageCountObj.activeSelf == true)
			{
				m_GageCountObj.SetActive(false);
			}
		}
		
		// front
		int frontIndex = lineNum % m_GageColorList.Count;
		m_SpriteFrontHP.color = m_GageColorList[frontIndex];
		
		// back
		if(lineNum < 1)
		{
			// On the lowest line there is nothing beneath the front bar, so the back bar is
			// hidden.
			if(m_BackHPObj.activeSelf == true)
			{
				m_BackHPObj.SetActive(false);
			}
		}
		else
		{
			if(m_BackHPObj.activeSelf == false)
			{
				m_BackHPObj.SetActive(true);
			}

			int backIndex = (lineNum - 1) % m_GageColorList.Count;
			m_SpriteBackHP.color = m_GageColorList[backIndex];
		}
		
		UpdateYellowGageHP(rate, curHP, maxHP);
	}

	void UpdateYellowGageHP(float rate, float hp, float maxHp)
	{
		// A new trail starts only when none is running and HP fell since the last frame. Hits
		// during a running trail neither restart it nor move m_YellowHP.
		if(m_YellowTime <= 0.000000f)
		{
			if(m_PrevHP > hp)
			{
				m_YellowDelayTime = GeneralDefine.m_YellowDelayTime;
				m_YellowTime = 1.000000f;
				
				m_YellowHP = m_PrevHP;
			}
		}
		else
		{
			// First the delay from GeneralDefine runs out, then m_YellowTime falls by deltaTime
			// times the gauge speed. Both values are clamped at 0.
			if(m_YellowDelayTime > 0)
			{
				m_YellowDelayTime -= Time.deltaTime;
				if(m_YellowDelayTime < 0)
				{
					m_YellowDelayTime = 0;
				}
			}
			else
			{
				m_YellowTime -= Time.deltaTime * GeneralDefine.m_YellowGageSpeed;
				if(m_YellowTime < 0)
				{
					m_YellowTime = 0;
				}
			}
		}
		
		float curHP = (float)m_ActiveObjScript.GetStatusBase(EnumDefine.BaseStatT.Min) * m_RateForLowHp;
		float maxHP = (float)m_ActiveObjScript.GetStatusBase(EnumDefine.BaseStatT.MHP) * m_RateForLowHp;
		
		int lineNum = 0;
		float curRate = 0.0f;
		
		GetLineNumAndRate(curHP, maxHp, ref lineNum, ref curRate);
		
		int yLineNum = 0;
		float yRate = 0.0f;
		GetLineNumAndRate(m_YellowHP, maxHP, ref yLineNum, ref yRate);
		
		// When the trail started on a different line from the current one, the yellow fill is
		// drawn as a full line. The exception is the lowest line, where yRate keeps its own fill.
		if(lineNum != 0)
		{
			if(lineNum != yLineNum)
			{
				yRate = 1.0f;
			}
		}
		
		// The fill blends from the trail fill toward the current fill as m_YellowTime falls.
		// Example: rate 0.3, yRate 1 and m_YellowTime 0.5 give 0.15 + 0.5 = 0.65.
		m_SpriteYellowHP.fillAmount = (rate * (1.0f - m_YellowTime)) + (yRate * m_YellowTime);
		
		// This value is stored every frame, so the next frame compares against it to detect new
		// damage.
		m_PrevHP = (float)m_ActiveObjScript.GetStatusBase(EnumDefine.BaseStatT.Min) * m_RateForLowHp;
	}

	void UpdateBuffDebuff()
	{
		List<BaseBuff> buffList = m_ActiveObjScript.GetBuffList();
		List<BaseDebuff> debuffList = m_ActiveObjScript.GetDebuffList();

		// A timer debuff counts only while its display time is above 0, and other debuffs always
		// count.
		int visableDebuffCount = 0;
		for(int i = 0; i < debuffList.Count; ++i)
		{
			if(debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer)
			{
				if(debuffList[i].GetDspTime() > 0.0f)
				{
					++visableDebuffCount;
				}
			}
			else
			{
				++visableDebuffCount;
			}
		}

		// show/hide
		int buffDebuffSlotSize = m_BuffDebuffObj.Length;
		int buffSize = buffList.Count;
		// Buffs take slots from the left and debuffs from the right. Example: six slots, two buffs
		// and one visible debuff show slots 0, 1 and 5, because on the right only i > 6 - 1 - 1 =
		// 4 qualifies, and slots 2 to 4 are hidden.
		for(int i = 0; i < buffDebuffSlotSize; ++i)
		{
			if(i < buffSize)
			{
				if(m_BuffDebuffObj[i].activeSelf == false)
				{
					m_BuffDebuffObj[i].SetActive(true);
				}
			}
			else
			{
				if(i > ((m_BuffDebuffObj.Length - 1) - visableDebuffCount))
				{
					if(m_BuffDebuffObj[i].activeSelf == false)
					{
						m_BuffDebuffObj[i].SetActive(true);
					}
				}
				else
				{
					if(m_BuffDebuffObj[i].activeSelf == true)
					{
						m_BuffDebuffObj[i].SetActive(false);
					}
				}
			}
		}

		// cooltime, variation ui, set icon
		int uiIndex = 0;
		// Debuffs are written from the last slot downward.
		int uiIndexDebuff = m_BuffDebuffObj.Length -1;
		for(int i = 0; i < buffList.Count; ++i)
		{
			// Buffs beyond the slot count are skipped.
			if(uiIndex >= buffDebuffSlotSize)
			{
				break ;
			}
			
			EnumDefine.BuffT buffT = buffList[i].GetBuffType();
			if(m_LabelBuffCoolTime.Length  > uiIndex)
			{
				m_LabelBuffCoolTime[uiIndex].gameObject.SetActive(buffList[i].GetLifeCycleType() == EnumDefine.BuffLifeCycleType.Timer);
				if(buffList[i].GetLifeCycleType() == EnumDefine.BuffLifeCycleType.Timer)
				{
					// Below two seconds the time shows one decimal (1.5), and otherwise none (7).
					m_LabelBuffCoolTime[uiIndex].text = (buffList[i].m_Time < 2.0f) ? buffList[i].m_Time.ToString("F1") : buffList[i].m_Time.ToString("F0");
				}
			}
			SetBuffVariation(buffT, uiIndex);
			if(m_SprBuffDebuff[uiIndex].spriteName != PlayHelper.GetBuffSprName(buffT))
			{
				m_SprBuffDebuff[uiIndex].spriteName = PlayHelper.GetBuffSprName(buffT);
			}

            BossInfoUI.BuffDebuff buffdebuff = new BossInfoUI.BuffDebuff();
            buffdebuff.m_bBuff = true;
            buffdebuff.m_iBuffDebuffID = (int)buffList[i].GetBuffType();
            buffdebuff.m_strBuffName = PlayHelper.GetBuffSprName(buffT);

            // Each slot object receives its entry through SendMessage in the BossInfoUI.BuffDebuff
            // shape.
            m_BuffDebuffObj[uiIndex].SendMessage("SetSkill", buffdebuff);
            ++uiIndex;
		}

		for(int i = 0; i < debuffList.Count; ++i)
		{
			// The loop stops once the debuff index passes the buff index. When buffs and debuffs
			// don't all fit, buffs keep their slots and debuffs fill whatever remains.
			if(uiIndexDebuff < uiIndex)
			{
				break ;
			}
			
			float dspTime = debuffList[i].GetDspTime();
			EnumDefine.DebuffT debuffT = debuffList[i].GetDebuffType();

			if((debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer) &&
			   (dspTime <= 0.0f))
			{
				// Expired timer debuffs take no slot, which matches the visible count above.
				continue ;
			}
			
			if(m_LabelBuffCoolTime.Length > uiIndexDebuff)
			{
				m_LabelBuffCoolTime[uiIndexDebuff].gameObject.SetActive(debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer);
				if(debuffList[i].GetLifeCycleType() == EnumDefine.DebuffLifeCycleType.Timer)
				{
					m_LabelBuffCoolTime[uiIndexDebuff].text = (dspTime < 2.0f) ? dspTime.ToString("F1") : dspTime.ToString("F0");
				}
			}
			
			// Debuff slots never show the variation sprite.
			if(m_SprVariationBuffDebuff[uiIndexDebuff].gameObject.activeSelf == true)
			{
				m_SprVariationBuffDebuff[uiIndexDebuff].gameObject.SetActive(false);
			}
			if(m_SprBuffDebuff[uiIndexDebuff].spriteName != PlayHelper.GetDebuffSprName(debuffT))
			{
				m_SprBuffDebuff[uiIndexDebuff].spriteName = PlayHelper.GetDebuffSprName(debuffT);
			}

            BossInfoUI.BuffDebuff buffdebuff = new BossInfoUI.BuffDebuff();
            buffdebuff.m_bBuff = false;
            buffdebuff.m_iBuffDebuffID = (int)debuffList[i].GetDebuffType();
            buffdebuff.m_strBuffName = PlayHelper.GetDebuffSprName(debuffT);

            m_BuffDebuffObj[uiIndexDebuff].SendMessage("SetSkill", buffdebuff);

			--uiIndexDebuff;
		}
	}

    void SetBuffVariation(EnumDefine.BuffT buffT, int uiIndex)
	{
		// The variation sprite is shown for buffs that have one. Its sprite name is assigned only
		// at the moment the sprite is switched on.
		string fileName = PlayHelper.GetBuffVariationSprName(buffT);
		if(fileName == null)
		{
			if(m_SprVariationBuffDebuff[uiIndex].gameObject.activeSelf == true)
			{
				m_SprVariationBuffDebuff[uiIndex].gameObject.SetActive(false);
			}
		
		}
		else
		{
			if(m_SprVariationBuffDebuff[uiIndex].gameObject.activeSelf == false)
			{
				m_SprVariationBuffDebuff[uiIndex].gameObject.SetActive(true);
				
				m_SprVariationBuffDebuff[uiIndex].spriteName = fileName;
			}
		}
	}

	void HideBuffDeffIcon()
	{
	}
}
