// Stands in for SQL Server: a small test/dev stand-in, not Microsoft SQL Server.
// TDS data types (MS-TDS 2.2.5.4/2.2.5.5): TYPE_INFO and values, read from RPC parameters and written
// for result columns and output parameters, plus the mapping from MariaDB column types.
using System;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Reads the type description and value of each RPC parameter from a ByteReader into .NET
    /// values, and writes type descriptions and values for result columns and output parameters
    /// through a TdsWriter. On the reading side, ReadInfo fills Code, MaxLen, Precision, Scale,
    /// Collation and FixedLen, and ReadValue and Decode then rely on those fields to size and
    /// convert each value. On the writing side, ForColumn or ForOutput picks one of a small set of
    /// nullable types. Coerce then turns a MariaDB value into the CLR type that WriteInfo and
    /// WriteValue cast and encode.
    /// </summary>
    internal sealed class TdsType
    {
        public const byte IntN = 0x26, BitN = 0x68, DecimalN = 0x6A, NumericN = 0x6C, FloatN = 0x6D, MoneyN = 0x6E;
        public const byte DateTimeN = 0x6F, Guid = 0x24, Date = 0x28, Time = 0x29, DateTime2 = 0x2A, DateTimeOffset = 0x2B;
        public const byte BigVarBinary = 0xA5, BigVarChar = 0xA7, BigBinary = 0xAD, BigChar = 0xAF;
        public const byte NVarChar = 0xE7, NChar = 0xEF, Text = 0x23, NText = 0x63, Image = 0x22;

        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, IgnoreCase|IgnoreKana|IgnoreWidth, sort id 52 (code page 1252).
        public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        public byte Code;
        public int MaxLen;
        public byte Precision;
        public byte Scale;
        public byte[] Collation;
        public int FixedLen = -1;

        public bool IsPlp => MaxLen == 0xFFFF && (Code == BigVarChar || Code == NVarChar || Code == BigVarBinary);

        public static TdsType ReadInfo(ByteReader r)
        {
            TdsType t = new TdsType();
            t.Code = r.U8();
            switch (t.Code)
            {
                case 0x1F: t.FixedLen = 0; break;                                   // NULLTYPE
                case 0x30: case 0x32: t.FixedLen = 1; break;                        // INT1, BIT
                case 0x34: t.FixedLen = 2; break;                                   // INT2
                case 0x38: case 0x3B: case 0x3A: case 0x7A: t.FixedLen = 4; break;  // INT4, FLT4, SMALLDATETIME, SMALLMONEY
                case 0x7F: case 0x3E: case 0x3D: case 0x3C: t.FixedLen = 8; break;  // INT8, FLT8, DATETIME, MONEY
                case IntN: case BitN: case FloatN: case MoneyN: case DateTimeN: case Guid:
                    t.MaxLen = r.U8();
                    break;
                case DecimalN: case NumericN:
                    t.MaxLen = r.U8();
                    t.Precision = r.U8();
                    t.Scale = r.U8();
                    break;
                case Date:
                    break;
                case Time: case DateTime2: case DateTimeOffset:
                    t.Scale = r.U8();
                    break;
                case BigVarChar: case BigChar: case NVarChar: case NChar:
                    t.MaxLen = r.U16();
                    t.Collation = r.Bytes(5);
                    break;
                case BigVarBinary: case BigBinary:
                    t.MaxLen = r.U16();
                    break;
                case Text: case NText:
                    t.MaxLen = (int)r.U32();
                    t.Collation = r.Bytes(5);
                    break;
                case Image:
                    t.MaxLen = (int)r.U32();
                    break;
                default:
                    // SQL Server itself also accepts other parameter types, such as xml,
                    // sql_variant and table-valued parameters. This stub rejects any type not
                    // listed above with NotSupportedException.
                    throw new NotSupportedException("TDS type 0x" + t.Code.ToString("X2") + " is not supported by the SQL Server stand-in");
            }
            return t;
        }

        public object ReadValue(ByteReader r)
        {
            if (FixedLen >= 0)
            {
                return FixedLen == 0 ? DBNull.Value : Decode(Code, r.Bytes(FixedLen));
            }
            switch (Code)
            {
                case BigVarChar: case BigChar: case NVarChar: case NChar: case BigVarBinary: case BigBinary:
                    byte[] data;
                    if (IsPlp)
                    {
                        data = ReadPlp(r);
                    }
                    else
                    {
                        int len = r.U16();
                        data = len == 0xFFFF ? null : r.Bytes(len);
                    }
                    return data == null ? DBNull.Value : DecodeBytes(data);
                case Text: case NText: case Image:
                    uint textLen = r.U32();
                    return textLen == 0xFFFFFFFF ? DBNull.Value : DecodeBytes(r.Bytes((int)textLen));
                default:
                    int n = r.U8();
                    return n == 0 ? DBNull.Value : Decode(Code, r.Bytes(n));
            }
        }

        private object DecodeBytes(byte[] data)
        {
            if (Code == NVarChar || Code == NChar || Code == NText)
            {
                return Encoding.Unicode.GetString(data);
            }
            if (Code == BigVarChar || Code == BigChar || Code == Text)
            {
                // The collation that ReadInfo stored is ignored, so single-byte text is always
                // decoded as code page 1252. SQL Server decodes it using the code page of the
                // parameter's own collation.
                return Encoding.GetEncoding(1252).GetString(data);
            }
            return data;
        }

        private static byte[] ReadPlp(ByteReader r)
        {
            ulong total = r.U64();
            if (total == ulong.MaxValue)
            {
                return null;
            }
            MemoryStream ms = new MemoryStream();
            while (true)
            {
                int chunk = (int)r.U32();
                if (chunk == 0)
                {
                    break;
                }
                ms.Write(r.Bytes(chunk), 0, chunk);
            }
            return ms.ToArray();
        }

        private object Decode(byte code, byte[] b)
        {
            switch (code)
            {
                case 0x30: case 0x34: case 0x38: case 0x7F: case IntN:
                    switch (b.Length)
                    {
                        case 1: return b[0];
                        case 2: return BitConverter.ToInt16(b, 0);
                        case 4: return BitConverter.ToInt32(b, 0);
                        default: return BitConverter.ToInt64(b, 0);
                    }
                case 0x32: case BitN:
                    return b[0] != 0;
                case 0x3B: case 0x3E: case FloatN:
                    return b.Length == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case 0x3C: case 0x7A: case MoneyN:
                    long money = b.Length == 4 ? BitConverter.ToInt32(b, 0)
                        : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
                    return money / 10000m;
                case 0x3D: case 0x3A: case DateTimeN:
                    if (b.Length == 4)
                    {
                        return Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    }
                    return Base1900.AddDays(BitConverter.ToInt32(b, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                case Guid:
                    return new System.Guid(b);
                case DecimalN: case NumericN:
                    BigInteger mag = new BigInteger(b.AsSpan(1), true, false);
                    return ToDecimal(b[0] == 1 ? mag : -mag, Scale);
                case Date:
                    return DateTime.MinValue.AddDays(ReadUInt(b, 0, 3));
                case Time:
                    return TimeSpan.FromTicks(TimeTicks(b, 0, b.Length));
                case DateTime2:
                    return DateTime.MinValue.AddDays(ReadUInt(b, b.Length - 3, 3)).AddTicks(TimeTicks(b, 0, b.Length - 3));
                case DateTimeOffset:
                    int offsetMinutes = BitConverter.ToInt16(b, b.Length - 2);
                    DateTime utc = DateTime.MinValue.AddDays(ReadUInt(b, b.Length - 5, 3)).AddTicks(TimeTicks(b, 0, b.Length - 5));
                    return new DateTimeOffset(utc.AddMinutes(offsetMinutes), TimeSpan.FromMinutes(offsetMinutes));
                default:
                    throw new NotSupportedException("TDS type 0x" + code.ToString("X2"));
            }
        }

        private static long ReadUInt(byte[] b, int offset, int count)
        {
            long v = 0;
            for (int i = count - 1; i >= 0; i--)
            {
                v = (v << 8) | b[offset + i];
            }
            return v;
        }

        private long TimeTicks(byte[] b, int offset, int count)
        {
            long units = ReadUInt(b, offset, count);
            for (int s = Scale; s < 7; s++)
            {
                units *= 10;
            }
            return units;
        }

        private static decimal ToDecimal(BigInteger unscaled, int scale)
        {
            BigInteger abs = BigInteger.Abs(unscaled);
            if (scale <= 28 && abs < (BigInteger.One << 96))
            {
                byte[] m = abs.ToByteArray(true, false);
                Array.Resize(ref m, 12);
                return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), unscaled.Sign < 0, (byte)scale);
            }
            return decimal.Parse((unscaled / BigInteger.Pow(10, scale)).ToString(), CultureInfo.InvariantCulture);
        }

        // ---- writing ----

        public void WriteInfo(TdsWriter w)
        {
            w.U8(Code);
            switch (Code)
            {
                case IntN: case BitN: case FloatN: case MoneyN: case DateTimeN: case Guid:
                    w.U8(MaxLen);
                    break;
                case DecimalN: case NumericN:
                    w.U8(DecimalSize(Precision) + 1);
                    w.U8(Precision);
                    w.U8(Scale);
                    break;
                case Time: case DateTime2: case DateTimeOffset:
                    w.U8(Scale);
                    break;
                case BigVarChar: case NVarChar:
                    w.U16(MaxLen);
                    // Every varchar column is described with DefaultCollation, whatever its data.
                    // SQL Server sends each column's own collation.
                    w.Bytes(DefaultCollation);
                    break;
                case BigVarBinary:
                    w.U16(MaxLen);
                    break;
            }
        }

        // Writes a value already converted by Coerce (or DBNull).
        public void WriteValue(TdsWriter w, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (Code)
            {
                case BigVarChar: case NVarChar: case BigVarBinary:
                    byte[] data = isNull ? null
                        : Code == NVarChar ? Encoding.Unicode.GetBytes((string)v)
                        : Code == BigVarChar ? Encoding.GetEncoding(1252).GetBytes((string)v)
                        : (byte[])v;
                    if (IsPlp)
                    {
                        if (data == null)
                        {
                            w.I64(-1);
                            return;
                        }
                        w.I64(data.Length);
                        if (data.Length > 0)
                        {
                            w.I32(data.Length);
                            w.Bytes(data);
                        }
                        w.I32(0);
                        return;
                    }
                    if (data == null)
                    {
                        w.U16(0xFFFF);
                        return;
                    }
                    w.U16(data.Length);
                    w.Bytes(data);
                    return;
            }
            if (isNull)
            {
                w.U8(0);
                return;
            }
            switch (Code)
            {
                case IntN:
                    long l = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                    w.U8(MaxLen);
                    for (int i = 0; i < MaxLen; i++)
                    {
                        w.U8((int)(l >> (8 * i)));
                    }
                    return;
                case BitN:
                    w.U8(1);
                    w.U8((bool)v ? 1 : 0);
                    return;
                case FloatN:
                    w.U8(8);
                    w.I64(BitConverter.DoubleToInt64Bits((double)v));
                    return;
                case MoneyN:
                    long money = (long)decimal.Round((decimal)v * 10000m);
                    w.U8(8);
                    w.I32((int)(money >> 32));
                    w.U32((uint)money);
                    return;
                case DateTimeN:
                    DateTime d = (DateTime)v;
                    int days = (d.Date - Base1900).Days;
                    long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                    if (ticks >= 300L * 86400)
                    {
                        days++;
                        ticks = 0;
                    }
                    w.U8(8);
                    w.I32(days);
                    w.U32((uint)ticks);
                    return;
                case Guid:
                    w.U8(16);
                    w.Bytes(((System.Guid)v).ToByteArray());
                    return;
                case DecimalN: case NumericN:
                    WriteDecimal(w, (decimal)v);
                    return;
                case Time: case DateTime2: case DateTimeOffset:
                    int timeLen = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                    DateTime dt = Code == Time ? DateTime.MinValue.Add((TimeSpan)v)
                        : Code == DateTime2 ? (DateTime)v : ((DateTimeOffset)v).UtcDateTime;
                    long units = dt.TimeOfDay.Ticks;
                    for (int s = Scale; s < 7; s++)
                    {
                        units /= 10;
                    }
                    w.U8(timeLen + (Code == Time ? 0 : 3) + (Code == DateTimeOffset ? 2 : 0));
                    for (int i = 0; i < timeLen; i++)
                    {
                        w.U8((int)(units >> (8 * i)));
                    }
                    if (Code != Time)
                    {
                        int dayNo = (int)(dt.Date.Ticks / TimeSpan.TicksPerDay);
                        w.U8(dayNo);
                        w.U8(dayNo >> 8);
                        w.U8(dayNo >> 16);
                    }
                    if (Code == DateTimeOffset)
                    {
                        w.U16((int)((DateTimeOffset)v).Offset.TotalMinutes);
                    }
                    return;
                default:
                    throw new NotSupportedException("writing TDS type 0x" + Code.ToString("X2"));
            }
        }

        private void WriteDecimal(TdsWriter w, decimal value)
        {
            int[] bits = decimal.GetBits(value);
            int valueScale = (bits[3] >> 16) & 0xFF;
            byte[] m = new byte[13];
            Buffer.BlockCopy(bits, 0, m, 0, 12);
            BigInteger mag = new BigInteger(m);
            if (valueScale < Scale)
            {
                mag *= BigInteger.Pow(10, Scale - valueScale);
            }
            else if (valueScale > Scale)
            {
                BigInteger div = BigInteger.Pow(10, valueScale - Scale);
                mag = (mag + div / 2) / div;
            }
            int size = DecimalSize(Precision);
            byte[] magBytes = mag.ToByteArray(true, false);
            w.U8(size + 1);
            w.U8(value < 0 ? 0 : 1);
            for (int i = 0; i < size; i++)
            {
                w.U8(i < magBytes.Length ? magBytes[i] : 0);
            }
        }

        private static int DecimalSize(int precision) => precision <= 9 ? 4 : precision <= 19 ? 8 : precision <= 28 ? 12 : 16;

        // ---- conversions ----

        private static TdsType Make(byte code, int maxLen, int precision = 0, int scale = 0)
        {
            return new TdsType { Code = code, MaxLen = maxLen, Precision = (byte)precision, Scale = (byte)scale };
        }

        // Converts a MariaDB value (or a user variable's value) into the .NET type WriteValue expects.
        public object Coerce(object v)
        {
            if (v == null || v is DBNull)
            {
                return DBNull.Value;
            }
            CultureInfo inv = CultureInfo.InvariantCulture;
            bool text = v is string || v is byte[];
            switch (Code)
            {
                case IntN:
                    return v is bool ? ((bool)v ? 1L : 0L) : v is ulong ? unchecked((long)(ulong)v)
                        : text || v is double || v is float || v is decimal
                        ? decimal.ToInt64(decimal.Round(text ? decimal.Parse(AsString(v), NumberStyles.Float, inv) : Convert.ToDecimal(v, inv)))
                        : Convert.ToInt64(v, inv);
                case BitN:
                    return v is bool ? v : text ? (object)(AsString(v).Trim() == "1" || AsString(v).Trim().Equals("true", StringComparison.OrdinalIgnoreCase))
                        : Convert.ToDecimal(v, inv) != 0;
                case FloatN:
                    return text ? double.Parse(AsString(v), inv) : Convert.ToDouble(v, inv);
                case DecimalN: case NumericN: case MoneyN:
                    return text ? decimal.Parse(AsString(v), NumberStyles.Float, inv) : Convert.ToDecimal(v, inv);
                case DateTimeN: case DateTime2: case Date: case DateTimeOffset:
                    DateTime d = v is DateTime ? (DateTime)v : v is DateTimeOffset ? ((DateTimeOffset)v).DateTime : DateTime.Parse(AsString(v), inv);
                    if (Code == DateTimeN && d < new DateTime(1753, 1, 1))
                    {
                        Program.Log("datetime " + d.ToString("s") + " is below SQL Server's range; sent as NULL");
                        return DBNull.Value;
                    }
                    return Code != DateTimeOffset ? d : v is DateTimeOffset ? v : new DateTimeOffset(d, TimeSpan.Zero);
                case Time:
                    return v is TimeSpan ? v : v is DateTime ? ((DateTime)v).TimeOfDay : TimeSpan.Parse(AsString(v), inv);
                case Guid:
                    return v is System.Guid ? v : v is byte[] && ((byte[])v).Length == 16 ? new System.Guid((byte[])v) : System.Guid.Parse(AsString(v).Trim());
                case BigVarBinary:
                    return v is byte[] ? v : Encoding.UTF8.GetBytes(AsString(v));
                default:
                    string str = AsString(v);
                    int limit = IsPlp ? int.MaxValue : Code == NVarChar ? MaxLen / 2 : MaxLen;
                    return str.Length > limit ? str.Substring(0, limit) : str;
            }
        }

        public static string AsString(object v)
        {
            if (v is byte[])
            {
                return Encoding.UTF8.GetString((byte[])v);
            }
            if (v is DateTime)
            {
                DateTime d = (DateTime)v;
                return d.ToString(d.Millisecond != 0 ? "yyyy-MM-dd HH:mm:ss.fff" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return v is bool ? ((bool)v ? "1" : "0") : v is System.Guid ? ((System.Guid)v).ToString("D").ToUpperInvariant()
                : Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        // The type a RETURNVALUE carries for an output parameter the client declared as 'declared'.
        public static TdsType ForOutput(TdsType d)
        {
            int p = d.Precision == 0 ? 38 : d.Precision;
            int big = d.MaxLen > 8000 ? 0xFFFF : Math.Max(d.MaxLen, 1);
            return d.Code switch
            {
                0x30 => Make(IntN, 1),
                0x34 => Make(IntN, 2),
                0x38 => Make(IntN, 4),
                0x7F => Make(IntN, 8),
                0x32 => Make(BitN, 1),
                0x3B or 0x3E or FloatN => Make(FloatN, 8),
                0x3C or 0x7A or MoneyN => Make(MoneyN, 8),
                0x3D or 0x3A or DateTimeN => Make(DateTimeN, 8),
                DecimalN or NumericN => Make(DecimalN, 17, p, Math.Min(d.Scale, p)),
                BigVarChar or BigChar or Text => Make(BigVarChar, big),
                NVarChar or NChar or NText => Make(NVarChar, big == 0xFFFF ? big : Math.Max(big, 2)),
                BigVarBinary or BigBinary or Image => Make(BigVarBinary, big),
                0x1F => Make(NVarChar, 0xFFFF),
                _ => d,
            };
        }

        // The type of a result column, from what MySqlConnector reports for it.
        public static TdsType ForColumn(DbColumn col, Type type, string mariaType)
        {
            int size = col.ColumnSize ?? 0;
            if (type == typeof(bool) || (size == 1 && string.Equals(mariaType, "BIT", StringComparison.OrdinalIgnoreCase)))
            {
                return Make(BitN, 1);
            }
            if (type == typeof(decimal))
            {
                int p = Math.Clamp(col.NumericPrecision ?? 38, 1, 38);
                return Make(DecimalN, 17, p, Math.Clamp(col.NumericScale ?? 0, 0, p));
            }
            if (type == typeof(System.Guid) || type == typeof(TimeSpan) || type == typeof(byte[]) || type == typeof(DateTimeOffset))
            {
                return type == typeof(System.Guid) ? Make(Guid, 16) : type == typeof(TimeSpan) ? Make(Time, 0, 0, 7)
                    : type == typeof(DateTimeOffset) ? Make(DateTimeN, 8) : Make(BigVarBinary, size > 0 && size <= 8000 ? size : 0xFFFF);
            }
            return System.Type.GetTypeCode(type) switch
            {
                TypeCode.SByte or TypeCode.Byte => Make(IntN, 1),
                TypeCode.Int16 => Make(IntN, 2),
                TypeCode.Int32 or TypeCode.UInt16 => Make(IntN, 4),
                TypeCode.Int64 or TypeCode.UInt32 => Make(IntN, 8),
                TypeCode.UInt64 => Make(DecimalN, 13, 20, 0),
                TypeCode.Single or TypeCode.Double => Make(FloatN, 8),
                TypeCode.DateTime => Make(DateTimeN, 8),
                _ => Make(NVarChar, size > 0 && size <= 4000 ? size * 2 : 0xFFFF),
            };
        }
    }
}
