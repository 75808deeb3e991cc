/*
 * Plays the limit-break effect panel: Awake clears its labels, Start fills them from system text
 * ids, and callers replay the icon animations with SetInfo and spawn a particle effect on the
 * limit-break icon with PopEff. Labels that share one text id differ only in the boolean passed to
 * UIHelper.SetContent.
 */
using UnityEngine;
public class EffLimitBreak : MonoBehaviour
{
    public TweenRotation m_RankUpIcon;      
    public GameObject m_LimitBreakIconObj;  
    //----------------------------------------------
    // Labels!
    //----------------------------------------------
    public UILabel m_LabelTrain; 
    public UILabel m_LabelRune;  
    public UILabel m_LabelLvGrowth;
    public UILabel m_LabelRankUp; 
    public UILabel m_LabelSell;   
    public UILabel m_LabelMix;    
    public UILabel m_LabelLimitBreak; 


    /// <summary>
    /// Rewinds both rotation tweens to their first frame and enables them, so each call replays the
    /// animation from the start; m_LimitBreakIconObj must carry a TweenRotation or GetComponent
    /// returns null here.
    /// </summary>
    public void SetInfo()
    {
        m_RankUpIcon.ResetToBeginning();
        var limitbreakIcon = m_LimitBreakIconObj.GetComponent<TweenRotation>();
        limitbreakIcon.ResetToBeginning();
        limitbreakIcon.enabled = true;

        m_RankUpIcon.enabled = true;
    }
    #region EVENT_FUNC
    void Awake ()
    {
        // Runs before Start, so stale label text is cleared before the localized text is set.
        UIHelper.ResetUILabelContent(m_LabelTrain);
        UIHelper.ResetUILabelContent(m_LabelRune);          
        UIHelper.ResetUILabelContent(m_LabelLvGrowth);      
        UIHelper.ResetUILabelContent(m_LabelRankUp);        
        UIHelper.ResetUILabelContent(m_LabelSell);          
        UIHelper.ResetUILabelContent(m_LabelMix);           
        UIHelper.ResetUILabelContent(m_LabelLimitBreak);    
    }
	void OnDestroy () 
    {
        m_RankUpIcon = null;
        m_LimitBreakIconObj = null;
	}
	void Start () 
    {
        UIHelper.SetContent(m_LabelTrain, (int)EnumSystemText.LIMITBREAK_EFF_TRAINGROWTH, true);
        UIHelper.SetContent(m_LabelRune, (int)EnumSystemText.LIMITBREAK_EFF_TRAINGROWTH, false);
        UIHelper.SetContent(m_LabelLvGrowth, (int)EnumSystemText.LIMITBREAK_EFF_LVGROWTH, false);
        UIHelper.SetContent(m_LabelRankUp, (int)EnumSystemText.TRAININGRANK_UP_RANK, true);
        UIHelper.SetContent(m_LabelSell, (int)EnumSystemText.TRAININGRANK_UP_RANK, false);
        UIHelper.SetContent(m_LabelMix, (int)EnumSystemText.TRAININGRANK_UP_MIX, false);
        UIHelper.SetContent(m_LabelLimitBreak, (int)EnumSystemText.TRAININGRANK_UP_LIMITBREAK, true);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    #endregion


    /// <summary>
    /// Spawns an effect through FxManager with fixed arguments, parents it under the limit-break
    /// icon and resets its local position, rotation and scale, so it plays centred on the icon and
    /// follows it.
    /// </summary>
    public void PopEff()
    {
        GameObject breakFx = FxManager.PlayEff2D(23, 5f);
        breakFx.transform.parent = m_LimitBreakIconObj.transform;
        breakFx.transform.localPosition = Vector3.zero;
        breakFx.transform.localRotation = Quaternion.identity;
        breakFx.transform.localScale = Vector3.one;
    }
}
