/*
 * Holds a package ID for lookup and fills its label with the name of text entry m_TextId, doing
 * nothing if the entry or the label is missing.
 */
using UnityEngine;

public class ShopPackageBtnInfo : MonoBehaviour
{
	public int m_PackageId;

	public int m_TextId;

	public UILabel m_Label;

	public int GetPackageId()
	{
		return this.m_PackageId;
	}

	public void RefreshText()
	{
		TextData textDataFromId = FileManager.findTextDataFromId(this.m_TextId);
		if (textDataFromId != null && this.m_Label != null)
		{
			this.m_Label.text = textDataFromId.name;
		}
	}
}
