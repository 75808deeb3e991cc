/// <summary>
/// Text ids of the mission screens and the friend info popup.
/// </summary>
public enum myWord
{
	Basic_OK = 6101,
	Basic_Title,
	Basic_Button,
	Basic_Reward,
	MISSION,
	Mission_Title,
	Mission_Title_Ekill,
	Mission_Title_Collect,
	Mission_Title_Boss,
	Mission_Title_Daily,
	Mission_Daily_Web,
	Mission_Daily_Complete,
	Mission_Button_Event,
	Mission_Button_Today,
	Mission_Button_Weekly,
	Mission_Button_Success,
	Mission_Button_Close,
	Mission_Button_GetAllReward,
	Mission_Reward_Desc,
	Mission_Reward_Desc2,
	Noti_CompleteReward,
	Guide_Button_Login,
}
