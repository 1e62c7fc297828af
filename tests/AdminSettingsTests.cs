/*
 * Drives the administration pages for dictionary entries, menu columns (MvcSetting), routes,
 * application settings and guestbook replies through create, edit, disable and remove cycles on
 * the signed-in site. Records are located by scraping list pages. RowOf isolates the table row
 * holding a text, and IdInRow pulls an id from a link in that row. Because of this, each test
 * names its records with SiteFixture.Unique so they cannot be confused with seed rows or earlier
 * runs. Tests that alter shared routes, settings or columns restore them in finally blocks, since
 * every class in the "Site" collection works against the same site and database.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

[Collection("Site")]
public class AdminSettingsTests
{
    readonly SiteFixture site;

    public AdminSettingsTests(SiteFixture site)
    {
        this.site = site;
    }

    /// <summary>The id in the first link to `action?id=` in the table row that holds the text.</summary>
    internal static string IdInRow(string body, string text, string action)
    {
        // The action is inserted into the pattern unescaped, so it must hold no regex
        // metacharacters. For "Edit" the pattern matches "Edit?id=42" and returns "42". Only
        // digits are captured, so GUID ids are read with CMSManagerTests.Find instead.
        var match = Regex.Match(RowOf(body, text), action + @"\?id=(\d+)");
        Assert.True(match.Success, action + " link in the row of " + text + " not found");
        return match.Groups[1].Value;
    }

    /// <summary>The table row that holds the text.</summary>
    static string RowOf(string body, string text)
    {
        // Singleline lets '.' cross newlines. The tempered group (?:(?!</tr>).)* cannot pass a row
        // end before the text, so a match starting at a <tr> whose row lacks the text fails. The
        // result is therefore the first row that contains the text, and the lazy tail stops at
        // that row's own </tr>. The text is escaped, so "{controller}" or "<td>12</td>" match
        // literally.
        var match = Regex.Match(body, "<tr>((?:(?!</tr>).)*" + Regex.Escape(text) + ".*?)</tr>", RegexOptions.Singleline);
        Assert.True(match.Success, "row of " + text + " not found");
        return match.Groups[1].Value;
    }

    [Fact]
    public void DictionaryEntryIsCreatedEditedDisabledAndRemoved()
    {
        var client = site.SignedIn();
        var create = client.Get("/Dictionary/Create?id=2");
        Assert.Equal(HttpStatusCode.OK, create.Status);
        // The create form pre-fills the next free key under parent 2. The test reads that key and
        // posts it back unchanged.
        var keyNumber = Regex.Match(create.Body, "name=\"KeyNumber\"[^>]*value=\"(\\d+)\"").Groups[1].Value;
        Assert.StartsWith("10", keyNumber);
        Assert.Equal(4, keyNumber.Length);

        var name = SiteFixture.Unique("类型");
        var index = client.Post("/Dictionary/Create", "ID", "2", "KeyNumber", keyNumber, "Name", name, "Description", "测试类型");
        // Url is the address after redirects, so a successful post ends on the parent's index.
        Assert.Equal("/Dictionary?id=2", index.Url);
        Assert.Contains(name, index.Body);
        Assert.Contains("文章列表", index.Body);
        var id = IdInRow(index.Body, name, "Edit");

        Assert.Contains(name, client.Get("/Dictionary/Edit?id=" + id + "&fid=2").Body);
        var newName = SiteFixture.Unique("改名");
        index = client.Post("/Dictionary/Edit", "ID", id, "fid", "2", "KeyNumber", keyNumber, "Name", newName, "Description", "已修改");
        Assert.Equal("/Dictionary?id=2", index.Url);
        Assert.Contains(newName, index.Body);
        // The old name must be gone, which shows the edit replaced the entry rather than adding a
        // second one.
        Assert.DoesNotContain(name, index.Body);
        Assert.Contains("<td>启用</td>", RowOf(index.Body, newName));

        // With enable=True the entry ends up showing the disabled label, as the next assertion
        // checks on a fresh index page.
        client.Get("/Dictionary/ChangEnable?id=" + id + "&enable=True");
        Assert.Contains("<td>已禁用</td>", RowOf(client.Get("/Dictionary/Index?id=2").Body, newName));

        index = client.Get("/Dictionary/Remove?id=" + id + "&fid=2");
        Assert.Equal("/Dictionary?id=2", index.Url);
        Assert.DoesNotContain(newName, index.Body);
        Assert.Contains("文章列表", index.Body);
    }

    [Fact]
    public void DictionaryIndexWalksDownAndUpTheTree()
    {
        var client = site.SignedIn();
        var top = client.Get("/Dictionary/Index");
        Assert.Equal(HttpStatusCode.OK, top.Status);
        Assert.Contains("栏目类型", top.Body);
        Assert.Contains("留言类型", top.Body);
        // The row whose cell reads 12 holds a Dictionary?id= link that opens that entry's
        // children. The child page must offer a back link to id=1.
        var child = client.Get("/Dictionary/Index?id=" + IdInRow(top.Body, "<td>12</td>", "Dictionary"));
        Assert.Contains("咨询", child.Body);
        Assert.Contains("/Dictionary?id=1\">返回上级", child.Body);
        // Remove without an id must still answer OK rather than fail.
        Assert.Equal(HttpStatusCode.OK, client.Get("/Dictionary/Remove").Status);
    }

    [Fact]
    public void MenuColumnShowsOnTheMasterPageUntilDisabled()
    {
        var client = site.SignedIn();
        var create = client.Get("/MvcSetting/Create");
        Assert.Equal(HttpStatusCode.OK, create.Status);
        Assert.Contains("单篇文章", create.Body);

        var name = SiteFixture.Unique("栏目");
        // The column is created enabled and points at CMS/ViewToPage. Its name appearing on
        // /CMS/Index shows the public master page builds its menu from these rows.
        var index = client.Post("/MvcSetting/Create", "KeyNumber", "19", "MTypeID", "4", "Name", name, "ControllerName", "CMS",
            "ActionName", "ViewToPage", "RouteValues", "mvcSettingTypeID=3", "ViewName", "Page", "MasterName", "Site",
            "RouteName", "", "Enable", "true", "MenuSequence", "19");
        Assert.Equal("/MvcSetting", index.Url);
        var id = IdInRow(index.Body, name, "Edit");
        Assert.Contains(name, client.Get("/CMS/Index").Body);

        var edit = client.Get("/MvcSetting/Edit?id=" + id);
        Assert.Contains(name, edit.Body);
        // The edit form must preselect the MTypeID that was posted.
        Assert.Contains("<option selected=\"selected\" value=\"4\">", edit.Body);
        var newName = SiteFixture.Unique("改名");
        client.Post("/MvcSetting/Edit", "ID", id, "KeyNumber", "19", "MTypeID", "4", "Name", newName, "ControllerName", "CMS",
            "ActionName", "ViewToPage", "RouteValues", "mvcSettingTypeID=3", "ViewName", "Page", "MasterName", "Site",
            "RouteName", "", "Enable", "true", "MenuSequence", "19");
        Assert.Contains(newName, client.Get("/CMS/Index").Body);

        client.Get("/MvcSetting/ChangEnable?id=" + id + "&enable=True");
        // A disabled column drops out of the public menu but stays listed in the administration
        // index.
        Assert.DoesNotContain(newName, client.Get("/CMS/Index").Body);
        Assert.Contains("<td>已禁用</td>", RowOf(client.Get("/MvcSetting/Index").Body, newName));

        index = client.Get("/MvcSetting/Remove?id=" + id);
        Assert.Equal("/MvcSetting", index.Url);
        Assert.DoesNotContain(newName, index.Body);
    }

    [Fact]
    public void EmptyColumnNameAndArticleTitleRenderWithPlaceholders()
    {
        var client = site.SignedIn();
        var view = SiteFixture.Unique("v");
        // Name is empty here, so the unique ViewName is what finds the column's row in the index.
        var index = client.Post("/MvcSetting/Create", "KeyNumber", "19", "MTypeID", "4", "Name", "", "ControllerName", "CMS",
            "ActionName", "ViewToPage", "RouteValues", "mvcSettingTypeID=3", "ViewName", view, "MasterName", "Site",
            "RouteName", "", "Enable", "true", "MenuSequence", "19");
        var id = IdInRow(index.Body, view, "Edit");
        // The article is also created with an empty title, to check the title placeholder on the
        // front page and in the manager list.
        var page = client.Post("/CMSManager/Create", "Title", "", "MvcSettingTypeID", "1", "SourceTypeID", "6",
            "Overview", "", "Content", "", "KeyWord", "");
        var cmsid = CMSManagerTests.Find(page.Url, "cmsid=([0-9a-f-]{36})");
        try
        {
            var front = client.Get("/CMS/Index");
            Assert.Equal(HttpStatusCode.OK, front.Status);
            Assert.Contains(">(无名称)</a>", front.Body);
            Assert.Contains("/CMS/Details/" + cmsid + "\">(无标题)</a>", front.Body);
            Assert.Equal(HttpStatusCode.OK, client.Get("/news/1").Status);
            Assert.Contains("/CMS/Details/" + cmsid + "\">(无标题)</a>", client.Get("/CMSManager/ManagerList?mvcSettingTypeID=1").Body);
        }
        finally
        {
            client.Get("/CMSManager/Remove?cmsid=" + cmsid);
            client.Get("/MvcSetting/Remove?id=" + id);
        }
        Assert.DoesNotContain("(无名称)", client.Get("/CMS/Index").Body);
    }

    [Fact]
    public void LoadedRouteAnswersAndARefusedRouteLeadsToTheLoadPage()
    {
        var client = site.SignedIn();
        Assert.Equal(HttpStatusCode.OK, client.Get("/RouteSetting/Create").Status);
        var prefix = SiteFixture.Unique("r");
        // The route Url starts with a unique prefix so it cannot clash with existing routes. It is
        // stored but not active until Load runs, which is why the next request gets 404.
        var index = client.Post("/RouteSetting/Create", "name", prefix, "Url", prefix + "/{controller}/{action}",
            "Defaults", "controller=\"CMS\", action=\"Index\"", "Constraints", "", "Description", "测试路由",
            "State", "0", "Enable", "true", "Sequence", "9", "Namespaces", "");
        Assert.Equal("/RouteSetting", index.Url);
        var id = IdInRow(index.Body, prefix + "/{controller}", "Edit");
        Assert.Equal(HttpStatusCode.NotFound, client.Get("/" + prefix + "/CMS/Index").Status);

        // Load rebuilds the live route table from the stored routes, after which the prefixed URL
        // reaches CMS/Index.
        client.Get("/RouteSetting/Load");
        var routed = client.Get("/" + prefix + "/CMS/Index");
        Assert.Equal(HttpStatusCode.OK, routed.Status);
        Assert.Contains("夏季假期安排", routed.Body);

        // A URL starting with '~' is refused by the route table; the routes after it are then
        // missing, while the default route still reaches the route pages.
        index = client.Post("/RouteSetting/Create", "name", prefix + "bad", "Url", "~bad",
            "Defaults", "", "Constraints", "", "Description", "坏路由",
            "State", "0", "Enable", "true", "Sequence", "10", "Namespaces", "");
        // badId is kept so the finally block can delete the bad route and reload the table for the
        // tests that follow.
        var badId = IdInRow(index.Body, "~bad", "Edit");
        try
        {
            var load = client.Get("/RouteSetting/Load");
            Assert.Equal(HttpStatusCode.OK, load.Status);
            // A failed Load still answers OK and reports the failure on the page instead of
            // throwing.
            Assert.Contains("加载路由失败", load.Body);
            Assert.Equal(HttpStatusCode.OK, client.Get("/RouteSetting/Index").Status);
        }
        finally
        {
            client.Get("/RouteSetting/Remove?id=" + badId);
            // Reloading after the removal brings back every route that the bad one had blocked.
            client.Get("/RouteSetting/Load");
        }
        Assert.DoesNotContain("~bad", client.Get("/RouteSetting/Index").Body);

        Assert.Contains("测试路由", client.Get("/RouteSetting/Edit?id=" + id).Body);
        index = client.Post("/RouteSetting/Edit", "ID", id, "name", prefix, "Url", prefix + "/{controller}/{action}",
            "Defaults", "controller=\"CMS\", action=\"Index\"", "Constraints", "", "Description", "已修改",
            "State", "0", "Enable", "true", "Sequence", "9", "Namespaces", "");
        Assert.Contains("已修改", RowOf(index.Body, prefix + "/{controller}"));

        // The disabled route is left out by the next Load, so its URL returns 404 again.
        client.Get("/RouteSetting/ChangEnable?id=" + id + "&enable=True");
        client.Get("/RouteSetting/Load");
        Assert.Equal(HttpStatusCode.NotFound, client.Get("/" + prefix + "/CMS/Index").Status);

        index = client.Get("/RouteSetting/Remove?id=" + id);
        Assert.DoesNotContain(prefix, index.Body);
        // When every route loads, Load redirects back to the route index.
        Assert.Equal("/RouteSetting", client.Get("/RouteSetting/Load").Url);
        Assert.Equal(HttpStatusCode.OK, client.Get("/news/1").Status);
    }

    [Fact]
    public void EnableSwitchesSendVisitorsToLogOn()
    {
        var client = site.NewClient();
        // An anonymous client is used, so each ChangEnable request must redirect to log-on. The
        // ReturnUrl is compared ignoring case because the percent-encoded slash may be written %2f
        // or %2F.
        foreach (var controller in new[] { "Dictionary", "MvcSetting", "RouteSetting" })
        {
            var page = client.Get("/" + controller + "/ChangEnable?id=1&enable=True");
            Assert.StartsWith("/Account/LogOn", page.Url);
            Assert.Contains("ReturnUrl=%2f" + controller + "%2fChangEnable", page.Url, StringComparison.OrdinalIgnoreCase);
        }
    }

    [Fact]
    public void EditedSettingIsShownOnTheIndex()
    {
        var client = site.SignedIn();
        var index = client.Get("/DbAppSetting/Index");
        Assert.Contains("文件上传目录", index.Body);
        // The id is taken from the Edit link in the row labelled with the setting's key. The edit
        // page must show the seeded value.
        var id = IdInRow(index.Body, "网站描述", "Edit");
        Assert.Contains("公司网站", client.Get("/DbAppSetting/Edit?id=" + id).Body);

        var value = SiteFixture.Unique("描述");
        index = client.Post("/DbAppSetting/Edit", "ID", id, "Value", value, "Description", "网站的描述");
        Assert.Equal("/DbAppSetting", index.Url);
        Assert.Contains(value, RowOf(index.Body, "网站描述"));
        // The seeded value is written back, and Load re-reads the settings so later tests see the
        // original value.
        client.Post("/DbAppSetting/Edit", "ID", id, "Value", "公司网站", "Description", "");
        Assert.Equal("/DbAppSetting", client.Get("/DbAppSetting/Load").Url);
    }

    [Fact]
    public void ReplyFromRespondAppearsOnTheGuestbook()
    {
        var client = site.SignedIn();
        var list = client.Get("/Msg/ManagerList");
        Assert.Equal(HttpStatusCode.OK, list.Status);
        Assert.Contains("第 1 /", list.Body);
        // Messages are sorted by id, so the seeded one may be on a later page.
        for (var page = 2; !list.Body.Contains("/Msg/Respond?msgid=a1000000-0000-0000-0000-000000000001") && list.Body.Contains("下一页"); page++)
            list = client.Get("/Msg/ManagerList?page=" + page);
        Assert.Contains("网站很好", list.Body);
        Assert.Contains("/Msg/Respond?msgid=a1000000-0000-0000-0000-000000000001", list.Body);

        var respond = client.Get("/Msg/Respond?msgid=a1000000-0000-0000-0000-000000000001");
        Assert.Contains("网站做得很好", respond.Body);
        var content = SiteFixture.Unique("回复内容");
        // A successful reply redirects to the public guestbook at /Msg.
        var index = client.Post("/Msg/Respond", "ID", "a1000000-0000-0000-0000-000000000001", "Content", content, "MsgTypeID", "9");
        Assert.Equal("/Msg", index.Url);

        var found = false;
        // The list may hold several administrator replies, so each details page is fetched until
        // one contains the reply. Once found is true, || skips the remaining fetches.
        foreach (Match m in Regex.Matches(index.Body, "msgid=([0-9a-f-]{36})\">管理员回复"))
            found = found || client.Get("/Msg/Details?msgid=" + m.Groups[1].Value).Body.Contains(content);
        Assert.True(found, "the reply is not on Msg/Index");
    }
}
