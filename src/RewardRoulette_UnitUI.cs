/*
 * Shows one entry in the reward list: it hides every icon, then shows the one at ImgNum and writes
 * the reward name. ImgNum must be a valid index into m_objRewardItem.
 */
using UnityEngine;

public class RewardRoulette_UnitUI : MonoBehaviour {

	public GameObject[] m_objRewardItem;
	public UILabel m_labelItemName;

	// Use this for initialization
	void Awake () 
	{
		UIHelper.ResetUILabelContent(m_labelItemName);
	}
	
	public void SetItme(RouletteRewardData rewardinfo)
	{
		for( int i = 0; i < m_objRewardItem.Length; i++ )
		{
			m_objRewardItem[i].SetActive(false);
		}

		m_labelItemName.text = rewardinfo.Name;
		m_objRewardItem[rewardinfo.ImgNum].SetActive(true);
	}	
}
