/// <summary>
/// Extra tutorial ids, passed straight to ExTutorialManager, which takes int ids; each stage's
/// tutorial has the id of its number, as the other tutorial triggers pass it.
/// </summary>
public static class eTutorialId
{
	public const int Stage_12 = 12;
	public const int Stage_13 = 13;
}
