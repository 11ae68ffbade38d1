// Stands in for the game's player-function store (GameDataManager.playerFunData): the offline robot's options, asked for and set through c2s_ply_msg.
using System;
using System.Collections.Generic;
using NetSocket.Request;

public class PlayerFunData
{
	public const int OFFLINE_ROBOT = 60;

	public s2c_ply_msg offlineRobot;

	public void init_offline_robot() { Send(0, m => { }); }
	public void set_offline_robot_buyhp(bool on) { Send(1, m => m.offline_robot_buyhp = on ? 1 : 0); }
	public void set_offline_robot_pick_qual(List<uint> qual) { Send(2, m => m.offline_robot_pick_qual = qual); }
	public void set_offline_robot_respawn(bool on) { Send(3, m => m.offline_robot_respawn = on ? 1 : 0); }
	public void set_offline_robot_sale(bool on) { Send(4, m => m.offline_robot_sale = on ? 1 : 0); }
	public void set_is_offline_robot(bool on) { Send(5, m => m.is_offline_robot = on ? 1 : 0); }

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
