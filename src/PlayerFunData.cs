// Stands in for the game's player-function store (GameDataManager.playerFunData): the offline robot's options, asked for and set through c2s_ply_msg.
using System;
using System.Collections.Generic;
using NetSocket.Request;

public class PlayerFunData
{
	public const int OFFLINE_ROBOT = 60;

	public s2c_ply_msg offlineRobot;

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
	public const int WEEK_INVEST = 61, UPLVL_INVEST = 62, CHESS = 63;
	public void SendWeekInvestMsg() { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = WEEK_INVEST, subtp = 1 }); }
	public void GetWeekAward() { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = WEEK_INVEST, subtp = 2 }); }
	public void SendUplvlInvestMsg(uint yb) { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = UPLVL_INVEST, subtp = 1, id = yb }); }
	public void GetUplvlInvestAward(uint row) { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = UPLVL_INVEST, subtp = 2, id = row }); }
	public void sendChessMsg(int subtp) { NetworkManager.ClientHandle.Send(new c2s_ply_msg { tp = CHESS, subtp = (uint)subtp }); }

	void Send(uint subtp, Action<c2s_ply_msg> fill)
	{
		c2s_ply_msg msg = new c2s_ply_msg { tp = OFFLINE_ROBOT, subtp = subtp };
		fill(msg);
		NetworkManager.ClientHandle.Send(msg);
	}

	public void onPlyMsg(s2c_ply_msg msg)
	{
		if (msg.tp != OFFLINE_ROBOT) return;
		offlineRobot = msg;
		GUIManager.SystemPanel.RefreshOffLineOption(msg);
	}
}
