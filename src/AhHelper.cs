using System;

/// <summary>
/// Keeps game numbers (levels, gold, exp, skill values, cool times) in memory only in encoded
/// form, so a memory search for the plain value does not find them. Every encoded value decodes
/// back to itself for the whole run:
/// - ints are multiplied by an odd key chosen once per run (an odd multiplier is a one-to-one
///   map on 32 bits, undone by its inverse), so 0 stays 0 and a field never set reads as 0;
/// - floats become a string holding a mask and the float's bits mixed with it; Reset picks a new
///   mask for floats encoded afterwards, while each string keeps the mask it was made with.
/// </summary>
public static class AhHelper
{
	private static Random m_Random = null;
	private static uint m_IntKey = 1;
	private static uint m_IntKeyInverse = 1;
	private static uint m_FloatMask = 0;

	/// <summary>
	/// Chooses the keys for this run. Values may already be encoded (field initialisers run
	/// early), so the keys are chosen on first use and never changed afterwards.
	/// </summary>
	public static void Init()
	{
		ChooseKeys();
	}

	/// <summary>
	/// Called as a battle scene starts: floats encoded from now on use a fresh mask.
	/// </summary>
	public static void Reset()
	{
		ChooseKeys();
		m_FloatMask = (uint)m_Random.Next();
	}

	public static int XEncInt(int value)
	{
		ChooseKeys();
		return unchecked((int)((uint)value * m_IntKey));
	}

	public static int XDecToInt(int encoded)
	{
		ChooseKeys();
		return unchecked((int)((uint)encoded * m_IntKeyInverse));
	}

	public static string EncFloat(float value)
	{
		ChooseKeys();
		uint bits = unchecked((uint)BitConverter.SingleToInt32Bits(value));
		return m_FloatMask.ToString("x8") + (bits ^ m_FloatMask).ToString("x8");
	}

	/// <summary>
	/// null or empty (a field not yet set) reads as 0.
	/// </summary>
	public static float DecToFloat(string encoded)
	{
		if (string.IsNullOrEmpty(encoded))
		{
			return 0.0f;
		}

		uint mask = Convert.ToUInt32(encoded.Substring(0, 8), 16);
		uint bits = Convert.ToUInt32(encoded.Substring(8, 8), 16) ^ mask;
		return BitConverter.Int32BitsToSingle(unchecked((int)bits));
	}

	static void ChooseKeys()
	{
		if (m_Random != null)
		{
			return;
		}

		m_Random = new Random();
		m_IntKey = (uint)m_Random.Next() | 1u;
		m_FloatMask = (uint)m_Random.Next();

		// Inverse of an odd number modulo 2^32 by Newton's iteration; each step doubles the number
		// of correct low bits (3, 6, 12, 24, 48).
		uint inverse = m_IntKey;
		for (int i = 0; i < 4; ++i)
		{
			inverse = unchecked(inverse * (2u - m_IntKey * inverse));
		}
		m_IntKeyInverse = inverse;
	}
}
