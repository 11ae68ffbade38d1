/*
 * Holds general client settings. It sends PK-state change requests to the server only after level
 * and map lock rules allow them, and applies a confirmed PK state to the character and the main
 * panel. It also caches the quickbar list. The list starts null; reading it then sends a fetch
 * request, and SetClientConf stores the reply and passes it on to PlayerManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;
using NetSocket;
using NetSocket.Request;

public class GeneralData
{
	public List<msg_quickbar> _clientConf;

	public GeneralData()
	{
	}

	/// <summary>
	/// 发送设置PK状态
	/// </summary>
	/// <param name="state">PK状态</param>
	public void SendPKState(uint state, uint tp = 1)
	{
		if (CanChangePkState(state))
		{
			c2s_set_pk_state mc_set_pk_state = new c2s_set_pk_state();
			mc_set_pk_state.tp = tp;
			mc_set_pk_state.pk_state = state;
			NetworkManager.ClientHandle.Send(mc_set_pk_state);
		}
	}

    protected bool CanChangePkState(uint state)
    {
        uint mapid = MapManager.Instance.currentId;
        Cross.Variant allConf = LoadConfigManager.clientGeneralConfig.GetMultiLvlConf(GameDataManager.levelData.current_lvl, (int)PlayerManager.characterInfo.camp);
        // Any state is allowed when there is no config for this level and camp, or when its "lock"
        // flag is absent or false.
        if (allConf == null || !allConf.ContainsKey("lock") || !allConf["lock"]._bool)
        {
            return true;
        }
        Cross.Variant mapConf = null;
        if (allConf != null && allConf.ContainsKey("camp"))
        {
            // Finds the entry for the player's camp whose mapid matches the current map. If none
            // matches, mapConf stays null.
            Cross.Variant confList = allConf["camp"][(int)PlayerManager.characterInfo.camp];
            for( int i = 0; i < confList["diff"]._arr.Count; ++i)
            {
                if (confList["diff"][i]["mapid"]._uint == mapid)
                {
                    mapConf = confList["diff"][i];
                    break;
                }
            }
        }
        // Inside a level, a locked config with a "pkstate" key accepts only that exact state.
        if (GameDataManager.levelData.in_level)
        {
            if (allConf != null && allConf.ContainsKey("pkstate") && state != allConf["pkstate"]._uint)
            {
                return false;
            }
        }
        // If no map entry exists or it is unlocked, the level check above is the only rule.
        if (mapConf == null || !mapConf.ContainsKey("lock") || !mapConf["lock"]._bool)
        {
            return true;
        }
        if (mapConf != null)
        {
            if (GameDataManager.levelData.in_level)
            {
                if (mapConf.ContainsKey("pkstate") && state != mapConf["pkstate"]._uint)
                {
                    return false;
                }
            }
        }
        return true;
    }
    public void PKStateChange(uint pk_state)
    {
        PlayerManager.characterInfo.SetPKState(pk_state);
        GUIManager.MainGUIPanel.ChangePk((int)pk_state);
    }


    public void SetClientConf( List<msg_quickbar> data )
    {
        _clientConf = data;
        PlayerManager.Instance.setClientConfig(_clientConf);
    }

    public List<msg_quickbar> getClientConf()
    {
        if (_clientConf == null)
        {
            // The first call returns null. Callers get the list only after the server reply
            // reaches SetClientConf.
            c2s_get_conf mc_get_conf = new c2s_get_conf();
            NetworkManager.ClientHandle.Send(mc_get_conf);
        }

        return _clientConf;
    }

    public void SendSaveQuickbar(List<msg_quickbar> quickBarData)
    {
        c2s_commit_conf send = new c2s_commit_conf();
        send.quickbar = quickBarData;
        NetworkManager.ClientHandle.Send(send);
    }
}
