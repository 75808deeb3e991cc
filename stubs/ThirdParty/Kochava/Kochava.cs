// Stands in for the Kochava analytics SDK: events are accepted and sent nowhere.
public static class Kochava
{
	public static void FireEvent(string eventName, string eventData)
	{
	}
}
