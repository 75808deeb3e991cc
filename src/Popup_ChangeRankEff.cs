/*
 * Shows a PvP tier change. ShowPromoted or ShowDemoted fills the tier sprite and number from rank
 * reward data, turns on the matching effect object, plays its sound and registers PushCloseBtn for
 * the back button.
 */
using UnityEngine;

public class Popup_ChangeRankEff : MonoBehaviour {
	public UISprite m_TierMarkSpr;
	public UILabel m_LabelPromotion;
	public UILabel m_LabelDemotion;

	public GameObject m_PromotionEffObj;
	public GameObject m_DemotionEffObj;

	public UILabel m_LabelTierNum;

	/// <summary>
	/// Sound IDs set in the inspector and passed to SndManager.PlaySnd.
	/// </summary>
	public int m_PromoSndID;
	public int m_DemoSndID;

	//Default UnityEngine function
	void OnDestroy() {
		m_TierMarkSpr = null;
		m_PromotionEffObj = null;
		m_DemotionEffObj = null;
		m_LabelTierNum = null;
	}

	void Awake () {
		UIHelper.ResetUILabelContent(m_LabelPromotion);
		UIHelper.ResetUILabelContent(m_LabelDemotion);
		UIHelper.ResetUILabelContent(m_LabelTierNum);
	}

	void Start () {
		UIHelper.SetLabelContent(m_LabelPromotion, 5470, false);
		UIHelper.SetLabelContent(m_LabelDemotion, 5470, true);
	}

	//Button Click
	public void ShowPromoted(int RankID) {
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCloseBtn");

		// An unknown rank ID falls back to the data for ID 1. The number uses group separators, so
		// 12000 shows as "12,000" under an English culture.
		PvpRankRewardData pvpRankData = FileManager.findPvp11RankRewardDataFromId(RankID);

		if(pvpRankData != null)
			m_TierMarkSpr.spriteName = pvpRankData.SpriteName;
		else {
			pvpRankData = FileManager.findPvp11RankRewardDataFromId(1);
			m_TierMarkSpr.spriteName = pvpRankData.SpriteName;
		}

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", pvpRankData.DescNum);
		m_LabelTierNum.text = GeneralDefine.m_SB.ToString();

		m_PromotionEffObj.SetActive(true);
		m_DemotionEffObj.SetActive(false);

		SndManager.PlaySnd(m_PromoSndID);
	}

	/// <summary>
	/// Same steps as ShowPromoted, but with the demotion effect and m_DemoSndID.
	/// </summary>
	public void ShowDemoted(int RankID) {
		UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushCloseBtn");

		PvpRankRewardData pvpRankData = FileManager.findPvp11RankRewardDataFromId(RankID);

		if(pvpRankData != null)
			m_TierMarkSpr.spriteName = pvpRankData.SpriteName;
		else {
			pvpRankData = FileManager.findPvp11RankRewardDataFromId(1);
			m_TierMarkSpr.spriteName = pvpRankData.SpriteName;
		}

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat("{0:n0}", pvpRankData.DescNum);
		m_LabelTierNum.text = GeneralDefine.m_SB.ToString();

		m_PromotionEffObj.SetActive(false);
		m_DemotionEffObj.SetActive(true);

		SndManager.PlaySnd(m_DemoSndID);
	}

	/// <summary>
	/// Calls UIHelper.BackRemove, which pairs with the SetObjForBackBtn call in the show methods,
	/// then hides the popup.
	/// </summary>
	public void PushCloseBtn() {
		UIHelper.BackRemove();
		this.gameObject.SetActive(false);
	}

	void Update () {
	}
}
