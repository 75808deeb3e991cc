using UnityEngine;
using System;

public class GVGSiegeFormationData
{
	//// File Save ////
    
	public int Index;				//인덱스=GID
	public int FromId;				//진형의 일종 		- 신조둘:1 ,카신조: 2,몰려오는파도:3
	public int FormLv;				//진형레벨			 - FormationList에서는 이 배열의 ImageLab:Value값을 이용해 Align으로 쓰임
	public int BuffId;				//진형이 주는 버프값
	public string BuffTime;			//버프 지속시간
	public string Param1;			//버프 적용 강화치 Value
	public string Param2;			//버프 적용 강화치 Value2			
	public EnumDefine.JobT JobT;	//진형 구매 후 TroopPanel에서 세팅 
	public int BuyPrice;			//진형 구매 가격
	public int ResetPrice;			//진형 리셋 가격(리셋하여 진형 바꾼 후 그 다음에 바꾸면 고놈의 돈이 아까우니 다시돌려놓을 수 있도록함)
	public int ResetReward;			//길경 리셋비용을 사용하여 리셋후 환급받기위한 돈 혹은 금
	public int ResetIndex;			//이건 리셋했을 때 진형이름에 3번에 이어붙여질 3번에 숫자가 들어갈 수 있도록!!
	public int UpdagreLvl;			//강화 단계
	public string Name;				//(객관식)진형 이름 값
	public string Desc;				//진형 설명 O
	public string DescConcept;		//진형 설명 X
	public int LinePattern;			//몰려오는 파도 m형 , w형

	/// <summary>
	/// BuffTime, Param1 and Param2 hold only the string AhHelper.EncFloat returns. Read them
	/// through these getters and write them through the setters, never as plain numbers.
	/// </summary>
	public float GetBuffTime() { return AhHelper.DecToFloat(BuffTime); }
	public void SetBuffTime( float val ) { BuffTime = AhHelper.EncFloat( val ); }
	public float GetParam1() { return AhHelper.DecToFloat(Param1); }
	public void SetParam1( float val ) { Param1 = AhHelper.EncFloat( val ); }
	public float GetParam2() { return AhHelper.DecToFloat(Param2); }
	public void SetParam2( float val ) { Param2 = AhHelper.EncFloat( val ); }

	/// <summary>
	/// Seventeen fixed columns. Columns 4 to 6 are parsed as floats first, then stored through the
	/// setters.
	/// </summary>
	public GVGSiegeFormationData setData(string[] data)
	{
		Index = System.Convert.ToInt32(data[0]);
		FromId = System.Convert.ToInt32(data[1]);
		FormLv = System.Convert.ToInt32(data[2]);
		BuffId = System.Convert.ToInt32(data[3]);
		// The raw table text is not kept. Only the value re-encoded from the parsed float is
		// stored.
		SetBuffTime(System.Convert.ToSingle(data[4]));
		SetParam1(System.Convert.ToSingle(data[5]));
		SetParam2(System.Convert.ToSingle(data[6]));
		// JobT is an unchecked enum cast.
		JobT = (EnumDefine.JobT)System.Convert.ToInt32(data[7]);
		BuyPrice = System.Convert.ToInt32(data[8]);
		ResetPrice = System.Convert.ToInt32(data[9]);
		ResetReward = System.Convert.ToInt32(data[10]);
		ResetIndex = System.Convert.ToInt32(data[11]);
		UpdagreLvl = System.Convert.ToInt32(data[12]);
		// Name and both descriptions are taken as raw strings from columns 13 to 15.
		Name = System.Convert.ToString(data[13]);
		Desc = System.Convert.ToString(data[14]);
		DescConcept = System.Convert.ToString(data[15]);
		LinePattern = System.Convert.ToInt32(data[16]);
		return this;
	}
};
