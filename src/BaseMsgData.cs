/// <summary>
/// What every object message (the *_MsgData structs) offers the router: the command it carries
/// and the name of the object it is meant for.
/// </summary>
public interface BaseMsgData
{
	int GetCmd();
	string GetReceiver();
}
