/*
 * Exercises article management: creating articles, uploading and renaming their resources,
 * choosing the article image, the FCKeditor upload, browse and folder endpoints, and how stored
 * content is handed back to the editor. Each test creates its own article and reads the new cmsid
 * from the redirect URL with Find. AdminSettingsTests uses the same helper. Written files are
 * checked over HTTP and directly on disk under SiteFixture.Root. Upload settings that a test
 * changes are restored in a finally block.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[Collection("Site")]
public class CMSManagerTests
{
    readonly SiteFixture site;

    public CMSManagerTests(SiteFixture site)
    {
        this.site = site;
    }

    /// <summary>
    /// Returns capture group 1 of the first match, so every pattern passed in needs a capturing
    /// group. When nothing matches, the test fails with a message naming the pattern.
    /// </summary>
    internal static string Find(string body, string pattern)
    {
        var match = Regex.Match(body, pattern);
        Assert.True(match.Success, pattern + " not found");
        return match.Groups[1].Value;
    }

    [Fact]
    public void ArticleIsCreatedWithResourcesImageEditedAndRemoved()
    {
        var client = site.SignedIn();
        // The create page must embed the editor script for the Content field.
        Assert.Contains("new FCKeditor('Content')", client.Get("/CMSManager/Create?mvcSettingTypeID=1").Body);

        // 添加文章后转到资源页，用它的 id 上传资源
        var title = SiteFixture.Unique("文章");
        var page = client.Post("/CMSManager/Create", "Title", title, "MvcSettingTypeID", "1", "SourceTypeID", "6",
            "Overview", "概述", "Content", "<p>正文<strong>加粗</strong></p>", "KeyWord", "测试");
        Assert.StartsWith("/CMSManager/EditResourcesList?", page.Url);
        // The cmsid is a 36-character GUID in the query string of the resource page that the
        // create post redirects to.
        var id = Find(page.Url, "cmsid=([0-9a-f-]{36})");
        Assert.Contains(title, client.Get("/CMSManager/ManagerList?mvcSettingTypeID=1").Body);
        Assert.Contains(title, client.Get("/news/1").Body);

        // A real jpg is uploaded so that it can later be offered as the article image.
        var jpg = File.ReadAllBytes(Path.Combine(SiteFixture.Root, "stubs/fckeditor/Up.jpg"));
        var resource = SiteFixture.Unique("资源");
        // Upload sends a multipart form with the file under the "file" field, followed by the
        // alternating field names and values.
        page = client.Upload("/CMSManager/EditResourcesList", "file", "pic.jpg", jpg,
            "cmsid", id, "mvcSettingTypeID", "1", "Title", resource, "Description", "说明");
        Assert.StartsWith("/CMSManager/EditResourcesList?", page.Url);
        Assert.Contains(resource, page.Body);
        var details = client.Get("/CMS/Details/" + id).Body;
        Assert.Contains("<strong>加粗</strong>", details);
        Assert.Contains(resource, details);

        // 文章图片取自上传的 jpg
        var imagePath = Find(client.Get("/CMSManager/EditImagePath?cmsid=" + id).Body, "(/UserFiles/Upload/" + id + "/[^\"/]+\\.jpg)\"");
        // The chosen path is escaped because it contains slashes. On success the site redirects to
        // the manager list, and the edit page then reports it as the current image.
        page = client.Get("/CMSManager/BeginEditImagePath?cmsID=" + id + "&imagePath=" + Uri.EscapeDataString(imagePath));
        Assert.StartsWith("/CMSManager/ManagerList?", page.Url);
        Assert.Contains("当前图片：" + imagePath, client.Get("/CMSManager/EditImagePath?cmsid=" + id).Body);
        Assert.Equal(HttpStatusCode.OK, client.Get(imagePath).Status);

        var newTitle = SiteFixture.Unique("改后");
        Assert.Contains(title, client.Get("/CMSManager/Edit?cmsID=" + id).Body);
        // The article id goes in the query string, not in a form field.
        client.Post("/CMSManager/Edit?cmsID=" + id, "Title", newTitle, "MvcSettingTypeID", "1", "SourceTypeID", "7",
            "Overview", "概述", "Content", "<p>改后正文</p>", "KeyWord", "测试");
        details = client.Get("/CMS/Details/" + id).Body;
        Assert.Contains(newTitle, details);
        Assert.Contains("<p>改后正文</p>", details);

        var resourceID = Find(client.Get("/CMSManager/EditResourcesList?cmsid=" + id + "&mvcSettingTypeID=1").Body, "EditResourcesInfo\\?id=([0-9a-f-]{36})");
        var newResource = SiteFixture.Unique("资源改名");
        Assert.Contains(resource, client.Get("/CMSManager/EditResourcesInfo?id=" + resourceID + "&mvcSettingTypeID=1").Body);
        client.Post("/CMSManager/EditResourcesInfo", "id", resourceID, "cmsid", id, "mvcSettingTypeID", "1", "Title", newResource, "Description", "说明");
        Assert.Contains(newResource, client.Get("/CMS/Details/" + id).Body);

        // Removing the resource must hide it from the details page before the article itself is
        // removed.
        client.Get("/CMSManager/RemoveResources?id=" + resourceID + "&cmsID=" + id + "&mvcSettingTypeID=1");
        Assert.DoesNotContain(newResource, client.Get("/CMS/Details/" + id).Body);
        page = client.Get("/CMSManager/Remove?cmsid=" + id);
        Assert.StartsWith("/CMSManager/ManagerList?", page.Url);
        Assert.DoesNotContain(newTitle, page.Body);
    }

    [Fact]
    public void ResourceUploadFollowsTheFolderAndNamingSettings()
    {
        var client = site.SignedIn();
        var settings = client.Get("/DbAppSetting/Index").Body;
        // The two setting ids are read from the settings index so the test can change those
        // settings and put them back.
        var folderID = AdminSettingsTests.IdInRow(settings, "文件上传目录", "Edit");
        var numberID = AdminSettingsTests.IdInRow(settings, "文件自动编号", "Edit");
        var page = client.Post("/CMSManager/Create", "Title", SiteFixture.Unique("文章"), "MvcSettingTypeID", "1", "SourceTypeID", "6",
            "Overview", "概述", "Content", "<p>正文</p>", "KeyWord", "测试");
        var id = Find(page.Url, "cmsid=([0-9a-f-]{36})");
        try
        {
            // 目录不以 / 结尾，不自动编号：文件以客户端的文件名（去掉其目录）存入文章的目录
            client.Post("/DbAppSetting/Edit", "ID", folderID, "Value", "/UserFiles/Upload", "Description", "");
            client.Post("/DbAppSetting/Edit", "ID", numberID, "Value", "false", "Description", "");
            page = client.Upload("/CMSManager/EditResourcesList", "file", "C:/photos/pic.jpg", File.ReadAllBytes(Path.Combine(SiteFixture.Root, "stubs/fckeditor/Up.jpg")),
                "cmsid", id, "mvcSettingTypeID", "1", "Title", "图", "Description", "");
            Assert.Contains("/UserFiles/Upload/" + id + "/pic.jpg", page.Body);
            Assert.Contains("/UserFiles/Upload/" + id + "/pic.jpg", client.Get("/CMSManager/EditImagePath?cmsid=" + id).Body);
        }
        finally
        {
            // The slash-ending folder and automatic numbering are restored, with their
            // descriptions, so later uploads land where other tests expect.
            client.Post("/DbAppSetting/Edit", "ID", folderID, "Value", "/UserFiles/Upload/", "Description", "上传文件的虚拟目录，以/结尾");
            client.Post("/DbAppSetting/Edit", "ID", numberID, "Value", "true", "Description", "上传文件是否自动编号（true/false）");
            client.Get("/CMSManager/Remove?cmsid=" + id);
        }
    }

    [Fact]
    public void EditorUploadsBrowsesAndCreatesFolders()
    {
        var client = site.SignedIn();
        var name = SiteFixture.Unique("f") + ".txt";
        // The upload answer is a script calling OnUploadCompleted with status 0 and the stored
        // URL.
        var body = client.Upload("/FckEditor/Upload?Type=File", "NewFile", name, Encoding.ASCII.GetBytes("hello")).Body;
        var url = Find(body, "OnUploadCompleted\\(0,'(/UserFiles/[^']+)'");
        Assert.EndsWith("/" + name, url);
        // The returned URL is appended to the site's folder, which shows it maps straight onto the
        // file written on disk.
        Assert.Equal("hello", File.ReadAllText(Path.Combine(SiteFixture.Root, "001_H/src/CoWebSite" + url)));
        Assert.Contains(name, client.Get("/FckEditor/Browser?type=File&currentFolder=/").Body);

        // 同名文件另起的新名同样经过清理
        var named = SiteFixture.Unique("n") + " 10:30.txt";
        client.Upload("/FckEditor/Upload?Type=File", "NewFile", named, Encoding.ASCII.GetBytes("1"));
        body = client.Upload("/FckEditor/Upload?Type=File", "NewFile", named, Encoding.ASCII.GetBytes("2")).Body;
        Assert.EndsWith("/" + named.Replace(":", "_").Replace(".txt", "(1).txt"), Find(body, "OnUploadCompleted\\(201,'(/UserFiles/[^']+)'"));

        // 浏览和新建目录都不出用户文件目录
        Assert.Equal(HttpStatusCode.NotFound, client.Get("/FckEditor/Browser?type=File&currentFolder=/../").Status);
        var outside = SiteFixture.Unique("o");
        client.Post("/FckEditor/CreateFolder", "cFolder", "/../", "newFolder", outside, "ctype", "File");
        // This is the path a folder created one level above the root would get, two levels up from
        // the uploaded file. It must not exist.
        Assert.False(Directory.Exists(Path.GetFullPath(Path.Combine(SiteFixture.Root, "001_H/src/CoWebSite" + url, "../..", outside))));

        var folder = SiteFixture.Unique("d");
        var page = client.Post("/FckEditor/CreateFolder", "cFolder", "/", "newFolder", folder, "ctype", "File");
        Assert.StartsWith("/FckEditor/Browser?", page.Url);
        Assert.Contains(folder, client.Get("/FckEditor/Browser?type=File&currentFolder=/").Body);
        // The '&' appears HTML-encoded in the link title and href. The link is decoded before
        // requesting it, to check that it resolves.
        var amp = SiteFixture.Unique("R&D");
        client.Post("/FckEditor/CreateFolder", "cFolder", "/", "newFolder", amp, "ctype", "File");
        var link = Find(client.Get("/FckEditor/Browser?type=File&currentFolder=/").Body, "href=\"([^\"]+)\" title=\"" + WebUtility.HtmlEncode(amp) + "\"");
        Assert.Equal(HttpStatusCode.OK, client.Get(WebUtility.HtmlDecode(link)).Status);

        // 文件浏览器上传到新目录；不允许的类型被拒绝
        var inFolder = SiteFixture.Unique("g") + ".txt";
        page = client.Upload("/FckEditor/UploadFile", "NewFile", inFolder, Encoding.ASCII.GetBytes("x"), "fFolder", "/" + folder + "/", "ftype", "File");
        Assert.Contains(inFolder, page.Body);
        var refused = SiteFixture.Unique("h") + ".exe";
        // An .exe is refused by UploadFile with a message and is not listed. The editor's Upload
        // endpoint refuses it with status 202.
        page = client.Upload("/FckEditor/UploadFile", "NewFile", refused, Encoding.ASCII.GetBytes("x"), "fFolder", "/", "ftype", "File");
        Assert.Contains("您只能上传类型为", page.Body);
        Assert.DoesNotContain(refused, client.Get("/FckEditor/Browser?type=File&currentFolder=/").Body);
        Assert.Contains("OnUploadCompleted(202", client.Upload("/FckEditor/Upload?Type=File", "NewFile", refused, Encoding.ASCII.GetBytes("x")).Body);
    }

    [Fact]
    public void EditorGetsStoredContentWithScriptWhole()
    {
        var client = site.SignedIn();
        var content = "<p>计数</p><script type=\"text/javascript\">var n = '1';</script><p>完</p>";
        var page = client.Post("/CMSManager/Create", "Title", SiteFixture.Unique("脚本"), "MvcSettingTypeID", "1", "SourceTypeID", "6",
            "Overview", "概述", "Content", content, "KeyWord", "测试");
        // The capture stops at the first </script> after the editor setup. It can only include
        // oFCKeditor.Create() if the content's own </script> was escaped inside the script.
        var script = Find(client.Get("/CMSManager/Edit?cmsID=" + Find(page.Url, "cmsid=([0-9a-f-]{36})")).Body, "(new FCKeditor\\('Content'\\)[\\s\\S]*?)</script>");
        Assert.Contains("oFCKeditor.Create()", script);
        // The single-quoted value is captured with its backslash escapes. Regex.Unescape turns
        // them back into characters, and the result must equal the posted content exactly.
        Assert.Equal(content, Regex.Unescape(Find(script, "oFCKeditor.Value = '((?:[^'\\\\]|\\\\.)*)';")));
    }
}
