using UnityEngine;

/// <summary>
/// Coupon popup of the options (LobbyScene.PushCounponBtn). The typed code goes to the server
/// (Coupon); HttpHandler.WaitFor_Coupon shows the answer and puts the coupon's mail in the mailbox,
/// and the popup stays open for another code.
/// </summary>
public class CouponUI : MonoBehaviour
{
	public UILabel m_LabelTitle;
	public UIInput m_InputCoupon;

	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelTitle);
	}

	void OnDestroy()
	{
		m_LabelTitle = null;
		m_InputCoupon = null;
	}

	void Start()
	{
		UIHelper.SetContent(m_LabelTitle, 388); // 쿠폰등록
	}

	void OnEnable()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
		m_InputCoupon.value = string.Empty;
	}

	/// <summary>
	/// An empty code is not sent.
	/// </summary>
	public void PushOKBtn()
	{
		string couponid = m_InputCoupon.value.Trim();
		if (couponid.Length == 0)
			return;

		HttpSendHelper.Instance.SendMsg_Coupon(couponid);
	}

	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		SndManager.PlaySnd(148);

		gameObject.SetActive(false);
	}
}
