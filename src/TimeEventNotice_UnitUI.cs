/*
 * Fills one row of a time-event list. SetInfo writes the event's start and end hours, then picks
 * the description by the event's type. Awake clears both labels first. A type that matches none of
 * the branches leaves the description label untouched.
 */
using UnityEngine;

public class TimeEventNotice_UnitUI : cUIScrollListBase 
{
	// 시간 라벨, 이벤트 설명
	public UILabel m_LabelEvnetTime = null;
	public UILabel m_LabelEventDesc = null;

	#region Mono
	//=====================================================================================
	void Awake() {
		UIHelper.ResetUILabelContent(m_LabelEvnetTime);

		UIHelper.ResetUILabelContent(m_LabelEventDesc);
	}

	void OnDestroy() {
		m_LabelEvnetTime = null;
		m_LabelEventDesc = null;
	}
	#endregion



	//=====================================================================================
	public void SetInfo(PlayerDataManager.STimeEventInfo eventInfo)
	{

		// Times are whole hours. For example, m_sTime 9 and m_eTime 18 give "09:00 - 18:00".
		m_LabelEvnetTime.text = ConvertIntTo24Hour(eventInfo.m_sTime) + " - " + ConvertIntTo24Hour(eventInfo.m_eTime);
		// 어떤 타입인지.
		if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_PRODUCT_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 533);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_SELL_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 534);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_WEEKLY_PRODUCT_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 533, true);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_WEEKLY_SELL_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 534, true);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_EXP_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 554);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_WEEKLY_EXP_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 554, true);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_PRODUCT_AUTOMACHINE_ONE_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 5343);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_PRODUCT_AUTOMACHINE_TWO_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 5429);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_PRODUCT_AUTOMACHINE_THREE_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 5430);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_PRODUCT_AUTOMACHINE_FOUR_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 5431);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_PRODUCT_AUTOMACHINE_FIVE_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 5432);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_PRODUCT_AUTOMACHINE_SIX_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 5433);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_PRODUCT_AUTOMACHINE_SEVEN_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 5434);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_PRODUCT_AUTOMACHINE_EIGHT_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 5435);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_PRODUCT_AUTOMACHINE_NINE_OFFSET)
		{
			UIHelper.SetContent(m_LabelEventDesc, 5436);
		}
		else if(eventInfo.m_EventType == (int)E_TIMEEVENT_TYPE.TIMEEVENT_TYPE_SELECTMONSTER)
		{
			// \n으로 되어있는걸 때서 강제줄바꿈치리
			m_LabelEventDesc.text = eventInfo.m_Desc.Replace("\\n", "\n").ToString();
		}
	}
	/// <summary>
	/// Hours below 10 get a leading zero and every value gets ":00" appended, so 7 becomes "07:00".
	/// Values of 10 and above, including 24 or more, are used as they are.
	/// </summary>
	private string ConvertIntTo24Hour(int input)
	{
		string result = null;
		if(input < 10)
		{
			result = "0"+input.ToString();
		}
		else
		{
			result = input.ToString();
		}
		result += ":00";
		return result;
	}
	void Start () {

	}


	void Update () {

	}
}
