using UnityEngine;

#region String convert
//! 문자열 변환용 클래스
public class StageData
{
	public int ID;

    //! 난이도 구분
    public EnumDefine.StageDifT StageDifT;

    //! 스테이지 번호
    public int Chapter;
    public int Stage;

    //! 레벨
	public int Level;	

    //! 요구 아이템 수
    public int NeedTorch; 
    
    //! (다음) 오픈 스테이지 ID
    public int OpenStageID;

    //! 맵 이름
    public int NameID;		

    //! 토탈 방 갯수
    public int ZoneCnt;
    
    //! 배경 해쉬값
    public int SndID;

    //! 제한 시간
    public int TimeAttSec;

    //! 조각 보상 테이블 ChapterRewardDummy.htm
    public int RewardID;

    //! 스테이지 클리어시 입수하는 골드
    private int GoldEnc;
    //! 스테이지 클리어시 총 입수하는 골드
    private int OGoldEnc;
    //! 스테이지 클리어시 입수하는 경험치
    private int ExpEnc;

    //! 클리어시 획득하는 (해당 스테이지의 몹 정보 * CRT)의 수치로 수행값을 합한 값이 보상 경험치
    public float MonAttCRT;     //!< 몹의 공격력 CRT
    public float MonDefCRT;	    //!< 몹의 방어력 CRT

    public float NormalMonHPRate;   //!< 일반 몬스터의 체력 배율
    public float EliteMonHPRate;    //!< 엘리트 몬스터의 체력 배율
    public float BossMonHPRate;     //!< 보스 몬스터의 체력 배율

    public int TestChapter;
    public int TestStage;

	public int TestZoneCnt;
    
    public int StartStoryID;     //!< Story ID, Battle ChapterCallback 에서 시작전 보여줌
    public int EndStoryID;       //!< Story ID, Battle ChapterOverCallback 에서 종료이후 보여줌
    public int CinemaID1;        //!< 시네마 ID, 마지막 몬스터 사망할 때 보여줌
    public int CinemaID2;        //!< 시네마 ID, 절단면을 보여줘야 함.

    //! 내용이 tapjoy logging 에 쓰인다.
    //! 숫 자, 영문대소문자, -만 허용. 무조건 첫글자는 영문자로 입력 바람.
    public string TapjoyLogName;    //!< tapjoy logging 을 위한 스테이지(퀘스트)명

    // 획득 할 수 있는 최대 골드
    public int AutoGold;

    public int GetGold()
    {
        // This is decoded on each call and not cached.
        return AhHelper.XDecToInt(this.GoldEnc);
    }

    public void SetGold(int gold)
    {
        this.GoldEnc = AhHelper.XEncInt(gold);
    }

    public int GetOGold()
    {
        return AhHelper.XDecToInt(this.OGoldEnc);
    }

    public void SetOGold(int gold)
    {
        this.OGoldEnc = AhHelper.XEncInt(gold);
    }

    public int GetExp()
    {
        return AhHelper.XDecToInt(this.ExpEnc);
    }

    public void SetExp(int exp)
    {
        this.ExpEnc = AhHelper.XEncInt(exp);
    }


    // 데이터 읽기
    public StageData setData(string[] data){
		ID  		    = System.Convert.ToInt32( data[0] );

        StageDifT       = (EnumDefine.StageDifT)System.Convert.ToInt32( data[1] );
        Chapter         = System.Convert.ToInt32( data[2] );   
        Stage           = System.Convert.ToInt32( data[3] );        

        Level           = System.Convert.ToInt32( data[4] );      
		NeedTorch       = System.Convert.ToInt32( data[5] );  
		OpenStageID		= System.Convert.ToInt32( data[6] );

        NameID          = System.Convert.ToInt32( data[7] );
        ZoneCnt         = System.Convert.ToInt32( data[8] );
        SndID           = System.Convert.ToInt32( data[9] );

        TimeAttSec      = System.Convert.ToInt32( data[10] );

        RewardID        = System.Convert.ToInt32( data[11] );
        // Columns 12-14 are encoded as they are parsed. Reading the private fields directly would
        // give encoded numbers.
        SetGold(System.Convert.ToInt32(data[12]));
        SetOGold(System.Convert.ToInt32(data[13]));
        SetExp(System.Convert.ToInt32(data[14]));

        MonAttCRT       = System.Convert.ToSingle( data[15] );
        MonDefCRT       = System.Convert.ToSingle( data[16] );

        NormalMonHPRate = System.Convert.ToSingle(data[17]);
        EliteMonHPRate  = System.Convert.ToSingle( data[18] );
        BossMonHPRate   = System.Convert.ToSingle( data[19] );

        TestChapter     = System.Convert.ToInt32( data[20] );
        TestStage       = System.Convert.ToInt32( data[21] );

        TestZoneCnt     = System.Convert.ToInt32( data[22] );

        StartStoryID    = System.Convert.ToInt32( data[23] );
        EndStoryID      = System.Convert.ToInt32( data[24] );
        CinemaID1       = System.Convert.ToInt32( data[25] );
        CinemaID2       = System.Convert.ToInt32( data[26] );

        // This is taken verbatim, and the character rules in the comment above are not checked
        // here.
        TapjoyLogName   = data[27];

        AutoGold        = System.Convert.ToInt32( data[28] );

        return this;
    }
}
#endregion
