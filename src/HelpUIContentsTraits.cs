/*
 * Creates HelpUIContentsData rows from string arrays. Its language hook is empty, so language rows
 * change nothing here.
 */
using System.Collections.Generic;

class HelpUIContentsTraits : BaseTraits<HelpUIContentsData>
{
	public HelpUIContentsTraits() : base() { }

	public HelpUIContentsData	setData(string[] data)
	{
		HelpUIContentsData info = new HelpUIContentsData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
