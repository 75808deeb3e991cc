// Stands in for the game server's shop packages: the package list (ShopPackageList 332) and a package
// bought (ShopPackage 331), from the server's package sheet ShopPackageData.txt in the data folder (the
// client ships none: it has the packages from the list) and each account's purchases of each package.
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	/// <summary>
	/// One row of the package sheet: the list's fields, then what a purchase mails (a MailT, its value
	/// and count, as the mail rewards).
	/// </summary>
	public class PackageRow
	{
		public tPackageItem Item = HttpAnswers.Blank<tPackageItem>();
		public Gift Content;

		public PackageRow(string[] c)
		{
			Item.id = int.Parse(c[0]);
			Item.no = int.Parse(c[1]);
			Item.nm = c[2];
			Item.desc = c[3];
			Item.ma = c[4];
			Item.mi = c[5];
			Item.ba = c[6];
			Item.bi = c[7];
			Item.mid = c[8];
			Item.max = int.Parse(c[9]);
			Item.pricet = int.Parse(c[10]);
			Item.price = double.Parse(c[11], System.Globalization.CultureInfo.InvariantCulture);
			Content = new Gift((EnumDefine.MailT)int.Parse(c[12]), int.Parse(c[13]), int.Parse(c[14]), c[2]);
		}
	}

	public partial class HttpCommands
	{
		// HttpHandler.ResultCode: the package's purchase limit is reached.
		const int ResultCannotBuyPackage = 414;

		static List<PackageRow> Packages()
		{
			return Program.ReadTable("ShopPackageData", c => new PackageRow(c));
		}

		HttpReply ShopPackageList(JsonData request, Account account)
		{
			ShopPackageListAns ans = HttpAnswers.Blank<ShopPackageListAns>();
			Packages().ForEach(p => ans.lists.Add(p.Item));
			return HttpReply.Ok(ans);
		}

		/// <summary>
		/// The login's purchases of each package, by its number (WaitFor_Login: "n;" each, from no 1).
		/// </summary>
		static string PackageBuyCounts(Account account)
		{
			string list = string.Empty;
			foreach (PackageRow package in Packages())
			{
				int bought;
				account.PackageBuys.TryGetValue(package.Item.no, out bought);
				list += bought + ";";
			}
			return list;
		}

		/// <summary>
		/// A package named by its market id, up to its limit: real money is not paid here; gold, rubies
		/// and friend points are taken as the shop takes them, and the package comes as mail.
		/// </summary>
		HttpReply ShopPackage(JsonData request, Account account)
		{
			ShopPackageReq req = Read<ShopPackageReq>(request);
			PackageRow package = Packages().Find(p => p.Item.mid == req.mkid);
			if (package != null && package.Item.pricet == (int)EnumDefine.ShopPriceT.MONEY)
				return NotPaid(request, Command.ShopPackage);

			ShopPackageAns ans = (ShopPackageAns)HttpAnswers.Generic(Command.ShopPackage, request, account);
			int bought = 0;
			if (package == null)
				ans.result = StatusNotInSheet;
			else if (account.PackageBuys.TryGetValue(package.Item.no, out bought) && bought >= package.Item.max)
				ans.result = ResultCannotBuyPackage;
			else if (!Pay(account, (EnumDefine.ShopPriceT)package.Item.pricet, (int)package.Item.price))
				ans.result = StatusLackOfMoney;
			else
			{
				account.PackageBuys[package.Item.no] = ++bought;
				SendReward(account, package.Content);
				ans.intype = package.Item.pricet;
				ans.inmoney = Money(account, (EnumDefine.ShopPriceT)package.Item.pricet);
				ans.shopno = package.Item.no;
				ans.purchasecnt = bought;
				ans.nm = package.Item.nm;
				ans.price = (int)package.Item.price;
				ans.rubyamt = account.Ruby;
			}
			return HttpReply.Ok(ans);
		}
	}
}
