/*
 * Defines three table row types for pets, their skills and skill library entries; each setData
 * reads one string array by fixed column index, converts numeric cells with System.Convert and
 * returns the same instance for chaining. No lookup between the types happens here: IDs such as
 * SkillId1 or Lib1 are stored as plain integers.
 */
using System;

//! ペットのデータ.
public class PetData
{
	public int 	ID;				//!< ID
	public int	Grade;			//!< ペットグレード
	public EnumDefine.PetJobT	JobT;	//!<戦闘Job

	/// <summary>
	/// Name and the Desc fields further down are integer text IDs, not strings.
	/// </summary>
	public int				Name;			//!<名前
	public float				AttR;			//!<攻撃R
	public float				MagR;			//!<魔法R
	public float				IntR;			//!<知恵R
	public float				AddDmgR;		//!<追加ダメージR

	/// <summary>
	/// Modeling and Control are kept as raw strings, so empty cells stay empty instead of throwing.
	/// </summary>
	public string				Modeling;		//!<モデリングID
	public string				Control;		//!<コントロールパターン

	public int				PassiveId1;	//!<最大3個
	public int				PassiveId2;	//!<最大3個
	public int				PassiveId3;	//!<最大3個

	public int				SkillId1;
	public int				SkillId2;
	public int				SuperSkillId;

	/// <summary>
	/// Sprite atlas and icon names alternate in columns 16 to 25, one pair each for main, passive,
	/// skill 1, skill 2 and super skill.
	/// </summary>
	public string				Atlas_Main;		//!<スキル名のsprite名とアイコンsprite名
    public string               Icon_Main;      //!< ペットアイコンsprite名
	public string					Atlas_Passive;		//!<スキル名のsprite名とアイコンsprite名
	public string						Icon_Passive;
	public string				Atlas_Skill1;		//!<スキル名のsprite名とアイコンsprite名
	public string						Icon_Skill1;
	public string				Atlas_Skill2;		//!<スキル名のsprite名とアイコンsprite名
	public string						Icon_Skill2;
	public string				Atlas_SuperSkill;	//!<スキル名のsprite名とアイコンsprite名
	public string						Icon_SuperSkill;

	public int				Desc;			//!<テキスト用：ペット説明文
	public int 				PassiveDesc;	//!<テキスト用：パッシブスキル説明文
	public int 				Skill1Desc;	//!<テキスト用：通常攻撃スキル説明文
	public int 				Skill2Desc;	//!<テキスト用：特殊攻撃スキル説明文
	public int 				SuperSkillDesc;	//!<テキスト用：優勢スキル説明文

	public float				OffsetY_InUI;	//!<UI用 オフセットY

	//コンストラクタ
	public PetData()
	{
		
	}
	//すべてデータを設定する
	public PetData setData(string[] data)
	{
		// Expects at least 32 columns, indices 0 to 31; a shorter row throws
		// IndexOutOfRangeException and a non-numeric cell in a numeric column throws
		// FormatException, leaving earlier fields already set.
		ID					= Convert.ToInt32(data[0]);
		Grade				= Convert.ToInt32(data[1]);
		// The job enum is cast without validation, so an unknown number stays as an undefined
		// PetJobT value.
		JobT				= (EnumDefine.PetJobT)Convert.ToInt32(data[2]);
		Name				= Convert.ToInt32(data[3]);
		AttR				= Convert.ToSingle(data[4]);
		MagR				= Convert.ToSingle(data[5]);
		IntR				= Convert.ToSingle(data[6]);
		AddDmgR				= Convert.ToSingle(data[7]);
		Modeling			= data[8];
		Control				= data[9];

		PassiveId1			= Convert.ToInt32(data[10]);
		PassiveId2			= Convert.ToInt32(data[11]);
		PassiveId3			= Convert.ToInt32(data[12]);

		SkillId1			= Convert.ToInt32(data[13]);
		SkillId2			= Convert.ToInt32(data[14]);
		SuperSkillId		= Convert.ToInt32(data[15]);
		Atlas_Main			= data[16];
		Icon_Main			= data[17];
		Atlas_Passive		= data[18];
		Icon_Passive		= data[19];
		Atlas_Skill1		= data[20];
		Icon_Skill1			= data[21];
		Atlas_Skill2		= data[22];
		Icon_Skill2			= data[23];
		Atlas_SuperSkill	= data[24];
		Icon_SuperSkill		= data[25];
		Desc				= Convert.ToInt32(data[26]);
		PassiveDesc				= Convert.ToInt32(data[27]);
		Skill1Desc				= Convert.ToInt32(data[28]);
		Skill2Desc				= Convert.ToInt32(data[29]);
		SuperSkillDesc				= Convert.ToInt32(data[30]);
		OffsetY_InUI		= Convert.ToSingle(data[31]);
		
		return this;
	}
}
//! ペットのスキルのデータ.
public class PetSkillData
{
	public int 	ID;		//!< ID
	public EnumDefine.PetSkillTrigType	TrigType;	//!<使用条件　1:Cooltime 2:侵略率%～%

