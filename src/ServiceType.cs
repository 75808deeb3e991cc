/// <summary>
/// Service stages as the Zalmevia title screen names them, numbered like EnumDefine.ServiceT.
/// </summary>
public enum ServiceType
{
	CBT = (int)EnumDefine.ServiceT.CBT,
}
