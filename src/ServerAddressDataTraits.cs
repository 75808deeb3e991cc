/*
 * Creates ServerAddressData rows from string arrays. setData_Lang is empty, so language rows leave
 * these entries untouched.
 */
using System.Collections.Generic;

class ServerAddressDataTraits : BaseTraits<ServerAddressData>
{
	public ServerAddressDataTraits() : base() { }

	public ServerAddressData	setData(string[] data)
	{
		ServerAddressData info = new ServerAddressData();
		return info.setData(data);
	}
	public void	setData_Lang<T>(List<T> list, string[] data)
	{
	}
}
