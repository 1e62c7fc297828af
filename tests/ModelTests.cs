/*
 * Inserts rows through the generated membership models against the database the Database
 * collection fixture prepares. It checks them with the static IsExists lookups under their key
 * columns and with ApartPageQuery paging. Fresh Guid keys keep repeated runs from colliding, and
 * the last test checks that each model hands back one data-access instance.
 */
using System;
using H.Models;
using Xunit;
using SortOrder = H.Database.SortOrder;

[Collection("Database")]
public class ModelTests
{
    /// <summary>
    /// The fixture is taken only so xUnit creates it before these tests run; the constructor keeps
    /// nothing.
    /// </summary>
    public ModelTests(DatabaseFixture fixture) { }

    [Fact]
    public void SchemaVersionIsInsertedUnderItsKeyAndPaged()
    {
        // The model is disposable, so each insert runs inside using.
        using (var version = new aspnet_SchemaVersions { CompatibleSchemaVersion = "1", Feature = "profile", IsCurrentVersion = true })
            Assert.True(version.Insert());
        Assert.True(aspnet_SchemaVersions.IsExists("1", "profile"));
        // Page 1 of size 10, sorted by SortOrder.Desc, must hold at least one row once the insert
        // has succeeded.
        Assert.NotEmpty(aspnet_SchemaVersions.ApartPageQuery(1, 10, SortOrder.Desc).Rows);
    }

    [Fact]
    public void UserInRoleIsInsertedEditedAndPaged()
    {
        Guid roleId = Guid.NewGuid(), userId = Guid.NewGuid();
        using (var link = new aspnet_UsersInRoles { RoleId = roleId, UserId = userId })
        {
            Assert.True(link.Insert());
            // Edit on the row just inserted, with no values changed, still reports success.
            Assert.True(link.Edit());
        }
        Assert.True(aspnet_UsersInRoles.IsExists(roleId, userId));
        Assert.NotEmpty(aspnet_UsersInRoles.ApartPageQuery(1, 10, SortOrder.Desc).Rows);
    }

    [Fact]
    public void ProfileAndSharedPersonalizationAreInsertedUnderTheirKeys()
    {
        Guid userId = Guid.NewGuid(), pathId = Guid.NewGuid();
        using (var profile = new aspnet_Profile { UserId = userId, PropertyNames = "Name:S:0:3:", PropertyValuesString = "Ann" })
            Assert.True(profile.Insert());
        Assert.True(aspnet_Profile.IsExists(userId));
        using (var shared = new aspnet_PersonalizationAllUsers { PathId = pathId, LastUpdatedDate = DateTime.Now })
            Assert.True(shared.Insert());
        Assert.True(aspnet_PersonalizationAllUsers.IsExists(pathId));
    }

    [Fact]
    public void AModelKeepsTheDataAccessItCreates()
    {
        foreach (var model in new object[] { new CMS(), new Resources(), new aspnet_Paths(), new aspnet_WebEvent_Events(), new vw_aspnet_Roles(), new vw_aspnet_Users(), new aspnet_UsersInRoles() })
        {
            var property = model.GetType().GetProperty("DA");
            // Two reads of DA return the same object, so the first read creates it and later reads
            // reuse it.
            Assert.Same(property.GetValue(model, null), property.GetValue(model, null));
        }
    }
}
