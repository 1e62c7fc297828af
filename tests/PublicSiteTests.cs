/*
 * Drives the running site over plain HTTP as a signed-out visitor and checks pages against the
 * content its database starts with. It covers the front page, column lists reached both by a
 * route-setting URL and by the paging action, article details with their resources, the redirect
 * pages, message sending and the help pages. Each test takes a new client, so cookies never carry
 * from one test to another.
 */
using System;
using System.Net;
using Xunit;

[Collection("Site")]
public class PublicSiteTests
{
    readonly SiteFixture site;

    public PublicSiteTests(SiteFixture site)
    {
        this.site = site;
    }

    [Fact]
    public void FrontPageListsTheNewestArticlesOfEachColumn()
    {
        var page = site.NewClient().Get("/CMS/Index");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.Contains("夏季假期安排", page.Body);
        Assert.Contains("行业发展报告", page.Body);
        // The link carries the article's Guid, so details pages are linked by ID.
        Assert.Contains("/CMS/Details/c1000000-0000-0000-0000-000000000004", page.Body);
    }

    [Fact]
    public void RouteSettingUrlReachesTheColumnListAndPages()
    {
        var client = site.NewClient();
        // /news/1 is resolved through a route setting to a column's list, page 1.
        var first = client.Get("/news/1");
        Assert.Equal(HttpStatusCode.OK, first.Status);
        Assert.Contains("新闻动态", first.Body);
        Assert.Contains("网站正式上线", first.Body);

        // Page 2 with two rows a page must show the page marker and a previous-page link, and its
        // paging links keep pageSize=2.
        var second = client.Get("/CMS/ListViewToPage10?mvcSettingTypeID=1&pageSize=2&page=2");
        Assert.Equal(HttpStatusCode.OK, second.Status);
        Assert.Contains("第 2 /", second.Body);
        Assert.Contains("上一页", second.Body);
        Assert.Contains("pageSize=2", second.Body);

        // The routed URL passes its query string on, so /news/2 with pageSize=2 lands on the same
        // page 2.
        var routed = client.Get("/news/2?pageSize=2");
        Assert.Equal(HttpStatusCode.OK, routed.Status);
        Assert.Contains("第 2 /", routed.Body);
    }

    [Fact]
    public void DetailsShowsTheArticleAndItsResource()
    {
        var page = site.NewClient().Get("/CMS/Details/c1000000-0000-0000-0000-000000000001");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.Contains("网站正式上线", page.Body);
        Assert.Contains("<p>公司网站今天正式上线，欢迎访问。</p>", page.Body);
        Assert.Contains("上线截图", page.Body);
        // A resource's file sits under /UserFiles/Upload/, in a folder named after the article's
        // Guid.
        Assert.Contains("/UserFiles/Upload/c1000000-0000-0000-0000-000000000001/online.jpg", page.Body);
    }

    [Fact]
    public void BothRedirectToPageFormsRender()
    {
        var client = site.NewClient();
        Assert.Equal(HttpStatusCode.OK, client.Get("/CMS/RedirectToPage?mvcSettingTypeID=3").Status);
        // RedirectToView names the view and the master page in the query string rather than a type
        // ID.
        Assert.Equal(HttpStatusCode.OK, client.Get("/CMS/RedirectToView?viewName=Page&masterName=Site").Status);
        var about = client.Get("/about");
        Assert.Equal(HttpStatusCode.OK, about.Status);
        Assert.Contains("公司简介", about.Body);
    }

    [Fact]
    public void SentMessageWaitsForApproval()
    {
        var client = site.NewClient();
        // Eight hex digits of a new Guid keep the title unique, so finding it on the list page
        // would mean it had been published.
        string title = "留言" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var page = client.Post("/Msg/Send", "Title", title, "Author", "测试", "Content", "内容", "MsgTypeID", "9");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        // The client follows redirects, so Url is the page the post ended on.
        Assert.StartsWith("/Msg", page.Url);
        // The new message is absent while a message already in the database is shown, so a message
        // sent just now is not yet listed.
        Assert.DoesNotContain(title, page.Body);
        Assert.Contains("网站很好", page.Body);

        var details = client.Get("/Msg/Details?msgid=a1000000-0000-0000-0000-000000000001");
        Assert.Equal(HttpStatusCode.OK, details.Status);
        Assert.Contains("网站做得很好", details.Body);
    }

    [Fact]
    public void HelpPagesRender()
    {
        var client = site.NewClient();
        foreach (var name in new[] { "Help", "About", "CMS", "DbAppSetting", "Dictionary", "MvcSetting", "RouteSetting", "ManagerMap", "ManagerReg", "SystemManager", "ChangePWD", "CreateManager", "CreateCMS", "EditCMS", "RemoveCMS" })
            Assert.Equal(HttpStatusCode.OK, client.Get("/Home/" + name).Status);
    }

    [Fact]
    public void HomeIndexSignedOutLandsOnLogOn()
    {
        var page = site.NewClient().Get("/Home/Index");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        // A signed-out request to Home/Index is redirected to the log-on page, which answers OK.
        Assert.Contains("/Account/LogOn", page.Url);
    }
}
