// Stands in for the game server's option commands of the options screen: the account's "show my
// profile image" option (KaKaoOption 134, option type 1; the login answer reports it as acctinfo.pf)
// and the ruby purchase history (RubyHistory 325: rubies bought for money, none here since billing
// never pays, and the rubies the account holds).
using System.Collections.Generic;
using LitJson;
using NetMessages;

namespace GameServer
{
	public static class AccountOptions
	{
		// KaKaoOptionReq.optiontype of the profile image option (OptionUI.PushMyProfileImgOn/OffBtn).
		public const int ProfileImage = 1;

		static readonly Dictionary<int, int> s_ProfileImage = new Dictionary<int, int>();

		/// <summary>
		/// 1 while the account shows its profile image to others (the default), 0 when hidden.
		/// </summary>
		public static int ProfileImageOf(Account account)
		{
			int value;
			return s_ProfileImage.TryGetValue(account.Id, out value) ? value : 1;
		}

		public static void SetProfileImage(Account account, int value)
		{
			s_ProfileImage[account.Id] = value;
		}
	}

	public partial class HttpCommands
	{
		void AddOptionHandlers()
		{
			m_Handlers[Command.KaKaoOption] = WithAccount(KaKaoOption);
			m_Handlers[Command.RubyHistory] = WithAccount(RubyHistory);
		}

		/// <summary>
		/// Keeps the profile image option (0 or 1) and answers the value kept; other option types
		/// and values are answered as they came, without being kept.
		/// </summary>
		HttpReply KaKaoOption(JsonData request, Account account)
		{
			KaKaoOptionReq req = Read<KaKaoOptionReq>(request);
			KaKaoOptionAns ans = HttpAnswers.Blank<KaKaoOptionAns>();
			ans.optiontype = req.optiontype;
			ans.optionvalue = req.optionvalue;
			if (req.optiontype == AccountOptions.ProfileImage && (req.optionvalue == 0 || req.optionvalue == 1))
			{
				AccountOptions.SetProfileImage(account, req.optionvalue);
				ans.optionvalue = AccountOptions.ProfileImageOf(account);
			}
			return HttpReply.Ok(ans);
		}

		HttpReply RubyHistory(JsonData request, Account account)
		{
			RubyHistoryAns ans = HttpAnswers.Blank<RubyHistoryAns>();
			ans.cashrubyamt = 0;
			ans.rubyamt = account.Ruby;
			return HttpReply.Ok(ans);
		}
	}
}
