/*
 * Drives the on-screen button for the hero's item active skill: it checks whether the skill can
 * fire, spends MP, starts the skill through the hero controller and animates the cooldown.
 * SetSkillInfo picks the skill and level and loads the icon from the equipped weapon's item
 * record. OnPressBtn and UpdateCoolTime share the current and maximum cooldown, kept as strings
 * encoded by AhHelper and decoded on each read. The hero and controller are fetched lazily from
 * ObjectManager.m_MyHero, and MP cost and cooldown length are adjusted by passive values and
 * debuffs.
 */
using UnityEngine;

public class ItemActiveSkillBtn : MonoBehaviour {

	public UIButton m_SkillBtn;
	public UISprite m_Sprite;
	public UISprite m_Back;
	public GameObject m_EffCoolTimeEnd;
	public GameObject m_EffCoolDown;
	public GameObject m_EffShineEff;

	EnumDefine.JobT m_HeroJobType;
    int m_ItemSkillId = 0;
    int m_ItemSkillLv = 0;
    public int GetItemSkillId() { return m_ItemSkillId; }
    public int GetItemSkillLv() { return m_ItemSkillLv; }
	string m_CoolTimeMaxStr = null;
	bool m_bNormalizeCoolTimeStr = false;
	float m_NormalizedMpCost = 0.0f;
	string m_NormalizedCoolTimeMaxStr = null;

	_BaseHero m_Hero = null;
	_HeroCtrl m_HeroCtrl = null;

	/// <summary>
	/// Repeats OnPressBtn's checks without side effects or notices; it returns false while a
	/// cooldown runs or MP is below the debuffed cost.
	/// </summary>
	public bool IsPossibleTrigger()
	{
		if(m_Hero == null || m_HeroCtrl == null){
			m_Hero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
			m_HeroCtrl = m_Hero.GetCtrl() as _HeroCtrl;
		}
			
		if(m_ItemSkillId <= 0) return false;
		
        if (m_HeroCtrl.IsAwake() == false) return false;

		if(m_Hero.IsItemSkillState()) return false;
		if(m_Hero.IsPetSkillState()) return false;
		if(m_Hero.IsSkillState()) return false;
		
		if(m_Hero.IsPossibleItemSkill() == false) return false;
		
		if(AhHelper.DecToFloat(m_CurCoolTimeStr) > 0.0f){
			return false;
		}
		
		float curMP = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MP);
		if(curMP < GetNormalizedMpCost()) return false;
		
