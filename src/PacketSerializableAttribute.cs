using System;

/// <summary>
/// Marks a field of an HTTP message with its position in the request body. The serializer writes
/// the marked fields ordered by Index, which numbers them from 0 within each message.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class PacketSerializableAttribute : Attribute
{
	public int Index { get; private set; }

	public PacketSerializableAttribute(int index)
	{
		Index = index;
	}
}
