// Stand-in for SQL Server (a small TDS server over SQLite), used because no SQL Server can be had here.
// This file: runs T-SQL statements on SQLite (Mono.Data.Sqlite) and types their results as SQL Server would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>What one statement gave: a result set (Columns and Rows) or a count of rows affected.</summary>
    sealed class Result
    {
        public Column[] Columns;
        public List<object[]> Rows;
        public int RowsAffected;
        public ushort Command;
    }

    /// <summary>An error reported to the client as an ERROR token.</summary>
    sealed class SqlError : Exception
    {
        public SqlError(string message) : base(message)
        {
        }
    }

    sealed class Database
    {
        /// <summary>How datetime values are stored (sortable text); Guids are stored as lower-case "D" text, bit as 0/1.</summary>
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        static readonly string[] Starters = { "select", "insert", "update", "delete", "set", "exec", "execute", "return", "print", "begin", "if", "declare", "with" };

        readonly SqliteConnection connection;

        /// <summary>Held while a statement runs, and by a connection for the whole of its transaction.</summary>
        public readonly object Gate = new object();

        public Database(string path, string schemaPath)
        {
            bool create = !File.Exists(path);
            connection = new SqliteConnection("Data Source=" + path);
            connection.Open();
            if (!create)
                return;
            try
            {
                RunScript(File.ReadAllText(schemaPath));
            }
            catch (Exception)
            {
                connection.Close();
                File.Delete(path);
                throw;
            }
        }

        /// <summary>Runs a T-SQL script: batches separated by GO lines; CREATE PROCEDURE/FUNCTION/TRIGGER batches are skipped.</summary>
        void RunScript(string script)
        {
            Raw("BEGIN");
            foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                var tokens = SqlRewriter.Tokenize(batch);
                string second = tokens.Count > 1 ? tokens[1].Word : null;
                // SQL Server would create these objects, but in this stub they never reach the
                // database.
                if (tokens.Count > 1 && tokens[0].Word == "create" && (second == "procedure" || second == "proc" || second == "function" || second == "trigger"))
                    continue;
                Execute(batch, new Dictionary<string, object>(), new List<Result>());
            }
            Raw("COMMIT");
        }

        /// <summary>Runs SQLite's own SQL (BEGIN, COMMIT, ROLLBACK).</summary>
        public void Raw(string sql)
        {
            using (var command = new SqliteCommand(sql, connection))
                command.ExecuteNonQuery();
        }

        /// <summary>Runs a T-SQL batch; parameters are keyed by "@Name" (any case). Adds a Result per statement.</summary>
        public void Execute(string sql, IDictionary<string, object> parameters, List<Result> results)
        {
            foreach (var statement in SqlRewriter.Split(SqlRewriter.Tokenize(sql)))
                Execute(SqlRewriter.Normalize(statement), parameters, results);
        }

        void Execute(List<Token> t, IDictionary<string, object> parameters, List<Result> results)
        {
            if (t.Count == 0)
                return;
            string first = t[0].Word;
            // These statements have no effect in this stub. In SQL Server, SET changes session
            // options, USE switches database and PRINT sends its text to the client.
            if (first == "set" || first == "use" || first == "print")
                return;
            if (first == "begin" && t[t.Count - 1].Word == "end")
            {
                foreach (var statement in SqlRewriter.Split(t.GetRange(1, t.Count - 2)))
                    Execute(statement, parameters, results);
                return;
            }
            if (first == "if")
            {
                ExecuteIf(t, parameters, results);
                return;
            }
            ushort command = first == "insert" ? TdsWriter.CmdInsert : first == "update" ? TdsWriter.CmdUpdate
                : first == "delete" ? TdsWriter.CmdDelete : (ushort)0;
            results.Add(Run(SqlRewriter.ToSqlite(t), parameters, command));
        }

        /// <summary>IF condition statement [ELSE statement]: the condition is evaluated by SQLite, then one branch runs.</summary>
        void ExecuteIf(List<Token> t, IDictionary<string, object> parameters, List<Result> results)
        {
            int condEnd = -1, elseAt = -1, depth = 0, block = 0;
            for (int i = 1; i < t.Count; i++)
            {
                if (t[i].Is("(")) depth++;
                else if (t[i].Is(")")) depth--;
                if (depth != 0)
                    continue;
                string w = t[i].Word;
                if (condEnd < 0 && !(i > 1 && Starters.Contains(w)))
                    continue;
                if (condEnd < 0)
                    condEnd = i;
                if (w == "case" || w == "begin") block++;
                else if (w == "end") block--;
                else if (w == "else" && block == 0)
                {
                    elseAt = i;
                    break;
                }
            }
            if (condEnd < 0)
                throw new SqlError("Incorrect syntax near 'if'.");
            var test = new List<Token> { new Token(TokenKind.Word, "select case when", false) };
            test.AddRange(t.GetRange(1, condEnd - 1));
            test.Add(new Token(TokenKind.Word, "then 1 else 0 end", true));
            var value = Run(SqlRewriter.ToSqlite(test), parameters, 0).Rows[0][0];
            List<Token> branch;
            if (Convert.ToInt32(value) == 1)
                branch = t.GetRange(condEnd, (elseAt < 0 ? t.Count : elseAt) - condEnd);
            else
                branch = elseAt < 0 ? new List<Token>() : t.GetRange(elseAt + 1, t.Count - elseAt - 1);
            Execute(branch, parameters, results);
        }

        Result Run(List<Token> tokens, IDictionary<string, object> parameters, ushort command)
        {
            using (var cmd = new SqliteCommand(SqlRewriter.Join(tokens), connection))
            {
                var names = tokens.Where(x => x.Kind == TokenKind.Param).Select(x => x.Text).Distinct(StringComparer.OrdinalIgnoreCase);
                foreach (var name in names)
                {
                    object v;
                    if (!parameters.TryGetValue(name, out v))
                        throw new SqlError("Must declare the scalar variable \"" + name + "\".");
                    cmd.Parameters.AddWithValue(name, ToSqlite(v));
                }
                using (var r = cmd.ExecuteReader())
                {
                    if (r.FieldCount == 0)
                        return new Result { Command = command, RowsAffected = Math.Max(0, r.RecordsAffected) };
                    int n = r.FieldCount;
                    var declared = new string[n];
                    var columns = new Column[n];
                    for (int i = 0; i < n; i++)
                    {
                        declared[i] = r.GetDataTypeName(i);
                        columns[i] = new Column { Name = r.GetName(i) };
                    }
                    var rows = new List<object[]>();
                    while (r.Read())
                    {
                        var row = new object[n];
                        for (int i = 0; i < n; i++)
                            row[i] = ReadRaw(r, i);
                        rows.Add(row);
                    }
                    for (int i = 0; i < n; i++)
                    {
                        SetType(columns[i], declared[i], rows, i);
                        foreach (var row in rows)
                            row[i] = ToClr(columns[i], row[i]);
                    }
                    return new Result { Columns = columns, Rows = rows, Command = TdsWriter.CmdSelect };
                }
            }
        }

        static object ReadRaw(SqliteDataReader r, int i)
        {
            if (r.IsDBNull(i))
                return null;
            try
            {
                return r.GetValue(i);
            }
            catch (Exception)
            {
                try
                {
                    return r.GetString(i);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>The column's type: its declared type, else a cast(... as T) column name, else the type of its values.</summary>
        static void SetType(Column c, string declared, List<object[]> rows, int i)
        {
            if (MapType(declared, c))
                return;
            var cast = Regex.Match(c.Name, @"^\s*cast\s*\(.*\sas\s+(\w+\s*(\([^()]*\))?)\s*\)\s*$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (cast.Success && MapType(cast.Groups[1].Value, c))
                return;
            var values = rows.Select(row => row[i]).Where(v => v != null).ToList();
            object sample = values.FirstOrDefault();
            if (sample is long || sample is int || sample is short || sample is byte)
                c.Type = values.All(v => { long x = Convert.ToInt64(v); return x >= int.MinValue && x <= int.MaxValue; }) ? SqlType.Int : SqlType.BigInt;
            else if (sample is double || sample is float)
                c.Type = SqlType.Float;
            else if (sample is decimal)
                c.Type = SqlType.Money;
            else if (sample is bool)
                c.Type = SqlType.Bit;
            else if (sample is DateTime)
                c.Type = SqlType.DateTime;
            else if (sample is Guid)
                c.Type = SqlType.Guid;
            else if (sample is byte[])
                c.Type = SqlType.VarBinary;
            else
                c.Type = SqlType.NVarChar;
        }

        /// <summary>Maps a declared SQL Server type name such as "decimal(18,2)" onto c; false when unknown.</summary>
        public static bool MapType(string declared, Column c)
        {
            var m = Regex.Match((declared ?? "").ToLowerInvariant(), @"^\s*\[?([a-z0-9_]+)\]?\s*(?:\(\s*(-?\d+)\s*(?:,\s*(\d+)\s*)?\))?");
            switch (m.Groups[1].Value)
            {
                case "int": case "integer": c.Type = SqlType.Int; break;
                case "bigint": c.Type = SqlType.BigInt; break;
                case "smallint": c.Type = SqlType.SmallInt; break;
                case "tinyint": c.Type = SqlType.TinyInt; break;
                case "bit": c.Type = SqlType.Bit; break;
                case "float": case "double": c.Type = SqlType.Float; break;
                case "real": c.Type = SqlType.Real; break;
                case "money": case "smallmoney": c.Type = SqlType.Money; break;
                case "decimal": case "numeric":
                    c.Type = SqlType.Decimal;
                    // A precision above 38 is cut to 38 in this stub, whereas SQL Server rejects
                    // it.
                    c.Precision = m.Groups[2].Success ? (byte)Math.Min(38, int.Parse(m.Groups[2].Value)) : (byte)18;
                    c.Scale = m.Groups[3].Success ? byte.Parse(m.Groups[3].Value) : (byte)0;
                    break;
                // All of these are reported as datetime in this stub, while SQL Server keeps date,
                // smalldatetime and datetime2 apart.
                case "datetime": case "datetime2": case "smalldatetime": case "date": c.Type = SqlType.DateTime; break;
                case "uniqueidentifier": c.Type = SqlType.Guid; break;
                // All text types are reported as nvarchar here, unlike SQL Server, which keeps
                // each declared type.
                case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "sysname": case "xml":
                    c.Type = SqlType.NVarChar;
                    break;
                case "binary": case "varbinary": case "image": case "blob": case "timestamp": case "rowversion":
                    c.Type = SqlType.VarBinary;
                    break;
                default: return false;
            }
            return true;
        }

        /// <summary>Converts a value read from SQLite (or set by a procedure) to the CLR type TdsWriter expects for c; null when it can't.</summary>
        public static object ToClr(Column c, object v)
        {
            if (v == null || v is DBNull)
                return null;
            try
            {
                switch (c.Type)
                {
                    case SqlType.Int: return Convert.ToInt32(v, Invariant);
                    case SqlType.BigInt: return Convert.ToInt64(v, Invariant);
                    case SqlType.SmallInt: return Convert.ToInt16(v, Invariant);
                    case SqlType.TinyInt: return Convert.ToByte(v, Invariant);
                    case SqlType.Bit:
                        var s = v as string;
                        return s != null ? s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) : Convert.ToBoolean(v, Invariant);
                    case SqlType.Float: return Convert.ToDouble(v, Invariant);
                    case SqlType.Real: return Convert.ToSingle(v, Invariant);
                    case SqlType.Money: case SqlType.Decimal: return Convert.ToDecimal(v, Invariant);
                    case SqlType.DateTime: return v is DateTime ? v : DateTime.Parse(Convert.ToString(v, Invariant), Invariant);
                    case SqlType.Guid:
                        var b = v as byte[];
                        return v is Guid ? v : b != null ? new Guid(b) : new Guid(Convert.ToString(v, Invariant));
                    case SqlType.NVarChar:
                        if (v is byte[]) return Encoding.UTF8.GetString((byte[])v);
                        var text = ToSqlite(v);
                        return text is string ? text : Convert.ToString(text, Invariant);
                    default:
                        return v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, Invariant));
                }
            }
            catch (Exception)
            {
                // A value that can't be converted becomes NULL in this stub, where SQL Server
                // raises a conversion error.
                return null;
            }
        }

        /// <summary>The value as stored in SQLite: Guid as lower-case text, DateTime as DateFormat text, bool as 0/1.</summary>
        public static object ToSqlite(object v)
        {
            if (v == null)
                return DBNull.Value;
            if (v is bool)
                return (bool)v ? 1L : 0L;
            if (v is Guid)
                return ((Guid)v).ToString();
            if (v is DateTime)
                return ((DateTime)v).ToString(DateFormat, Invariant);
            if (v is decimal || v is float)
                return Convert.ToDouble(v, Invariant);
            if (v is byte || v is short || v is int)
                return Convert.ToInt64(v, Invariant);
            return v;
        }

        public static string Message(Exception e)
        {
            if (e is SqliteException)
                return e.Message.Replace("SQLite error", "").Trim();
            return e.Message;
        }
    }
}
