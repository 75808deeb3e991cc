/// <summary>
/// Story effect ids of the drone objects.
/// </summary>
public enum eFxId
{
	// The appear and break effects the other story objects play on advent and death (Obj007:
	// 10 and 11); were 981-982, past the end of EffDefine.m_StoryEffSrcPaths.
	Story_Drone_Land = 10,
	Story_Drone_Break = 11,
}
