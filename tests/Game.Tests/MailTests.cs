// The mailbox job: the server's mail list, reading a mail, claiming and deleting, driven through mailPanel.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit creates a fresh instance and GameFixture for each test, disposed by Dispose.
/// </summary>
public class MailTests : IDisposable
{
    readonly GameFixture g = new GameFixture();
    /// <summary>
    /// Local wall-clock seconds, used for mail tm values, not the server clock.
    /// </summary>
    static readonly long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    // Mail 1 (3 days old, unread, with attachments), mail 2 (read, none) and a month-card mail (tp 5).
    static readonly string list = "{\"mails\":[" +
        "{\"id\":1,\"tm\":" + (now - 3 * 86400) + ",\"title\":\"offlinetime\",\"itms_cnt\":2}," +
        "{\"id\":2,\"tm\":" + now + ",\"title\":\"getybitem_1\",\"flag\":1}," +
        "{\"id\":100005,\"tp\":5,\"tm\":" + now + ",\"title\":\"card\",\"msg\":\"Month card reward\",\"itms_cnt\":1,\"itm\":{\"bndyb\":50}}]}";

    public void Dispose() { g.Dispose(); }

    mailPanel Pad { get { return GUIManager.MailPanel; } }

    /// <summary>
    /// The list is sent before the panel opens, so the rows are filled from the mail data already
    /// held.
    /// </summary>
    void OpenWith(string mails)
    {
        g.Send("s2c_mail_list", mails);
        g.Open(open_window_type.MailPanel);
    }

    /// <summary>
    /// Clicks the row object for mail id directly, then runs frames so the request and selection
    /// settle before asserting.
    /// </summary>
    void Select(uint id)
    {
        NGUIHost.Click(Pad.mailList[id].gameObject);
        g.Frames();
    }

    void Confirm() { g.Click("UI Root/UIToolTipManager/SystemTip/OK"); }

    /// <summary>
    /// True while the row's attachment icon is shown.
    /// </summary>
    bool Clip(uint id) { return Pad.mailList[id].icon.gameObject.activeSelf; }

    /// <summary>
    /// Text of the short pop tip, which refusals use instead of the system dialog.
    /// </summary>
    string Tip() { return EngineHost.FindPath("UI Root/UIToolTipManager/PopTip").GetComponent<UILabel>().text; }

    [Fact]
    public void ListFillsOneRowPerMail()
    {
        OpenWith(list);
        Assert.Equal(new uint[] { 1, 2, 100005 }, Pad.mailList.Keys.OrderBy(k => k));
        // Mail 1 is 3 days old and shows 7 days left.
        Assert.Equal("7 days left", Pad.mailList[1].dayText.text);
        // Only mail 1 has itms_cnt, so only its row shows the attachment icon.
        Assert.True(Clip(1) && !Clip(2));
        Assert.True(Pad.mailList[1].typeicon.gameObject.activeSelf);
        Assert.Equal("System", Pad.mailList[2].typetext.text);
    }

    [Fact]
    public void MailDotsShowWhileAMailIsUnread()
    {
        OpenWith("{\"mails\":[{\"id\":1,\"tm\":" + now + ",\"title\":\"offlinetime\"}]}");
        // Unread mail lights three red dots: on the mail pad, the friend panel and the system
        // panel.
        GameObject[] dots = { Pad.RedPoint[1], GUIManager.FriendPanel.RedPoint[2], GUIManager.SystemPanel.RedPoint[1] };
        Assert.All(dots, d => Assert.True(d.activeSelf));
        // Reading the only unread mail clears all three dots. Sending the full list again, with
        // unread mail 1, lights them again.
        g.Send("s2c_get_mail", "{\"id\":1,\"tm\":" + now + ",\"title\":\"offlinetime\",\"msg\":\"\"}");
        Assert.All(dots, d => Assert.False(d.activeSelf));
        g.Send("s2c_mail_list", list);
        Assert.All(dots, d => Assert.True(d.activeSelf));
    }

    [Fact]
    public void ClickingRowRequestsMailAndShowsTextAndRewards()
    {
        OpenWith(list);
        Select(1);
        // Selecting a row must request that mail with glbmail 0.
        Assert.Contains("c2s_get_mail {\"id\":1,\"glbmail\":0}", g.Requests);
        // The title key offlinetime is shown as Offline Reward. bndyb fills slot 0 and item 2001
        // slot 1.
        g.Send("s2c_get_mail", "{\"id\":1,\"tm\":" + now + ",\"title\":\"offlinetime\",\"msg\":\"\",\"itm\":{\"bndyb\":20,\"itm\":[{\"id\":2001,\"cnt\":5}]}}");
        Assert.Equal("Offline Reward", Pad.mailTitle.text);
        Assert.Equal("Here is what you earned while offline.", Pad.mailDesc.text);
        Assert.Contains("sprite=icon_bndyb", g.Dump("UI Root/mailPanel/awardItems0"));
        Assert.Contains("label=\"20\"", g.Dump("UI Root/mailPanel/awardItems0"));
        Assert.Contains("sprite=icon_hp", g.Dump("UI Root/mailPanel/awardItems1"));
        // Once the mail is read, its unread type icon is turned off.
        Assert.False(Pad.mailList[1].typeicon.gameObject.activeSelf);
    }

