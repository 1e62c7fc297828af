// Stand-in for SQL Server (a small TDS server over SQLite), used because no SQL Server can be had here.
// This file: splits T-SQL into statements and rewrites the T-SQL forms that SQLite lacks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServer
{
    enum TokenKind { Word, Name, String, Number, Param, Symbol }

    sealed class Token
    {
        public TokenKind Kind;
        public string Text;
        public bool Space;

        public Token(TokenKind kind, string text, bool space)
        {
            Kind = kind;
            Text = text;
            Space = space;
        }

        /// <summary>The lower-cased word, or null when this is not a plain word.</summary>
        public string Word => Kind == TokenKind.Word ? Text.ToLowerInvariant() : null;
        public bool Is(string symbol) => Kind == TokenKind.Symbol && Text == symbol;
        public override string ToString() => Text;
    }

    static class SqlRewriter
    {
        const string Now = "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";
        const string NewGuid = "(lower(hex(randomblob(4))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(6))))";
        static readonly string[] TextTypes = { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "uniqueidentifier", "sysname", "xml" };
        static readonly string[] TableConstraints = { "constraint", "primary", "unique", "foreign", "check", "index" };

        public static List<Token> Tokenize(string sql)
        {
            var tokens = new List<Token>();
            bool space = false;
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    space = true;
                    i++;
                    continue;
                }
                if (c == '-' && At(sql, i + 1) == '-')
                {
                    while (i < sql.Length && sql[i] != '\n')
                        i++;
                    space = true;
                    continue;
                }
                if (c == '/' && At(sql, i + 1) == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    space = true;
                    continue;
                }
                TokenKind kind;
                if ((c == 'N' || c == 'n') && At(sql, i + 1) == '\'')
                {
                    i++;
                    start = i;
                    i = Quoted(sql, i, '\'');
                    kind = TokenKind.String;
                }
                else if (c == '\'')
                {
                    i = Quoted(sql, i, '\'');
                    kind = TokenKind.String;
                }
                else if (c == '[')
                {
                    i = Quoted(sql, i, ']');
                    kind = TokenKind.Name;
                }
                else if (c == '"')
                {
                    i = Quoted(sql, i, '"');
                    kind = TokenKind.Name;
                }
                else if (c == '@')
                {
                    i++;
                    while (i < sql.Length && (IsWordChar(sql[i]) || sql[i] == '@'))
                        i++;
                    kind = TokenKind.Param;
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(sql, i + 1))))
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '.'
                        || ((sql[i] == '+' || sql[i] == '-') && (sql[i - 1] == 'e' || sql[i - 1] == 'E'))))
                        i++;
                    kind = TokenKind.Number;
                }
                else if (IsWordChar(c))
                {
                    while (i < sql.Length && IsWordChar(sql[i]))
                        i++;
                    kind = TokenKind.Word;
                }
                else
                {
                    string two = i + 1 < sql.Length ? sql.Substring(i, 2) : "";
                    i += two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" ? 2 : 1;
                    kind = TokenKind.Symbol;
                }
                tokens.Add(new Token(kind, sql.Substring(start, i - start), space));
                space = false;
            }
            return tokens;
        }

        /// <summary>Splits tokens into statements at ';' outside parentheses and BEGIN/CASE ... END blocks.</summary>
        public static List<List<Token>> Split(List<Token> tokens)
        {
            var statements = new List<List<Token>>();
            var current = new List<Token>();
            int depth = 0, block = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                var t = tokens[i];
                if (t.Is("(")) depth++;
                else if (t.Is(")")) depth--;
                else if (t.Word == "case" || (t.Word == "begin" && !IsTran(tokens, i + 1))) block++;
                else if (t.Word == "end" && block > 0) block--;
                if (t.Is(";") && depth == 0 && block == 0)
                {
                    if (current.Count > 0)
                        statements.Add(current);
                    current = new List<Token>();
                    continue;
                }
                current.Add(t);
            }
            if (current.Count > 0)
                statements.Add(current);
            return statements;
        }

        static bool IsTran(List<Token> tokens, int i)
        {
            var w = i < tokens.Count ? tokens[i].Word : null;
            return w == "tran" || w == "transaction";
        }

        /// <summary>Rewrites that apply anywhere: dbo. prefixes, T-SQL functions and variables, (max) sizes.</summary>
        public static List<Token> Normalize(List<Token> t)
        {
            var result = new List<Token>();
            for (int i = 0; i < t.Count; i++)
            {
                var token = t[i];
                string w = token.Word;
                bool call = i + 2 < t.Count && t[i + 1].Is("(") && t[i + 2].Is(")");
                string name = token.Kind == TokenKind.Name ? token.Text.Substring(1, token.Text.Length - 2).ToLowerInvariant() : w;
                if (name == "dbo" && i + 1 < t.Count && t[i + 1].Is("."))
                {
                    i++;
                    if (i + 1 < t.Count)
                        t[i + 1].Space = token.Space;
                    continue;
                }
                if (w == "clustered" || w == "nonclustered")
                    continue;
                string replacement = null;
                // GETDATE, GETUTCDATE and SYSDATETIME all become the same local-time text from
                // strftime. SQL Server returns typed date values, and its GETUTCDATE gives UTC, so
                // GETUTCDATE reads as local time here.
                if (call && (w == "getdate" || w == "getutcdate" || w == "sysdatetime"))
                    replacement = Now;
                else if (call && w == "newid")
                    replacement = NewGuid;
                else if (call && w == "scope_identity")
                    replacement = "last_insert_rowid()";
                if (replacement != null)
                {
                    result.Add(new Token(TokenKind.Word, replacement, token.Space));
                    i += 2;
                    continue;
                }
                if (token.Kind == TokenKind.Param && token.Text.StartsWith("@@", StringComparison.Ordinal))
                {
                    string v = token.Text.ToLowerInvariant();
                    // @@IDENTITY and SCOPE_IDENTITY() both become SQLite's last_insert_rowid(), so
                    // the difference SQL Server keeps between them, for identity values made by
                    // triggers, is lost. @@ROWCOUNT becomes changes(), which counts only rows
                    // changed by INSERT, UPDATE or DELETE, while SQL Server's @@ROWCOUNT also
                    // counts the rows a SELECT returned.
                    replacement = v == "@@identity" ? "last_insert_rowid()" : v == "@@rowcount" ? "changes()" : null;
                    if (replacement != null)
                    {
                        result.Add(new Token(TokenKind.Word, replacement, token.Space));
                        continue;
                    }
                }
                if (w == "isnull" && i + 1 < t.Count && t[i + 1].Is("("))
                    token = new Token(TokenKind.Word, "ifnull", token.Space);
                else if (w == "len" && i + 1 < t.Count && t[i + 1].Is("("))
                    token = new Token(TokenKind.Word, "length", token.Space);
                else if (w == "max" && i > 1 && t[i - 1].Is("(") && t[i - 2].Kind != TokenKind.Symbol && i + 1 < t.Count && t[i + 1].Is(")")
                    && TextTypes.Concat(new[] { "varbinary" }).Contains(Bare(t[i - 2])))
                    token = new Token(TokenKind.Number, "-1", false);
                result.Add(token);
            }
            return result;
        }

        /// <summary>Rewrites one normalized statement (not IF) into SQLite's dialect.</summary>
        public static List<Token> ToSqlite(List<Token> t)
        {
            t = new List<Token>(t);
            if (t.Count > 2 && t[0].Word == "create" && t[1].Word == "table")
                return CreateTable(t);
            if (t.Count > 1 && t[0].Word == "delete" && t[1].Word != "from")
                t.Insert(1, new Token(TokenKind.Word, "from", true));
            RewriteTop(t);
            return t;
        }

        public static string Join(IEnumerable<Token> tokens)
        {
            var sb = new StringBuilder();
            foreach (var t in tokens)
            {
                if (sb.Length > 0 && t.Space)
                    sb.Append(' ');
                sb.Append(t.Text);
            }
            return sb.ToString();
        }

        /// <summary>select [distinct] top N / top (N) / top @p ... becomes select ... limit N at the end of that select.</summary>
        static void RewriteTop(List<Token> t)
        {
            for (int i = 1; i < t.Count; i++)
            {
                if (t[i].Word != "top")
                    continue;
                int s = i - 1;
                if (t[s].Word == "distinct" || t[s].Word == "all")
                    s--;
                if (s < 0 || t[s].Word != "select" || i + 1 >= t.Count)
                    continue;
                int end = t[i + 1].Is("(") ? Close(t, i + 1) + 1 : i + 2;
                var count = t.GetRange(i + 1, end - i - 1);
                t.RemoveRange(i, end - i);
                int j = i, depth = 0;
                for (; j < t.Count; j++)
                {
                    if (t[j].Is("(")) depth++;
                    else if (t[j].Is(")") && depth-- == 0) break;
                }
                count[0] = new Token(count[0].Kind, count[0].Text, true);
                t.Insert(j, new Token(TokenKind.Word, "limit", true));
                t.InsertRange(j + 1, count);
            }
        }

        /// <summary>CREATE TABLE: identity columns become integer primary key autoincrement, text columns get COLLATE NOCASE.</summary>
        static List<Token> CreateTable(List<Token> t)
        {
            int open = t.FindIndex(x => x.Is("("));
            int close = Close(t, open);
            var items = new List<List<Token>> { new List<Token>() };
            for (int i = open + 1, depth = 0; i < close; i++)
            {
                if (t[i].Is("(")) depth++;
                else if (t[i].Is(")")) depth--;
                if (t[i].Is(",") && depth == 0)
                    items.Add(new List<Token>());
                else
                    items[items.Count - 1].Add(t[i]);
            }
            bool identity = items.Any(item => item.Any(x => x.Word == "identity"));
            var result = t.GetRange(0, open + 1);
            bool firstItem = true;
            foreach (var item in items)
            {
                if (item.Count == 0)
                    continue;
                List<Token> output;
                if (TableConstraints.Contains(item[0].Word))
                {
                    // When the table has an identity column, any table-level constraint containing
                    // PRIMARY is dropped, because SQLite allows only the one key already set on
                    // that column. A SQL Server table keeps its declared key.
                    if (identity && item.Any(x => x.Word == "primary"))
                        continue;
                    output = item;
                }
                else
                {
                    output = Column(item);
                }
                if (!firstItem)
                    result.Add(new Token(TokenKind.Symbol, ",", false));
                result.AddRange(output);
                firstItem = false;
            }
            result.Add(new Token(TokenKind.Symbol, ")", false));
            return result;
        }

        static List<Token> Column(List<Token> item)
        {
            var output = new List<Token> { item[0] };
            if (item.Count < 2)
                return output;
            string type = Bare(item[1]);
            output.Add(new Token(TokenKind.Word, type, true));
            int i = 2;
            if (i < item.Count && item[i].Is("("))
            {
                int close = Close(item, i);
                output.AddRange(item.GetRange(i, close - i + 1));
                i = close + 1;
            }
            var rest = item.Skip(i).ToList();
            if (rest.Any(x => x.Word == "identity"))
            {
                // Any IDENTITY column becomes an integer autoincrement key, and its declared type,
                // seed and increment are ignored. IDENTITY(100, 5) still starts near 1 and steps
                // by 1 here, unlike SQL Server.
                return new List<Token> { item[0], new Token(TokenKind.Word, "integer primary key autoincrement", true) };
            }
            if (TextTypes.Contains(type))
                output.Add(new Token(TokenKind.Word, "collate nocase", true));
            for (int j = 0; j < rest.Count; j++)
            {
                // A column's own COLLATE clause is dropped, and text types get NOCASE instead of
                // the collation SQL Server would apply.
                if (rest[j].Word == "collate")
                    j++;
                else if (rest[j].Word != "rowguidcol")
                    output.Add(rest[j]);
            }
            return output;
        }

        /// <summary>Index of the ')' matching the '(' at open.</summary>
        public static int Close(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Is("(")) depth++;
                else if (t[i].Is(")") && --depth == 0) return i;
            }
            return t.Count - 1;
        }

        static string Bare(Token t) => (t.Kind == TokenKind.Name ? t.Text.Substring(1, t.Text.Length - 2) : t.Text).ToLowerInvariant();

        static char At(string s, int i) => i < s.Length ? s[i] : '\0';

        static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

        static int Quoted(string sql, int i, char close)
        {
            i++;
            while (i < sql.Length)
            {
                if (sql[i] == close)
                {
                    if (At(sql, i + 1) == close)
                    {
                        i += 2;
                        continue;
                    }
                    return i + 1;
                }
                i++;
            }
            return i;
        }
    }
}
