/*
 * Creates GvGSiegeDummyData rows from string arrays. The empty setData_Lang means language rows
 * leave this table untouched.
 */
using System.Collections.Generic;

internal class GvGSiegeDummyDataTraits : BaseTraits<GvGSiegeDummyData>
{
	public GvGSiegeDummyDataTraits() : base() { }

	public GvGSiegeDummyData	setData(string[] data)
	{
		GvGSiegeDummyData info = new GvGSiegeDummyData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
