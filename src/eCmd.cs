/// <summary>
/// Object message commands. _BaseObject keys its handlers by eCmd, while the message data carry
/// the command as a plain int and some monsters register handlers with (int)eCmd.X, so a command
/// is an int constant that converts to and from eCmd in both directions.
/// </summary>
public struct eCmd
{
	public const int Idle = 1;
	public const int Move = 2;
	public const int MoveTo = 3;
	public const int Turn = 4;
	public const int Attacked = 5;
	public const int AttackedEff = 6;
	public const int Die = 7;
	public const int CreateBullet = 8;
	public const int CreateBullets = 9;
	public const int CreateMultiBullet = 10;
	public const int Buff = 11;
	public const int Debuff = 12;
	public const int RemoveBuff = 13;
	public const int RemoveDebuff = 14;
	public const int RemoveAllBuff = 15;
	public const int RemoveAllDebuff = 16;
	public const int RemoveBuffList = 17;
	public const int RemoveDebuffList = 18;
	public const int StuffBuff = 19;
	public const int LevelUp = 20;
	public const int Rush = 21;
	public const int Rebirth = 22;
	public const int Attack = 23;
	public const int ItemSkill = 24;
	public const int PetSkill = 25;
	public const int TrigAction = 26;
	public const int DashAttack = 27;
	public const int PowerSlash = 28;
	public const int ShockWave = 29;
	public const int FatalCircle = 30;
	public const int WhirlWind = 31;
	public const int WhirlWindMove = 32;
	public const int ShadowDance = 33;
	public const int CryOfWarrior = 34;
	public const int FreezeSlash = 35;
	public const int ElectricWind = 36;
	public const int ElectricWindMove = 37;
	public const int MultiShot = 38;
	public const int ArrowShower = 39;
	public const int ArrowShowerTurn = 40;
	public const int ExitShot = 41;
	public const int LeopardTech = 42;
	public const int PhoenixBomb = 43;
	public const int FlameShot = 44;
	public const int HailShower = 45;
	public const int HailShowerTurn = 46;
	public const int MedusaBomb = 47;
	public const int EnergyBall = 48;
	public const int PoisonBall = 49;
	public const int Meteo = 50;
	public const int ThunderStorm = 51;
	public const int Blizzard = 52;
	public const int Heal = 53;
	public const int BlessCircle = 54;
	public const int Curse = 55;
	public const int NearAttack = 56;
	public const int ShootAttack = 57;
	public const int RushAttack = 58;
	public const int WhirlWindAttack = 59;
	public const int RepeatAttack = 60;
	public const int RotRepeatAttack = 61;
	public const int DropBulletAttack = 62;
	public const int MonSpawnStart = 63;
	public const int MonSpawnEnd = 64;
	public const int CreateMonsters = 65;
	public const int JumpOut = 66;
	public const int JumpIn = 67;
	public const int SpellSkill = 68;
	public const int ChangeAttributeType = 69;
	public const int ChangeWeakpoint = 70;
	public const int PowerUpAdvent = 71;
	public const int FloorTypeMonSpawn = 72;

	private readonly int m_Value;

	private eCmd(int value)
	{
		m_Value = value;
	}

	public static implicit operator eCmd(int value)
	{
		return new eCmd(value);
	}

	public static implicit operator int(eCmd cmd)
	{
		return cmd.m_Value;
	}
}
