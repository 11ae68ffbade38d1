// The system jobs: settings and sliders, the server line, the offline robot, account actions, quest travel, task rows, the back key, the update dialog.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SystemJobTests : IDisposable
{
    /// <summary>
    /// Each test gets a fresh fixture, which is disposed after it.
    /// </summary>
    readonly GameFixture g = new GameFixture();

    public void Dispose() { g.Dispose(); }

    /// <summary>
    /// Path prefix of the settings pad; it ends in a slash.
    /// </summary>
    const string Pad = "UI Root/pad_system/";

    [Fact]
    public void DisplayLevelAndSlidersReachTheGame()
    {
        g.Open(open_window_type.SystemPanel);
        // ShowLevel3 sets the display level to 3.
        g.Click(Pad + "ShowLevel3");
        Assert.Equal(3, GameManager.Instance.showLevel);
        // The music slider's 0.3 reaches the audio volume and is saved to PlayerPrefs as the
        // string "0.3". A value of 0.4 on ShowPlayerNum reads as a player cap of 10.
        g.Slide(Pad + "musicValue", 0.3f);
        g.Slide(Pad + "autoHpValue", 0.4f);
        g.Slide(Pad + "ShowPlayerNum", 0.4f);
        Assert.Equal(0.3f, GameManager.audioManager.MusicVolume);
        Assert.Equal(0.4f, GameDataManager.systemData.autoHp);
        Assert.Equal(10, GameManager.Instance.maxShowPlayerNum);
        Assert.Equal("0.3", PlayerPrefs.GetString("musicValue"));
    }

    [Fact]
    public void LineChooserOpensHiddenRefusesCloseAndTakesAnyRow()
    {
        g.Open(open_window_type.SystemPanel);
        // Line info alone does not show the chooser: it stays empty until opened through
        // PanelAfk/BtnLine.
        g.Send("s2c_line_info_res", "{\"nor_line\":3,\"line_busy\":[0,1,2]}");
        Assert.Equal("", g.Dump(Pad + "PanelChose"));
        g.Click(Pad + "BtnAfk");
        g.Click(Pad + "PanelAfk/BtnLine");
        Assert.Contains("line_busy_2", g.Dump(Pad + "ChoselineParent"));
        // While the chooser is open, BtnClose leaves the pad shown.
        g.Click(Pad + "BtnClose");
        Assert.True(GUIManager.SystemPanel.IsShow());
        g.Click(Pad + "ChoselineParent/template_chose(Clone)#2");
        g.Click(Pad + "PanelChose/BtnSure");
        Assert.Contains("Line 2", g.Dump(Pad + "lineText"));
        Assert.Equal(1, GameDataManager.systemData._autoData["autoMap"]._int);
        Assert.Equal("1", PlayerPrefs.GetString("autoMap"));
    }

    [Fact]
    public void OfflineRobotSavesThePicksAtLevel40AndAnswersABadListWithoutSwitchingOn()
    {
        g.Send("s2c_role_info", "{\"level\":40}");
        g.Open(open_window_type.SystemPanel);
        g.Click(Pad + "OffLineAfk");
        // offline_time is in seconds: 7500 s is 2 h 5 min and shows as 2 h, and 300 s shows as 5
        // min.
        g.Send("s2c_ply_msg", "{\"tp\":60,\"offline_robot_pick_qual\":[3,0,5,0,2,0,16,0],\"offline_time\":7500}");
        Assert.Contains("2 h", g.Dump(Pad + "TimeLabel"));
        // Ticking autoPickPurpleEqp turns the second pick entry from 0 to 4 in the saved list.
        g.Click(Pad + "PanelOffLine/autoPickPurpleEqp");
        g.Click(Pad + "FightToggle");
        g.Click(Pad + "SetOptionBtn");
        Assert.Contains("\"offline_robot_pick_qual\":[3,4,5,0,2,0,16,0]", string.Join("\n", g.Requests));
        // A list of two entries instead of eight is answered with a full eight-entry list, and the
        // robot is not switched on.
        g.Send("s2c_ply_msg", "{\"tp\":60,\"offline_robot_pick_qual\":[3,4],\"offline_time\":300}");
        Assert.Contains("5 min", g.Dump(Pad + "TimeLabel"));
        Assert.Contains("[0,0,5,0,2,32,0,0]", string.Join("\n", g.Requests));
        Assert.DoesNotContain("\"is_offline_robot\":1", string.Join("\n", g.Requests));
    }

    [Fact]
    public void RenameNeedsVipAndChangeRoleShowsTheRoleModel()
    {
        // carr 1 and sex 1 select the role_1_1 model that Change Role loads.
        g.Send("s2c_role_info", "{\"carr\":1,\"sex\":1,\"clothing\":6001,\"weapon_right_\":6002}");
        g.Open(open_window_type.SystemPanel);
        g.Click(Pad + "BtnSystem");
        // Without VIP, rename raises a tip whose OK opens the shop on tab 3.
        g.Click(Pad + "PanelSystem/BtnChangeName");
        Assert.Contains("Only VIP players", g.Dump("UI Root/UIToolTipManager"));
        g.Click("UI Root/UIToolTipManager/SystemTip/OK");
        Assert.Contains("3 toggle=true", g.Dump("UI Root/ShopPanel/tabs"));
        // With isVip set, rename sends the new name, and the pad shows it once role info echoes it
        // back.
        g.Send("s2c_role_info", "{\"isVip\":true}");
        g.Click(Pad + "PanelSystem/BtnChangeName");
        g.Type("UI Root/ChangeNamePanel/nameInput", "Bob");
        g.Click("UI Root/ChangeNamePanel/BtnOK");
        Assert.Equal("{\"name\":\"Bob\"}", g.WaitFor("c2s_change_name"));
        g.Send("s2c_role_info", "{\"name\":\"Bob\"}");
        Assert.Contains("Bob", g.Dump(Pad + "characterName"));
        g.Click(Pad + "BtnAnimal");
        Assert.False(pad_system.animal);
        g.Click(Pad + "BtnAfk");
        g.Click(Pad + "PanelAfk/BtnBuy");
        Assert.Contains("Buy Revival Stone x1 for 10 ingots?", g.Dump("UI Root/UIToolTipManager/SystemTip"));
        g.Click(Pad + "BtnSystem");
        // Change Role loads the role model with the cloth at its root, the wing under Spine1 and
        // the weapon under Prop1, and closes the pad.
        g.Click(Pad + "PanelSystem/BtnChangeRole");
        string model = g.Dump("UI Root/Loading/role_1_1(Clone)");
        Assert.Contains("\n  cloth_2101", model);
        Assert.Contains("Bip001 Spine1\n    wing_3101", model);
        Assert.Contains("Bip001 Prop1\n    weapon_2201", model);
        Assert.False(GUIManager.SystemPanel.IsShow());
    }

    [Fact]
    public void TaskRowsOpenTheirViewAndTheTravelTipMovesThePlayerToTheNpc()
    {
        g.Send("s2c_role_info", "{\"iid\":5,\"cid\":5,\"carr\":1,\"sex\":1,\"hp\":1000,\"map\":10}");
        // There are three accepted missions. The rows include Visit the Elder and no Clan Task
        // row, and the second row switches the view to rmis.
        g.Send("s2c_accepted_mis", "{\"ids\":[1001,1002,1003]}");
        g.Open(open_window_type.TaskPanel);
        string rows = g.Dump("UI Root/TaskPanel/lineParent");
        Assert.Contains("Visit the Elder", rows);
        Assert.DoesNotContain("Clan Task", rows);
        g.Click("UI Root/TaskPanel/lineParent/template_mis_line(Clone)#2");
        Assert.Equal("rmis", GUIManager.TaskPanel.view);
        g.Click("UI Root/TaskPanel/lineParent/template_mis_line(Clone)");
        Assert.Contains("Visit the Elder", g.Dump("UI Root/TaskPanel/awardName"));
        // BtnGo raises a travel tip naming the map, and its Sure moves the player to the NPC at
        // (40, 0, 60).
        g.Click("UI Root/TaskPanel/BtnGo");
        Assert.Contains("in Green Valley", g.Dump("UI Root/UIToolTipManager"));
        g.Click("UI Root/UIToolTipManager/UIToolmissonTip(Clone)/BtnSure");
        Assert.Equal(new Vector3(40, 0, 60), PlayerManager.Instance.PlayerController.transform.position);
    }

    [Fact]
    public void BackKeyClosesEveryOpenPadThenAsksToQuit()
    {
        g.Open(open_window_type.SystemPanel);
        g.Open(open_window_type.FriendPanel);
        g.Open(open_window_type.MailPanel);
        // One back press closes all three open pads.
        g.Key(KeyCode.Escape);
        Assert.Empty(PadBase.activePadBaseList);
        // With no pad open, back raises the quit box. Cancel hides it, and after it is raised
        // again, OK raises Application.quitting.
        g.Key(KeyCode.Escape);
        Assert.Contains("Leave the game?", g.Dump("UI Root/exit_control(Clone)/toolbox"));
        g.Click("UI Root/exit_control(Clone)/toolbox/BtnCancel");
        Assert.Equal("", g.Dump("UI Root/exit_control(Clone)/toolbox"));
        g.Key(KeyCode.Escape);
        Assert.Contains("Leave the game?", g.Dump("UI Root/exit_control(Clone)/toolbox"));
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        g.Click("UI Root/exit_control(Clone)/toolbox/BtnOK");
        // The handler is removed right after the click, because Application.quitting is static and
        // would outlive the test.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void AFailedConnectShowsTheNetworkErrorAgainUntilItsRetryConnects()
    {
        // Keeps the port, stops the server and starts a new SystemManager on that port, so the
        // first connect fails.
        int port = g.Server.Port;
        g.Server.Dispose();
        NetworkManager.Close();
        EngineHost.Reset();
        SystemManager.serverPort = port;
        new GameObject("SystemManager").AddComponent<SystemManager>();
        g.Frames();
        Assert.Contains("go_root", g.Dump("UI Root/ConfirmDialogUpdate"));
        Assert.Contains("重试", g.Dump("UI Root/ConfirmDialogUpdate/lbl_confirmButton"));
        // A retry with no server still fails and shows the dialog again.
        g.Click("UI Root/ConfirmDialogUpdate/btn_confirm");
        Assert.Contains("go_root", g.Dump("UI Root/ConfirmDialogUpdate"));
        // A server on the same port lets the next retry connect, clears the dialog and receives
        // the line info request. The using declaration disposes that server at the end of the
        // test.
        using var server = new GameServer(port, TextWriter.Null);
        g.Click("UI Root/ConfirmDialogUpdate/btn_confirm");
        Assert.DoesNotContain("go_root", g.Dump("UI Root/ConfirmDialogUpdate"));
        g.Open(open_window_type.SystemPanel);
        Assert.NotNull(server.WaitFor("c2s_get_line_info", TimeSpan.FromSeconds(5)));
    }
}
