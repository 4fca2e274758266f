// SQL Server 替身 (把语句交给 PostgreSQL 的 TDS 服务器) 的输出端: 把令牌 (LOGINACK, ENVCHANGE, COLMETADATA,
// ROW, DONE, ERROR ...) 写成 TDS 7.x 的表格结果包 (类型 0x04), 满一包就发出.
using System;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>结果列在 TDS 里的类型</summary>
    enum ColKind { Int, Float, Bit, DateTime, NVarChar, VarBinary }

    sealed class TdsWriter
    {
        // 令牌
        public const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
        // DONE 状态
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        /// <summary>SQL_Latin1_General_CP1_CI_AS</summary>
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        readonly Stream m_Stream;
        readonly MemoryStream m_Buf = new MemoryStream();
        byte m_PacketId;
        /// <summary>
        /// Stays 4096 whatever packet size LOGIN7 asks for, whereas SQL Server adopts the size the
        /// client requests.
        /// </summary>
        public int PacketSize = 4096;

        public TdsWriter(Stream stream) { m_Stream = stream; }

        #region 基本类型 (小端)
        public void Byte(int b) => m_Buf.WriteByte((byte)b);
        public void UShort(int v) { Byte(v); Byte(v >> 8); }
        public void Int(int v) { UShort(v); UShort(v >> 16); }
        public void Long(long v) { Int((int)v); Int((int)(v >> 32)); }
        public void Bytes(byte[] b) => m_Buf.Write(b, 0, b.Length);
        public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        #endregion

        #region 包
        /// <summary>缓冲区超过一包时先发出整包 (不带 EOM)</summary>
        void FlushFull()
        {
            int max = PacketSize - 8;
            if (m_Buf.Length <= max) return;
            byte[] all = m_Buf.ToArray();
            int off = 0;
            for (; all.Length - off > max; off += max) SendPacket(all, off, max, false);
            m_Buf.SetLength(0);
            m_Buf.Write(all, off, all.Length - off);
        }

        /// <summary>发出剩下的数据, 以 EOM 结束这条响应</summary>
        public void Send()
        {
            FlushFull();
            byte[] rest = m_Buf.ToArray();
            m_Buf.SetLength(0);
            SendPacket(rest, 0, rest.Length, true);
            m_Stream.Flush();
        }

        void SendPacket(byte[] data, int off, int len, bool last)
        {
            // Bytes 4 and 5 carry the SPID in TDS; they stay 0 here, where SQL Server sends the
            // session id.
            var hdr = new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((len + 8) >> 8), (byte)(len + 8), 0, 0, ++m_PacketId, 0 };
            m_Stream.Write(hdr, 0, 8);
            m_Stream.Write(data, off, len);
        }

        /// <summary>把已经写好的原始负载 (PRELOGIN 响应) 直接发出</summary>
        public void SendRaw(byte[] payload) { Bytes(payload); Send(); }
        #endregion

        #region 令牌
        public void LoginAck(uint tdsVersion, string progName)
        {
            Byte(0xAD); UShort(1 + 4 + 1 + progName.Length * 2 + 4);
            Byte(1);                                           // SQL_TSQL
            Byte((int)(tdsVersion >> 24)); Byte((int)(tdsVersion >> 16)); Byte((int)(tdsVersion >> 8)); Byte((int)tdsVersion);
            BVarChar(progName);
            Byte(15); Byte(0); Byte(0x07); Byte(0xD0);         // 15.0.2000
        }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            Byte(0xE3); UShort(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            Byte(type); BVarChar(newValue); BVarChar(oldValue);
        }

        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3); UShort(1 + 1 + newValue.Length + 1 + oldValue.Length);
            Byte(type); Byte(newValue.Length); Bytes(newValue); Byte(oldValue.Length); Bytes(oldValue);
        }

        public void CollationEnv() => EnvChange(7, Collation, Array.Empty<byte>());

        public void Done(byte token, int status, int curCmd, long count)
        {
            FlushFull();
            Byte(token); UShort(status); UShort(curCmd); Long(count);
        }

        public void ReturnStatus(int value) { Byte(0x79); Int(value); }

        public void Error(int number, string message, string server)
        {
            if (message.Length > 4000) message = message.Substring(0, 4000);
            Byte(0xAA); UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Int(number); Byte(1); Byte(16);                    // State 1, Class 16
            UsVarChar(message); BVarChar(server); BVarChar(""); Int(1);
        }

        public void ColMetadata(string[] names, ColKind[] kinds)
        {
            Byte(0x81); UShort(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                Int(0); UShort(0x0001);                        // UserType, Flags: nullable
                switch (kinds[i])
                {
                    case ColKind.Int: Byte(0x26); Byte(4); break;           // INTN(4)
                    case ColKind.Float: Byte(0x6D); Byte(8); break;         // FLTN(8)
                    case ColKind.Bit: Byte(0x68); Byte(1); break;           // BITN
                    case ColKind.DateTime: Byte(0x6F); Byte(8); break;      // DATETIMN(8) = datetime
                    case ColKind.NVarChar: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;  // NVARCHAR(MAX)
                    case ColKind.VarBinary: Byte(0xA5); UShort(0xFFFF); break;                   // VARBINARY(MAX)
                }
                BVarChar(names[i].Length > 128 ? names[i].Substring(0, 128) : names[i]);
            }
        }

        /// <summary>ROW 令牌; values[i] 为 null 表示 NULL</summary>
        public void Row(object[] values, ColKind[] kinds)
        {
            Byte(0xD1);
            for (int i = 0; i < values.Length; i++)
            {
                object v = values[i];
                if (v == null)
                {
                    if (kinds[i] == ColKind.NVarChar || kinds[i] == ColKind.VarBinary) Long(-1);   // PLP_NULL
                    else Byte(0);
                    continue;
                }
                switch (kinds[i])
                {
                    case ColKind.Int: Byte(4); Int((int)v); break;
                    case ColKind.Float: Byte(8); Long(BitConverter.DoubleToInt64Bits((double)v)); break;
                    case ColKind.Bit: Byte(1); Byte((bool)v ? 1 : 0); break;
                    case ColKind.DateTime:
                        var t = (DateTime)v;
                        int days = (t.Date - new DateTime(1900, 1, 1)).Days;
                        long ticks = (long)Math.Round(t.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (ticks >= 300L * 86400) { days++; ticks = 0; }
                        Byte(8); Int(days); Int((int)ticks);
                        break;
                    default:
                        byte[] b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                        Long(b.Length);                                // PLP: 总长, 一块, 结束符
                        if (b.Length > 0) { Int(b.Length); Bytes(b); }
                        Int(0);
                        break;
                }
                if (m_Buf.Length > PacketSize * 4) FlushFull();
            }
        }
        #endregion
    }
}
