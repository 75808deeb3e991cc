using System;

/// <summary>
/// Message field markers used beside PacketSerializable on the HTTP messages.
/// </summary>
public static class MPF
{
	/// <summary>
	/// Position of a field in the request body, continuing the PacketSerializable numbering of
	/// the same message (a message using indexes 0 to 16 marks its next fields 17 and 18).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class IndexAttribute : Attribute
	{
		public int Index { get; private set; }

		public IndexAttribute(int index)
		{
			Index = index;
		}
	}
}
