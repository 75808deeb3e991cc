using UnityEngine;
using System;

/// <summary>
/// 아티팩트 던전 데이터
/// </summary>
public class PosAdventData
{
	public int ID;								//GID

	public int Level;							//아티팩트 던전에서 낮은(구간) 높은(도전) 영웅 보유 요구
	public int ExSkillGID;						//던전 진입시 사용할 특수스킬 데이터 id
	public int Chapter;							//챕터
	public EnumDefine.PosAdventDiffT Diff;		//난이도
	public int NameID;							//던전 이름 (ex.프리데스 성소 근처 숲)
	public int ZoneCnt;							//구간 보상 배율을 반영하기 위해 필요함
	public int SndID;							//배경음
	public int RewardID;						//테이블 id
	public int BossID;							//보스 (ex.보스 고유스크립트가 있다면 여기 넣는식으로, 이 방식이 아니라 아군 NPC를 넣는다면 NPC테이블에 정의함)
	public string CamName;						//카메라 배치증 이름
	public float MonAttCRT;						//이 던전에서 출현몬스터 Stage mon 공격력배율을 변화시키는 값
	public float MonDefCRT;						//이 던전에서 출현몬스터 Stage mon 방어력 배율을 변화시키는 값
	public float NormalMonHPRate;				//일부 일반 몬스터의 HPRate값을 대체함 일반몬스터 HP 비율
	public float EliteMonHPRate;				//일부 일반 몬스터의 HPRate값을 대체함 정예급 몬스터 HP비율
	public float BossMonHPRate;					//일부 일반 몬스터의 HPRate값을 대체함 보스급 몬스터 HP비율
	public string AtlasName_Big;				//배경 아이콘
	public string SpriteName_Big;				//배경 아이콘
	public string AtlasName_Small;				//보스 아이콘
	public string SpriteName_Small;				//보스 아이콘
	public string TapjoyLogName;				//Tapjoy 로그 키


	/// <summary>
	/// Columns are read by fixed position, so a table column added or moved must be matched here. A
	/// row shorter than 21 fields throws IndexOutOfRangeException, and a non-numeric field throws
	/// FormatException.
	/// </summary>
	public PosAdventData setData(string[] data)
	{
        ID = System.Convert.ToInt32(data[0]);
        Level = System.Convert.ToInt32(data[1]);
        ExSkillGID = System.Convert.ToInt32(data[2]);
        Chapter = System.Convert.ToInt32(data[3]);
        // The cast does not check the value, so a number with no PosAdventDiffT member still
        // loads.
        Diff = (EnumDefine.PosAdventDiffT)System.Convert.ToInt32(data[4]);
        NameID = System.Convert.ToInt32(data[5]);
        ZoneCnt = System.Convert.ToInt32(data[6]);
        SndID = System.Convert.ToInt32(data[7]);
        RewardID = System.Convert.ToInt32(data[8]);
        BossID = System.Convert.ToInt32(data[9]);
        CamName = data[10];
        // ToSingle parses with the current culture, so the decimal separator in the table must
        // suit it.
        MonAttCRT = System.Convert.ToSingle(data[11]);
        MonDefCRT = System.Convert.ToSingle(data[12]);
		NormalMonHPRate = System.Convert.ToSingle(data[13]);
		EliteMonHPRate = System.Convert.ToSingle(data[14]);
		BossMonHPRate = System.Convert.ToSingle(data[15]);
		AtlasName_Big = System.Convert.ToString(data[16]);
		SpriteName_Big = System.Convert.ToString(data[17]);
		AtlasName_Small = System.Convert.ToString(data[18]);
		SpriteName_Small = System.Convert.ToString(data[19]);	
		// Taken as-is, not through Convert, so a missing last field throws rather than becoming
		// empty.
		TapjoyLogName = data[20];
		// Returns itself so a new row can be created and filled in one expression.
		return this;
    }
};
