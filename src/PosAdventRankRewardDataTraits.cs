/*
 * Creates PosAdventRankRewardData rows by returning the result of a new object's setData. The
 * empty setData_Lang means language rows are ignored.
 */
using System.Collections.Generic;

class PosAdventRankRewardDataTraits : BaseTraits<PosAdventRankRewardData>
{
	public PosAdventRankRewardDataTraits() : base() { }

	public PosAdventRankRewardData	setData(string[] data)
	{
		PosAdventRankRewardData info = new PosAdventRankRewardData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
