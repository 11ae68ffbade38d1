// The game's data-store registry: creates the stores and registers their server handlers.
using NetSocket.Request;

public static class GameDataManager
{
	public static MailData mailData;
	public static CardData cardData;
	public static SystemData systemData;
	public static PlayerFunData playerFunData;
	public static BuddyData buddyData;
	public static TeamData teamData;
	public static LevelData levelData;
	public static WorldBossData worldboss;
	public static TradeData tradeData;
	public static ClanData clanData;
	public static ItemData itemData;
	public static ForgeData forgeData;
	public static SkillData skillData;
	public static MissionData missionData;
	public static RmissionData rmissionData;
	public static EducationData educationData;

	public static RankData rankData;
	public static GeneralData generalData;
	public static PlayerEnterData playerEnterData;
	public static AwardData awardData;
	public static VipInfoData vipInfoData;
	public static ArenaData arenaData;
	public static ActivityData activityData;
	public static NewActivityData newActivityData;
	public static LGUINewKfActivityData lguiNewKfActivityData;
	public static MarryData marryData;

	public static void Init()
	{
		activityData = new ActivityData();
		newActivityData = new NewActivityData();
		lguiNewKfActivityData = new LGUINewKfActivityData();
		NetworkManager.Register<s2c_get_ract_res>(activityData.GetActivityRes);
		NetworkManager.Register<s2c_ply_msg>(activityData.RecKillMonData);
		NetworkManager.Register<s2c_olarena_ladder>(m =>
		{
			switch ((olarenasub_op)m.tp)
			{
				case olarenasub_op.olarenasub_op_get_ladder_info: activityData.refreshChallengePlayerInfo(m); break;
				case olarenasub_op.olarenasub_op_get_self_info: activityData.refreshSelfInfo(m); break;
				case olarenasub_op.olarenasub_op_charge_pvp_cnt: activityData.refreshMaxChallengeTimesMsg(m); break;
				case olarenasub_op.olarenasub_op_self_log: activityData.ManageChallengeLogs(m); break;
				case olarenasub_op.olarenasub_op_get_award: activityData.IsGetAwards(m); break;
			}
		});
		rankData = new RankData();
		NetworkManager.Register<s2c_get_rank_info_res>(rankData.onRankInfo);
		NetworkManager.Register<s2c_olarena_ladder>(rankData.onOlarenaLadder);
		arenaData = new ArenaData();
		NetworkManager.Register<s2c_arena>(arenaData.onArena);
		NetworkManager.Register<s2c_week_arena_list>(arenaData.onWeekArenaList);
		awardData = new AwardData();
		NetworkManager.Register<s2c_award_res>(awardData.onAward);
		vipInfoData = new VipInfoData();
		generalData = new GeneralData();
		playerEnterData = new PlayerEnterData();
		NetworkManager.Register<s2c_lvl_cnt_info>(playerEnterData.onLvlCnt);
		NetworkManager.Register<s2c_set_pk_state_res>(d => generalData.PKStateChange(d.pk_state));
		NetworkManager.Register<s2c_get_conf_res>(d => generalData.SetClientConf(d.quickbar));
		mailData = new MailData();
		cardData = new CardData();
		systemData = new SystemData();
		playerFunData = new PlayerFunData();
		buddyData = new BuddyData();
		teamData = new TeamData();
		NetworkManager.Register<s2c_team_confirm>(teamData.onTeamConfirm);
		NetworkManager.Register<s2c_create_team_res>(teamData.onCreateTeamRes);
		NetworkManager.Register<s2c_lvl_err_msg>(teamData.onLvlErrMsg);
		levelData = new LevelData();
		NetworkManager.Register<s2c_create_lvl_res>(levelData.onCreateLvl);
		NetworkManager.Register<s2c_lvlshare>(levelData.onLvlShare);
		NetworkManager.Register<s2c_bsserver_msg_res>(levelData.onBsBoss);
		NetworkManager.Register<s2c_check_in_lvl_res>(d => { if (d.matched) GUIManager.crossServiceHall.OnArenaMetched(d); else GUIManager.crossServiceHall.OnArenaMetch(d); });
		worldboss = new WorldBossData();
		tradeData = new TradeData();
		NetworkManager.Register<s2c_trade_req>(tradeData.onTradeReq);
		NetworkManager.Register<s2c_trade_add_itm>(tradeData.onTradeAddItm);
		NetworkManager.Register<s2c_trade_rmv_itm>(tradeData.onTradeRmvItm);
		NetworkManager.Register<s2c_trade_start>(tradeData.onTradeStart);
		NetworkManager.Register<s2c_trade_lock>(tradeData.onTradeLock);
		NetworkManager.Register<s2c_trade_done>(tradeData.onTradeDone);
		NetworkManager.Register<s2c_cancel_trade>(tradeData.onCancelTrade);
		clanData = new ClanData();
		NetworkManager.Register<s2c_clan_members>(clanData.onClanMembers);
		NetworkManager.Register<s2c_ply_msg>(clanData.onPlyMsg);
		itemData = new ItemData();
		marryData = new MarryData();
		NetworkManager.Register<s2c_marry_res>(marryData.onMarryRes);
		forgeData = new ForgeData();
		NetworkManager.Register<s2c_eqp_list>(forgeData.onEqpList);
		NetworkManager.Register<s2c_eqp_forge_res>(forgeData.onEqpForgeRes);
		NetworkManager.Register<s2c_role_info>(PlayerManager.Instance.onRoleInfo);
		NetworkManager.Register<s2c_role_info>(d => PlayerManager.Instance.EnterWorld());
		NetworkManager.Register<s2c_bag_list>(PlayerManager.bagPacks.onBagList);
		NetworkManager.Register<s2c_buy_itm_res>(PlayerManager.bagPacks.onBuyItmRes);
		skillData = new SkillData();
		missionData = new MissionData();
		rmissionData = new RmissionData();
		NetworkManager.Register<s2c_ply_msg>(missionData.onPlyMsg);
		NetworkManager.Register<s2c_accepted_mis>(missionData.onAccepted);
		NetworkManager.Register<s2c_rmis_info>(rmissionData.onRmisInfo);
		NetworkManager.Register<s2c_skill_list>(skillData.onSkillList);
		educationData = new EducationData();
		NetworkManager.Register<s2c_edu_list>(educationData.onEduList);
		NetworkManager.Register<s2c_get_lvlmis_res>(levelData.onLvlmis);
		NetworkManager.Register<s2c_itm_merge_res>(itemData.onItmMerge);
		NetworkManager.Register<s2c_mail_list>(mailData.onMailList);
		NetworkManager.Register<s2c_get_mail>(mailData.onGetMail);
		NetworkManager.Register<s2c_get_mail_item>(mailData.onGetMailItem);
		NetworkManager.Register<s2c_del_mail>(mailData.onDelMail);
		NetworkManager.Register<s2c_get_card_awd>(cardData.onGetCardAwd);
		NetworkManager.Register<s2c_cards>(cardData.onCards);
		NetworkManager.Register<s2c_line_info_res>(systemData.onLineInfo);
		NetworkManager.Register<s2c_ply_msg>(playerFunData.onPlyMsg);
		NetworkManager.Register<s2c_ply_msg>(playerFunData.onInvestMsg);
		NetworkManager.Register<s2c_buddy_list>(buddyData.onBuddyList);
		NetworkManager.Register<s2c_add_buddy>(buddyData.onAddBuddy);
		NetworkManager.Register<s2c_rmv_buddy>(buddyData.onRmvBuddy);
		NetworkManager.Register<s2c_recommend_buddy>(buddyData.onRecommendBuddy);
		NetworkManager.Register<s2c_online_buddy>(buddyData.onOnlineBuddy);
		NetworkManager.Register<s2c_team_info>(teamData.onTeamInfo);
		NetworkManager.Register<s2c_team_join_reqs>(teamData.onTeamJoinReqs);
		NetworkManager.Register<s2c_enter_lvl_res>(levelData.onEnterLvl);
		NetworkManager.Register<s2c_enter_lvl_res>(levelData.onShowGuide);
		NetworkManager.Register<s2c_ply_msg>(levelData.onPlyMsg);
		NetworkManager.Register<s2c_ply_msg>(playerFunData.onBossHurt);
		NetworkManager.Register<s2c_monster_enter_zone>(levelData.onMonsterEnterZone);
		NetworkManager.Register<s2c_monster_enter_zone>(MonsterManager.Instance.OnMonsterEnter);
		NetworkManager.Register<s2c_monster_leave_zone>(MonsterManager.Instance.OnMonsterLeave);
		NetworkManager.Register<s2c_monster_respawn>(MonsterManager.Instance.OnMonsterRespawn);
		NetworkManager.Register<s2c_lvl_pvpinfo_board_res>(levelData.onLvlPvpinfoBoard);
		NetworkManager.Register<s2c_lvl_fin>(levelData.onLvlFin);
		NetworkManager.Register<s2c_wrdboss_respawntm_res>(worldboss.onWrdbossRespawntm);
		NetworkManager.Register<s2c_get_dbmkt_itm_res>(itemData.onDbmktItm);
		RemotePlayerManager rpm = RemotePlayerManager.Instance;
		NetworkManager.Register<s2c_player_enter_zone>(rpm.RemotePlayerEnter);
		NetworkManager.Register<s2c_player_show_info>(rpm.AddRemotePlayer);
		NetworkManager.Register<s2c_move>(rpm.HandleRemotePlayerMove);
		NetworkManager.Register<s2c_stop>(rpm.HandleRemoteStopMove);
		NetworkManager.Register<s2c_other_eqp_change>(rpm.OnOtherEquipChange);
		NetworkManager.Register<s2c_attchange>(rpm.UpdateHpValues);
		NetworkManager.Register<s2c_attchange>(PlayerManager.Instance.OnAttChange);
		NetworkManager.Register<s2c_respawn>(PlayerManager.Instance.OnRespawn);
		NetworkManager.Register<s2c_single_skill_res>(rpm.HandleSkillUnderAttck);
		NetworkManager.Register<s2c_single_skill_res>(PlayerManager.Instance.OnSkillHit);
		NetworkManager.Register<s2c_query_ply_info_res>(rpm.on_query_ply_info_res);
		NetworkManager.Register<s2c_get_user_cid_res>(rpm.on_get_user_cid_res);
		NetworkManager.Register<s2c_player_leave_zone>(d => d.iidary.ForEach(rpm.OnRemotePlayerLeave));
		NetworkManager.Register<s2c_player_respawn>(rpm.RemotePlayerRelive);
		NetworkManager.Register<s2c_change_map>(rpm.OnChangeMap);
		NetworkManager.Register<s2c_cast_skill>(d => rpm.HandleCastSkill(d.frm_iid, d.to_iid, d.skid, d.hp, d.jump, d.fly, d.telep, d.x, d.y));
	}
}
