/*
 * Exercises the account pages of the running site over HTTP with SiteClient instances from the
 * shared SiteFixture: logging on, logging off, refusing a wrong password, changing the password,
 * and redirecting anonymous administration requests. A client from site.SignedIn starts logged on,
 * and these tests expect its password to be "secret1". Each test judges the outcome by the final
 * URL after redirects and by text in the returned page.
 */
using System.Net;
using Xunit;

[Collection("Site")]
public class AccountTests
{
    readonly SiteFixture site;

    public AccountTests(SiteFixture site)
    {
        this.site = site;
    }

    /// <summary>
    /// Field names and values alternate in the argument list. The test judges a successful log-on
    /// only by the final URL no longer pointing at /Account/LogOn.
    /// </summary>
    static SitePage LogOn(SiteClient client, string userName, string password)
    {
        return client.Post("/Account/LogOn", "userName", userName, "password", password, "rememberMe", "false", "returnUrl", "");
    }

    [Fact]
    public void RegisteredUserOpensAdministrationAndLogsOnAgain()
    {
        var client = site.SignedIn();
        var home = client.Get("/Home/Index");
        Assert.Equal(HttpStatusCode.OK, home.Status);
        Assert.Contains("/CMSManager/ManagerList", home.Body);
        var settings = client.Get("/DbAppSetting/Index");
        Assert.Equal(HttpStatusCode.OK, settings.Status);
        Assert.Equal("/DbAppSetting/Index", settings.Url);

        client.Get("/Account/LogOff");
        // After LogOff the home page must redirect to the log-on page, which shows the sign-in no
        // longer holds.
        Assert.Contains("/Account/LogOn", client.Get("/Home/Index").Url);

        var again = LogOn(client, client.UserName, "secret1");
        Assert.DoesNotContain("/Account/LogOn", again.Url);
        Assert.Contains("管理首页</h2>", again.Body);
        Assert.Contains(client.UserName, again.Body);
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        var client = site.SignedIn();
        client.Get("/Account/LogOff");
        var page = LogOn(client, client.UserName, "wrong-password");
        // A refused log-on is not a redirect. The log-on form is rendered again with status OK,
        // the error text and an empty password field.
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.Contains("/Account/LogOn", page.Url);
        Assert.Contains("用户名或密码不正确", page.Body);
        Assert.Contains("name=\"password\"", page.Body);
    }

    [Fact]
    public void ChangedPasswordReplacesTheOldOne()
    {
        var client = site.SignedIn();
        var changed = client.Post("/Account/ChangePassword", "currentPassword", "secret1", "newPassword", "secret2", "confirmPassword", "secret2");
        Assert.Contains("/Account/ChangePasswordSuccess", changed.Url);

        client.Get("/Account/LogOff");
        // The old password must now be refused, so the client is left on the log-on URL.
        Assert.Contains("/Account/LogOn", LogOn(client, client.UserName, "secret1").Url);
        var page = LogOn(client, client.UserName, "secret2");
        Assert.DoesNotContain("/Account/LogOn", page.Url);
        Assert.Contains("管理首页</h2>", page.Body);
    }

    [Fact]
    public void SignedOutAdministrationRequestLandsOnLogOn()
    {
        // A fresh client has no sign-in, so the site redirects to log-on and carries the requested
        // page as ReturnUrl.
        var page = site.NewClient().Get("/CMSManager/ManagerList");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.Contains("/Account/LogOn", page.Url);
        Assert.Contains("ReturnUrl", page.Url);
    }
}
