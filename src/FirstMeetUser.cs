using UnityEngine;

/// <summary>
/// 대전 시작 시 나를 처음 만난 유저 정보.
/// </summary>
public class FirstMeetUser
{
    public int              ID = 0;
    public EnumDefine.JobT  JobT = EnumDefine.JobT.None;      // 직업.
    public int              AcountID = 0;           // 어카운트 아이디
    public string           Name = string.Empty;              // 유저 이름.
    public int              Lv = 0;                 // 레벨
    public int              RubyCnt = 0;            // 루비 개수
    public bool             InviteInfo = false;		// 초대받은적이 있는지

}
