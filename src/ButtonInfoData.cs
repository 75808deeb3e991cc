/*
 * Parses one five-column row into integer ID, X, Y and Info plus a float Scale, returning itself
 * so calls can chain.
 */
using System;
using UnityEngine;
public class ButtonInfoData
{
	public int ID;
	public int X;
	public int Y;
	public int Info;
	public float Scale;

	public ButtonInfoData()
	{

	}
	public ButtonInfoData setData(string[] data)
	{
		ID = Convert.ToInt32(data[0]);
		X = Convert.ToInt32(data[1]);
		Y = Convert.ToInt32(data[2]);
		Info = Convert.ToInt32(data[3]);
		Scale = Convert.ToSingle(data[4]);
		return this;
	}
}
