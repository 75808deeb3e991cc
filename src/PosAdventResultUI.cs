/*
 * Fills the end-of-event result screen. Awake clears every label, and Start writes the headings
 * from text ids, the final score from PosAdventManager and the number of items received. The OK
 * button returns to the lobby scene.
 */
using UnityEngine;

public class PosAdventResultUI : MonoBehaviour
{
	public UILabel			m_LabelTitle;
	public UILabel			m_LabelScoreT;
	public UILabel			m_LabelScore;
	public UILabel			m_LabelScoreD;
	
	public UILabel			m_LabelRewardT;
	public UILabel			m_LabelReward;
	public UILabel			m_LabelRewardD;

	public UILabel			m_LabelOKBtn;

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelTitle );
		UIHelper.ResetUILabelContent( m_LabelScoreT );
		UIHelper.ResetUILabelContent( m_LabelScore );
		UIHelper.ResetUILabelContent( m_LabelScoreD );
		
		UIHelper.ResetUILabelContent( m_LabelRewardT );
		UIHelper.ResetUILabelContent( m_LabelReward );
		UIHelper.ResetUILabelContent( m_LabelRewardD );

		UIHelper.ResetUILabelContent( m_LabelOKBtn );
	}

	// Use this for initialization
	void Start()
	{
		UIHelper.SetLabelContent( m_LabelTitle, 5515 );
		UIHelper.SetLabelContent( m_LabelScoreT, 5516 );
		UIHelper.SetLabelContent( m_LabelScoreD, 5516, true );
		UIHelper.SetLabelContent( m_LabelRewardT, 5517 );
		
		UIHelper.SetLabelContent( m_LabelOKBtn, 301 );

		GeneralDefine.m_SB.Length = 0;
		// The float score is cast to int before formatting, so 1234.9 shows as 1234.
		GeneralDefine.m_SB.AppendFormat( "{0}", (int)PosAdventManager.GetScore() );
		UIHelper.SetContent( m_LabelScore, GeneralDefine.m_SB.ToString() );

		GeneralDefine.m_SB.Length = 0;
		GeneralDefine.m_SB.AppendFormat( "{0}", PosAdventManager.GetRecvItemNumInEnd() );
		UIHelper.SetContent( m_LabelReward, GeneralDefine.m_SB.ToString() );
	}

	public void PushExitBtn()
	{
		// Leaves the result screen by loading the lobby scene by its name.
		ResetScene.LoadLevel( "03_LobbyScene" );
	}

	void Update()
	{
	}
}
