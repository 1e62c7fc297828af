/*
 * Starts the site from the repository's start script on a fixed port with a new database file of
 * its own, and polls the front page until it answers. It hands out clients that keep cookies and
 * follow redirects. SiteCollection makes xUnit build the fixture once for every class in the Site
 * collection and dispose of it after the last one. SignedIn registers a fresh user through the
 * site, so tests that need an account each get their own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using Xunit;

/// <summary>
/// Starts the site once for the tests of the "Site" collection with the README's start command
/// (stand-in database on a new file, fastcgi-mono-server4, nginx), and stops it afterwards.
/// </summary>
public class SiteFixture : IDisposable
{
    public const int Port = 18080;
    /// <summary>
    /// Four levels above the test output directory; start.sh and the site's Web.config are located
    /// from here.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
    readonly Process process;
    /// <summary>
    /// A Guid in the name gives each run its own database file, which Dispose deletes again.
    /// </summary>
    readonly string dbFile = Path.Combine(Path.GetTempPath(), "program-site-" + Guid.NewGuid().ToString("N") + ".db");

    public SiteFixture()
    {
        var start = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { UseShellExecute = false };
        // The script takes the port and the database file from these environment variables.
        start.EnvironmentVariables["PORT"] = Port.ToString();
        start.EnvironmentVariables["DB_FILE"] = dbFile;
        process = Process.Start(start);
        var client = NewClient();
        // 180 tries, one second apart, give the site about three minutes to answer OK on
        // /CMS/Index.
        for (int i = 0; i < 180; i++)
        {
            try
            {
                // Until the server listens, the request throws; the exception is swallowed so
                // polling goes on.
                if (client.Get("/CMS/Index").Status == HttpStatusCode.OK)
                    return;
            }
            catch (Exception) { }
            Thread.Sleep(1000);
        }
        // A throwing constructor leaves no fixture for xUnit to dispose of, so the started process
        // is stopped here first.
        Dispose();
        throw new Exception("the site did not start");
    }

    /// <summary>A name no other test uses.</summary>
    public static string Unique(string prefix)
    {
        // The prefix plus the first eight hex digits of a new Guid.
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    public SiteClient NewClient()
    {
        return new SiteClient("http://127.0.0.1:" + Port);
    }

    /// <summary>A client with a newly registered user, signed in.</summary>
    public SiteClient SignedIn(string password = "secret1")
    {
        var client = NewClient();
        client.UserName = Unique("u");
        var page = client.Post("/Account/Register", "userName", client.UserName, "email", client.UserName + "@example.com", "password", password, "confirmPassword", password);
        // The client follows redirects, and a final URL still on /Account/Register is taken as a
        // failed registration.
        Assert.DoesNotContain("/Account/Register", page.Url);
        return client;
    }

    public void Dispose()
    {
        // TERM is sent to the bash process running start.sh. The fixture then waits up to 30
        // seconds for it to exit before deleting the database file.
        using (var kill = Process.Start("kill", "-TERM " + process.Id))
            kill.WaitForExit();
        process.WaitForExit(30000);
        File.Delete(dbFile);
    }
}

/// <summary>
/// ICollectionFixture makes one SiteFixture shared by every class marked Collection("Site"), and
/// xUnit runs those tests one after another rather than in parallel.
/// </summary>
[CollectionDefinition("Site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

public class SitePage
{
    public HttpStatusCode Status;
    public string Body;
    public string Url;
}

/// <summary>A browser-like client: keeps cookies and follows redirects.</summary>
public class SiteClient
{
    readonly HttpClient http;
    public string UserName;

    public SiteClient(string address)
    {
        // The cookie container keeps the sign-in cookie between requests, and each request may
        // take up to 120 seconds.
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true }) { BaseAddress = new Uri(address), Timeout = TimeSpan.FromSeconds(120) };
    }

    public SitePage Get(string path)
    {
        // Blocks on Result, so each call waits for the whole response.
        return Read(http.GetAsync(path).Result);
    }

    /// <summary>Posts a form given as name, value, name, value, ...</summary>
    public SitePage Post(string path, params string[] nameValues)
    {
        var fields = new List<KeyValuePair<string, string>>();
        // Values are read in pairs; an odd count runs past the end of the array on the last name.
        for (int i = 0; i < nameValues.Length; i += 2)
            fields.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
        return Read(http.PostAsync(path, new FormUrlEncodedContent(fields)).Result);
    }

    /// <summary>Posts a multipart form with one file and the given fields.</summary>
    public SitePage Upload(string path, string fileField, string fileName, byte[] content, params string[] nameValues)
    {
        var form = new MultipartFormDataContent();
        for (int i = 0; i < nameValues.Length; i += 2)
            form.Add(new StringContent(nameValues[i + 1]), nameValues[i]);
        // Text fields are added first, then the file part under fileField with fileName.
        form.Add(new ByteArrayContent(content), fileField, fileName);
        return Read(http.PostAsync(path, form).Result);
    }

    static SitePage Read(HttpResponseMessage response)
    {
        // RequestMessage is the last request after any redirects, so Url holds the path and query
        // of the page that answered.
        return new SitePage { Status = response.StatusCode, Body = response.Content.ReadAsStringAsync().Result, Url = response.RequestMessage.RequestUri.PathAndQuery };
    }
}
