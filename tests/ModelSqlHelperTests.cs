/*
 * Checks the exact SQL text ModelSqlHelper builds from a model type and anonymous objects, whose
 * property names become bracketed columns and @ parameters. Also checks how DA.GetParameters turns
 * objects and dictionaries into named parameters.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using H.Models;
using Xunit;

public class ModelSqlHelperTests
{
    [Fact]
    public void InsertListsEachPropertyAsColumnAndParameter()
    {
        // The expected strings match the spacing character for character, so any change to the
        // builder's spacing fails these asserts.
        Assert.Equal("insert into [CMS] ( [Title] , [State] ) values ( @Title , @State );",
            ModelSqlHelper.GetInsertSql<CMS>(new { Title = "t", State = 1 }));
    }

    [Fact]
    public void UpdateSetsTheChangeAndFiltersByTheTarget()
    {
        Assert.Equal("update [CMS] set  [Title] = @Title , [State] = @State  where 1=1  and [ID] = @ID  ;",
            ModelSqlHelper.GetUpdateSql<CMS>(new { ID = 1 }, new { Title = "t", State = 1 }));
        // A change that sets ID, the property the target filters by, is rejected with
        // DataException.
        Assert.Throws<DataException>(() => ModelSqlHelper.GetUpdateSql<CMS>(new { ID = 1 }, new { ID = 2 }));
    }

    [Fact]
    public void RemoveAndCountFilterByEveryProperty()
    {
        Assert.Equal("delete [Msg] where 1=1  and [ID] = @ID  and [State] = @State ;",
            ModelSqlHelper.GetRemoveSql<Msg>(new { ID = 1, State = 0 }));
        // "where 1=1" lets each filter be appended as its own "and" clause; with State alone, only
        // that clause follows.
        Assert.Equal("select count(0) from [Msg] where 1=1  and [State] = @State ",
            ModelSqlHelper.GetCountSql<Msg>(new { State = 0 }));
    }

    [Fact]
    public void DAGetParametersNamesEachValue()
    {
        // Parameters from several objects come out in argument order.
        Assert.Equal(new[] { "ID", "Title" }, DA.GetParameters(new { ID = 1 }, new { Title = "t" }).Select(p => p.ParameterName));
        Assert.Equal("t", DA.GetParameters(new Dictionary<string, object> { { "Title", "t" } }).Single().Value);
        Assert.Equal(1, DA.GetParameters((object)new { ID = 1 }).Single().Value);
    }
}
