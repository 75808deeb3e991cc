using UnityEngine;

/// <summary>
/// Confirmation popup of an event-shop package: the package's name, description, banner and price,
/// with buy and cancel buttons.
/// </summary>
public class PopUpPackageSelUI : MonoBehaviour
{
	public delegate void FuncOK();

	public UILabel		m_LabelTitle		= null;
	public UILabel		m_LabelDesc			= null;
	public UILabel		m_LabelPrice		= null;
	public UILabel		m_LabelOkBtn		= null;
	public UILabel		m_LabelCancelBtn	= null;
	public UISprite		m_SprBanner			= null;

	FuncOK				m_FuncOK			= null;
	FuncOK				m_FuncCancel		= null;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
		UIHelper.ResetUILabelContent(m_LabelDesc);
		UIHelper.ResetUILabelContent(m_LabelPrice);
		UIHelper.ResetUILabelContent(m_LabelOkBtn);
		UIHelper.ResetUILabelContent(m_LabelCancelBtn);
	}

	void Start()
	{
		RefreshLabel();
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_LabelDesc = null;
		m_LabelPrice = null;
		m_LabelOkBtn = null;
		m_LabelCancelBtn = null;
		m_SprBanner = null;
		m_FuncOK = null;
		m_FuncCancel = null;
	}

	public void RefreshLabel()
	{
		// Both buttons read text 301; the last argument decides which text of that ID each button
		// shows.
		UIHelper.SetContent(m_LabelOkBtn, 301, false);
		UIHelper.SetContent(m_LabelCancelBtn, 301, true);
	}

	public void SetFunc(ShopUI.ShopPackageInfo packageInfo, FuncOK funcOK, FuncOK funcCancel)
	{
		m_FuncOK = funcOK;
		m_FuncCancel = funcCancel;

		if (packageInfo != null)
		{
			UIHelper.SetContent(m_LabelTitle, packageInfo.m_Name);
			UIHelper.SetContent(m_LabelDesc, packageInfo.m_Desc);

			// The shared builder must be emptied before use. "{0:n0}" adds group separators and
			// drops decimals in the current culture, e.g. 1234567 gives "1,234,567" in an English
			// culture.
			GeneralDefine.m_SB.Length = 0;
			GeneralDefine.m_SB.AppendFormat("{0:n0}", packageInfo.m_Price);
			UIHelper.SetContent(m_LabelPrice, GeneralDefine.m_SB.ToString());

			// The banner is loaded only when a sprite is assigned. The title, description and
			// price are still set.
			if (m_SprBanner != null)
			{
				m_SprBanner.atlas = UIHelper.LoadAtlas("UIs/__Basic/", packageInfo.m_BannerAtlasName, "BasicUI.unity3d");
				m_SprBanner.spriteName = packageInfo.m_BannerSpriteName;
			}
		}

		gameObject.SetActive(true);
		// The device back button is routed to PushCancelBtn, so backing out runs the cancel
		// callback.
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCancelBtn");
	}

	void Close(FuncOK func)
	{
		// The callbacks are cleared before the chosen one runs. A callback that calls SetFunc
		// again therefore keeps its new callbacks.
		UIHelper.BackRemove();
		gameObject.SetActive(false);
		m_FuncOK = null;
		m_FuncCancel = null;
		if (func != null)
		{
			func();
		}
	}

	public void PushOkBtn()
	{
		SndManager.PlaySnd(35);
		Close(m_FuncOK);
	}

	public void PushCancelBtn()
	{
		SndManager.PlaySnd(35);
		Close(m_FuncCancel);
	}
}