	public float	CoolTime;									//!<実モデル再攻撃後のクールタイム
	public float	RefValue1;									//!<効果１
	public float	RefValue2;									//!<効果２
	public float	RefValue3;									//!<効果３
	public float	RefValue4;									//!<効果４
	public float	RefValue5;									//!<効果５

	public int		Lib1;										//!<使用起動スキルライブラリ1
	public int		Lib2;										//!<使用起動スキルライブラリ2
	public int		Lib3;										//!<使用起動スキルライブラリ3
	public int		Lib4;										//!<使用起動スキルライブラリ4
	public int		Lib5;										//!<使用起動スキルライブラリ5
	public int		Lib6;										//!<使用起動スキルライブラリ6
	//ガチ使用時にのみ使うスキルを登録する
	public int		HitLib1;									//!<命中時使用起動スキルライブラリ1
	public int		HitLib2;									//!<命中時使用起動スキルライブラリ2
	public int		HitLib3;									//!<命中時使用起動スキルライブラリ3
	//コンストラクタ
	public PetSkillData()
	{
		
	}
	//すべてデータを設定する
	public PetSkillData setData(string[] data)
	{
		// Reads 17 columns: ID, trigger type and cool time in 0 to 2, five effect values in 3 to
		// 7, six library IDs in 8 to 13 and three hit library IDs in 14 to 16.
		ID	= Convert.ToInt32(data[0]);
		TrigType= (EnumDefine.PetSkillTrigType)Convert.ToInt32(data[1]);
		CoolTime	= Convert.ToSingle(data[2]);
		
		RefValue1= Convert.ToSingle(data[3]);
		RefValue2= Convert.ToSingle(data[4]);
		RefValue3= Convert.ToSingle(data[5]);
		RefValue4= Convert.ToSingle(data[6]);
		RefValue5= Convert.ToSingle(data[7]);
		
		Lib1= Convert.ToInt32(data[8]);
		Lib2= Convert.ToInt32(data[9]);
		Lib3= Convert.ToInt32(data[10]);
		Lib4= Convert.ToInt32(data[11]);
		Lib5= Convert.ToInt32(data[12]);
		Lib6= Convert.ToInt32(data[13]);
		
		HitLib1= Convert.ToInt32(data[14]);
		HitLib2= Convert.ToInt32(data[15]);
		HitLib3= Convert.ToInt32(data[16]);
		return this;
	}
}
//! ペットのスキルの細かい設定のデータ.
public class PetSkillLibData
{
	public int 	ID;				//!<	ID
	public int	BuffId;			//!<	BuffId
	public int	DebuffId;		//!<	DebuffId
	public float	Param1;			//!<	Buff・Debuffで使用する値
	public float	Param2;			//!<	Buff・Debuffで使用する値
	public float	Param3;			//!<	Buff・Debuffで使用する値
	public float		Rate;			//!<	発動確率（0が入力されている場合、10000%と等しくなる）
	public int	Count;			//!<	使用回数
	//コンストラクタ
	public PetSkillLibData()
	{
		
	}
	//すべてデータを設定する
	public PetSkillLibData setData(string[] data)
	{
		// Reads eight columns in declaration order; Rate is parsed as a float and stored as given,
		// with no conversion of the zero case here.
		ID = Convert.ToInt32(data[0]);
		BuffId = Convert.ToInt32(data[1]);
		DebuffId = Convert.ToInt32(data[2]);
		Param1 = Convert.ToSingle(data[3]);
		Param2 = Convert.ToSingle(data[4]);
		Param3 = Convert.ToSingle(data[5]);
		Rate = Convert.ToSingle(data[6]);
		Count = Convert.ToInt32(data[7]);
		
		
		return this;
	}
}
