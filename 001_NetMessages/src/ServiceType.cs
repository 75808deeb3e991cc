/// <summary>
/// Service stages as the Zalmevia title screen names them; it compares them with
/// GeneralDefine.m_ServiceT, so they are constants of EnumDefine.ServiceT.
/// </summary>
public static class ServiceType
{
	public const EnumDefine.ServiceT CBT = EnumDefine.ServiceT.CBT;
}
