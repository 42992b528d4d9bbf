// Stands in for SQL Server: a small test/dev stand-in, not Microsoft SQL Server.
// TDS packet framing (MS-TDS 2.2.3): reading whole client messages, and writing server responses as
// packets no larger than the negotiated packet size.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    internal sealed class PacketStream
    {
        private readonly NetworkStream stream;
        private readonly byte[] header = new byte[8];
        private byte packetId;

        public PacketStream(NetworkStream stream, int spid)
        {
            this.stream = stream;
            Spid = spid;
            PacketSize = 4096;
        }

        public int PacketSize { get; set; }

        public int Spid { get; }

        // Reads packets up to the one with the end-of-message bit; false when the client has gone.
        public bool ReadMessage(out byte type, out byte status, out byte[] payload)
        {
            MemoryStream body = new MemoryStream();
            type = 0;
            status = 0;
            payload = null;
            bool first = true;
            while (true)
            {
                if (!ReadExact(header, 8))
                {
                    return false;
                }
                int length = (header[2] << 8) | header[3];
                if (length < 8)
                {
                    throw new InvalidDataException("TDS packet length " + length);
                }
                byte[] data = new byte[length - 8];
                if (!ReadExact(data, data.Length))
                {
                    return false;
                }
                if (first)
                {
                    type = header[0];
                    status = header[1];
                    first = false;
                }
                else
                {
                    status |= (byte)(header[1] & 0x02);
                }
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0)
                {
                    break;
                }
            }
            payload = body.ToArray();
            return true;
        }

        public void WritePacket(byte type, byte[] data, int offset, int count, bool last)
        {
            byte[] packet = new byte[count + 8];
            packet[0] = type;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((count + 8) >> 8);
            packet[3] = (byte)(count + 8);
            packet[4] = (byte)(Spid >> 8);
            packet[5] = (byte)Spid;
            packet[6] = ++packetId;
            packet[7] = 0;
            Buffer.BlockCopy(data, offset, packet, 8, count);
            stream.Write(packet, 0, packet.Length);
        }

        private bool ReadExact(byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0)
                {
                    return false;
                }
                done += n;
            }
            return true;
        }
    }

    // Little-endian reader over a client message.
    internal sealed class ByteReader
    {
        private readonly byte[] data;

        public ByteReader(byte[] data, int position = 0)
        {
            this.data = data;
            Position = position;
        }

        public int Position { get; set; }

        public bool End => Position >= data.Length;

        public byte Peek() => data[Position];

        public byte U8()
        {
            if (Position >= data.Length)
            {
                throw new InvalidDataException("TDS message ends early");
            }
            return data[Position++];
        }

        public ushort U16() => (ushort)(U8() | (U8() << 8));

        public uint U32() => (uint)(U16() | (U16() << 16));

        public ulong U64() => U32() | ((ulong)U32() << 32);

        public byte[] Bytes(int count)
        {
            if (count < 0 || Position + count > data.Length)
            {
                throw new InvalidDataException("TDS message ends early");
            }
            byte[] result = new byte[count];
            Buffer.BlockCopy(data, Position, result, 0, count);
            Position += count;
            return result;
        }

        public string Ucs2(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

        public string BVarchar() => Ucs2(U8());

        // ALL_HEADERS (MS-TDS 2.2.5.3): TotalLength includes itself; nothing in it matters here.
        public void SkipAllHeaders()
        {
            int start = Position;
            uint total = U32();
            Position = start + (int)total;
        }
    }

    // Collects a token stream and sends it as TDS response packets (type 4) of the negotiated size.
    internal sealed class TdsWriter
    {
        private readonly PacketStream output;
        private byte[] buffer = new byte[8192];
        private int length;

        public TdsWriter(PacketStream output)
        {
            this.output = output;
        }

        public void U8(int value)
        {
            Ensure(1);
            buffer[length++] = (byte)value;
        }

        public void U16(int value)
        {
            Ensure(2);
            buffer[length++] = (byte)value;
            buffer[length++] = (byte)(value >> 8);
        }

        public void U32(uint value)
        {
            U16((int)(value & 0xFFFF));
            U16((int)(value >> 16));
        }

        public void I32(int value)
        {
            U32((uint)value);
        }

        public void I64(long value)
        {
            U32((uint)value);
            U32((uint)((ulong)value >> 32));
        }

        public void Bytes(byte[] data)
        {
            Ensure(data.Length);
            Buffer.BlockCopy(data, 0, buffer, length, data.Length);
            length += data.Length;
        }

        public void Ucs2(string text)
        {
            Bytes(Encoding.Unicode.GetBytes(text));
        }

        public void BVarchar(string text)
        {
            text = text ?? "";
            if (text.Length > 255)
            {
                text = text.Substring(0, 255);
            }
            U8(text.Length);
            Ucs2(text);
        }

        public void UsVarchar(string text)
        {
            text = text ?? "";
            if (text.Length > 32000)
            {
                text = text.Substring(0, 32000);
            }
            U16(text.Length);
            Ucs2(text);
        }

        // Reserves a USHORT length; EndLength fills in the number of bytes written since.
        public int BeginLength()
        {
            U16(0);
            return length;
        }

        public void EndLength(int mark)
        {
            int size = length - mark;
            buffer[mark - 2] = (byte)size;
            buffer[mark - 1] = (byte)(size >> 8);
        }

        // Sends whole packets while more than one packet's worth is buffered (call between tokens or rows).
        public void SendFullPackets()
        {
            int payload = output.PacketSize - 8;
            if (length <= payload)
            {
                return;
            }
            int offset = 0;
            while (length - offset > payload)
            {
                output.WritePacket(0x04, buffer, offset, payload, false);
                offset += payload;
            }
            Buffer.BlockCopy(buffer, offset, buffer, 0, length - offset);
            length -= offset;
        }

        // Sends the rest, the last packet with the end-of-message bit.
        public void Send()
        {
            SendFullPackets();
            output.WritePacket(0x04, buffer, 0, length, true);
            length = 0;
        }

        private void Ensure(int extra)
        {
            if (length + extra > buffer.Length)
            {
                Array.Resize(ref buffer, Math.Max(buffer.Length * 2, length + extra));
            }
        }
    }
}
