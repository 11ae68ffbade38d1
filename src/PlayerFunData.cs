// The game's player-function store (GameDataManager.playerFunData): the offline robot's options, asked for and set through c2s_ply_msg.
using System;
using System.Collections.Generic;
using NetSocket.Request;
using Welrovo.GameData;

public class PlayerFunData
{
	public const int OFFLINE_ROBOT = 60;

	public s2c_ply_msg offlineRobot;
	public const int RICHMAN = 61;
	public rich__man_data richman;

	// The dice board: subtp 1 asks for the board, 2 buys rolls, 3 clears the roll cooldown, 4 rolls, 5 reports the move done.
	public void getRichman(int subtp, int cnt, bool isbnd)
	{
		NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = RICHMAN, subtp = (uint)subtp, buy_cnt = (uint)cnt, id = isbnd ? 1u : 0u });
	}

	void onRichman(s2c_ply_msg msg)
	{
		PlayCrapsPanel pad = GUIManager.PadPlayCraps;
		switch (msg.subtp)
		{
			case 1:
				richman = new rich__man_data { cur_gate = msg.cur_gate, cur_step = msg.cur_step, mov_to_step = msg.mov_to_step, next_throw_tm = msg.next_throw_tm, richman_leftcnt = msg.richman_leftcnt, bndyb_buy_cnt = msg.bndyb_buy_cnt };
				pad.S2CRichmanDataBack(richman);
				break;
			case 2: pad.S2Cbndyb_cnt(msg); pad.S2Cleftcnt(msg); break;
			case 3: pad.S2Cthrow_tm(msg); break;
			case 4: pad.S2CRowBack(msg); break;
			case 5:
				bool next = msg.cur_gate != richman.cur_gate;
				richman.cur_step = msg.cur_step;
				richman.mov_to_step = 0;
				pad.S2CMoveFinBack(msg, next);
				break;
		}
	}

	public const int BOSS_HURT = 45;

	// Asks for the damage ranking on a boss (id), of a boss level (subtp 1) or the world map (0).
	public void askBossHurt(uint bossid, bool bslvl) { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = BOSS_HURT, subtp = bslvl ? 1u : 0u, id = bossid }); }

	public void init_offline_robot() { Send(0, m => { }); }
	public void set_offline_robot_buyhp(bool on) { Send(1, m => m.offline_robot_buyhp = on ? 1 : 0); }
	public void set_offline_robot_pick_qual(List<uint> qual) { Send(2, m => m.offline_robot_pick_qual = qual); }
	public void set_offline_robot_respawn(bool on) { Send(3, m => m.offline_robot_respawn = on ? 1 : 0); }
	public void set_offline_robot_sale(bool on) { Send(4, m => m.offline_robot_sale = on ? 1 : 0); }
	public void set_is_offline_robot(bool on) { Send(5, m => m.is_offline_robot = on ? 1 : 0); }

	// Investments and the chessboard event: tp picks the function, subtp 1 buys/invests (id = ingots), 2 claims (id = row).
	public const int WEEK_INVEST = 64, UPLVL_INVEST = 62, CHESS = 63;
	public void SendWeekInvestMsg() { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = WEEK_INVEST, subtp = 1 }); }
	public void GetWeekAward() { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = WEEK_INVEST, subtp = 2 }); }
	public void SendUplvlInvestMsg(uint yb) { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = UPLVL_INVEST, subtp = 1, id = yb }); }
	public void GetUplvlInvestAward(uint row) { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = UPLVL_INVEST, subtp = 2, id = row }); }
	// Whether this week's investment is made, and the ingots put into the level investment, as the server last said (result, num).
	public bool WeekHadInvest;
	public uint uplvlInvestAll;

	public void onInvestMsg(s2c_ply_msg msg)
	{
		LGUINewKfActivityData kf = GameDataManager.lguiNewKfActivityData;
		if (msg.tp == WEEK_INVEST)
		{
			WeekHadInvest = msg.result;
			kf.SetBuyTzBtnState(!msg.result);
			kf.SetDay((uint)msg.num);
		}
		if (msg.tp == UPLVL_INVEST)
		{
			// The invested ingots (num) and the levels' returns (noretbndyb); the amounts offered come from uplvl_invest.
			uplvlInvestAll = (uint)msg.num;
			Cross.Variant conf = LoadConfigManager.svrGeneralConfig.GetUplvlInvest();
			int max = conf.ContainsKey("maxcostyb") ? conf["maxcostyb"]._int : 0;
			kf.SetInvestNumber((conf["invest"]?._arr ?? new List<Cross.Variant>()).ConvertAll(v => v._int));
			kf.SetInvestInfo(msg.num, max - msg.num);
			kf.SetBuySjTzBtnState(msg.num < max);
			kf.setUpLvlAwdList(msg.noretbndyb, (uint)msg.num);
		}
	}

	public void sendChessMsg(int subtp) { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = CHESS, subtp = (uint)subtp }); }

	void Send(uint subtp, Action<c2s_ply_msg> fill)
	{
		c2s_ply_msg msg = new c2s_ply_msg { tp = OFFLINE_ROBOT, subtp = subtp };
		fill(msg);
		NetworkManager.ClientHandle.Send(msg);
	}

	public void onBossHurt(s2c_ply_msg msg)
	{
		if (msg.tp == BOSS_HURT) GUIManager.CopyGuidePanel.bossHurtRank.InitContent(msg);
	}

	public void onPlyMsg(s2c_ply_msg msg)
	{
		if (msg.tp == RICHMAN) { onRichman(msg); return; }
		if (msg.tp != OFFLINE_ROBOT) return;
		offlineRobot = msg;
		GUIManager.SystemPanel.RefreshOffLineOption(msg);
	}
}
