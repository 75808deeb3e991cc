using UnityEngine;

/// <summary>
/// Tooltip shown while a material button is held: the material's name and description above the
/// button.
/// </summary>
public class PopUpDescUI : MonoBehaviour
{
	public UILabel		m_LabelTitle		= null;
	public UILabel		m_LabelDesc			= null;
	public Vector3		m_Offset			= new Vector3(0f, 0.15f, 0f);

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelDesc);
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelDesc = null;
	}

	public void ShowDesc(bool bShow, EnumDefine.TooltipInfoT tooltipT, GameObject target)
	{
		// One call both shows and hides the tooltip. Releasing the button, a NONE tooltip type or
		// a missing target hides it.
		if (bShow == false || tooltipT == EnumDefine.TooltipInfoT.NONE || target == null)
		{
			gameObject.SetActive(false);
			return;
		}

		StrengthItem_UnitUI itemUnit = target.GetComponent<StrengthItem_UnitUI>();
		// A target without StrengthItem_UnitUI, or one holding no item, hides the popup so no
		// earlier text stays on screen.
		_BaseItem item = (itemUnit != null) ? itemUnit.GetBaseItem() : null;
		if (item == null)
		{
			gameObject.SetActive(false);
			return;
		}

		ItemRefData itemRef = FileManager.findItemRefFromId(item.GetRefID());
		// If the item has no ref data, both labels are emptied but the popup still opens.
		UIHelper.SetContent(m_LabelTitle, itemRef != null ? itemRef.Name : string.Empty);
		UIHelper.SetContent(m_LabelDesc, itemRef != null ? itemRef.Desc : string.Empty);

		// The offset is in world units and added to the button's world position, so the tooltip is
		// not parented to the button.
		transform.position = target.transform.position + m_Offset;
		gameObject.SetActive(true);
	}
}
