/*
 * Creates PosAdventData rows from string arrays. Its language hook is empty, so language rows have
 * no effect.
 */
using System.Collections.Generic;

class PosAdventDataTraits : BaseTraits<PosAdventData>
{
	public PosAdventDataTraits() : base() { }

	public PosAdventData	setData(string[] data)
	{
		PosAdventData info = new PosAdventData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
