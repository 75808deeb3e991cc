/*
 * Creates PetUpgradeData rows from string arrays. setData_Lang does nothing, so language rows
 * leave entries unchanged.
 */
using System.Collections.Generic;

class PetUpgradeDataTraits : BaseTraits<PetUpgradeData>
{
	public PetUpgradeDataTraits() : base() { }

	public PetUpgradeData	setData(string[] data)
	{
		PetUpgradeData info = new PetUpgradeData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
