// Stands in for SQL Server: a small TDS listener on 127.0.0.1 that speaks the part of the protocol
// that Mono's SqlClient uses (PRELOGIN without encryption, LOGIN7, SQL batches and RPC
// sp_executesql) and hands every statement to SQLite, where [dbo] is an attached database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TdsServer
    {
        const byte PacketResponse = 0x04;
        const ushort DoneMore = 0x0001, DoneError = 0x0002, DoneCount = 0x0010, DoneAttention = 0x0020;
        // LCID 0x0409 with case-insensitive, accent-sensitive flags and sort id 52 (code page 1252).
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public int Port;
        TcpListener m_listener;
        SqliteConnection m_database;
        readonly object m_lock = new object();

        /// <summary>
        /// Port 0 takes a free port; Port holds the one in use after Start. The tables come from
        /// schema.sql beside the program, then the data script runs when one is named.
        /// </summary>
        public TdsServer(int port, string dataScript)
        {
            Port = port;
            m_database = new SqliteConnection("Data Source=:memory:");
            m_database.Open();
            RunScript("ATTACH DATABASE ':memory:' AS dbo;");
            RunScript(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            if (!string.IsNullOrEmpty(dataScript))
            {
                RunScript(File.ReadAllText(dataScript));
            }
        }

        void RunScript(string sql)
        {
            using (SqliteCommand command = new SqliteCommand(sql, m_database))
            {
                command.ExecuteNonQuery();
            }
        }

        public void Start()
        {
            m_listener = new TcpListener(IPAddress.Loopback, Port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            Thread accept = new Thread(AcceptLoop);
            accept.IsBackground = true;
            accept.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
            lock (m_lock)
            {
                m_database.Close();
            }
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_listener.AcceptTcpClient();
                    Thread serve = new Thread(() => Serve(client));
                    serve.IsBackground = true;
                    serve.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        switch (type)
                        {
                            case 0x12: Send(stream, PreLoginResponse()); break;
                            // The LOGIN7 message is never read, so any user name and password are
                            // accepted, unlike SQL Server, which checks them and refuses a failed
                            // login.
                            case 0x10: Send(stream, LoginResponse()); break;
                            case 0x01: Send(stream, Execute(Batch(message), new List<KeyValuePair<string, object>>(), false)); break;
                            case 0x03: Send(stream, Rpc(message)); break;
                            case 0x06: Send(stream, Done(0xFD, DoneAttention, 0)); break;
                            default: Send(stream, Error("Request type " + type + " is not supported.", 0xFD)); break;
                        }
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        /// <summary>
        /// Reads packets until one carries the end-of-message status bit; null when the stream ends.
        /// </summary>
        static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            type = 0;
            byte[] header = new byte[8];
            while (true)
            {
                if (!ReadFully(stream, header, 8))
                {
                    return null;
                }
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] data = new byte[length - 8];
                if (!ReadFully(stream, data, data.Length))
                {
                    return null;
                }
                message.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0)
                {
                    return message.ToArray();
                }
            }
        }

        static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>
        /// Splits the response into packets no larger than the 4096 bytes every client accepts.
        /// </summary>
        static void Send(Stream stream, byte[] payload)
        {
            // Packets are always at most 4096 bytes here and the packet size a client asks for in
            // LOGIN7 is ignored, whereas SQL Server sends in packets of the negotiated size.
            const int maxData = 4096 - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int size = Math.Min(maxData, payload.Length - offset);
                bool last = offset + size >= payload.Length;
                byte[] packet = new byte[size + 8];
                packet[0] = PacketResponse;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = packetId++;
                Array.Copy(payload, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            }
            while (offset < payload.Length);
        }

        static byte[] PreLoginResponse()
        {
            // VERSION, ENCRYPTION (not supported, so no TLS), INSTOPT (0: instance accepted),
            // THREADID, MARS (off).
            byte[][] options = { new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[4], new byte[] { 0x00 } };
            MemoryStream table = new MemoryStream();
            MemoryStream data = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                table.WriteByte((byte)i);
                table.WriteByte((byte)((offset + data.Length) >> 8));
                table.WriteByte((byte)(offset + data.Length));
                table.WriteByte((byte)(options[i].Length >> 8));
                table.WriteByte((byte)options[i].Length);
                data.Write(options[i], 0, options[i].Length);
            }
            table.WriteByte(0xFF);
            data.WriteTo(table);
            return table.ToArray();
        }

        static byte[] LoginResponse()
        {
            MemoryStream tokens = new MemoryStream();
            BinaryWriter w = new BinaryWriter(tokens);
            EnvChange(w, 1, BVarchar("master"), BVarchar("master"));
            EnvChange(w, 7, BVarbyte(Collation), BVarbyte(new byte[0]));
            EnvChange(w, 2, BVarchar("us_english"), BVarchar(""));

            byte[] name = BVarchar("SqlServerStandIn");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + name.Length + 4));
            w.Write((byte)1);
            // TDS 7.4, high byte first.
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.Write(name);
            w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            w.Write(Done(0xFD, 0, 0));
            return tokens.ToArray();
        }

        static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write(newValue);
            w.Write(oldValue);
        }

        static byte[] BVarchar(string text)
        {
            byte[] chars = Encoding.Unicode.GetBytes(text);
            byte[] result = new byte[chars.Length + 1];
            result[0] = (byte)text.Length;
            chars.CopyTo(result, 1);
            return result;
        }

        static byte[] BVarbyte(byte[] bytes)
        {
            byte[] result = new byte[bytes.Length + 1];
            result[0] = (byte)bytes.Length;
            bytes.CopyTo(result, 1);
            return result;
        }

        static byte[] Done(byte token, ushort status, long rowCount)
        {
            byte[] done = new byte[13];
            done[0] = token;
            BitConverter.GetBytes(status).CopyTo(done, 1);
            BitConverter.GetBytes(rowCount).CopyTo(done, 5);
            return done;
        }

        static byte[] Error(string message, byte doneToken)
        {
            MemoryStream tokens = new MemoryStream();
            BinaryWriter w = new BinaryWriter(tokens);
            byte[] text = Encoding.Unicode.GetBytes(message);
            byte[] server = BVarchar("SqlServerStandIn");
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4));
            // Every error goes out as number 50000, state 1, class 16, with SQLite's message,
            // where SQL Server sends its own error number, class and text for each failure.
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)message.Length);
            w.Write(text);
            w.Write(server);
            w.Write((byte)0);
            w.Write(1);
            w.Write(Done(doneToken, DoneError, 0));
            return tokens.ToArray();
        }

        /// <summary>
        /// A SQL batch: the ALL_HEADERS block, then the statement in UTF-16.
        /// </summary>
        static string Batch(byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            return Encoding.Unicode.GetString(message, headers, message.Length - headers);
        }

        /// <summary>
        /// An RPC request; only sp_executesql (procedure id 10, or by name) is served: its first
        /// parameter is the statement, its second the parameter declarations, the rest the values.
        /// </summary>
        byte[] Rpc(byte[] message)
        {
            int pos = BitConverter.ToInt32(message, 0);
            ushort nameLength = BitConverter.ToUInt16(message, pos);
            pos += 2;
            string procedure;
            if (nameLength == 0xFFFF)
            {
                procedure = BitConverter.ToUInt16(message, pos) == 10 ? "sp_executesql" : "procedure id " + BitConverter.ToUInt16(message, pos);
                pos += 2;
            }
            else
            {
                procedure = Encoding.Unicode.GetString(message, pos, nameLength * 2);
                pos += nameLength * 2;
            }
            pos += 2; // option flags
            if (procedure.ToLowerInvariant() != "sp_executesql")
            {
                return Error("Only sp_executesql is served, not " + procedure + ".", 0xFE);
            }

            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            while (pos < message.Length)
            {
                int length = message[pos++];
                string name = Encoding.Unicode.GetString(message, pos, length * 2);
                pos += length * 2;
                pos++; // status flags
                parameters.Add(new KeyValuePair<string, object>(name, ReadValue(message, ref pos)));
            }
            string statement = (string)parameters[0].Value;
            return Execute(statement, parameters.GetRange(Math.Min(2, parameters.Count), Math.Max(0, parameters.Count - 2)), true);
        }

        /// <summary>
        /// Reads one parameter's TYPE_INFO and value: int, nvarchar/varchar, varbinary, ntext/text
        /// and image.
        /// </summary>
        static object ReadValue(byte[] m, ref int pos)
        {
            byte type = m[pos++];
            switch (type)
            {
                case 0x26: // INTN
                    {
                        pos++;
                        int length = m[pos++];
                        object value = length == 0 ? null : length == 1 ? (object)(int)m[pos] : length == 2 ? (object)(int)BitConverter.ToInt16(m, pos) : length == 4 ? (object)BitConverter.ToInt32(m, pos) : (object)BitConverter.ToInt64(m, pos);
                        pos += length;
                        return value;
                    }
                case 0x38: // INT4
                    pos += 4;
                    return BitConverter.ToInt32(m, pos - 4);
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    {
                        ushort max = BitConverter.ToUInt16(m, pos);
                        pos += 2;
                        bool text = type != 0xA5 && type != 0xAD;
                        if (text)
                        {
                            pos += 5;
                        }
                        byte[] bytes;
                        if (max == 0xFFFF)
                        {
                            bytes = ReadPlp(m, ref pos);
                        }
                        else
                        {
                            ushort length = BitConverter.ToUInt16(m, pos);
                            pos += 2;
                            bytes = length == 0xFFFF ? null : Slice(m, ref pos, length);
                        }
                        return bytes == null || !text ? (object)bytes : Decode(type, bytes);
                    }
                case 0x63: case 0x23: case 0x22: // NTEXT, TEXT, IMAGE
                    {
                        pos += 4;
                        if (type != 0x22)
                        {
                            pos += 5;
                        }
                        int length = BitConverter.ToInt32(m, pos);
                        pos += 4;
                        if (length < 0)
                        {
                            return null;
                        }
                        byte[] bytes = Slice(m, ref pos, length);
                        return type == 0x22 ? (object)bytes : Decode(type == 0x63 ? (byte)0xE7 : (byte)0xA7, bytes);
                    }
                default:
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
            }
        }

        static string Decode(byte type, byte[] bytes)
        {
            return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(1252).GetString(bytes);
        }

        static byte[] Slice(byte[] m, ref int pos, int length)
        {
            byte[] bytes = new byte[length];
            Array.Copy(m, pos, bytes, 0, length);
            pos += length;
            return bytes;
        }

        static byte[] ReadPlp(byte[] m, ref int pos)
        {
            ulong total = BitConverter.ToUInt64(m, pos);
            pos += 8;
            if (total == ulong.MaxValue)
            {
                return null;
            }
            MemoryStream bytes = new MemoryStream();
            while (true)
            {
                int chunk = BitConverter.ToInt32(m, pos);
                pos += 4;
                if (chunk == 0)
                {
                    return bytes.ToArray();
                }
                bytes.Write(m, pos, chunk);
                pos += chunk;
            }
        }

        /// <summary>
        /// Runs the statement in SQLite and answers with a COLMETADATA, ROWs and a DONE for each
        /// result set, then a final DONE carrying the rows an UPDATE changed. Inside an RPC the
        /// DONEs are DONEINPROC, followed by RETURNSTATUS and DONEPROC.
        /// </summary>
        byte[] Execute(string sql, List<KeyValuePair<string, object>> parameters, bool rpc)
        {
            byte doneToken = rpc ? (byte)0xFF : (byte)0xFD;
            MemoryStream tokens = new MemoryStream();
            BinaryWriter w = new BinaryWriter(tokens);
            try
            {
                lock (m_lock)
                {
                    // Statements run in SQLite's dialect, not T-SQL, so syntax or functions only
                    // T-SQL knows fail here where SQL Server would accept them.
                    using (SqliteCommand command = new SqliteCommand(sql, m_database))
                    {
                        foreach (KeyValuePair<string, object> parameter in parameters)
                        {
                            command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
                        }
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            do
                            {
                                if (reader.FieldCount > 0)
                                {
                                    long rows = WriteResultSet(w, reader);
                                    w.Write(Done(doneToken, (ushort)(DoneMore | DoneCount), rows));
                                }
                            }
                            while (reader.NextResult());
                            int affected = reader.RecordsAffected;
                            w.Write(Done(doneToken, affected > 0 ? DoneCount : (ushort)0, Math.Max(affected, 0)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return Error(ex.Message, rpc ? (byte)0xFE : (byte)0xFD);
            }
            if (rpc)
            {
                w.Write((byte)0x79);
                w.Write(0);
                w.Write(Done(0xFE, 0, 0));
            }
            return tokens.ToArray();
        }

        /// <summary>
        /// int columns go out as INTN, other numbers as FLTN, byte arrays as varbinary(max) and the
        /// rest as nvarchar(max); the (max) types are sent in PLP chunks.
        /// </summary>
        static long WriteResultSet(BinaryWriter w, SqliteDataReader reader)
        {
            int count = reader.FieldCount;
            Type[] types = new Type[count];
            w.Write((byte)0x81);
            w.Write((ushort)count);
            for (int i = 0; i < count; i++)
            {
                types[i] = reader.GetFieldType(i);
                w.Write(0);
                // Every column is flagged nullable whatever the schema says, unlike SQL Server,
                // which reports each column's real nullability.
                w.Write((ushort)0x0001);
                // Types come from what SQLite's reader reports, not from SQL Server column types:
                // bool and small integers go out as int, decimal and float as float, and anything
                // unlisted, dates included, as nvarchar(max).
                if (types[i] == typeof(int) || types[i] == typeof(short) || types[i] == typeof(byte) || types[i] == typeof(bool))
                {
                    types[i] = typeof(int);
                    w.Write(new byte[] { 0x26, 4 });
                }
                else if (types[i] == typeof(long))
                {
                    w.Write(new byte[] { 0x26, 8 });
                }
                else if (types[i] == typeof(double) || types[i] == typeof(float) || types[i] == typeof(decimal))
                {
                    types[i] = typeof(double);
                    w.Write(new byte[] { 0x6D, 8 });
                }
                else if (types[i] == typeof(byte[]))
                {
                    w.Write(new byte[] { 0xA5, 0xFF, 0xFF });
                }
                else
                {
                    types[i] = typeof(string);
                    w.Write(new byte[] { 0xE7, 0xFF, 0xFF });
                    w.Write(Collation);
                }
                w.Write(BVarchar(reader.GetName(i)));
            }

            long rows = 0;
            while (reader.Read())
            {
                rows++;
                w.Write((byte)0xD1);
                for (int i = 0; i < count; i++)
                {
                    object value = reader.GetValue(i);
                    bool isNull = value == null || value is DBNull;
                    if (types[i] == typeof(int))
                    {
                        w.Write((byte)(isNull ? 0 : 4));
                        if (!isNull) w.Write(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                    }
                    else if (types[i] == typeof(long))
                    {
                        w.Write((byte)(isNull ? 0 : 8));
                        if (!isNull) w.Write(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    }
                    else if (types[i] == typeof(double))
                    {
                        w.Write((byte)(isNull ? 0 : 8));
                        if (!isNull) w.Write(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    }
                    else if (isNull)
                    {
                        w.Write(ulong.MaxValue);
                    }
                    else
                    {
                        byte[] bytes = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                        w.Write((ulong)bytes.Length);
                        if (bytes.Length > 0)
                        {
                            w.Write(bytes.Length);
                            w.Write(bytes);
                        }
                        w.Write(0);
                    }
                }
            }
            return rows;
        }
    }
}
