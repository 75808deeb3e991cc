/*
 * Creates PetGrowthPriceData rows from string arrays. The empty setData_Lang leaves this table
 * unaffected by language rows.
 */
using System.Collections.Generic;

class PetGrowthPriceDataTraits : BaseTraits<PetGrowthPriceData>
{
	public PetGrowthPriceDataTraits() : base() { }

	public PetGrowthPriceData	setData(string[] data)
	{
		PetGrowthPriceData info = new PetGrowthPriceData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
