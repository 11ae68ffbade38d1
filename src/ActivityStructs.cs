// The activity protocol's payload structs (reward targets, spending ladders, card groups) named by the activity stores and pads.
using System.Collections.Generic;

public class awdacts
{
	public uint id;
	public List<tar> tar;
}

public class ybract
{
	public uint ractid;
	public uint self_idx;
	public int self_ybs = -9999999;
	public bool gotawd;
	public List<top> _rnkary = new List<top>();
	public List<first_mode> finAwdState;
	public List<first_mode> encAwdState;
}

public class top
{
	public string name;
	public int val;
}

public class msg_cards
{
	public uint tp;
	public int btn_state;
	public int st;
	public int num;
	public int funcpar;
	public string lasttm;
	public List<string> cards = new List<string>();
	public List<msg_itm> awd = new List<msg_itm>();
}

public class msg_tpawds
{
	public uint tp;
	public List<msg_itm> itm = new List<msg_itm>();
}

public class msg_noretbndyb
{
	public uint level;
	public int bndyb;
}

public enum ract_type
{
	ract_type_rank_get_info = 1,
	ract_type_rank_get_awd,
	ract_type_awds_get_info,
	ract_type_awds_get_awd,
	ract_type_ybract_get_info,
	ract_type_ybract_get_awd,
	ract_type_yb_admire,
	ract_type_snp_league_bes_comb,
	ract_type_snp_rank,
	ract_type_consume_yb,
	ract_type_consume_yb_cs,
	ract_type_shopping_get_info,	// the gift boxes of a shopping event: awdacts [{id, tar: [{tid = box, selfgot = bought}]}]
}

public enum olarenasub_op
{
	olarenasub_op_get_ladder_info = 1,
	olarenasub_op_get_self_info,
	olarenasub_op_charge_pvp_cnt,
	olarenasub_op_clear_dano_cd,
	olarenasub_op_self_log,
	olarenasub_op_get_award,
}

public enum ActPageType
{
	DayOptional = 7,
	TimeLimit = 8,
	Special = 9,
}

public enum Dialog_Time_State
{
	IN_CAN_JOIN_TIME = 1,
	IN_NOTCAN_JOIN_TIME,
	OUT_TIME,
}
