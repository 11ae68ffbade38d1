// The arena award store (GameDataManager.awardData): the weekly honour and win-streak awards, and the claims.
using NetSocket.Request;

public class AwardData
{
	s2c_award_res cwin;

	// tp is the c2s_award tp answered: 1 the award info (weekly honour and place, and the streak), 2 a streak claim, 3 a grade claim.
	public void onAward(s2c_award_res data)
	{
		if (data.tp <= 2) cwin = data;
		if (data.tp <= 1) GUIManager.crossServiceHall.SetWeekArenaList(data);
		GUIManager.crossServiceHall.refreshArenaUI();
	}

	public s2c_award_res Get_cwin() { return cwin; }

	// tp 1: the cross-war award info; 2: claim the streak target id; 3: claim the grade award id.
	public void GetCrossWarrAward() { NetworkManager.ClientHandle.Send(new c2s_award { tp = 1 }); }
	public void FetchArenaCwinAwd(uint ccnt) { NetworkManager.ClientHandle.Send(new c2s_award { tp = 2, id = ccnt }); }
	public void GetArenaGradeAwd(uint id) { NetworkManager.ClientHandle.Send(new c2s_award { tp = 3, id = id }); }
}
