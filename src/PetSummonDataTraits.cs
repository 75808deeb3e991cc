/*
 * Creates PetSummonData rows from string arrays. setData_Lang is empty, so language rows change
 * nothing here.
 */
using System.Collections.Generic;

class PetSummonDataTraits : BaseTraits<PetSummonData>
{
	public PetSummonDataTraits() : base() { }

	public PetSummonData	setData(string[] data)
	{
		PetSummonData info = new PetSummonData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
