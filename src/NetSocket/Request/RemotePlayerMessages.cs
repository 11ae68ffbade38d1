// The other-players protocol messages (who is in the zone, their moves and hits, player info and name lookups).
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cross;
using UnityEngine;

namespace NetSocket
{
	public class PlayerRespawnInfo
	{
		public uint iid;
		public uint hp;
		public int shield;
		public int x;
		public int y;
	}

	public class msg_state_par
	{
		public uint id;
		public long start_tm;
	}

	// A flag sent as a Variant goes over the wire as a JSON bool.
	public class VariantFlagJson : JsonConverter<Variant>
	{
		public override Variant Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o)
		{
			return r.TokenType == JsonTokenType.Number ? r.GetDouble() != 0 : r.GetBoolean();
		}

		public override void Write(Utf8JsonWriter w, Variant v, JsonSerializerOptions o) { w.WriteBooleanValue(v._bool); }
	}
}

namespace NetSocket.Request
{
	public class msg_jump { }
	public class msg_fly { }
	public class msg_telep { }

	public class msg_hpchange
	{
		public int hpadd;
		public uint frm_iid;
		public uint sid;
		public bool die;
	}

	/// <summary>Where a player stands in the zone; rev changes when its full info changes.</summary>
	public class RemotePlayerEnter
	{
		public uint iid;
		public uint cid;
		public uint rev;
		public int x;
		public int y;
		public uint face;
		public uint speed;
		public bool isdie;
		public bool invisible;
		public bool ghost;
		public bool in_pczone;
		public uint lvlsideid;
		public uint hp;
		public uint max_hp;
		public uint max_dp;
		public uint mlmisid;
		public uint follow;
		public List<msg_state_par> states;
	}

	/// <summary>A player's full show info; the zone fields are copied from its enter record.</summary>
	public class RemotePlayerInfo
	{
		public uint iid;
		public uint cid;
		public uint rev;
		public string name;
		public uint carr;
		public uint sex;
		public uint camp;
		public uint level;
		public Vector3 pos;
		public uint _speed;
		public uint face;
		public bool isdie;
		public bool invisible;
		public bool ghost;
		public bool in_pczone;
		public uint lvlsideid;
		public int hp;
		public int max_hp;
		public int max_dp;
		public uint mlmisid;
		public uint follow;
		public List<msg_state_par> states;
	}

	public class s2c_player_enter_zone
	{
		public List<RemotePlayerEnter> pary;
	}

	/// <summary>The player goes to another map.</summary>
	public class s2c_change_map
	{
		public uint map;
	}

	/// <summary>The client asks the server to move the player to another map (answered by s2c_change_map).</summary>
	public class c2s_change_map
	{
		public uint map;
	}

	/// <summary>Players who left the zone, by iid.</summary>
	public class s2c_player_leave_zone
	{
		public List<uint> iidary;
	}

	/// <summary>A player respawns.</summary>
	public class s2c_player_respawn : PlayerRespawnInfo { }

	/// <summary>A player casts skid at to_iid (0: at the ground point x, y).</summary>
	public class s2c_cast_skill
	{
		public uint frm_iid;
		public uint to_iid;
		public uint skid;
		public int hp;
		public msg_jump jump;
		public msg_fly fly;
		public msg_telep telep;
		public uint x;
		public uint y;
	}

	public class c2s_get_player_show_info
	{
		public List<uint> cidary;
	}

	public class s2c_player_show_info
	{
		public List<RemotePlayerInfo> pary;
	}

	/// <summary>is_rocker: joystick move straight to to_x/to_y (hundredths); else a path move.</summary>
	public class s2c_move
	{
		public uint iid;
		public bool is_rocker;
		public int to_x;
		public int to_y;
	}

	public class s2c_stop
	{
		public uint iid;
		public int x;
		public int y;
		public uint tm;
	}

	public class s2c_other_eqp_change
	{
		public uint iid;
		public EquipInfo add;
		public EquipInfo rmv;
	}

	public class s2c_attchange
	{
		public uint iid;
		public msg_hpchange hpchange;
		[JsonConverter(typeof(VariantFlagJson))] public Variant in_pczone;
	}

	public class s2c_single_skill_res
	{
		public uint frm_iid;
		public uint to_iid;
		public msg_state_par states;
	}

	/// <summary>tp 1 asks for the equipment too; bslvl asks the cross server; needdb reads the stored record.</summary>
	public class c2s_query_ply_info
	{
		public uint cid;
		public uint tp;
		[JsonConverter(typeof(VariantFlagJson))] public Variant bslvl;
		[JsonConverter(typeof(VariantFlagJson))] public Variant needdb;
	}

	/// <summary>svrid/svrnm are set when the player is on another server.</summary>
	public class s2c_query_ply_info_res
	{
		public uint cid;
		public string name;
		public uint svrid;
		public string svrnm;
		public uint clanid;
		public List<EquipInfo> equip = new List<EquipInfo>();
		public int marryid;
		public uint sex;
		public uint carr;
		public msg_edu edu_equip;
		public msg_edu edu_weapon;
		public uint camp;
		public uint combpt;
	}

	/// <summary>ol: only online players.</summary>
	public class c2s_get_user_cid
	{
		public string name;
		public bool ol;
		public uint func;
	}

	/// <summary>cid 0: no player of that name.</summary>
	public class s2c_get_user_cid_res
	{
		public string name;
		public uint cid;
	}

	// A stop at x, y (hundredths) at the server time tm.
	public class c2s_stop
	{
		public uint x;
		public uint y;
		public uint face;
		public uint tm;
	}

	/// <summary>The local player comes back to life.</summary>
	public class s2c_respawn : PlayerRespawnInfo { }

	public class c2s_respawn
	{
		public int tp;
		public int useitm;
	}
}
