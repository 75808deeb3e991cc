// jobs-A scratch (temporary, not for commit)
using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class JobsAScratch
{
	readonly ITestOutputHelper m_Out;
	public JobsAScratch(ITestOutputHelper o) { m_Out = o; }

	static void Login()
	{
		Game.LogIn(EnumDefine.JobT.WR);
		Game.RunUntil(() => TcpChatNetworks.Instance.GetConnectState() == TcpChatNetworks.ConnectionState.Connected, 10f);
		Game.RunUntil(() => { TcpChatNetworks.Instance.FlushQueue(); return false; }, 1f);
	}

	[Fact]
	public void ScratchCharSelect()
	{
		Login();
		Game.LoadScene("09_CharacterSelectScene");
		Game.RunUntil(() => false, 1f);
		m_Out.WriteLine("eff " + (GameObject.Find("PF_Eff_CH_SkillStart") != null) + " " + (GameObject.Find("MainCamObj/Main Camera") != null)+ " " + (GameObject.Find("MainCamObj") != null));
		m_Out.WriteLine("skilleff " + (typeof(FxManager).GetField("m_SkillEff", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Static).GetValue(null) != null));
		m_Out.WriteLine("first login " + PlayerDataManager.GetFirstLogin() + " gold " + PlayerDataManager.GetGold());
		m_Out.WriteLine("click AC " + EngineHost.Click("UI Root/Camera/Btn_Select_AC"));
		bool intro = Game.RunUntil(() => EngineHost.Find("UI Root/Camera/HeroUI_AC") != null && EngineHost.Find("UI Root/Camera/HeroUI_AC").activeInHierarchy, 5f);
		m_Out.WriteLine("intro end " + intro);
		var arr = (ParticleSystem[])typeof(FxManager).GetField("m_SkillEff", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Static).GetValue(null);
		m_Out.WriteLine("skilleff2 " + (arr == null ? "null" : arr.Length + " " + (arr.Length > 0 && arr[0] == null)));
		m_Out.WriteLine("click buy " + EngineHost.Click("UI Root/Camera/HeroUI_AC/Create/Gold/Btn_Buy"));
		Game.RunUntil(() => false, 0.5f);
		m_Out.WriteLine("click right " + EngineHost.Click("PF_PopUpSmallSelEXUI/Btn_Right"));
		bool bought = Game.RunUntil(() => PlayerDataManager.GetHeroInfo(EnumDefine.JobT.AC).m_bEnable, 5f);
		m_Out.WriteLine("bought " + bought + " gold " + PlayerDataManager.GetGold());
		Game.RunUntil(() => false, 1f);
		m_Out.WriteLine("scene " + Application.loadedLevelName);
	}
}
