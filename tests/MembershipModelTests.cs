/*
 * Registers a user through the running site, then opens the site's own membership database using
 * the connection string from its Web.config. It reads the user back through the generated
 * aspnet_Users and vw_aspnet_MembershipUsers models and checks the lowered name and the email that
 * SignedIn registered.
 */
using System.Linq;
using System.Xml.Linq;
using H.Database;
using H.Models;
using Xunit;

[Collection("Site")]
public class MembershipModelTests
{
    readonly SiteFixture site;

    public MembershipModelTests(SiteFixture site)
    {
        this.site = site;
    }

    [Fact]
    public void RegisteredUserIsReadBackThroughTheGeneratedModels()
    {
        string userName = site.SignedIn().UserName;
        // The connection string comes from the "add" element named ApplicationServices, so the
        // test reads the same database the site writes.
        string connection = XDocument.Load(System.IO.Path.Combine(SiteFixture.Root, "001_H/src/CoWebSite/Web.config"))
            .Descendants("add").First(e => (string)e.Attribute("name") == "ApplicationServices").Attribute("connectionString").Value;
        using (var da = new SqlDataAccess(connection))
        {
            var user = da.ThenPropertiesNameAndValueExecuteIsQuery<aspnet_Users>(new { UserName = userName }).ToModel<aspnet_Users>();
            Assert.Equal(userName.ToLower(), user.LoweredUserName);
            // The membership view is looked up by the UserId that the first query returned.
            var member = da.ThenPropertiesNameAndValueExecuteIsQuery<vw_aspnet_MembershipUsers>(new { UserId = user.UserId }).ToModel<vw_aspnet_MembershipUsers>();
            Assert.Equal(userName + "@example.com", member.Email);
        }
    }
}
