/// <summary>
/// State ids of the object monsters.
/// </summary>
public static class StateDefine
{
	public enum eCommon
	{
		Idle = 3,
	}
}
