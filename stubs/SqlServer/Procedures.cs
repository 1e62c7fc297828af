// Stand-in for SQL Server (a small TDS server over SQLite), used because no SQL Server can be had here.
// This file: the stored procedures this server knows, called by name over RPC.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServer
{
    delegate void Procedure(ProcedureCall call);

    static class Procedures
    {
        /// <summary>The membership user found by FindMember.</summary>
        const string Member = " from aspnet_Membership m join aspnet_Users u on u.UserId = m.UserId where m.UserId = @MemberId";

        /// <summary>"Never" in date columns (SQL Server's datetime cannot hold DateTime.MinValue).</summary>
        static readonly DateTime Never = new DateTime(1754, 1, 1);

        /// <summary>Named stored procedures (name without schema, any case).</summary>
        /// <remarks>
        /// The aspnet_* ones are those that Mono's System.Web.Security.SqlMembershipProvider calls to register, sign in and
        /// change a password, with the parameters, result columns (read by ordinal) and return codes it uses.
        /// </remarks>
        public static readonly Dictionary<string, Procedure> Table = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase)
        {
            // 0 when aspnet_SchemaVersions lists the feature at that version.
            ["aspnet_CheckSchemaVersion"] = call => call.ReturnStatus = Convert.ToInt32(call.Scalar(
                "select count(0) from [aspnet_SchemaVersions] where [Feature] = @Feature and [CompatibleSchemaVersion] = @CompatibleSchemaVersion")) > 0 ? 0 : 1,
            ["aspnet_Membership_CreateUser"] = CreateUser,
            ["aspnet_Membership_GetUserByName"] = GetUserByName,
            ["aspnet_Membership_GetPasswordWithFormat"] = GetPasswordWithFormat,
            ["aspnet_Membership_UpdateUserInfo"] = UpdateUserInfo,
            ["aspnet_Membership_SetPassword"] = SetPassword,
        };

        /// <summary>Adds the application if missing, then the user; returns 0, or 6 (user name taken), 7 (e-mail taken and
        /// @UniqueEmail set) or 10 (@UserId taken). @UserId (in and out) is the new user's id.</summary>
        static void CreateUser(ProcedureCall call)
        {
            call["@LoweredApplicationName"] = Lower(call["@ApplicationName"]);
            call["@LoweredUserName"] = Lower(call["@UserName"]);
            call["@LoweredEmail"] = Lower(call["@Email"]);
            call["@Never"] = Never;
            call["@ApplicationId"] = call.Scalar("select ApplicationId from aspnet_Applications where LoweredApplicationName = @LoweredApplicationName");
            if (call["@ApplicationId"] == null)
            {
                call["@ApplicationId"] = Guid.NewGuid();
                call.Execute("insert into aspnet_Applications (ApplicationName, LoweredApplicationName, ApplicationId) values (@ApplicationName, @LoweredApplicationName, @ApplicationId)");
            }
            // A user row without membership (made for roles or profiles) gets the membership.
            var userId = call.Scalar("select UserId from aspnet_Users where ApplicationId = @ApplicationId and LoweredUserName = @LoweredUserName");
            call["@UserId"] = userId ?? call["@UserId"] ?? Guid.NewGuid();
            if (userId != null && call.Scalar("select UserId from aspnet_Membership where UserId = @UserId") != null)
                call.ReturnStatus = 6;
            else if (true.Equals(call["@UniqueEmail"]) && call.Scalar("select UserId from aspnet_Membership where ApplicationId = @ApplicationId and LoweredEmail = @LoweredEmail") != null)
                call.ReturnStatus = 7;
            else if (userId == null && call.Scalar("select UserId from aspnet_Users where UserId = @UserId") != null)
                call.ReturnStatus = 10;
            if (call.ReturnStatus != 0)
                return;
            if (userId == null)
                call.Execute("insert into aspnet_Users (ApplicationId, UserId, UserName, LoweredUserName, IsAnonymous, LastActivityDate) values (@ApplicationId, @UserId, @UserName, @LoweredUserName, 0, @CreateDate)");
            call.Execute("insert into aspnet_Membership (ApplicationId, UserId, Password, PasswordFormat, PasswordSalt, Email, LoweredEmail, PasswordQuestion, PasswordAnswer, IsApproved, IsLockedOut,"
                + " CreateDate, LastLoginDate, LastPasswordChangedDate, LastLockoutDate, FailedPasswordAttemptCount, FailedPasswordAttemptWindowStart, FailedPasswordAnswerAttemptCount, FailedPasswordAnswerAttemptWindowStart)"
                + " values (@ApplicationId, @UserId, @Password, @PasswordFormat, @PasswordSalt, @Email, @LoweredEmail, @PasswordQuestion, @PasswordAnswer, @IsApproved, 0,"
                + " @CreateDate, @CreateDate, @CreateDate, @Never, 0, @Never, 0, @Never)");
        }

        /// <summary>The user's row, as MembershipUser is made from it; with @UpdateLastActivity, its activity date becomes
        /// @CurrentTimeUtc first. Returns -1 (and no rows) for no such user.</summary>
        static void GetUserByName(ProcedureCall call)
        {
            if (!FindMember(call))
            {
                call.ReturnStatus = -1;
                return;
            }
            if (true.Equals(call["@UpdateLastActivity"]))
                call.Execute("update aspnet_Users set LastActivityDate = @CurrentTimeUtc where UserId = @MemberId");
            call.Select("select m.Email, m.PasswordQuestion, m.Comment, m.IsApproved, m.CreateDate, m.LastLoginDate, u.LastActivityDate,"
                + " m.LastPasswordChangedDate, m.UserId, m.IsLockedOut, m.LastLockoutDate" + Member);
        }

        /// <summary>The stored password with its format and salt, failure counts, approval and dates; returns 1 (and no rows)
        /// for no such user. With @UpdateLastLoginActivityDate, an approved user's login and activity dates become @CurrentTimeUtc.</summary>
        static void GetPasswordWithFormat(ProcedureCall call)
        {
            if (!FindMember(call))
            {
                call.ReturnStatus = 1;
                return;
            }
            if (true.Equals(call["@UpdateLastLoginActivityDate"]) && true.Equals(call.Scalar("select IsApproved from aspnet_Membership where UserId = @MemberId")))
            {
                call.Execute("update aspnet_Membership set LastLoginDate = @CurrentTimeUtc where UserId = @MemberId");
                call.Execute("update aspnet_Users set LastActivityDate = @CurrentTimeUtc where UserId = @MemberId");
            }
            call.Select("select m.Password, m.PasswordFormat, m.PasswordSalt, m.FailedPasswordAttemptCount, m.FailedPasswordAnswerAttemptCount,"
                + " m.IsApproved, m.LastLoginDate, u.LastActivityDate" + Member);
        }

        /// <summary>After a password check: a wrong one counts a failure (counting again from 1 once @PasswordAttemptWindow
        /// minutes have passed) and locks the user out at @MaxInvalidPasswordAttempts; a right one clears the failures and, with
        /// @UpdateLastLoginActivityDate, stores @LastLoginDate and @LastActivityDate. Returns 1 for no such user, 2 when locked out.</summary>
        static void UpdateUserInfo(ProcedureCall call)
        {
            if (!FindMember(call))
            {
                call.ReturnStatus = 1;
                return;
            }
            var row = call.Query("select IsLockedOut, FailedPasswordAttemptCount, FailedPasswordAttemptWindowStart from aspnet_Membership where UserId = @MemberId")[0];
            if (true.Equals(row[0]))
            {
                call.ReturnStatus = 2;
                return;
            }
            call["@Never"] = Never;
            if (!true.Equals(call["@IsPasswordCorrect"]))
            {
                var windowEnd = (row[2] as DateTime? ?? Never).AddMinutes(Convert.ToInt32(call["@PasswordAttemptWindow"]));
                int failures = Convert.ToDateTime(call["@CurrentTimeUtc"]) > windowEnd ? 1 : Convert.ToInt32(row[1] ?? 0) + 1;
                call["@Failures"] = failures;
                call.Execute("update aspnet_Membership set FailedPasswordAttemptCount = @Failures, FailedPasswordAttemptWindowStart = @CurrentTimeUtc where UserId = @MemberId");
                if (failures >= Convert.ToInt32(call["@MaxInvalidPasswordAttempts"]))
                    call.Execute("update aspnet_Membership set IsLockedOut = 1, LastLockoutDate = @CurrentTimeUtc where UserId = @MemberId");
                return;
            }
            call.Execute("update aspnet_Membership set FailedPasswordAttemptCount = 0, FailedPasswordAttemptWindowStart = @Never,"
                + " FailedPasswordAnswerAttemptCount = 0, FailedPasswordAnswerAttemptWindowStart = @Never where UserId = @MemberId");
            if (true.Equals(call["@UpdateLastLoginActivityDate"]))
            {
                call.Execute("update aspnet_Membership set LastLoginDate = @LastLoginDate where UserId = @MemberId");
                call.Execute("update aspnet_Users set LastActivityDate = @LastActivityDate where UserId = @MemberId");
            }
        }

        /// <summary>Stores the new (already encoded) password, its format and salt; returns 1 for no such user.</summary>
        static void SetPassword(ProcedureCall call)
        {
            if (!FindMember(call))
            {
                call.ReturnStatus = 1;
                return;
            }
            call.Execute("update aspnet_Membership set Password = @NewPassword, PasswordFormat = @PasswordFormat, PasswordSalt = @PasswordSalt,"
                + " LastPasswordChangedDate = @CurrentTimeUtc where UserId = @MemberId");
        }

        /// <summary>Sets @MemberId to the UserId of @UserName's membership in @ApplicationName (null when none); false when none.</summary>
        static bool FindMember(ProcedureCall call)
        {
            call["@LoweredApplicationName"] = Lower(call["@ApplicationName"]);
            call["@LoweredUserName"] = Lower(call["@UserName"]);
            call["@MemberId"] = call.Scalar("select u.UserId from aspnet_Users u join aspnet_Membership m on m.UserId = u.UserId"
                + " join aspnet_Applications a on a.ApplicationId = u.ApplicationId"
                + " where a.LoweredApplicationName = @LoweredApplicationName and u.LoweredUserName = @LoweredUserName");
            return call["@MemberId"] != null;
        }

        static object Lower(object text) => (text as string)?.ToLowerInvariant();
    }

    /// <summary>
    /// One call of a named procedure. Parameters are read and set with call["@Name"] (CLR values, null for NULL);
    /// values set on output parameters go back to the client, and so does ReturnStatus. SQL run through the call
    /// sees the call's parameters as @variables.
    /// </summary>
    sealed class ProcedureCall
    {
        readonly Database database;
        readonly Dictionary<string, object> values;
        readonly List<Result> results;

        public int ReturnStatus;

        public ProcedureCall(Database database, Dictionary<string, object> values, List<Result> results)
        {
            this.database = database;
            this.values = values;
            this.results = results;
        }

        public object this[string name]
        {
            get { object v; return values.TryGetValue(Key(name), out v) ? v : null; }
            set { values[Key(name)] = value; }
        }

        /// <summary>Runs SQL and sends its result sets to the client.</summary>
        public void Select(string sql) => database.Execute(sql, values, results);

        /// <summary>Runs SQL; returns the rows of its last result set (nothing is sent).</summary>
        public List<object[]> Query(string sql)
        {
            var own = new List<Result>();
            database.Execute(sql, values, own);
            var last = own.LastOrDefault(r => r.Columns != null);
            return last == null ? new List<object[]>() : last.Rows;
        }

        /// <summary>Runs SQL; returns the first value of its last result set, or null.</summary>
        public object Scalar(string sql)
        {
            var rows = Query(sql);
            return rows.Count == 0 ? null : rows[0][0];
        }

        /// <summary>Runs SQL; returns the number of rows it changed (nothing is sent).</summary>
        public int Execute(string sql)
        {
            var own = new List<Result>();
            database.Execute(sql, values, own);
            return own.Where(r => r.Columns == null).Sum(r => r.RowsAffected);
        }

        static string Key(string name) => name.StartsWith("@", StringComparison.Ordinal) ? name : "@" + name;
    }
}
