/*
 * A small popup with two shop buttons. Awake clears their labels and Start fills them from the
 * text table. SetInfo registers PushCloseBtn as the back-button handler, and PushCloseBtn undoes
 * that with BackRemove, plays a sound and hides the popup.
 */
using UnityEngine;
using System.Security.Cryptography;


public class PopUp_ShopBoxUI : MonoBehaviour 
{
	public GameObject m_UICam;
	public UILabel m_LabelNormalShopBtn;
	public UILabel m_LabelEventShopBtn;
	
	void Awake()
	{
		UIHelper.ResetUILabelContent(m_LabelNormalShopBtn);
		UIHelper.ResetUILabelContent(m_LabelEventShopBtn);
	}

	void OnDestroy()
	{			
		m_LabelNormalShopBtn = null;		
		m_LabelEventShopBtn = null;
	}
	
	// Use this for initialization
	void Start ()
	{
		UIHelper.SetLabelContent(m_LabelNormalShopBtn,5514,false);
		UIHelper.SetLabelContent(m_LabelEventShopBtn,5514,true);
	}
	
	void SetInfo()
	{
		UIHelper.SetObjForBackBtn(null, null, gameObject, "PushCloseBtn");
	}
	
	public void PushCloseBtn()
	{
		UIHelper.BackRemove();
		
		// Plays sound 148, the same sound the social popup plays on close.
		SndManager.PlaySnd(148);
		
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