		return true;
	}


    /// <summary>
    /// A CTU debuff lengthens the cooldown by its value as a percentage: base 10 with value 20
    /// gives 10 + 10 x 0.2 = 12.
    /// </summary>
    protected float GetNormalizedCoolTimeMax()
	{
		float normalizeCoolTimeMax = AhHelper.DecToFloat(m_CoolTimeMaxStr);
		
		BaseDebuff debuff = m_Hero.GetDebuff(EnumDefine.DebuffT.CTU);
		if(debuff != null){
			float value = debuff.GetValue() / 100.0f;
			normalizeCoolTimeMax = normalizeCoolTimeMax + (normalizeCoolTimeMax * value);
		}
		
		return normalizeCoolTimeMax;
	}
	
	/// <summary>
	/// An MCU debuff raises the cached cost the same way: a cost of 40 with value 50 gives 60.
	/// </summary>
	protected float GetNormalizedMpCost()
	{
		float normalizeMpCost = m_NormalizedMpCost;
		
		BaseDebuff debuff = m_Hero.GetDebuff(EnumDefine.DebuffT.MCU);
		if(debuff != null){
			float value = debuff.GetValue() / 100.0f;
			normalizeMpCost = normalizeMpCost + (normalizeMpCost * value);
		}
		
		return normalizeMpCost;
	}

    void OnDestroy() {
        m_Hero = null;
        m_HeroCtrl = null;
		m_SkillBtn = null;
		m_Sprite = null;
		m_Back = null;
		m_EffCoolTimeEnd = null;
		m_EffCoolDown = null;
    }
    public void SetSkillInfo(EnumDefine.JobT jobT, int itemSkillId, int itemSkillLv) {
        m_ItemSkillId = itemSkillId;
        m_ItemSkillLv = itemSkillLv;
        m_HeroJobType = jobT;
        SetSkill();
        ItemSkillUpgradeInfoData itemSkillUpgradeInfoData 
            = FileManager.findItemSkillUpgradeInfoFromeId(m_ItemSkillId, m_ItemSkillLv);
        if (itemSkillUpgradeInfoData == null) {
            Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_ItemSkillId);
            return;
        }
        // Stores the table cooldown without reduction; the first press replaces it with the
        // passive-reduced value.
        m_CoolTimeMaxStr = AhHelper.EncFloat(itemSkillUpgradeInfoData.CoolTime);
    }
    void SetSkill() {
        // The icon comes from the item in the ChEquipT.Min slot, not from the skill record.
        _BaseItem equipWeapon = PlayerDataManager.GetEquipItem(EnumDefine.ChEquipT.Min);
        ItemRefData itemRefData = FileManager.findItemRefFromId(equipWeapon.GetRefID());
        if (itemRefData != null) {
            UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", itemRefData.Atlas);
            m_Sprite.atlas = atlas;
            m_Sprite.spriteName = itemRefData.Icon;
            m_Back.atlas = atlas;            
            m_Back.spriteName = itemRefData.Icon;            
        }        
    }

	string m_CurCoolTimeStr;

	// Use this for initialization
	void Start () {

	    // Start zeroes the skill id and level, so SetSkillInfo has to run after Start or the
	    // button never triggers.
	    m_CurCoolTimeStr = AhHelper.EncFloat(0.0f);

		m_EffCoolTimeEnd.SetActive(false);
		m_EffCoolDown.SetActive(false);
		
        m_Sprite.fillAmount = 1.0f;
        
        m_bNormalizeCoolTimeStr = false;
        m_NormalizedMpCost = 0.0f;
        
		m_ItemSkillId = 0;
		m_ItemSkillLv = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if(m_Hero == null || m_HeroCtrl == null){
			m_Hero = ObjectManager.m_MyHero.GetComponent<_BaseHero>();
			m_HeroCtrl = m_Hero.GetCtrl() as _HeroCtrl;
		}
		
		UpdateCoolTime(Time.deltaTime);
	
		// A cost of zero or less is recomputed every frame, which also fills the cost once the
		// hero is known.
		if(m_NormalizedMpCost <= 0.0f){
			RefreshNormalizedMpCost();
		}
	}

    public void ResetCoolTime()
    {
        if(AhHelper.DecToFloat(m_CurCoolTimeStr) > 0.0f)
        {
            // Leaving 0.01 instead of zero lets the next UpdateCoolTime cross zero itself and play
            // the ready effects and sound.
            m_CurCoolTimeStr = AhHelper.EncFloat(0.01f);
        }
    }
    public void DecreaseCurCoolTime(float time)
    {
        if(m_ItemSkillId <= 0) return;
        
	    float value1 = AhHelper.DecToFloat(m_CurCoolTimeStr);
		if(value1 <= 0.0f){
			return;
		}

		value1 -= time;
		if(value1 <= 0.0f) {
			// A reduction past zero is held at 0.01 for the same reason as in ResetCoolTime; the
			// cool-down effect plays on every call that finds a cooldown running.
			value1 = 0.01f;
		}
		
		m_EffCoolDown.SetActive(true);
		m_EffCoolDown.SendMessage("Play");

		m_CurCoolTimeStr = AhHelper.EncFloat(value1);
    }
        
    void UpdateCoolTime(float delta)
	{
	    float value1 = AhHelper.DecToFloat(m_CurCoolTimeStr);
		if(value1 > 0.0f)
		{
			// The countdown pauses while the hero is in the item skill state.
			if(!m_Hero.IsItemSkillState()){
				value1 -= delta;
			}
			
			if(value1 <= 0.0f) {
				m_EffCoolTimeEnd.SetActive(true);
				m_EffCoolTimeEnd.SendMessage("Play");
				m_EffShineEff.SetActive(true);
				
				value1 = 0.0f;
				m_Sprite.fillAmount = 1.0f;
				
				SndManager.PlaySnd(117);	//스킬 준비 완료		
				m_CurCoolTimeStr = AhHelper.EncFloat(value1);
				return;
			}
			else {
		        // The fill shows elapsed time: a max of 10 with 4 left gives 1 - 0.4 = 0.6. The
		        // remainder is clamped to the max first, so the fill never goes negative.
		        float value2Max = AhHelper.DecToFloat(m_NormalizedCoolTimeMaxStr);
				if(value1 > value2Max) {
					value1 = value2Max;
				}
						        
		        float value2 = value1 / value2Max;
				m_Sprite.fillAmount = 1.0f - value2;
			}
			m_CurCoolTimeStr = AhHelper.EncFloat(value1);
		}

		// The button is enabled by MP alone; the cooldown is enforced in OnPressBtn, not by
		// disabling the button.
		if(m_ItemSkillId > 0)
		{
			bool bPossible = true;
				
			float curMP = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MP);
			if(curMP < GetNormalizedMpCost()) bPossible = false;
			
			if(m_SkillBtn.isEnabled != bPossible){
				m_SkillBtn.isEnabled = bPossible;
				if(bPossible) {						
					m_Sprite.color = m_SkillBtn.defaultColor;
				}
				else {					
					m_Sprite.color = m_SkillBtn.disabledColor;
				}
			}
		}
	}
	
	public void OnPressBtn()
	{
		if(UIManager.m_bBtnBlock == true) return;

		if(m_Hero == null || m_HeroCtrl == null){
			return;
		}
		

        if (m_HeroCtrl.IsAwake() == false) return;
        
		if(m_Hero.IsItemSkillState()) return;
		
		if(AhHelper.DecToFloat(m_CurCoolTimeStr) > 0.0f) return;
		
		if(m_Hero.IsPossibleItemSkill() == false){
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM, 96);
			return;
		}
		
		// The passive cooldown reduction is computed only on the first press, so later passive
		// changes are not picked up.
		if(m_bNormalizeCoolTimeStr == false)
		{
			RefreshNormalizedCoolTimeMaxStr();
			m_bNormalizeCoolTimeStr = true;
		}
		
		if(m_NormalizedMpCost <= 0.0f){
			RefreshNormalizedMpCost();
		}
		
		float curMP = m_Hero.GetStatusBase(EnumDefine.BaseStatT.MP);
		if(curMP < GetNormalizedMpCost()){
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.BOTTOM, 97);
			return;
		}
		
		curMP = curMP - GetNormalizedMpCost();
		if(curMP < 0.0f){
			curMP = 0.0f;
		}
		m_Hero.SetStatusBase(EnumDefine.BaseStatT.MP, curMP);
		//내가 지금 액티브 스킬을 하는 중일 때, 액티브와 스킬을 동시에 사용하면
		//액티브스킬 연출이 사라져서 이런식으로 바꿈.
		m_HeroCtrl.ResetItemSkillInfo();
		m_HeroCtrl.OnUseItemActiveSkill(m_ItemSkillId, m_ItemSkillLv);
		m_EffShineEff.SetActive(false);
		
		// The debuffed max becomes both the fill reference and the starting remainder, so the fill
		// starts at 0.
		float value2Max = GetNormalizedCoolTimeMax();
		m_NormalizedCoolTimeMaxStr = AhHelper.EncFloat(value2Max);
		m_CurCoolTimeStr = m_NormalizedCoolTimeMaxStr;
	}
	
	void RefreshNormalizedCoolTimeMaxStr()
	{
		ItemSkillUpgradeInfoData itemSkillUpgradeInfoData = FileManager.findItemSkillUpgradeInfoFromeId(m_ItemSkillId, m_ItemSkillLv);
		if(itemSkillUpgradeInfoData == null) {
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_ItemSkillId);
		}
		else{
			float coolTimeMax = itemSkillUpgradeInfoData.CoolTime;
			
			// The accumulated value of passive 10142 cuts the cooldown by that percentage: 10 with
			// 30 gives 7, clamped at 0.
			float cooltimeOption = m_Hero.GetItemPassiveAccumRefValue1(10142);
			float value = cooltimeOption / 100.0f;
			coolTimeMax = coolTimeMax - (coolTimeMax * value);
			
			if(coolTimeMax < 0.0f){
				coolTimeMax = 0.0f;
			}
			
			m_CoolTimeMaxStr = AhHelper.EncFloat(coolTimeMax);
		}
	}
	
	void RefreshNormalizedMpCost()
	{
		ItemSkillUpgradeInfoData itemSkillUpgradeInfoData = FileManager.findItemSkillUpgradeInfoFromeId(m_ItemSkillId, m_ItemSkillLv);
		if(itemSkillUpgradeInfoData == null) {
			Debug.LogError("Not Found ItemSkillUpgradeInfoData: " + m_ItemSkillId);
		}
		else {
			float mpCost = itemSkillUpgradeInfoData.Need_MP;		
			
			float value1 = 0.0f;
			
			// Only a positive DW_MP_ALL option counts. It is added to passive 10144 and the sum is
			// cut as a percentage: Need_MP 50 with 10 and 10 gives 50 - 50 x 0.2 = 40, floored at
			// 0.
			float statValue = m_Hero.GetStatusOption(EnumDefine.OptT.DW_MP_ALL);
			if(statValue > 0.0f){
				value1 = value1 + statValue;
			}
			
			value1 = value1 + m_Hero.GetItemPassiveAccumRefValue1(10144);
			
			float value = value1 / 100.0f;
			m_NormalizedMpCost = mpCost - (mpCost * value);
			
			if(m_NormalizedMpCost < 0) {
				m_NormalizedMpCost = 0;
			}
		}
	}
}
