/*
 * Plain data record pairing a debuff type with its cool time.
 */
using UnityEngine;

public class DebuffCoolTimeInfo
{
	public EnumDefine.DebuffT type;
	public float coolTime;
}
