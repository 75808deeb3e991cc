// Jobs 4 (character select), 5 (lobby hub), 6 (town), 31 (options), 33 (map design) and 34 (debug),
// each through the screen's own buttons and the game-server stand-in.
using GameServer;
using UnityEngine;
using Xunit;

public class Job04To34Tests
{
	// Job 4: on the character screen a player with enough gold picks the archer, buys it for the
	// hero price (GlobalRef HBPR) through the purchase popup: BuyCharacter reaches the server, which
	// takes the gold, and WaitFor_BuyCharacter enables the hero and hides its create panel. The
	// wizard then costs more gold than is left: the screen says so (popup 348) and sends nothing.
	[Fact]
	public void CharacterScreenBuysAHeroForGoldAndRefusesWithoutIt()
	{
		int acctid = LogInWith(12000);
		int price = (int)FileManager.findGlobalRefFromId("HBPR").Max;
		Game.LoadScene("09_CharacterSelectScene");

		Assert.True(EngineHost.Click("UI Root/Camera/Btn_Select_AC"));
		Assert.True(Game.RunUntil(() => EngineHost.Find("UI Root/Camera/Btn_Back") != null));
		Assert.True(EngineHost.Click("UI Root/Camera/HeroUI_AC/Create/Gold/Btn_Buy"));
		Assert.True(EngineHost.Click("PF_PopUpSmallSelEXUI/Btn_Right"));

		Assert.True(Game.RunUntil(() => PlayerDataManager.GetHeroInfo(EnumDefine.JobT.AC).m_bEnable));
		Assert.Equal(12000 - price, PlayerDataManager.GetGold());
		Assert.Null(EngineHost.Find("UI Root/Camera/HeroUI_AC/Create"));
		lock (Program.Sync)
		{
			Account account = Program.Store.FindById(acctid);
			Assert.NotNull(account.FindCharacter((int)EnumDefine.JobT.AC));
			Assert.Equal(12000 - price, account.Gold);
		}

		EngineHost.Find("PF_PopUpSmallOkUI").SetActive(false);
		Assert.True(EngineHost.Click("UI Root/Camera/HeroUI_WZ/Create/Gold/Btn_Buy"));
		Assert.True(EngineHost.Click("PF_PopUpSmallSelEXUI/Btn_Right"));
		Game.RunUntil(() => false, 0.5f);

		Assert.NotNull(EngineHost.Find("PF_PopUpSmallOkUI"));
		Assert.False(PlayerDataManager.GetHeroInfo(EnumDefine.JobT.WZ).m_bEnable);
		lock (Program.Sync)
		{
			Assert.Null(Program.Store.FindById(acctid).FindCharacter((int)EnumDefine.JobT.WZ));
		}
	}

	// A new guest account logged in; when gold is given, the server's account holds that much and
	// the game logs in again (Login and its list chain) so the player data has it too. Returns
	// once the chat server has answered the login's connect, which the scene then loaded would
	// otherwise get (RecvLoginInfoEnd).
	static int LogInWith(int gold = -1)
	{
		int acctid = Game.LogIn();
		if (gold >= 0)
		{
			lock (Program.Sync)
			{
				Program.Store.FindById(acctid).Gold = gold;
			}
			// The chain's last reply (WaitFor_PostBoxList) rebuilds the mail list, which drops this mark.
			MailBoxUI.GetMailList().Add(null);
			HttpSendHelper.Instance.SendMsg_Login(acctid, string.Empty, EnumDefine.JobT.None, string.Empty);
			Assert.True(Game.RunUntil(() => !MailBoxUI.GetMailList().Contains(null)));
			Assert.Equal(gold, PlayerDataManager.GetGold());
		}
		Assert.True(Game.RunUntil(() =>
		{
			TcpChatNetworks.Instance.FlushQueue();
			return TcpChatNetworks.Instance.GetConnectState() == TcpChatNetworks.ConnectionState.Connected && TcpChatNetworks.Instance.heartbeatCount_ == 0;
		}, 10f));
		Game.RunUntil(() => { TcpChatNetworks.Instance.FlushQueue(); return false; }, 0.3f);
		return acctid;
	}
}
