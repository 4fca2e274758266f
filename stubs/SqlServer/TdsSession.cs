// SQL Server 替身 (把语句交给 PostgreSQL 的 TDS 服务器) 的一个客户端连接:
// PRELOGIN (不加密), LOGIN7 (不验证, 一律接受), SQL 批, RPC sp_executesql, 事务管理请求, ATTENTION.
// 每个 TDS 连接有自己的 PostgreSQL 连接; 语句由 Translator 翻译后执行, 结果写回成 TDS 令牌.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServerStandIn
{
    sealed class TdsSession
    {
        // 请求包类型
        const byte SqlBatch = 1, Rpc = 3, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;

        readonly TcpClient m_Client;
        readonly Stream m_Stream;
        readonly TdsWriter W;
        readonly string m_PgConnString;
        NpgsqlConnection m_Pg;
        bool m_InTran;
        long m_TranId;

        public TdsSession(TcpClient client, string pgConnString)
        {
            m_Client = client;
            m_Stream = client.GetStream();
            W = new TdsWriter(m_Stream);
            m_PgConnString = pgConnString;
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var (type, status, data) = ReadMessage();
                    if (data == null) break;
                    // Both reset bits roll back an open transaction here, including 0x10, which in
                    // TDS asks to keep the transaction, and nothing else is reset, whereas SQL
                    // Server also clears session state such as temporary tables and SET options.
                    if ((status & 0x18) != 0 && m_InTran) { Pg("ROLLBACK"); m_InTran = false; }  // 连接池重置连接
                    if ((status & 0x18) != 0) W.EnvChange(18, Array.Empty<byte>(), Array.Empty<byte>());
                    switch (type)
                    {
                        case PreLogin: W.SendRaw(PreLoginResponse()); break;
                        case Login7: if (!Login(data)) return; break;
                        case SqlBatch: Execute(Encoding.Unicode.GetString(data, SkipHeaders(data), data.Length - SkipHeaders(data)), null, false); break;
                        case Rpc: RunRpc(data); break;
                        case TransactionManager: RunTransaction(data); break;
                        // Mono 的 SqlClient 在收到上一个响应后才发 ATTENTION, 所以语句已执行完, 只需回 DONE(ATTN)
                        case Attention: W.Done(TdsWriter.DONE, TdsWriter.DoneAttn, 0, 0); W.Send(); break;
                        default: throw new InvalidDataException("不支持的 TDS 包类型 " + type);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("TDS 连接出错: " + e); }
            finally
            {
                m_Pg?.Dispose();
                m_Client.Dispose();
            }
        }

        #region 读请求
        /// <summary>读一条完整的请求 (拼接到 EOM 为止); 连接关闭时 data 为 null</summary>
        (byte type, byte status, byte[] data) ReadMessage()
        {
            var body = new MemoryStream();
            byte type = 0, status = 0;
            var hdr = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadExact(hdr, 8)) return (0, 0, null);
                if (first) { type = hdr[0]; status = hdr[1]; first = false; }
                int len = (hdr[2] << 8 | hdr[3]) - 8;
                var buf = new byte[len];
                if (!ReadExact(buf, len)) return (0, 0, null);
                body.Write(buf, 0, len);
                if ((hdr[1] & 1) != 0) return (type, status, body.ToArray());
            }
        }

        bool ReadExact(byte[] buf, int len)
        {
            for (int off = 0; off < len;)
            {
                int n = m_Stream.Read(buf, off, len - off);
                if (n <= 0) return false;
                off += n;
            }
            return true;
        }

        /// <summary>跳过 ALL_HEADERS (含事务描述符; 事务状态由本连接自己记)</summary>
        static int SkipHeaders(byte[] data) => BitConverter.ToInt32(data, 0);

        /// <summary>请求数据的顺序读取</summary>
        sealed class Reader
        {
            public readonly byte[] B; public int P;
            public Reader(byte[] b, int p) { B = b; P = p; }
            public bool End => P >= B.Length;
            public byte U8() => B[P++];
            public int U16() { int v = BitConverter.ToUInt16(B, P); P += 2; return v; }
            public int I32() { int v = BitConverter.ToInt32(B, P); P += 4; return v; }
            public long I64() { long v = BitConverter.ToInt64(B, P); P += 8; return v; }
            public byte[] Take(int n) { var r = new byte[n]; Array.Copy(B, P, r, 0, n); P += n; return r; }
            public string Chars(int n) { string s = Encoding.Unicode.GetString(B, P, n * 2); P += n * 2; return s; }
            /// <summary>小端无符号整数 (n 字节)</summary>
            public long UInt(int n) { long v = 0; for (int i = n - 1; i >= 0; i--) v = v << 8 | B[P + i]; P += n; return v; }
        }
        #endregion

        #region 登录
        byte[] PreLoginResponse()
        {
            // 选项: VERSION(0) ENCRYPTION(1)=ENCRYPT_NOT_SUP INSTOPT(2) THREADID(3) MARS(4), 0xFF 结束
            byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, Array.Empty<byte>(), new byte[] { 0 } };
            var ms = new MemoryStream();
            int off = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                ms.Write(new byte[] { (byte)i, (byte)(off >> 8), (byte)off, 0, (byte)values[i].Length }, 0, 5);
                off += values[i].Length;
            }
            ms.WriteByte(0xFF);
            foreach (var v in values) ms.Write(v, 0, v.Length);
            return ms.ToArray();
        }

        /// <summary>LOGIN7: 不检查用户名密码; 打开 PostgreSQL 连接, 回 LOGINACK</summary>
        bool Login(byte[] data)
        {
            uint tdsVersion = BitConverter.ToUInt32(data, 4);
            var r = new Reader(data, 68);
            int ibDatabase = r.U16(), cchDatabase = r.U16();
            // With no database in LOGIN7 the name defaults to MSRP, where SQL Server uses the
            // login's default database; the name is only echoed in the ENVCHANGE below and selects
            // nothing, since the PostgreSQL connection comes from m_PgConnString alone.
            string database = cchDatabase > 0 ? Encoding.Unicode.GetString(data, ibDatabase, cchDatabase * 2) : "MSRP";
            try
            {
                m_Pg = new NpgsqlConnection(m_PgConnString);
                m_Pg.Open();
                var offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
                Pg("SET DateStyle = 'ISO, MDY'; SET TIME ZONE INTERVAL '" + (offset < TimeSpan.Zero ? "-" : "+") +
                   offset.ToString(@"hh\:mm", CultureInfo.InvariantCulture) + "' HOUR TO MINUTE");
                Program.LoadNames(m_Pg);                       // 表可能是本进程启动后才建的
            }
            catch (Exception e)
            {
                W.Error(18456, "PostgreSQL 连接失败: " + e.Message, "SqlServerStandIn");
                W.Done(TdsWriter.DONE, TdsWriter.DoneError, 0, 0);
                W.Send();
                return false;
            }
            W.EnvChange(1, database, "master");
            W.CollationEnv();
            W.LoginAck(tdsVersion, "Microsoft SQL Server");
            W.EnvChange(4, W.PacketSize.ToString(CultureInfo.InvariantCulture), W.PacketSize.ToString(CultureInfo.InvariantCulture));
            W.Done(TdsWriter.DONE, 0, 0, 0);
            W.Send();
            return true;
        }
        #endregion

        #region RPC 与事务
        /// <summary>RPC: sp_executesql (语句, 参数声明, 参数值...) 或 sp_reset_connection</summary>
        void RunRpc(byte[] data)
        {
            var r = new Reader(data, SkipHeaders(data));
            int nameLen = r.U16();
            // Of the procedures SQL Server accepts by id, only 10 is recognised; any other id, or
            // any name besides sp_reset_connection and sp_executesql, gets error 50000.
            string proc = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Chars(nameLen);
            r.U16();                                           // OptionFlags
            if (proc.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase))
            {
                if (m_InTran) { Pg("ROLLBACK"); m_InTran = false; }
                W.Done(TdsWriter.DONEPROC, 0, 0, 0); W.Send();
                return;
            }
            string sql = null;
            var prms = new Dictionary<string, string>();
            try
            {
                if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) throw new NotSupportedException("不支持的存储过程 " + proc);
                for (int i = 0; !r.End && r.B[r.P] < 0x80; i++)            // 0x80/0xFF: 下一个 RPC (批量 RPC 不支持)
                {
                    string name = r.Chars(r.U8());
                    r.U8();                                    // StatusFlags (输出参数不支持)
                    object value = ReadValue(r);
                    if (i == 0) sql = value as string;
                    else if (i > 1) prms[name.ToLowerInvariant()] = Translator.Literal(value);
                }
            }
            catch (Exception e) when (e is NotSupportedException || e is InvalidDataException)
            {
                W.Error(50000, e.Message, "SqlServerStandIn");
                W.Done(TdsWriter.DONEPROC, TdsWriter.DoneError, 0, 0); W.Send();
                return;
            }
            Execute(sql ?? "", prms, true);
        }

        /// <summary>读一个参数的 TYPE_INFO 和值</summary>
        static object ReadValue(Reader r)
        {
            byte type = r.U8();
            switch (type)
            {
                case 0x1F: return DBNull.Value;                                   // NULLTYPE
                case 0x30: return (long)r.U8();                                   // INT1
                case 0x32: return r.U8() != 0;                                    // BIT
                case 0x34: return (long)(short)r.U16();                           // INT2
                case 0x38: return (long)r.I32();                                  // INT4
                case 0x7F: return r.I64();                                        // INT8
                case 0x3B: return (double)BitConverter.ToSingle(r.Take(4), 0);   // FLT4
                case 0x3E: return BitConverter.Int64BitsToDouble(r.I64());       // FLT8
                case 0x3D: return DateTimeValue(r.I32(), (uint)r.I32());         // DATETIME
                case 0x26: case 0x68: case 0x6D: case 0x6F:                     // INTN BITN FLTN DATETIMN
                    {
                        r.U8();
                        int len = r.U8();
                        if (len == 0) return DBNull.Value;
                        if (type == 0x26) return len == 1 ? r.U8() : len == 2 ? (short)r.U16() : len == 4 ? (long)r.I32() : r.I64();
                        if (type == 0x68) return r.U8() != 0;
                        if (type == 0x6D) return len == 4 ? BitConverter.ToSingle(r.Take(4), 0) : BitConverter.Int64BitsToDouble(r.I64());  // float → double
                        return len == 4 ? new DateTime(1900, 1, 1).AddDays(r.U16()).AddMinutes(r.U16()) : DateTimeValue(r.I32(), (uint)r.I32());
                    }
                case 0x28:                                                        // DATEN
                    return r.U8() == 0 ? DBNull.Value : (object)new DateTime(1, 1, 1).AddDays(r.UInt(3));
                case 0x2A:                                                        // DATETIME2N
                    {
                        int scale = r.U8(), len = r.U8();
                        if (len == 0) return DBNull.Value;
                        long time = r.UInt(len - 3);
                        for (int i = scale; i < 7; i++) time *= 10;
                        return new DateTime(1, 1, 1).AddDays(r.UInt(3)).AddTicks(time);
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:  // NVARCHAR NCHAR VARCHAR CHAR VARBINARY BINARY
                    {
                        int max = r.U16();
                        bool isChar = type != 0xA5 && type != 0xAD;
                        if (isChar) r.Take(5);                                    // 排序规则
                        byte[] b;
                        if (max == 0xFFFF)                                        // (MAX): PLP
                        {
                            if (r.I64() == -1) return DBNull.Value;
                            var ms = new MemoryStream();
                            for (int n; (n = r.I32()) != 0;) ms.Write(r.Take(n), 0, n);
                            b = ms.ToArray();
                        }
                        else
                        {
                            int len = r.U16();
                            if (len == 0xFFFF) return DBNull.Value;
                            b = r.Take(len);
                        }
                        // The collation bytes are skipped, so VARCHAR and CHAR values, and TEXT
                        // below, are always decoded as Latin-1 rather than by the collation's code
                        // page as SQL Server does.
                        return !isChar ? b : (object)(type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.Latin1).GetString(b);
                    }
                case 0x22: case 0x23: case 0x63:                                  // IMAGE TEXT NTEXT
                    {
                        r.I32();
                        if (type != 0x22) r.Take(5);
                        int len = r.I32();
                        if (len == -1) return DBNull.Value;
                        byte[] b = r.Take(len);
                        return type == 0x22 ? b : (object)(type == 0x63 ? Encoding.Unicode : Encoding.Latin1).GetString(b);
                    }
                // DECIMAL, NUMERIC, MONEY, UNIQUEIDENTIFIER, TIME and DATETIMEOFFSET parameters
                // land here and fail the call, though SQL Server accepts them.
                default: throw new NotSupportedException("不支持的参数类型 0x" + type.ToString("X2"));
            }
        }

        static DateTime DateTimeValue(int days, uint ticks300) =>
            new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks300 * (TimeSpan.TicksPerSecond / 300.0)));

        /// <summary>事务管理请求: 5 开始, 7 提交, 8 回滚; 回 ENVCHANGE (8/9/10) 带事务描述符</summary>
        void RunTransaction(byte[] data)
        {
            int request = BitConverter.ToUInt16(data, SkipHeaders(data));
            try
            {
                if (request == 5)
                {
                    if (m_InTran) throw new InvalidOperationException("已在事务中");
                    Pg("BEGIN"); m_InTran = true;
                    W.EnvChange(8, BitConverter.GetBytes(++m_TranId), Array.Empty<byte>());
                }
                else if (request == 7 || request == 8)
                {
                    if (!m_InTran) throw new InvalidOperationException("没有对应的 BEGIN TRANSACTION");
                    m_InTran = false;
                    Pg(request == 7 ? "COMMIT" : "ROLLBACK");
                    W.EnvChange(request == 7 ? 9 : 10, Array.Empty<byte>(), BitConverter.GetBytes(m_TranId));
                }
                else throw new NotSupportedException("不支持的事务请求 " + request);
                W.Done(TdsWriter.DONE, 0, 0, 0);
            }
            catch (Exception e) when (e is NpgsqlException || e is InvalidOperationException || e is NotSupportedException)
            {
                W.Error(3902, e.Message, "SqlServerStandIn");
                W.Done(TdsWriter.DONE, TdsWriter.DoneError, 0, 0);
            }
            W.Send();
        }
        #endregion

        #region 执行
        void Pg(string sql)
        {
            using var cmd = new NpgsqlCommand(sql, m_Pg);
            cmd.ExecuteNonQuery();
        }

        /// <summary>执行一个批 (或 sp_executesql 的语句): 逐条翻译执行, 每条回结果集/行数 + DONE; 出错回 ERROR + DONE(错误)</summary>
        void Execute(string tsql, Dictionary<string, string> prms, bool rpc)
        {
            byte done = rpc ? TdsWriter.DONEINPROC : TdsWriter.DONE;
            bool failed = false;
            string current = tsql;
            try
            {
                var stmts = Translator.Translate(tsql, prms);
                for (int i = 0; i < stmts.Count; i++)
                {
                    current = stmts[i].Sql;
                    RunStatement(stmts[i], done, rpc || i < stmts.Count - 1);
                }
                if (stmts.Count == 0 && !rpc) W.Done(TdsWriter.DONE, 0, 0, 0);
            }
            catch (Exception e) when (!(e is IOException || e is SocketException))
            {
                Console.Error.WriteLine("语句出错: " + e.Message + "\n  T-SQL: " + Cut(tsql) + "\n  PostgreSQL: " + Cut(current));
                // Failures carry 50000 or 50001 with PostgreSQL's or the exception's text instead
                // of SQL Server's own error numbers, so client code testing for a specific number,
                // such as 2627 for a duplicate key, won't match.
                W.Error(e is PostgresException ? 50000 : 50001, e is PostgresException pe ? pe.MessageText : e.Message, "SqlServerStandIn");
                failed = true;
                if (!rpc) W.Done(TdsWriter.DONE, TdsWriter.DoneError, 0, 0);
            }
            if (rpc)
            {
                W.ReturnStatus(failed ? -6 : 0);
                W.Done(TdsWriter.DONEPROC, failed ? TdsWriter.DoneError : 0, 0, 0);
            }
            W.Send();
        }

        static string Cut(string s) => s.Length > 1000 ? s.Substring(0, 1000) + "..." : s;

        void RunStatement(PgStatement st, byte done, bool more)
        {
            if (m_InTran) Pg("SAVEPOINT tds_statement");           // 出错只撤销这一条, 事务继续 (与 SQL Server 相同)
            try
            {
                int status = more ? TdsWriter.DoneMore : 0;
                using (var cmd = new NpgsqlCommand(st.Sql, m_Pg))
                using (var rdr = cmd.ExecuteReader())
                {
                    if (rdr.FieldCount > 0)
                    {
                        var names = new string[rdr.FieldCount];
                        var kinds = new ColKind[rdr.FieldCount];
                        var names0 = Translator.Names;
                        for (int i = 0; i < names.Length; i++)
                        {
                            string n = rdr.GetName(i);
                            // A column keeps its name only when it was quoted in the statement or
                            // is among the values of Translator.Names; other columns, aliased ones
                            // included, reach the client unnamed, whereas SQL Server reports the
                            // alias.
                            names[i] = st.Quoted.Contains(n) || names0.ContainsValue(n) ? n : "";
                            kinds[i] = KindOf(rdr.GetFieldType(i));
                        }
                        W.ColMetadata(names, kinds);
                        long rows = 0;
                        var values = new object[names.Length];
                        while (rdr.Read())
                        {
                            for (int i = 0; i < values.Length; i++) values[i] = rdr.IsDBNull(i) ? null : Value(rdr.GetValue(i), kinds[i]);
                            W.Row(values, kinds);
                            rows++;
                        }
                        W.Done(done, status | TdsWriter.DoneCount, 0xC1, rows);
                    }
                    else
                    {
                        rdr.Close();
                        int cmdCode = st.Verb == "INSERT" ? 0xC3 : st.Verb == "DELETE" ? 0xC4 : st.Verb == "UPDATE" ? 0xC5 : 0;
                        W.Done(done, status | (cmdCode != 0 ? TdsWriter.DoneCount : 0), cmdCode, Math.Max(0, rdr.RecordsAffected));
                    }
                }
            }
            catch when (m_InTran)
            {
                Pg("ROLLBACK TO SAVEPOINT tds_statement");
                throw;
            }
            if (m_InTran) Pg("RELEASE SAVEPOINT tds_statement");
            if (st.Verb == "CREATE" || st.Verb == "DROP" || st.Verb == "ALTER") Program.LoadNames(m_Pg);
        }

        /// <summary>PostgreSQL 列类型 → TDS 类型: int4/int8 → INT, int2 (bit 列) 与 bool → BIT, 浮点/numeric → FLOAT,
        /// timestamp → DATETIME, bytea → VARBINARY(MAX), 其余 → NVARCHAR(MAX)</summary>
        static ColKind KindOf(Type t) =>
            t == typeof(int) || t == typeof(long) ? ColKind.Int :
            t == typeof(short) || t == typeof(bool) ? ColKind.Bit :
            t == typeof(double) || t == typeof(float) || t == typeof(decimal) ? ColKind.Float :
            t == typeof(DateTime) || t == typeof(DateOnly) ? ColKind.DateTime :
            t == typeof(byte[]) ? ColKind.VarBinary : ColKind.NVarChar;

        /// <summary>
        /// Results use only the six ColKind types: numeric values become 8-byte floats and lose
        /// exactness, smallint columns go out as BIT and other unmatched types as NVARCHAR(MAX),
        /// unlike the column types SQL Server itself would report.
        /// </summary>
        static object Value(object v, ColKind kind) => kind switch
        {
            ColKind.Int => Convert.ToInt32(v),
            ColKind.Bit => v is bool b ? b : Convert.ToInt32(v) != 0,
            ColKind.Float => Convert.ToDouble(v, CultureInfo.InvariantCulture),
            ColKind.DateTime => v is DateOnly d ? d.ToDateTime(TimeOnly.MinValue) :
                                ((DateTime)v).Kind == DateTimeKind.Utc ? ((DateTime)v).ToLocalTime() : v,
            ColKind.VarBinary => v,
            _ => Convert.ToString(v, CultureInfo.InvariantCulture)
        };
        #endregion
    }
}
