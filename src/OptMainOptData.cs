/*
 * Declares two row types with an identical six-column layout, parsed the same way: an integer ID
 * and option ID, plus float rate, value minimum and maximum, and limit rate.
 */
using System;
using UnityEngine;
public class OptMainOptAttData 
{
	public int ID;
	public float Rate;
	public int OptID;
	public float ValueMin;
	public float ValueMax;
	public float LimitRate;
	public OptMainOptAttData()
	{

	}
	public OptMainOptAttData setData(string[] data)
	{
		ID = Convert.ToInt32(data[0]);
		Rate = Convert.ToSingle(data[1]);
		OptID = Convert.ToInt32(data[2]);
		ValueMin = Convert.ToSingle(data[3]);
		ValueMax = Convert.ToSingle(data[4]);
		LimitRate = Convert.ToSingle(data[5]);
		return this;
	}
}
public class OptMainOptDefData 
{
	public int ID;
	public float Rate;
	public int OptID;
	public float ValueMin;
	public float ValueMax;
	public float LimitRate;
	public OptMainOptDefData()
	{

	}
	/// <summary>
	/// Reads the same column indices as the attack variant above; the two differ only in type.
	/// </summary>
	public OptMainOptDefData setData(string[] data)
	{
		ID = Convert.ToInt32(data[0]);
		Rate = Convert.ToSingle(data[1]);
		OptID = Convert.ToInt32(data[2]);
		ValueMin = Convert.ToSingle(data[3]);
		ValueMax = Convert.ToSingle(data[4]);
		LimitRate = Convert.ToSingle(data[5]);
		return this;
	}}
