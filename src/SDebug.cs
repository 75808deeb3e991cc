/*
 * Logging sink whose Log takes any message and discards it.
 */
using UnityEngine;

public static class SDebug
{
	public static void Log( System.Object message )
	{
	}
}
