// SQL Server 替身 (把语句交给 PostgreSQL 的 TDS 服务器) 的 T-SQL → PostgreSQL 翻译器.
// 只翻译 MSRPAdvManage 发出的语句和 Database/MSRP.sql 用到的写法:
// 按词法单元改写, 不做完整语法分析.
//  - 表名/列名: PostgreSQL 里以 MSRP.sql 写的大小写加引号建表; 语句里的名字按不分大小写查表后加引号,
//    别名 (AS x) 也加引号, 所以返回的列名就是语句/建表脚本写的大小写; 其余名字 (表别名 a/A) 不加引号, 不分大小写.
//  - TOP n → LIMIT n; CONVERT(...); DATEPART(...); GETDATE(); SCOPE_IDENTITY() / @@IDENTITY; N'..' → '..';
//    @参数 → 字面量 (字符串参数是无类型字面量, 像 SQL Server 一样隐式转换成列的类型).
//  - 字符串 + 字符串: 由数据库里的运算符 text + text (textcat) 完成, 见 EnsureSql.
//  - CREATE TABLE: IDENTITY(s,i), nvarchar, datetime, bit (smallint), image (bytea), float.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>一条翻译好的 PostgreSQL 语句</summary>
    sealed class PgStatement
    {
        public string Sql;
        /// <summary>第一个关键字 (SELECT/INSERT/UPDATE/DELETE/CREATE...), 用于 DONE 的 CurCmd</summary>
        public string Verb;
        /// <summary>本语句加了引号的名字 (返回列名只保留这些和库里的表列名, 其它如 count/sum 按 SQL Server 返回空名)</summary>
        public HashSet<string> Quoted = new HashSet<string>(StringComparer.Ordinal);
        /// <summary>CREATE TABLE 建的表名</summary>
        public string CreatedTable;
    }

    static class Translator
    {
        enum K { Word, Str, Num, Param, Var, QId, Sym }

        sealed class Tok
        {
            public K Kind; public string Text; public bool Space;
            public string Up => Text.ToUpperInvariant();
        }

        /// <summary>库里的表名和列名: 小写 → 库里的写法 (启动时及 DDL 之后从 PostgreSQL 读)</summary>
        public static volatile Dictionary<string, string> Names = new Dictionary<string, string>();

        public const string LoadNamesSql =
            "SELECT table_name FROM information_schema.tables WHERE table_schema = current_schema() " +
            "UNION SELECT column_name FROM information_schema.columns WHERE table_schema = current_schema()";

        /// <summary>启动时确保存在: 字符串拼接运算符 text + text</summary>
        public const string EnsureSql =
            "DO $$BEGIN IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype " +
            "AND oprright = 'text'::regtype AND pg_operator_is_visible(oid)) THEN CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat); " +
            "END IF; END$$";

        /// <summary>不当作表名/列名的关键字</summary>
        static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT","FROM","WHERE","AND","OR","NOT","NULL","IS","IN","LIKE","BETWEEN","ORDER","BY","GROUP","HAVING",
            "AS","ON","JOIN","INNER","LEFT","RIGHT","OUTER","CASE","WHEN","THEN","ELSE","END","DISTINCT","TOP","INSERT",
            "INTO","VALUES","UPDATE","SET","DELETE","ASC","DESC","UNION","ALL","EXISTS","CREATE","TABLE","DROP","PRIMARY",
            "KEY","DEFAULT","IDENTITY","COUNT","SUM","MAX","MIN","AVG","CONVERT","CAST","DATEPART","GETDATE","IF"
        };

        /// <summary>CAST(x AS 类型) 里的类型名不是别名</summary>
        static readonly HashSet<string> TypeNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "int","integer","bigint","smallint","float","real","decimal","numeric","varchar","nvarchar","char","nchar",
            "text","ntext","datetime","date","bit","image","varbinary"
        };

        static readonly Dictionary<string, string> DateParts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["yyyy"] = "YEAR", ["yy"] = "YEAR", ["year"] = "YEAR",
            ["mm"] = "MONTH", ["m"] = "MONTH", ["month"] = "MONTH",
            ["dd"] = "DAY", ["d"] = "DAY", ["day"] = "DAY",
        };

        #region 词法
        static List<Tok> Lex(string s)
        {
            var list = new List<Tok>();
            int i = 0; bool space = false;
            while (i < s.Length)
            {
                char c = s[i], n = i + 1 < s.Length ? s[i + 1] : '\0';
                int j = i + 1;
                K kind = K.Sym;
                string text = null;
                if (char.IsWhiteSpace(c)) { space = true; i++; continue; }
                if (c == '-' && n == '-') { while (i < s.Length && s[i] != '\n') i++; space = true; continue; }
                if (c == '/' && n == '*')
                {
                    int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? s.Length : e + 2; space = true; continue;
                }
                if (c == '\'' || ((c == 'N' || c == 'n') && n == '\''))
                {
                    int start = c == '\'' ? i : i + 1;      // N'..' → '..'
                    j = start + 1;
                    while (j < s.Length && !(s[j] == '\'' && (j + 1 >= s.Length || s[j + 1] != '\''))) j += s[j] == '\'' ? 2 : 1;
                    j = Math.Min(j + 1, s.Length);
                    kind = K.Str; text = s.Substring(start, j - start);
                }
                else if (c == '"')
                {
                    j = s.IndexOf('"', i + 1); j = j < 0 ? s.Length : j + 1; kind = K.QId;
                }
                else if (c == '@')
                {
                    j = n == '@' ? i + 2 : i + 1;
                    while (j < s.Length && IsWordChar(s[j])) j++;
                    kind = n == '@' ? K.Var : K.Param;
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(n)))
                {
                    while (j < s.Length && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                    if (j < s.Length && (s[j] == 'e' || s[j] == 'E')) { j++; if (j < s.Length && (s[j] == '+' || s[j] == '-')) j++; while (j < s.Length && char.IsDigit(s[j])) j++; }
                    kind = K.Num;
                }
                else if (IsWordChar(c))
                {
                    while (j < s.Length && IsWordChar(s[j])) j++;
                    kind = K.Word;
                }
                else if (Array.IndexOf(TwoCharOps, s.Substring(i, Math.Min(2, s.Length - i))) >= 0)
                    j = i + 2;
                list.Add(new Tok { Kind = kind, Text = text ?? s.Substring(i, j - i), Space = space });
                space = false; i = j;
            }
            return list;
        }

        static readonly string[] TwoCharOps = { "<=", ">=", "<>", "!=", "::", "||" };

        static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';
        #endregion

        /// <summary>把一个 T-SQL 批 (以 ; 分隔的多条语句) 翻译成 PostgreSQL 语句; prms: 参数名 (小写, 含 @) → 字面量</summary>
        public static List<PgStatement> Translate(string tsql, IDictionary<string, string> prms)
        {
            var result = new List<PgStatement>();
            var all = Lex(tsql);
            int from = 0;
            for (int i = 0; i <= all.Count; i++)
            {
                if (i < all.Count && !(all[i].Kind == K.Sym && all[i].Text == ";")) continue;
                if (i > from) result.Add(new Statement(all.GetRange(from, i - from), prms).Translate());
                from = i + 1;
            }
            return result;
        }

        /// <summary>一条语句的改写</summary>
        sealed class Statement
        {
            readonly List<Tok> m_T;
            readonly IDictionary<string, string> m_Prms;
            Dictionary<string, string> m_Names;                // 库里的名字 + 本语句 CREATE TABLE 建的名字
            readonly Dictionary<string, string> m_Aliases = new Dictionary<string, string>();
            readonly HashSet<int> m_ColumnDefs = new HashSet<int>();   // CREATE TABLE 里列名的位置
            readonly PgStatement m_Out = new PgStatement();
            bool m_Ddl;

            public Statement(List<Tok> toks, IDictionary<string, string> prms)
            {
                m_T = toks; m_Prms = prms;
                m_Names = Names;
            }

            public PgStatement Translate()
            {
                m_Out.Verb = m_T[0].Kind == K.Word ? m_T[0].Up : "";
                for (int i = 0; i + 1 < m_T.Count; i++)
                    if (m_T[i].Kind == K.Word && m_T[i].Up == "AS" && m_T[i + 1].Kind == K.Word && !TypeNames.Contains(m_T[i + 1].Text))
                        m_Aliases[m_T[i + 1].Text.ToLowerInvariant()] = m_T[i + 1].Text;
                if (m_Out.Verb == "CREATE" && m_T.Count > 2 && m_T[1].Up == "TABLE") CollectTableDef();

                // SELECT [DISTINCT] TOP n ... → SELECT [DISTINCT] ... LIMIT n
                string limit = null;
                if (m_Out.Verb == "SELECT")
                {
                    int p = m_T.Count > 1 && m_T[1].Up == "DISTINCT" ? 2 : 1;
                    if (p < m_T.Count && m_T[p].Up == "TOP")
                    {
                        bool paren = p + 1 < m_T.Count && m_T[p + 1].Text == "(";
                        limit = m_T[p + (paren ? 2 : 1)].Text;
                        m_T.RemoveRange(p, paren ? 4 : 2);
                    }
                }
                m_Out.Sql = Emit(0, m_T.Count) + (limit != null ? " LIMIT " + limit : "");
                return m_Out;
            }

            /// <summary>CREATE TABLE 名 ( 列 类型 ..., ... ): 记下表名和列名, 让它们按写法加引号</summary>
            void CollectTableDef()
            {
                m_Ddl = true;
                m_Names = new Dictionary<string, string>(Names);
                m_Out.CreatedTable = m_T[2].Text;
                m_Names[m_T[2].Text.ToLowerInvariant()] = m_T[2].Text;
                int depth = 0;
                for (int i = 3; i < m_T.Count; i++)
                {
                    string t = m_T[i].Text;
                    if (t == "(") depth++;
                    else if (t == ")") depth--;
                    if ((t == "(" && depth == 1) || (t == "," && depth == 1))
                    {
                        var c = i + 1 < m_T.Count ? m_T[i + 1] : null;
                        if (c != null && c.Kind == K.Word && !new[] { "PRIMARY", "CONSTRAINT", "UNIQUE", "FOREIGN", "CHECK" }.Contains(c.Up))
                        {
                            m_Names[c.Text.ToLowerInvariant()] = c.Text;
                            m_ColumnDefs.Add(i + 1);
                        }
                    }
                }
                Names = m_Names;                                // 同一脚本里后面的语句也认得这些名字
            }

            int Match(int open)
            {
                int depth = 0;
                for (int i = open; i < m_T.Count; i++)
                {
                    if (m_T[i].Text == "(") depth++;
                    else if (m_T[i].Text == ")" && --depth == 0) return i;
                }
                throw new FormatException("括号不配对");
            }

            /// <summary>函数参数 (open 与 close 之间, 以顶层逗号分隔) 的区间</summary>
            List<(int a, int b)> Args(int open, int close)
            {
                var args = new List<(int, int)>();
                int depth = 0, start = open + 1;
                for (int i = open + 1; i < close; i++)
                {
                    if (m_T[i].Text == "(") depth++;
                    else if (m_T[i].Text == ")") depth--;
                    else if (m_T[i].Text == "," && depth == 0) { args.Add((start, i)); start = i + 1; }
                }
                if (close > open + 1) args.Add((start, close));
                return args;
            }

            string Quote(string name) { m_Out.Quoted.Add(name); return "\"" + name + "\""; }

            string Emit(int a, int b)
            {
                var sb = new StringBuilder();
                for (int i = a; i < b; i++)
                {
                    var t = m_T[i];
                    if (sb.Length > 0 && t.Space) sb.Append(' ');
                    bool call = i + 1 < b && m_T[i + 1].Text == "(";
                    switch (t.Kind)
                    {
                        case K.Word:
                            if (call && TryFunction(t.Up, i + 1, out string f, out int close)) { sb.Append(f); i = close; }
                            else if (m_Ddl && !m_ColumnDefs.Contains(i) && TryDdlType(t.Up, i, out string type, out int last)) { sb.Append(type); i = last; }
                            else if (!Reserved.Contains(t.Text) && m_Names.TryGetValue(t.Text.ToLowerInvariant(), out string name)) sb.Append(Quote(name));
                            else if (!Reserved.Contains(t.Text) && m_Aliases.TryGetValue(t.Text.ToLowerInvariant(), out string alias)) sb.Append(Quote(alias));
                            else sb.Append(t.Text);
                            break;
                        case K.Param:
                            sb.Append(m_Prms != null && m_Prms.TryGetValue(t.Text.ToLowerInvariant(), out string lit) ? lit : t.Text);
                            break;
                        case K.Var:
                            // @@IDENTITY becomes PostgreSQL lastval() cast to int, which is the
                            // session's last value from any sequence; in SQL Server it is the last
                            // identity value inserted by the session, and its type is numeric
                            // rather than int.
                            sb.Append(t.Up == "@@IDENTITY" ? "CAST(lastval() AS int)" : t.Text);
                            break;
                        default:
                            sb.Append(t.Text);
                            break;
                    }
                }
                return sb.ToString();
            }

            /// <summary>CONVERT / DATEPART / GETDATE / SCOPE_IDENTITY</summary>
            bool TryFunction(string name, int open, out string sql, out int close)
            {
                sql = null; close = -1;
                if (name != "CONVERT" && name != "DATEPART" && name != "GETDATE" && name != "SCOPE_IDENTITY") return false;
                close = Match(open);
                var args = Args(open, close);
                switch (name)
                {
                    // LOCALTIMESTAMP gives the start time of the current PostgreSQL transaction,
                    // so it stays the same for every statement inside one transaction; SQL
                    // Server's GETDATE reads the clock again for each statement.
                    case "GETDATE": sql = "LOCALTIMESTAMP(3)"; break;
                    // SCOPE_IDENTITY() is mapped the same way as @@IDENTITY. It therefore ignores
                    // scope and returns int, while SQL Server limits it to the current scope and
                    // returns decimal(38,0).
                    case "SCOPE_IDENTITY": sql = "CAST(lastval() AS int)"; break;
                    case "DATEPART":
                        // Only the year, month and day spellings in DateParts are accepted, and
                        // any other part throws FormatException; SQL Server also accepts parts
                        // such as hour, minute and week.
                        if (args.Count != 2 || !DateParts.TryGetValue(m_T[args[0].a].Text, out string part))
                            throw new FormatException("不支持的 DATEPART");
                        sql = "CAST(EXTRACT(" + part + " FROM CAST(" + Emit(args[1].a, args[1].b) + " AS timestamp)) AS int)";
                        break;
                    default:   // CONVERT(类型, 表达式[, 样式])
                        if (args.Count < 2) throw new FormatException("CONVERT 参数不对");
                        string type = m_T[args[0].a].Up;
                        string len = args[0].b - args[0].a >= 4 ? m_T[args[0].a + 2].Up : null;
                        string expr = Emit(args[1].a, args[1].b);
                        string style = args.Count > 2 ? Emit(args[2].a, args[2].b).Trim() : null;
                        bool isChar = type.Contains("CHAR");
                        // Style 112 is the only CONVERT style honoured, and any other style is
                        // dropped, so the value takes PostgreSQL's default text form; SQL Server
                        // formats the value according to each style number.
                        if (isChar && style == "112")
                            sql = "to_char(CAST(" + expr + " AS timestamp), 'YYYYMMDD')";
                        else if (isChar)
                            sql = "CAST(" + expr + " AS " + (len == null || len == "MAX" ? "text" : "varchar(" + len + ")") + ")";
                        else
                            sql = "CAST(" + expr + " AS " + (MapType(type) ?? type.ToLowerInvariant()) + ")";
                        break;
                }
                return true;
            }

            static string MapType(string up) => up switch
            {
                "INT" or "INTEGER" => "int",
                "FLOAT" or "REAL" => "float8",
                "DATETIME" => "timestamp(3)",
                "BIT" => "smallint",
                "IMAGE" or "VARBINARY" => "bytea",
                "NVARCHAR" => "varchar",
                "NCHAR" => "char",
                "NTEXT" => "text",
                _ => null
            };

            /// <summary>CREATE TABLE 里的类型与 IDENTITY(s,i)</summary>
            bool TryDdlType(string up, int i, out string sql, out int last)
            {
                sql = null; last = i;
                bool paren = i + 1 < m_T.Count && m_T[i + 1].Text == "(";
                if (up == "IDENTITY")
                {
                    sql = "GENERATED BY DEFAULT AS IDENTITY";
                    if (paren)
                    {
                        last = Match(i + 1);
                        var args = Args(i + 1, last);
                        if (args.Count == 2)
                            sql += " (START WITH " + Emit(args[0].a, args[0].b).Trim() + " INCREMENT BY " + Emit(args[1].a, args[1].b).Trim() + ")";
                    }
                    return true;
                }
                if ((up == "NVARCHAR" || up == "VARCHAR" || up == "VARBINARY") && paren && m_T[i + 2].Up == "MAX")
                {
                    sql = up == "VARBINARY" ? "bytea" : "text"; last = i + 3;
                    return true;
                }
                sql = MapType(up);
                return sql != null;
            }
        }

        #region 参数字面量
        /// <summary>
        /// Parameters are written into the SQL text as literals instead of being sent as typed
        /// parameters. This is why a string parameter reaches PostgreSQL as an untyped literal.
        /// </summary>
        public static string Literal(object v)
        {
            switch (v)
            {
                case null: return "NULL";
                case DBNull _: return "NULL";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "1" : "0";
                case double d: return "CAST(" + d.ToString("R", CultureInfo.InvariantCulture) + " AS float8)";
                case DateTime t: return "CAST('" + t.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "' AS timestamp)";
                case byte[] bytes: return "CAST('\\x" + Convert.ToHexString(bytes) + "' AS bytea)";
                case long l: return l < 0 ? "(" + l.ToString(CultureInfo.InvariantCulture) + ")" : l.ToString(CultureInfo.InvariantCulture);
                default: throw new NotSupportedException("不支持的参数类型 " + v.GetType().Name);
            }
        }
        #endregion
    }
}
