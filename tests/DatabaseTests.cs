/*
 * Tests the models and the DA data-access layer directly, without the site. DatabaseFixture starts
 * a database server under mono with a new temporary database file and the site's schema script. It
 * waits until the server reports it is listening, then kills the server and deletes the file when
 * the "Database" collection ends. Every DatabaseTests instance shares that server. Tests remove
 * the rows they insert and only read seed rows.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using H;
using H.Database;
using SortOrder = H.Database.SortOrder;
using H.Models;
using Xunit;

/// <summary>
/// Starts the SQL Server stand-in on a new database file at the port that the tests' App.config
/// names, so the models reach it through DA as the site's controllers do.
/// </summary>
public class DatabaseFixture : IDisposable
{
    readonly Process server;
    /// <summary>
    /// A new GUID in the file name gives each run its own empty database.
    /// </summary>
    readonly string dbFile = Path.Combine(Path.GetTempPath(), "program-db-" + Guid.NewGuid().ToString("N") + ".db");

    public DatabaseFixture()
    {
        string root = SiteFixture.Root;
        // The arguments are the port, the database file and the schema script, each quoted so
        // paths with spaces stay whole.
        var start = new ProcessStartInfo("mono", string.Format("\"{0}\" 14331 \"{1}\" \"{2}\"",
            Path.Combine(root, "stubs/SqlServer/bin/SqlServer.exe"), dbFile, Path.Combine(root, "001_H/src/CoWebSite/App_Data/Schema.sql")))
        { UseShellExecute = false, RedirectStandardOutput = true };
        server = Process.Start(start);
        // ReadLine blocks until the server prints its first line, so no test connects before it is
        // ready. Any other first line fails the fixture.
        Assert.StartsWith("listening", server.StandardOutput.ReadLine());
    }

    public void Dispose()
    {
        // The process is killed and awaited before the file is deleted.
        server.Kill();
        server.WaitForExit();
        File.Delete(dbFile);
    }
}

[CollectionDefinition("Database")]
public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }

[Collection("Database")]
public class DatabaseTests
{
    /// <summary>
    /// The fixture parameter makes xUnit start the server before any test runs. It is not otherwise
    /// used.
    /// </summary>
    public DatabaseTests(DatabaseFixture fixture) { }

    [Fact]
    public void DictionaryEntryIsInsertedReadEditedEnabledAndRemoved()
    {
        // The new key lies under "12". GetID returns a nullable id, and .Value throws if the
        // insert did not store the key.
        string keyNumber = Dictionary.GetNewChildKeyNumber("12");
        using (var entry = new Dictionary { KeyNumber = keyNumber, Name = "投诉", State = 0, EditTime = DateTime.Now })
            Assert.True(entry.Insert());
        int id = Dictionary.GetID(keyNumber).Value;
        Assert.True(Dictionary.IsExists(id));

        var read = new Dictionary { ID = id };
        Assert.True(read.Reader());
        Assert.Equal("投诉", read.Name);
        read.Name = "表扬";
        Assert.True(read.Edit());
        Assert.Equal("表扬", Dictionary.GetName(id));

        Assert.True(Dictionary.ChangEnable(id, true));
        Assert.True(Dictionary.GetEnable(id));
        // The new entry must be listed among the children of "12".
        Assert.Contains(keyNumber, Dictionary.ThenKeyNumberReaderChilds("12").ToModels<Dictionary>().Select(d => d.KeyNumber));

        Assert.True(Dictionary.Remove(id));
        Assert.False(Dictionary.IsExists(id));
    }

    [Fact]
    public void NewChildKeyNumberStaysUnderItsParent()
    {
        // With 9899 present, the test expects GetNewChildKeyNumber("98") to throw. The finally
        // block removes the row again.
        using (var entry = new Dictionary { KeyNumber = "9899", Name = "末项", State = 0, EditTime = DateTime.Now })
            Assert.True(entry.Insert());
        int id = Dictionary.GetID("9899").Value;
        try
        {
            Assert.Throws<Exception>(() => Dictionary.GetNewChildKeyNumber("98"));
        }
        finally
        {
            Dictionary.Remove(id);
        }
    }

    [Fact]
    public void FirstRouteSettingIsTheFirstRowWhole()
    {
        var first = RouteSetting.GetFirstRouteSetting();
        Assert.Equal("News", first.Name);
        Assert.Equal("news/{page}", first.Url);
    }

    [Fact]
    public void ChildrenAreOneLevelBelowTheKey()
    {
        var children = Dictionary.ThenKeyNumberReaderChilds("11").ToModels<Dictionary>();
        Assert.NotEmpty(children);
        Assert.All(children, d => Assert.True(KeyNumberHelper.IsChildKeyNumber(2, "11", d.KeyNumber)));
    }

    [Fact]
    public void ArticlesOfAColumnArePagedNewestFirst()
    {
        int count = CMS.ThenCMSTypeCount(1);
        // The first argument is the 1-based starting row and the second is the row count. For
        // example, (3, 2) must return rows 3 and 4, which are all.Skip(2).Take(2).
        var all = CMS.ThenCMSTypeApartPageQuery(1, count, SortOrder.Desc, 1).ToModels<CMS>();
        var second = CMS.ThenCMSTypeApartPageQuery(3, 2, SortOrder.Desc, 1).ToModels<CMS>();
        Assert.Equal(count, all.Length);
        Assert.Equal(all.Skip(2).Take(2).Select(c => c.ID), second.Select(c => c.ID));
        Assert.True(all[0].ReleaseData >= all[count - 1].ReleaseData);
        // Starting past the last row yields no rows, and ToModels then returns null rather than an
        // empty array.
        Assert.Null(CMS.ThenCMSTypeApartPageQuery(count + 1, 2, SortOrder.Desc, 1).ToModels<CMS>());
    }

    [Fact]
    public void SettingsAndGenericRemoveReachTheDatabase()
    {
        Assert.Equal("/UserFiles/Upload/", DbAppSetting.GetValue("文件上传目录"));
        // An unknown key returns null instead of throwing.
        Assert.Null(DbAppSetting.GetValue("no such key"));

        Guid id;
        using (var cms = new CMS(1) { Title = "待删除", ReleaseData = DateTime.Now })
            Assert.True(cms.Insert());
        // The row is found by its title, since Insert reports only success.
        id = CMS.ThenTypesQuery(1, null).ToModels<CMS>().Single(c => c.Title == "待删除").ID;
        Assert.True(CMS.IsExists(id));
        // Removes by matching the anonymous object's property names and values against the CMS
        // table.
        Assert.True(DA.ThenPropertiesNameAndValueIsRemove<CMS>(new { ID = id }));
        Assert.False(CMS.IsExists(id));
    }

    [Fact]
    public void AnAssignedConnectionKeepsItsConnectionString()
    {
        using (var da = new SqlDataAccess())
        {
            // A connection assigned from outside must keep its connection string, so ExecuteScaler
            // can run on it.
            da.Connection = new SqlConnection(DA.GetConnectionString);
            Assert.Equal(1, Convert.ToInt32(da.ExecuteScaler("select 1;")));
        }
    }

    [Fact]
    public void RefusedStatementReachesTheCallerAsSqlException()
    {
        // A statement the server refuses reaches the caller as a SqlException rather than a false
        // return.
        using (var da = new DA())
            Assert.Throws<SqlException>(() => da.ExecuteNonQuery("insert into [NoSuchTable] ([A]) values (1);"));
    }
}