    [Fact]
    public void ClaimOneSendsRequestAndAnswerClearsAttachment()
    {
        OpenWith(list);
        Select(1);
        g.Click("UI Root/mailPanel/right/BtnGet");
        Assert.Equal("{\"id\":1}", g.WaitFor("c2s_get_mail_item"));
        // The attachment icon clears only on the server's confirmation.
        g.Send("s2c_get_mail_item", "{\"id\":1}");
        Assert.False(Clip(1));
    }

    [Fact]
    public void ClaimAllClaimsMailsAndMonthCard()
    {
        OpenWith(list);
        g.Click("UI Root/mailPanel/left/BtnOneKey");
        // Claim-all sends one item claim for mail 1 and the month-card claim by tp 5. Mail 2 has
        // no attachments and gets none.
        Assert.Equal("{\"id\":1}", g.WaitFor("c2s_get_mail_item"));
        Assert.Equal("{\"tp\":5}", g.WaitFor("c2s_get_card_awd"));
        g.Send("s2c_get_mail_item", "{\"id\":1}");
        g.Send("s2c_get_card_awd", "{\"tp\":5}");
        Assert.False(Clip(1) || Clip(100005));
    }

    [Fact]
    public void DeleteOneAsksThenServerAnswerRemovesRow()
    {
        OpenWith(list);
        Select(2);
        g.Click("UI Root/mailPanel/right/BtnDel");
        Confirm();
        Assert.Equal("{\"id\":2}", g.WaitFor("c2s_del_mail"));
        g.Send("s2c_del_mail", "{\"id\":2}");
        Assert.False(Pad.mailList.ContainsKey(2));
        // The row goes and the stored list drops from three mails to two.
        Assert.Equal(2, GameDataManager.mailData._mail_list.Count);
    }

    [Fact]
    public void DeleteAllRemovesMailsWithoutAttachments()
    {
        OpenWith(list);
        g.Click("UI Root/mailPanel/left/BtnOneKey");
        g.Send("s2c_get_mail_item", "{\"id\":1}");
        g.Send("s2c_get_card_awd", "{\"tp\":5}");
        // All attachments are claimed first, so delete-all is not refused.
        g.Click("UI Root/mailPanel/left/BtnDelAll");
        Confirm();
        Assert.Equal("{\"id\":1}", g.WaitFor("c2s_del_mail"));
        // Deletes go out for mails 1 and 2 only. No delete for 100005 is expected, yet the list
        // must end empty and show the no-mail view.
        Assert.Equal("{\"id\":2}", g.WaitFor("c2s_del_mail"));
        g.Send("s2c_del_mail", "{\"id\":1}");
        g.Send("s2c_del_mail", "{\"id\":2}");
        Assert.Empty(Pad.mailList);
        Assert.True(Pad.none.activeSelf);
    }

    [Fact]
    public void DeletingMailsWithAttachmentsIsRefusedWithTip()
    {
        OpenWith("{\"mails\":[{\"id\":1,\"tm\":" + now + ",\"title\":\"offlinetime\",\"itms_cnt\":2}]}");
        Select(1);
        g.Click("UI Root/mailPanel/right/BtnDel");
        // The single delete and delete-all are both refused while attachments remain, and no
        // c2s_del_mail may be sent.
        Assert.Equal("Claim the attachments before deleting this mail.", Tip());
        g.Click("UI Root/mailPanel/left/BtnDelAll");
        Confirm();
        Assert.Equal("Claim the attachments before deleting this mail.", Tip());
        Assert.DoesNotContain(g.Requests, r => r.StartsWith("c2s_del_mail"));
    }

    [Fact]
    public void EmptyListShowsNoMailView()
    {
        OpenWith("{\"mails\":[]}");
        Assert.True(Pad.none.activeSelf);
        // With no mail, both the list and the reader are hidden.
        Assert.False(Pad.left.activeSelf || Pad.right.activeSelf);
    }

    [Fact]
    public void MoreRewardsThanSlotsFillTheSlots()
    {
        OpenWith(list);
        Select(1);
        g.Send("s2c_get_mail", "{\"id\":1,\"tm\":" + now + ",\"title\":\"offlinetime\",\"msg\":\"\",\"itm\":{\"bndyb\":20,\"gld\":30," +
            "\"itm\":[{\"id\":2001,\"cnt\":1},{\"id\":2001,\"cnt\":2},{\"id\":2001,\"cnt\":3},{\"id\":2001,\"cnt\":4},{\"id\":2001,\"cnt\":5},{\"id\":2001,\"cnt\":6},{\"id\":2001,\"cnt\":7}]}}");
        Assert.Equal("Offline Reward", Pad.mailTitle.text);
        // Nine rewards: bndyb in slot 0, gld in slot 1 and the items in order from slot 2. Slot 7
        // holds the sixth item, count 6.
        Assert.Contains("label=\"6\"", g.Dump("UI Root/mailPanel/awardItems7"));
    }
}
