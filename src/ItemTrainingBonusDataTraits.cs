/*
 * Creates ItemTrainingBonusData rows by returning the result of a new object's setData.
 * setData_Lang has no body, so language rows are ignored.
 */
using System.Collections.Generic;

class ItemTrainingBonusDataTraits : BaseTraits<ItemTrainingBonusData>
{
	public ItemTrainingBonusDataTraits() : base() { }

	public ItemTrainingBonusData	setData(string[] data)
	{
		ItemTrainingBonusData info = new ItemTrainingBonusData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
