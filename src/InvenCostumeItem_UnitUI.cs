/*
 * Shows one costume item in an inventory list: icon, name, optional part name, and one description
 * line per costume option from the item tables. SetInfo fills everything from the item's reference
 * data and then hides the selection mark and preview. ActiveItemInfo toggles those later, and
 * PushCostumeItemInfo hands this component to the preview hero UI.
 */
using UnityEngine;

public class InvenCostumeItem_UnitUI : MonoBehaviour
{
	public UISprite m_SprItemImg;

	public GameObject m_ObjInfoPreview;

	public GameObject m_ObjSelectMark;

	public UILabel m_LabelParts;

	public UILabel m_LabelItmeTitle;

	public UILabel m_LabelItmeDesc;

	private _BaseItem m_BaseItem;

	private void Awake()
	{
		UIHelper.ResetUILabelContent(this.m_LabelParts);
		UIHelper.ResetUILabelContent(this.m_LabelItmeTitle);
		UIHelper.ResetUILabelContent(this.m_LabelItmeDesc);
	}

	private void OnDestroy()
	{
		this.m_SprItemImg = null;
		this.m_ObjInfoPreview = null;
		this.m_ObjSelectMark = null;
		this.m_LabelParts = null;
		this.m_LabelItmeTitle = null;
		this.m_LabelItmeDesc = null;
		this.m_BaseItem = null;
	}

	/// <summary>
	/// Empties the description first because InfoOption appends to it. If no reference data exists
	/// for the item, the icon, title and part label keep earlier values and no options are listed.
	/// </summary>
	public void SetInfo(_BaseItem item)
	{
		this.m_ObjSelectMark.SetActive(true);
		this.m_ObjInfoPreview.SetActive(true);
		this.m_LabelItmeDesc.text = string.Empty;
		this.m_BaseItem = item;
		TextData textData = null;
		ItemRefData itemRefData = FileManager.findItemRefFromId(item.GetRefID());
		if (itemRefData != null)
		{
			UIAtlas atlas = UIHelper.LoadAtlas("UIs/__Basic/", itemRefData.Atlas, "BasicUI.unity3d");
			this.m_SprItemImg.atlas = atlas;
			this.m_SprItemImg.spriteName = itemRefData.Icon;
			this.m_LabelItmeTitle.text = itemRefData.Name;
			if (GeneralDefine.m_bShowItemNameInUnit)
			{
				// The part type's enum value indexes EnumDefine.m_PartsTID to get the text ID for
				// the part's name.
				textData = FileManager.findTextDataFromId(EnumDefine.m_PartsTID[(int)item.GetPartsType()]);
				this.m_LabelParts.text = textData.name;
			}
			else
			{
				this.m_LabelParts.text = string.Empty;
			}
			this.SetOptionInfo(item.GetPartsType());
		}
		this.m_ObjSelectMark.SetActive(false);
		this.m_ObjInfoPreview.SetActive(false);
	}

	/// <summary>
	/// Chooses the option table matching the part type, keyed by the item's SubType. It lists up to
	/// m_CostumeOptionMax option IDs and stops at the first -1, so [12, 7, -1, ...] yields two
	/// lines; part types outside these five add nothing.
	/// </summary>
	private void SetOptionInfo(EnumDefine.PartsT chEquipT)
	{
		ItemData itemData = FileManager.findItemFromId(this.m_BaseItem.GetId(), false);
		int subType = (int)itemData.SubType;
		if (chEquipT == EnumDefine.PartsT.WP)
		{
			CostumePartsopt_wp costumePartsopt_wp = FileManager.fineCostumePartsopt_wpFromId(subType);
			for (int i = 0; i < GeneralDefine.m_CostumeOptionMax; i++)
			{
				if (costumePartsopt_wp.OptListID[i] == -1)
				{
					break;
				}
				this.InfoOption(costumePartsopt_wp.OptListID[i]);
			}
		}
		else if (chEquipT == EnumDefine.PartsT.HM)
		{
			CostumePartsopt_hm costumePartsopt_hm = FileManager.fineCostumePartsopt_hmFromId(subType);
			for (int j = 0; j < GeneralDefine.m_CostumeOptionMax; j++)
			{
				if (costumePartsopt_hm.OptListID[j] == -1)
				{
					break;
				}
				this.InfoOption(costumePartsopt_hm.OptListID[j]);
			}
		}
		else if (chEquipT == EnumDefine.PartsT.UP)
		{
			CostumePartsopt_up costumePartsopt_up = FileManager.fineCostumePartsopt_upFromId(subType);
			for (int k = 0; k < GeneralDefine.m_CostumeOptionMax; k++)
			{
				if (costumePartsopt_up.OptListID[k] == -1)
				{
					break;
				}
				this.InfoOption(costumePartsopt_up.OptListID[k]);
			}
		}
		else if (chEquipT == EnumDefine.PartsT.LW)
		{
			CostumePartsopt_lw costumePartsopt_lw = FileManager.fineCostumePartsopt_lwFromId(subType);
			for (int l = 0; l < GeneralDefine.m_CostumeOptionMax; l++)
			{
				if (costumePartsopt_lw.OptListID[l] == -1)
				{
					break;
				}
				this.InfoOption(costumePartsopt_lw.OptListID[l]);
			}
		}
		else if (chEquipT == EnumDefine.PartsT.BK)
		{
			CostumePartsopt_bk costumePartsopt_bk = FileManager.fineCostumePartsopt_bkFromId(subType);
			for (int m = 0; m < GeneralDefine.m_CostumeOptionMax; m++)
			{
				if (costumePartsopt_bk.OptListID[m] == -1)
				{
					break;
				}
				this.InfoOption(costumePartsopt_bk.OptListID[m]);
			}
		}
	}

	/// <summary>
	/// Maps an option list ID to its OptID, then through m_OptTTextID to a text entry, and appends
	/// its name plus a newline, so the description ends with a trailing newline.
	/// </summary>
	private void InfoOption(int iopt)
	{
		CostumeOptlist costumeOptlist = FileManager.fineCostumeOptionFromId(iopt);
		TextData textData = FileManager.findTextDataFromId(EnumDefine.m_OptTTextID[costumeOptlist.OptID]);
		this.m_LabelItmeDesc.text += textData.name + "\n";
	}

	/// <summary>
	/// Passes this component itself, so the preview UI can read the selected item; nothing happens
	/// if that object is not in the scene.
	/// </summary>
	public void PushCostumeItemInfo()
	{
		GameObject gameObject = GameObject.Find("PF_PreviewHeroUI");
		if (gameObject != null)
		{
			gameObject.SendMessage("RefleshCostumeInfo", this);
		}
	}

	public void ActiveItemInfo(bool isActive)
	{
		this.m_ObjSelectMark.SetActive(isActive);
		this.m_ObjInfoPreview.SetActive(isActive);
	}
}
