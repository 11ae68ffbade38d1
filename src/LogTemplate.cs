/*
 * Fills one arena log row. SetValue ignores null, stores the log and calls UpData, which toggles
 * the win and lose markers, writes the message and shows the elapsed time. SetMsg reads the stored
 * field, so it only works after SetValue.
 */
using UnityEngine;
using NetSocket;

public class LogTemplate : MonoBehaviour {
    public GameObject win;
    public GameObject lose;
    public UILabel msg;
    public UILabel time;
    msg_olarena_logs log;
    void Start () 
    {
	
	}
	

    public void SetValue(msg_olarena_logs log)
    {
        if (log == null)
        {
            return;
        }
        this.log = log;
        UpData(log);
    }

    public void UpData(msg_olarena_logs log)
    {
        SetWin(log.is_win);
        // The message comes from the stored log, not the argument, so calling UpData with a
        // different log mixes the two.
        SetMsg();
        SetTime(log.tm);
    }

    public void SetWin(bool bl)
    {
        win.gameObject.SetActive(bl);
        lose.gameObject.SetActive(!bl);
    }

    public void SetMsg()
    {
        string str = string.Empty;
        // Each attack and win combination picks its own language key; the two that show a rank
        // insert rank_new + 1, making the zero-based rank one-based.
        if (log.is_attack && log.is_win)
        {
            string p1 = log.enemy_name;
            str = SystemManager.database.GetLanguagePark("activity_colosseum", "player_win_logs");
            str = DebugTrace.Printf(str, new string[] { p1, (log.rank_new + 1).ToString() });
        }
        else if (log.is_attack && !log.is_win)
        {
            string p1 = log.enemy_name;
            str = SystemManager.database.GetLanguagePark("activity_colosseum", "player_fail_logs");
            str = DebugTrace.Printf(str, new string[] { p1 });
        }
        else if (!log.is_attack && log.is_win)
        {
            str = SystemManager.database.GetLanguagePark("activity_colosseum", "challenger_fail_logs");
            str = DebugTrace.Printf(str, new string[] { log.enemy_name });
        }
        else if (!log.is_attack && !log.is_win)
        {
            str = SystemManager.database.GetLanguagePark("activity_colosseum", "challenger_win_logs");
            str = DebugTrace.Printf(str, new string[] { log.enemy_name, (log.rank_new + 1).ToString() });
        }
        msg.text = str;
    }

    public void SetTime(uint time)
    {
        // Server time divided by 1000 is compared with log.tm, and the gap becomes whole minutes
        // t.
        var now_long = Connection.cur_server_tm/1000;
        int t = (int)((now_long - time)/60);

            var h = t/60;
            var d = h/24;
            var mon = d/30;
            var year = d/365;
            string msg = string.Empty;
            // Units step up from t: minutes, hours below 24, days below one 30-day month, months,
            // then 365-day years. Example: a gap of 7500 gives t 125 and h 2, shown as 2 plus
            // time3.
            if(t < 1)
            {
                 msg =  SystemManager.database.GetLanguagePark("newpanel", "time1");
            }
            else if (h < 1)
            {
                 msg =  t + SystemManager.database.GetLanguagePark("newpanel", "time2");
            }
            else if(h < 24)
            {
                 msg =  h + SystemManager.database.GetLanguagePark("newpanel", "time3");
            }
            else if (mon < 1)
            {
                 msg =  d + SystemManager.database.GetLanguagePark("newpanel", "time4");
            }
            else if (year < 1)
            {
                // d from 360 to 364 gives mon 12 and year 0, so those gaps still show months.
                msg =  mon + SystemManager.database.GetLanguagePark("newpanel", "time5");
            }
            else
            {
                 msg =  year + SystemManager.database.GetLanguagePark("newpanel", "time6");
            }

            this.time.text = msg;
    }
    
        
}
