/*
 * Builds a small DataTable and some anonymous objects to pin down how rows become models and how
 * objects become SQL parameters and tables. Columns match properties regardless of case, DBNull
 * becomes null, and null becomes DBNull.
 */
using System;
using System.Data;
using System.Linq;
using H.Models;
using Xunit;

public class ModelConvertTests
{
    static DataTable Table()
    {
        var table = new DataTable();
        table.Columns.Add("id", typeof(int));
        table.Columns.Add("KeyNumber", typeof(string));
        table.Columns.Add("Enable", typeof(bool));
        table.Rows.Add(3, "1001", true);
        // The second row's Enable is DBNull so the test can check that it reads back as null.
        table.Rows.Add(4, "1002", DBNull.Value);
        return table;
    }

    [Fact]
    public void ToModelsMatchesColumnsWithoutCaseAndSkipsNulls()
    {
        Dictionary[] models = Table().ToModels<Dictionary>();
        Assert.Equal(new int?[] { 3, 4 }, models.Select(m => m.ID).ToArray());
        Assert.Equal("1002", models[1].KeyNumber);
        Assert.Null(models[1].Enable);
        // A table with no rows gives null, not an empty array.
        Assert.Null(new DataTable().ToModels<Dictionary>());
    }

    [Fact]
    public void ToModelTakesTheFirstRowAndCopyToMyselfFillsAModel()
    {
        Assert.Equal("1001", Table().ToModel<Dictionary>().KeyNumber);
        // Clone copies the columns but no rows, so ToModel has no first row and returns null.
        Assert.Null(Table().Clone().ToModel<Dictionary>());

        var table = Table();
        // The column is renamed to ID, the property's own casing, before CopyToMyself reads the
        // table; the copy takes the first row, id 3.
        table.Columns["id"].ColumnName = "ID";
        var model = new MvcSetting();
        model.CopyToMyself(table);
        Assert.Equal(3, model.ID);
        Assert.Equal("1001", model.KeyNumber);
    }

    [Fact]
    public void CopyToMyselfCopiesAnotherModelOntoThisOne()
    {
        var model = new MvcSetting { ID = 3, Name = "menu" };
        // Every property of the source is copied, including the unset ID, which overwrites 3 with
        // null.
        model.CopyToMyself(new MvcSetting { Name = "home" });
        Assert.Equal("home", model.Name);
        Assert.Null(model.ID);
    }

    [Fact]
    public void ANullPropertyBecomesADBNullParameter()
    {
        var model = new { ID = (int?)1, Name = (string)null };
        Assert.Equal(DBNull.Value, System.Data.ModelConvert.GetDbParameters<System.Data.SqlClient.SqlParameter>(model)[1].Value);
        Assert.Equal(DBNull.Value, System.Data.ModelConvert.GetParameters(model)[1].Value);
    }

    [Fact]
    public void ToTableTakesALaterNullPropertyAsDBNull()
    {
        // The first object gives State a value and the second leaves it null, so the row for the
        // second holds DBNull.
        var table = new object[] { new { ID = 1, State = (byte?)2 }, new { ID = 2, State = (byte?)null } }.ToTable();
        Assert.Equal(DBNull.Value, table.Rows[1]["State"]);
    }

    [Fact]
    public void GetParametersMergesObjectsFirstValueWins()
    {
        // The null argument is skipped. Name appears once, in its first-seen position, with the
        // first object's "a".
        var parameters = System.Data.ModelConvert.GetParameters(new { ID = 1, Name = "a" }, null, new { Name = "b", State = 2 });
        Assert.Equal(new[] { "ID", "Name", "State" }, parameters.Select(p => p.ParameterName).ToArray());
        Assert.Equal("a", parameters[1].Value);
        // A single null object gives null rather than an empty array.
        Assert.Null(System.Data.ModelConvert.GetParameters((object)null));
    }
}
