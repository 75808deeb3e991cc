/*
 * Shows one item in a result slot: icon, grade marker, element badge, rune and set indicators,
 * level text and exp slider. SetInfo fills these from a _BaseItem and keeps the item reference.
 * SetEmpty, which also runs from Awake and for a null item, clears the reference and hides the
 * content. SetLevel reads the max level from the stored item, so it must follow SetInfo with a
 * non-null item.
 */
using UnityEngine;


public class ResultPartsItem_UnitUI : MonoBehaviour
{
	_BaseItem 					m_BaseItem;

	public UISprite				m_SprItemImg;

	public UISlider				m_SliderExp;
	public GameObject			m_ContentObj;
	public UILabel				m_LabelLevel;

	public GameObject 			m_AttPropertyObj; // 원소 속성 AttributeSprite를 끄고 키기 위한 오브젝트
	public UISprite				m_SprAttProperty;

	public GameObject			m_RuneObj;
	public GameObject			m_PartsSetObj;
	public UILabel				m_LabelPartsSet;

	/// <summary>
	/// One marker object per grade; SetInfo activates only the one matching the item's grade and
	/// deactivates every other.
	/// </summary>
	public GameObject[]			m_QualityImg = new GameObject[GeneralDefine.m_MaxGrade];

	public _BaseItem GetBaseItem()
	{
		return m_BaseItem;
	}

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelLevel);
		UIHelper.ResetUILabelContent(m_LabelPartsSet);

		SetEmpty();
	}

	void OnDestroy()
	{
		m_BaseItem = null;

		m_SprItemImg = null;

		m_SliderExp = null;
		m_ContentObj = null;
		m_LabelLevel = null;

		m_AttPropertyObj = null;
		m_SprAttProperty = null;

		m_RuneObj = null;
		m_PartsSetObj = null;
		m_LabelPartsSet = null;

		for(int i = 0; i < m_QualityImg.Length; ++i)
		{
			m_QualityImg[i] = null;
		}
		m_QualityImg = null;
	}

	void Start()
	{
		UIHelper.SetLabelContent(m_LabelPartsSet, 5330);
	}

	public void SetEmpty()
	{
		m_BaseItem = null;

		// m_ContentObj and m_SliderExp are used without null checks here, unlike the rune and set
		// objects.
		m_ContentObj.SetActive(false);
		m_SliderExp.value = 0f;

		if(m_RuneObj != null && m_RuneObj.activeSelf)
		{
			m_RuneObj.SetActive(false);
		}

		if(m_PartsSetObj != null && m_PartsSetObj.activeSelf)
		{
			m_PartsSetObj.SetActive(false);
		}
	}

	// m_BaseItem이 잔존해 있으므로 m_BaseItem의 참조가 끊기지 않도록 처리해야 한다
	public void SetInfo(_BaseItem item)
	{
		if(item == null)
		{
			SetEmpty();
			return;
		}

		m_BaseItem = item;

		m_ContentObj.SetActive(true);

		// 아이템의 레퍼런스 정보에 맞게 아이콘 이미지를 세팅한다.
		ItemRefData itemRefData = FileManager.findItemRefFromId(item.GetRefID());
		if(itemRefData != null)
		{
			UIAtlas atlasObj = UIHelper.LoadAtlas("UIs/__Basic/", itemRefData.Atlas, "BasicUI.unity3d");
			m_SprItemImg.atlas = atlasObj;
			m_SprItemImg.spriteName = itemRefData.Icon;
		}

		m_SprItemImg.color = UIHelper.GetItemSpriteColor(item.GetItemType(), item.GetQuality(), item.GetAttributeT());
		// Converts the 1-based grade into a marker index and clamps it into range. If m_MaxGrade
		// is 5, grade 1 gives 0, grade 0 gives 0 and grade 7 gives 4.
		int i1 = item.GetGrade() - 1;
		if(i1 < 0)
			i1 = 0;
		else if(i1 >= GeneralDefine.m_MaxGrade)
			i1 = GeneralDefine.m_MaxGrade - 1;

		for(int i = 0; i < GeneralDefine.m_MaxGrade; ++i)
		{
			if(i1 == i)
			{
				m_QualityImg[i].SetActive(true);
			}
			else
			{
				m_QualityImg[i].SetActive(false);
			}
		}

		// 원소 속성 설정
		string szSprAttAttributeName = item.GetAttAttributeSpriteNameEx();
		// An empty sprite name means the item has no element badge, so the badge object is hidden.
		if(szSprAttAttributeName == string.Empty)
		{
			m_AttPropertyObj.SetActive(false);
		}
		else
		{
			m_AttPropertyObj.SetActive(true);
			if(szSprAttAttributeName != string.Empty)
				m_SprAttProperty.spriteName = szSprAttAttributeName;
		}

		EnumDefine.ItemT itemTypeForBaseItem = m_BaseItem.GetItemType();

		// Rune이 일부 Attr에 붙어야 해서 이렇게 조건 처리해야 한다.
		if(itemTypeForBaseItem == EnumDefine.ItemT.Equipment && m_RuneObj != null)
		{
			if(m_BaseItem.GetNumEquipedRune() > 0)
			{
				if(!m_RuneObj.activeSelf)
					m_RuneObj.SetActive(true);
			}
			else
			{
				if(m_RuneObj.activeSelf)
					m_RuneObj.SetActive(false);
			}
		}
		else
		{
			if(m_RuneObj != null && m_RuneObj.activeSelf)
				m_RuneObj.SetActive(false);
		}

		// PartsSet 설정
		if(m_PartsSetObj != null)
		{
			// 코스튬, 장비 파츠의 경우 수치로 설정
			if(itemTypeForBaseItem == EnumDefine.ItemT.Equipment || itemTypeForBaseItem == EnumDefine.ItemT.Costume)
			{
				int iNumOfActiveSetOption = m_BaseItem.GetActiveSetOptionNum();

				// The set marker needs at least two active set options; zero or one hides it.
				if(iNumOfActiveSetOption >= 2)
					m_PartsSetObj.SetActive(true);
				else
					m_PartsSetObj.SetActive(false);
			}
			// 장비, 코스튬 외의 경우 설정 끔
			else
			{
				m_PartsSetObj.SetActive(false);
			}
		}
	}

	public void SetLevel(int level)
	{
		// The shared builder is cleared before use so earlier text never carries over; level 3
		// with max 10 gives "Lv 3/10".
		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("Lv {0}/{1}", level.ToString(), m_BaseItem.GetMaxLevel());
		m_LabelLevel.text = GeneralDefine.m_SB.ToString();
	}

	public void SetSlider(float value)
	{
		m_SliderExp.value = value;
	}

	void Update()
	{
	}
}
