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
        /// <summary>Named stored procedures (name without schema, any case).</summary>
        public static readonly Dictionary<string, Procedure> Table = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase)
        {
        };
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
