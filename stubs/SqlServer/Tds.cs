// Stand-in for SQL Server (a small TDS server over SQLite), used because no SQL Server can be had here.
// This file: the TDS 7.4 wire format (packets, tokens, typed values).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServer
{
    /// <summary>The SQL Server types this server sends back.</summary>
    enum SqlType { Int, BigInt, SmallInt, TinyInt, Bit, Float, Real, Money, Decimal, DateTime, Guid, NVarChar, VarBinary }

    sealed class Column
    {
        public string Name = "";
        public SqlType Type;
        public byte Precision = 18;
        public byte Scale;
    }

    /// <summary>Reads and writes whole TDS messages split into packets.</summary>
    sealed class TdsStream
    {
        readonly Stream stream;
        byte packetId;

        public int PacketSize = 4096;

        public TdsStream(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>Reads one message (packets up to end-of-message); false at end of stream.</summary>
        public bool Read(out byte type, out byte[] payload)
        {
            type = 0;
            payload = null;
            var body = new MemoryStream();
            var header = new byte[8];
            bool first = true;
            while (true)
            {
                // Only the end-of-message bit of the status byte is read. Other bits, such as the
                // reset-connection flag SQL Server acts on, are ignored here.
                if (!ReadExactly(header, 8))
                    return false;
                if (first)
                    type = header[0];
                first = false;
                int length = (header[2] << 8) | header[3];
                var data = new byte[length - 8];
                if (!ReadExactly(data, data.Length))
                    return false;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0)
                    break;
            }
            payload = body.ToArray();
            return true;
        }

        public void Write(byte type, byte[] payload)
        {
            int chunk = PacketSize - 8;
            int offset = 0;
            do
            {
                int n = Math.Min(chunk, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                var packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                // The SPID bytes and the window byte stay zero in every packet. SQL Server puts
                // the session's SPID in the header of the packets it sends.
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            }
            while (offset < payload.Length);
            stream.Flush();
        }

        bool ReadExactly(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }
    }

    /// <summary>Reads little-endian TDS fields from a message payload.</summary>
    sealed class TdsReader
    {
        readonly byte[] data;
        public int Pos;

        public TdsReader(byte[] data)
        {
            this.data = data;
        }

        public bool AtEnd => Pos >= data.Length;
        public byte Peek() => data[Pos];
        public byte Byte() => data[Pos++];
        public ushort UShort() { Pos += 2; return BitConverter.ToUInt16(data, Pos - 2); }
        public int Int() { Pos += 4; return BitConverter.ToInt32(data, Pos - 4); }
        public long Long() { Pos += 8; return BitConverter.ToInt64(data, Pos - 8); }

        public byte[] Bytes(int n)
        {
            var b = new byte[n];
            Buffer.BlockCopy(data, Pos, b, 0, n);
            Pos += n;
            return b;
        }

        public string Chars(int n) { Pos += 2 * n; return Encoding.Unicode.GetString(data, Pos - 2 * n, 2 * n); }
        public string BVarChar() => Chars(Byte());
        public void SkipAllHeaders() => Pos += BitConverter.ToInt32(data, Pos);

        /// <summary>Reads a TYPE_INFO and the value that follows it (an RPC parameter); type gets the matching result type.</summary>
        public object TypedValue(out Column type)
        {
            type = new Column();
            byte t = Byte();
            switch (t)
            {
                case 0x30: type.Type = SqlType.TinyInt; return Byte();
                case 0x32: type.Type = SqlType.Bit; return Byte() != 0;
                case 0x34: type.Type = SqlType.SmallInt; return (short)UShort();
                case 0x38: type.Type = SqlType.Int; return Int();
                case 0x7F: type.Type = SqlType.BigInt; return Long();
                case 0x3B: type.Type = SqlType.Real; return BitConverter.ToSingle(Bytes(4), 0);
                case 0x3E: type.Type = SqlType.Float; return BitConverter.ToDouble(Bytes(8), 0);
                case 0x3C: type.Type = SqlType.Money; return Money(8);
                case 0x7A: type.Type = SqlType.Money; return Money(4);
                case 0x3D: type.Type = SqlType.DateTime; return DateTimeValue(8);
                case 0x3A: type.Type = SqlType.DateTime; return DateTimeValue(4);
            }
            if (t == 0x26 || t == 0x68 || t == 0x6D || t == 0x6E || t == 0x6F || t == 0x24)
            {
                byte size = Byte();
                type.Type = t == 0x68 ? SqlType.Bit : t == 0x6E ? SqlType.Money : t == 0x6F ? SqlType.DateTime : t == 0x24 ? SqlType.Guid
                    : t == 0x6D ? (size == 4 ? SqlType.Real : SqlType.Float)
                    : size == 1 ? SqlType.TinyInt : size == 2 ? SqlType.SmallInt : size == 4 ? SqlType.Int : SqlType.BigInt;
                int n = Byte();
                if (n == 0)
                    return null;
                switch (t)
                {
                    case 0x26: return n == 1 ? Byte() : n == 2 ? (short)UShort() : n == 4 ? (object)Int() : Long();
                    case 0x68: return Byte() != 0;
                    case 0x6D: return n == 4 ? (object)BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
                    case 0x6E: return Money(n);
                    case 0x6F: return DateTimeValue(n);
                    default: return new Guid(Bytes(16));
                }
            }
            if (t == 0x6A || t == 0x6C)
            {
                Byte();
                type.Type = SqlType.Decimal;
                type.Precision = Byte();
                type.Scale = Byte();
                int n = Byte();
                if (n == 0)
                    return null;
                bool negative = Byte() == 0;
                var m = new byte[16];
                Buffer.BlockCopy(Bytes(n - 1), 0, m, 0, n - 1);
                return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), negative, type.Scale);
            }
            if (t == 0x28 || t == 0x2A)
            {
                // date, datetime2(scale): time in 10^-scale seconds (3 to 5 bytes), then days since 0001-01-01 (3 bytes)
                type.Type = SqlType.DateTime;
                int scale = t == 0x2A ? Byte() : 0;
                int n = Byte();
                if (n == 0)
                    return null;
                var b = Bytes(n);
                long time = 0;
                for (int i = n - 4; i >= 0; i--)
                    time = (time << 8) | b[i];
                int days = b[n - 3] | (b[n - 2] << 8) | (b[n - 1] << 16);
                for (int i = scale; i < 7; i++)
                    time *= 10;
                return new DateTime(1, 1, 1).AddDays(days).AddTicks(time);
            }
            if (t == 0xA7 || t == 0xAF || t == 0xE7 || t == 0xEF || t == 0xA5 || t == 0xAD)
            {
                bool binary = t == 0xA5 || t == 0xAD;
                type.Type = binary ? SqlType.VarBinary : SqlType.NVarChar;
                int max = UShort();
                Encoding encoding = binary ? null : t == 0xE7 || t == 0xEF ? Encoding.Unicode : CollationEncoding(Bytes(5));
                if (t == 0xE7 || t == 0xEF)
                    Pos += 5;
                byte[] bytes;
                if (max == 0xFFFF)
                {
                    bytes = Plp();
                }
                else
                {
                    int n = UShort();
                    bytes = n == 0xFFFF ? null : Bytes(n);
                }
                return bytes == null || binary ? (object)bytes : encoding.GetString(bytes);
            }
            if (t == 0x23 || t == 0x63 || t == 0x22)
            {
                type.Type = t == 0x22 ? SqlType.VarBinary : SqlType.NVarChar;
                Int();
                Encoding encoding = t == 0x22 ? null : t == 0x63 ? Encoding.Unicode : null;
                if (t != 0x22)
                {
                    var collation = Bytes(5);
                    encoding = encoding ?? CollationEncoding(collation);
                }
                int n = Int();
                if (n == -1)
                    return null;
                var bytes = Bytes(n);
                return encoding == null ? (object)bytes : encoding.GetString(bytes);
            }
            // Parameter types not handled above, such as time, datetimeoffset, xml, sql_variant or
            // table-valued, end the call with this exception. SQL Server accepts them.
            throw new NotSupportedException("parameter type 0x" + t.ToString("X2") + " is not supported by this server");
        }

        byte[] Plp()
        {
            long total = Long();
            if (total == -1)
                return null;
            var body = new MemoryStream();
            while (true)
            {
                int chunk = Int();
                if (chunk == 0)
                    break;
                body.Write(data, Pos, chunk);
                Pos += chunk;
            }
            return body.ToArray();
        }

        decimal Money(int n)
        {
            long v = n == 4 ? Int() : ((long)Int() << 32) | (uint)Int();
            return v / 10000m;
        }

        DateTime DateTimeValue(int n)
        {
            var epoch = new DateTime(1900, 1, 1);
            if (n == 4)
            {
                int days = UShort();
                return epoch.AddDays(days).AddMinutes(UShort());
            }
            int d = Int();
            uint ticks = (uint)Int();
            return epoch.AddDays(d).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
        }

        static Encoding CollationEncoding(byte[] collation)
        {
            if (collation[4] != 0)
                return Encoding.GetEncoding(1252);
            int lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
            try
            {
                return Encoding.GetEncoding(new CultureInfo(lcid).TextInfo.ANSICodePage);
            }
            catch (Exception)
            {
                return Encoding.GetEncoding(1252);
            }
        }
    }

    /// <summary>Builds a response message out of TDS tokens.</summary>
    sealed class TdsWriter : BinaryWriter
    {
        public const byte DoneToken = 0xFD, DoneProcToken = 0xFE, DoneInProcToken = 0xFF;
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;

        /// <summary>Chinese_PRC_CI_AS (code page 936), sent at login and with every string column.</summary>
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        long lastDoneStatus = -1;

        public TdsWriter() : base(new MemoryStream())
        {
        }

        public byte[] ToArray() => ((MemoryStream)BaseStream).ToArray();

        public void Unicode(string s) => Write(Encoding.Unicode.GetBytes(s));

        public void BVarChar(string s)
        {
            Write((byte)s.Length);
            Unicode(s);
        }

        public void Done(byte token, ushort status, ushort command, long count)
        {
            Write(token);
            lastDoneStatus = BaseStream.Position;
            Write(status);
            Write(command);
            Write(count);
        }

        /// <summary>Clears DONE_MORE on the last DONE token, or writes a final DONE when there was none.</summary>
        public void Finish(byte token)
        {
            if (lastDoneStatus < 0)
            {
                Done(token, 0, 0, 0);
                return;
            }
            var bytes = ((MemoryStream)BaseStream).GetBuffer();
            bytes[lastDoneStatus] &= unchecked((byte)~DoneMore);
        }

        public void Error(int number, string message)
        {
            const string server = "SqlServer";
            Write((byte)0xAA);
            // Every error goes out with state 1, class 16, an empty procedure name and line number
            // 1, whatever statement failed. SQL Server reports the real state, severity and line.
            Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4));
            Write(number);
            Write((byte)1);
            Write((byte)16);
            Write((ushort)message.Length);
            Unicode(message);
            BVarChar(server);
            BVarChar("");
            Write(1);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Write((byte)0xE3);
            Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
            Write(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Write((byte)0xE3);
            Write((ushort)(3 + newValue.Length + oldValue.Length));
            Write(type);
            Write((byte)newValue.Length);
            Write(newValue);
            Write((byte)oldValue.Length);
            Write(oldValue);
        }

        public void LoginAck()
        {
            const string name = "Microsoft SQL Server";
            Write((byte)0xAD);
            Write((ushort)(1 + 4 + 1 + 2 * name.Length + 4));
            Write((byte)1);
            Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            BVarChar(name);
            Write(new byte[] { 11, 0, 0x0C, 0x38 });
        }

        public void ColMetadata(Column[] columns)
        {
            Write((byte)0x81);
            Write((ushort)columns.Length);
            foreach (var c in columns)
            {
                Write(0);
                // Every column is sent with user type 0 and only the nullable flag set. SQL Server
                // sends each column's real nullability and other flags.
                Write((ushort)0x0001);
                TypeInfo(c);
                var name = c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name;
                BVarChar(name);
            }
        }

        public void Row(Column[] columns, object[] values)
        {
            Write((byte)0xD1);
            for (int i = 0; i < columns.Length; i++)
                Value(columns[i], values[i]);
        }

        public void ReturnStatus(int status)
        {
            Write((byte)0x79);
            Write(status);
        }

        public void ReturnValue(int ordinal, string name, Column type, object value)
        {
            Write((byte)0xAC);
            Write((ushort)ordinal);
            BVarChar(name);
            Write((byte)0x01);
            Write(0);
            Write((ushort)0x0001);
            TypeInfo(type);
            Value(type, value);
        }

        /// <summary>
        /// Columns are described by kind only. All strings go out as nvarchar(max) with the fixed
        /// collation, all binary as varbinary(max), every decimal with 17-byte storage, every date
        /// or time as 8-byte datetime, and money as 8-byte money. SQL Server describes each
        /// column's declared type and length, such as varchar(50) or date.
        /// </summary>
        void TypeInfo(Column c)
        {
            switch (c.Type)
            {
                case SqlType.Int: Write((byte)0x26); Write((byte)4); break;
                case SqlType.BigInt: Write((byte)0x26); Write((byte)8); break;
                case SqlType.SmallInt: Write((byte)0x26); Write((byte)2); break;
                case SqlType.TinyInt: Write((byte)0x26); Write((byte)1); break;
                case SqlType.Bit: Write((byte)0x68); Write((byte)1); break;
                case SqlType.Float: Write((byte)0x6D); Write((byte)8); break;
                case SqlType.Real: Write((byte)0x6D); Write((byte)4); break;
                case SqlType.Money: Write((byte)0x6E); Write((byte)8); break;
                case SqlType.Decimal: Write((byte)0x6A); Write((byte)17); Write(c.Precision); Write(c.Scale); break;
                case SqlType.DateTime: Write((byte)0x6F); Write((byte)8); break;
                case SqlType.Guid: Write((byte)0x24); Write((byte)16); break;
                case SqlType.NVarChar: Write((byte)0xE7); Write((ushort)0xFFFF); Write(Collation); break;
                case SqlType.VarBinary: Write((byte)0xA5); Write((ushort)0xFFFF); break;
            }
        }

        /// <summary>Writes a value already converted to the column's CLR type (see Database.ToClr); null is NULL.</summary>
        void Value(Column c, object v)
        {
            if (v == null)
            {
                if (c.Type == SqlType.NVarChar || c.Type == SqlType.VarBinary)
                    Write(-1L);
                else
                    Write((byte)0);
                return;
            }
            switch (c.Type)
            {
                case SqlType.Int: Write((byte)4); Write((int)v); break;
                case SqlType.BigInt: Write((byte)8); Write((long)v); break;
                case SqlType.SmallInt: Write((byte)2); Write((short)v); break;
                case SqlType.TinyInt: Write((byte)1); Write((byte)v); break;
                case SqlType.Bit: Write((byte)1); Write((bool)v ? (byte)1 : (byte)0); break;
                case SqlType.Float: Write((byte)8); Write((double)v); break;
                case SqlType.Real: Write((byte)4); Write((float)v); break;
                case SqlType.Money:
                    long money = (long)decimal.Round((decimal)v * 10000m);
                    Write((byte)8);
                    Write((int)(money >> 32));
                    Write((uint)money);
                    break;
                case SqlType.Decimal:
                    var d = (decimal)v;
                    decimal scaled = decimal.Truncate(decimal.Round(d, c.Scale) * Pow10(c.Scale));
                    var bits = decimal.GetBits(scaled);
                    Write((byte)17);
                    Write(d < 0 ? (byte)0 : (byte)1);
                    Write(bits[0]);
                    Write(bits[1]);
                    Write(bits[2]);
                    Write(0);
                    break;
                case SqlType.DateTime:
                    var t = (DateTime)v;
                    int days = (t.Date - new DateTime(1900, 1, 1)).Days;
                    long ticks = (long)Math.Round(t.TimeOfDay.Ticks * 3 / 100000.0);
                    if (ticks >= 25920000)
                    {
                        days++;
                        ticks = 0;
                    }
                    Write((byte)8);
                    Write(days);
                    Write((uint)ticks);
                    break;
                case SqlType.Guid: Write((byte)16); Write(((Guid)v).ToByteArray()); break;
                case SqlType.NVarChar: Plp(Encoding.Unicode.GetBytes((string)v)); break;
                case SqlType.VarBinary: Plp((byte[])v); break;
            }
        }

        void Plp(byte[] bytes)
        {
            Write((long)bytes.Length);
            if (bytes.Length > 0)
            {
                Write(bytes.Length);
                Write(bytes);
            }
            Write(0);
        }

        static decimal Pow10(int n)
        {
            decimal p = 1m;
            for (int i = 0; i < n; i++)
                p *= 10m;
            return p;
        }
    }
}
