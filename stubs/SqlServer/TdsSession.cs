// Stands in for SQL Server: a small test/dev stand-in, not Microsoft SQL Server.
// One client connection: PRELOGIN, LOGIN7, then SQL batches, RPCs, attentions and transaction manager
// requests, each answered with a token stream (MS-TDS 2.2.6, 2.2.7).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn
{
    /// <summary>
    /// Runs one client connection on its own thread: Handshake answers PRELOGIN and LOGIN7 and
    /// opens a MariaDB connection with the client's credentials, then Serve loops over messages,
    /// writing each reply as tokens through w and sending it once per message. Unlike SQL Server,
    /// batch text and sp_executesql statements go to MariaDB untranslated, so only SQL that MariaDB
    /// accepts will run.
    /// </summary>
    internal sealed class TdsSession
    {
        private const byte TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;
        private const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        private const int CmdSelect = 0xC1, CmdExecute = 0xE0;
        private const string ServerName = "SQLSTANDIN";

        private readonly TcpClient client;
        private readonly int spid;
        private readonly string mysqlBase;
        private PacketStream packets;
        private TdsWriter w;
        private MariaBackend db;
        private string user = "";
        private long transaction;
        private long transactionCounter;

        public TdsSession(TcpClient client, int spid, string mysqlBase)
        {
            this.client = client;
            this.spid = spid;
            this.mysqlBase = mysqlBase;
        }

        public void Run()
        {
            try
            {
                using (client)
                {
                    packets = new PacketStream(client.GetStream(), spid);
                    w = new TdsWriter(packets);
                    if (Handshake())
                    {
                        Serve();
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Log("spid " + spid + ": connection ended: " + ex.GetType().Name + ": " + ex.Message);
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
                Program.Log("spid " + spid + ": closed");
            }
        }

        // ---- login ----

        private bool Handshake()
        {
            byte type, status;
            byte[] payload;
            if (!packets.ReadMessage(out type, out status, out payload))
            {
                return false;
            }
            if (type == 0x12)
            {
                SendPreLogin();
                if (!packets.ReadMessage(out type, out status, out payload))
                {
                    return false;
                }
            }
            if (type != 0x10)
            {
                Program.Log("spid " + spid + ": expected LOGIN7, got packet type " + type);
                return false;
            }
            return Login(payload);
        }

        // PRELOGIN response: VERSION, ENCRYPTION = NOT_SUP (no TLS), INSTOPT ok, THREADID, MARS off.
        private void SendPreLogin()
        {
            byte[][] options =
            {
                new byte[] { 16, 0, 0x03, 0xE8, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[0],
                new byte[] { 0x00 },
            };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.U8(i);
                w.U8(offset >> 8);
                w.U8(offset);
                w.U8(options[i].Length >> 8);
                w.U8(options[i].Length);
                offset += options[i].Length;
            }
            w.U8(0xFF);
            foreach (byte[] option in options)
            {
                w.Bytes(option);
            }
            w.Send();
        }

        private bool Login(byte[] p)
        {
            int requestedSize = BitConverter.ToInt32(p, 8);
            user = LoginField(p, 40, false);
            string password = LoginField(p, 44, true);
            string database = LoginField(p, 68, false);
            // An empty database falls back to Deliveries rather than to the login's default
            // database as SQL Server would.
            if (database.Length == 0)
            {
                database = "Deliveries";
            }
            Program.Log("spid " + spid + ": login user '" + user + "' database '" + database + "' packet size " + requestedSize);
            try
            {
                db = MariaBackend.Open(mysqlBase, user, password, database);
            }
            catch (MySqlException ex)
            {
                Program.Log("spid " + spid + ": MariaDB refused the login: " + ex.Number + " " + ex.Message);
                if (MariaBackend.IsLoginRefusal(ex))
                {
                    WriteError(18456, 14, "Login failed for user '" + user + "'.", "");
                }
                else
                {
                    WriteError(4060, 11, "Cannot open database \"" + database + "\" requested by the login: " + ex.Message, "");
                }
                Done(TokDone, DoneError, 0, 0);
                w.Send();
                return false;
            }

            int size = requestedSize >= 512 && requestedSize <= 32767 ? requestedSize : 4096;
            EnvChange(1, database, "master");
            EnvChange(7, TdsType.DefaultCollation, new byte[0]);
            EnvChange(2, "us_english", "");
            EnvChange(4, size.ToString(), packets.PacketSize.ToString());
            w.U8(0xAD);
            int mark = w.BeginLength();
            w.U8(1);
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.BVarchar("SQL Server stand-in");
            w.Bytes(new byte[] { 16, 0, 0x03, 0xE8 });
            w.EndLength(mark);
            Done(TokDone, 0, 0, 0);
            w.Send();
            packets.PacketSize = size;
            return true;
        }

        private static string LoginField(byte[] p, int at, bool scrambled)
        {
            int offset = BitConverter.ToUInt16(p, at);
            int chars = BitConverter.ToUInt16(p, at + 2);
            byte[] b = new byte[chars * 2];
            Buffer.BlockCopy(p, offset, b, 0, b.Length);
            if (scrambled)
            {
                // MS-TDS 2.2.6.4: each byte had its nibbles swapped and was XORed with 0xA5.
                for (int i = 0; i < b.Length; i++)
                {
                    int x = b[i] ^ 0xA5;
                    b[i] = (byte)(((x & 0x0F) << 4) | (x >> 4));
                }
            }
            return Encoding.Unicode.GetString(b);
        }

        // ---- requests ----

        private void Serve()
        {
            byte type, status;
            byte[] payload;
            while (packets.ReadMessage(out type, out status, out payload))
            {
                if ((status & 0x02) != 0)
                {
                    Done(TokDone, DoneError, 0, 0);
                    w.Send();
                    continue;
                }
                bool reset = (status & 0x18) != 0;
                try
                {
                    if (!db.EnsureOpen(reset))
                    {
                        transaction = 0;
                    }
                }
                catch (MySqlException ex)
                {
                    WriteError(50000, 16, "MariaDB behind the SQL Server stand-in is not reachable: " + ex.Message, "");
                    Done(TokDone, DoneError, 0, 0);
                    w.Send();
                    continue;
                }
                if (reset)
                {
                    // RESETCONNECTION (pooled reopen): forget cached procedure lists, end a left-over transaction.
                    Program.Log("spid " + spid + ": reset connection");
                    // Only the procedure cache and an open transaction are reset; MariaDB session
                    // state such as user variables and temporary tables survives, unlike SQL
                    // Server's reset.
                    db.ForgetProcedures();
                    if (transaction != 0)
                    {
                        db.Execute("ROLLBACK");
                        transaction = 0;
                    }
                    EnvChange(18, new byte[0], new byte[0]);
                }
                switch (type)
                {
                    case 0x01:
                        SqlBatch(payload);
                        break;
                    case 0x03:
                        Rpc(payload);
                        break;
                    case 0x06:
                        // Nothing is cancelled here: each request runs to completion before the
                        // next message is read, unlike SQL Server, which stops the running
                        // request.
                        Done(TokDone, DoneAttn, 0, 0);
                        break;
                    case 0x0E:
                        TransactionRequest(payload);
                        break;
                    default:
                        WriteError(50000, 16, "The SQL Server stand-in does not handle TDS message type " + type + ".", "");
                        Done(TokDone, DoneError, 0, 0);
                        break;
                }
                w.Send();
            }
        }

        private void SqlBatch(byte[] payload)
        {
            ByteReader r = new ByteReader(payload);
            r.SkipAllHeaders();
            string text = Encoding.Unicode.GetString(payload, r.Position, payload.Length - r.Position);
            Program.Log("spid " + spid + ": batch " + text);
            try
            {
                using (MySqlCommand cmd = db.Command(text))
                {
                    int affected = SendResults(cmd, TokDone);
                    Done(TokDone, affected >= 0 ? DoneCount : 0, 0, Math.Max(affected, 0));
                }
            }
            catch (Exception ex) when (IsRequestError(ex))
            {
                SendException(ex, "");
                Done(TokDone, DoneError, 0, 0);
            }
        }

        private void Rpc(byte[] payload)
        {
            List<RpcCall> calls = new List<RpcCall>();
            try
            {
                ByteReader r = new ByteReader(payload);
                r.SkipAllHeaders();
                while (!r.End)
                {
                    RpcCall call = new RpcCall();
                    int nameLen = r.U16();
                    if (nameLen == 0xFFFF)
                    {
                        call.ProcId = r.U16();
                    }
                    else
                    {
                        call.Name = r.Ucs2(nameLen);
                    }
                    r.U16();
                    while (!r.End && r.Peek() != 0xFF && r.Peek() != 0xFE)
                    {
                        RpcParam param = new RpcParam();
                        param.Name = r.BVarchar();
                        param.Status = r.U8();
                        param.Type = TdsType.ReadInfo(r);
                        param.Value = param.Type.ReadValue(r);
                        call.Params.Add(param);
                    }
                    if (!r.End)
                    {
                        r.U8();
                    }
                    calls.Add(call);
                }
            }
            catch (Exception ex) when (IsRequestError(ex))
            {
                WriteError(50000, 16, ex.Message, "");
                Done(TokDoneProc, DoneError, CmdExecute, 0);
                return;
            }
            for (int i = 0; i < calls.Count; i++)
            {
                RunRpc(calls[i], i == calls.Count - 1 ? 0 : DoneMore);
            }
        }

        private void RunRpc(RpcCall call, int more)
        {
            string name = call.Name != null ? MariaBackend.BareProcName(call.Name) : "sp_id_" + call.ProcId;
            if (Program.LogEnabled)
            {
                StringBuilder sb = new StringBuilder("spid " + spid + ": rpc " + name);
                foreach (RpcParam p in call.Params)
                {
                    sb.Append(' ').Append(p.Name).Append(p.IsOutput ? " OUT" : "").Append("=").Append(p.Value is DBNull ? "NULL" : TdsType.AsString(p.Value));
                }
                Program.Log(sb.ToString());
            }
            try
            {
                // Only system procedure id 10 (sp_executesql) is handled; any other id is
                // rejected, unlike SQL Server.
                if ((call.Name == null && call.ProcId == 10) || name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    ExecuteSql(call, more);
                }
                else if (call.Name == null)
                {
                    throw new StandInException(50000, "The SQL Server stand-in does not handle system procedure id " + call.ProcId + ".");
                }
                else
                {
                    RunProcedure(call, name, more);
                }
            }
            catch (Exception ex) when (IsRequestError(ex))
            {
                SendException(ex, name);
                Done(TokDoneProc, DoneError | more, CmdExecute, 0);
            }
        }

        private void RunProcedure(RpcCall call, string name, int more)
        {
            CallPlan plan = db.Plan(call, name);
            Program.Log("spid " + spid + ": " + plan.Sql);
            using (MySqlCommand cmd = db.Command(plan.Sql))
            {
                cmd.Parameters.AddRange(plan.Parameters.ToArray());
                SendResults(cmd, TokDoneInProc);
            }
            Dictionary<string, object> outputs = db.ReadOutputs(plan);
            int status = 0;
            if (plan.ReturnVar != null)
            {
                object rv = outputs[plan.ReturnVar];
                status = rv == null || rv is DBNull ? 0 : Convert.ToInt32(new TdsType { Code = TdsType.IntN, MaxLen = 4 }.Coerce(rv));
            }
            List<object> values = new List<object>();
            foreach (RpcParam p in call.Params)
            {
                if (p.IsOutput)
                {
                    string var;
                    values.Add(plan.OutVars.TryGetValue(p, out var) ? outputs[var] : p.Value);
                }
            }
            SendProcEnd(call, values, status, more);
        }

        // sp_executesql: @stmt, @params (declarations), then the named values.
        private void ExecuteSql(RpcCall call, int more)
        {
            if (call.Params.Count == 0)
            {
                throw new StandInException(50000, "sp_executesql needs a statement.");
            }
            using (MySqlCommand cmd = db.Command(TdsType.AsString(call.Params[0].Value)))
            {
                // The @params declarations at index 1 are skipped, and the remaining values are
                // bound by name as MySqlConnector parameters.
                for (int i = 2; i < call.Params.Count; i++)
                {
                    cmd.Parameters.AddWithValue(call.Params[i].Name, MariaBackend.ToMaria(call.Params[i].Value));
                }
                int affected = SendResults(cmd, TokDoneInProc);
                if (affected >= 0)
                {
                    Done(TokDoneInProc, DoneMore | DoneCount, 0, affected);
                }
            }
            // OUTPUT parameters go back with the values the client passed in, unlike SQL Server,
            // which returns what the statement assigned.
            List<object> values = new List<object>();
            foreach (RpcParam p in call.Params)
            {
                if (p.IsOutput)
                {
                    values.Add(p.Value);
                }
            }
            SendProcEnd(call, values, 0, more);
        }

        // RETURNSTATUS, a RETURNVALUE per OUTPUT parameter (typed as the client declared it), DONEPROC.
        private void SendProcEnd(RpcCall call, List<object> values, int status, int more)
        {
            List<TdsType> types = new List<TdsType>();
            List<object> coerced = new List<object>();
            int k = 0;
            foreach (RpcParam p in call.Params)
            {
                if (p.IsOutput)
                {
                    TdsType t = TdsType.ForOutput(p.Type);
                    types.Add(t);
                    coerced.Add(t.Coerce(values[k++]));
                }
            }
            w.U8(0x79);
            w.I32(status);
            k = 0;
            for (int i = 0; i < call.Params.Count; i++)
            {
                RpcParam p = call.Params[i];
                if (!p.IsOutput)
                {
                    continue;
                }
                w.U8(0xAC);
                w.U16(i);
                w.BVarchar(p.Name);
                w.U8(0x01);
                w.U32(0);
                w.U16(0);
                types[k].WriteInfo(w);
                types[k].WriteValue(w, coerced[k]);
                k++;
            }
            Done(TokDoneProc, more, CmdExecute, 0);
        }

        // Runs the command and sends every result set it yields; returns MariaDB's affected-row count.
        private int SendResults(MySqlCommand cmd, byte doneToken)
        {
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount > 0)
                    {
                        SendResultSet(reader, doneToken);
                    }
                }
                while (reader.NextResult());
                reader.Close();
                return reader.RecordsAffected;
            }
        }

        // COLMETADATA, ROWs, then DONE/DONEINPROC with the row count.
        private void SendResultSet(MySqlDataReader reader, byte doneToken)
        {
            ReadOnlyCollection<DbColumn> schema = reader.GetColumnSchema();
            int n = reader.FieldCount;
            TdsType[] types = new TdsType[n];
            w.U8(0x81);
            w.U16(n);
            for (int i = 0; i < n; i++)
            {
                types[i] = TdsType.ForColumn(schema[i], reader.GetFieldType(i), reader.GetDataTypeName(i));
                w.U32(0);
                w.U16(0x0009);
                types[i].WriteInfo(w);
                string col = reader.GetName(i);
                w.BVarchar(col.Length > 128 ? col.Substring(0, 128) : col);
            }
            object[] values = new object[n];
            long rows = 0;
            while (reader.Read())
            {
                for (int i = 0; i < n; i++)
                {
                    values[i] = types[i].Coerce(reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i));
                }
                w.U8(0xD1);
                for (int i = 0; i < n; i++)
                {
                    types[i].WriteValue(w, values[i]);
                }
                rows++;
                w.SendFullPackets();
            }
            Done(doneToken, DoneMore | DoneCount, CmdSelect, rows);
        }

        // Transaction manager request (MS-TDS 2.2.6.9): begin, commit, rollback, save.
        private void TransactionRequest(byte[] payload)
        {
            ByteReader r = new ByteReader(payload);
            r.SkipAllHeaders();
            int request = r.U16();
            try
            {
                if (request == 5)
                {
                    BeginTransaction(r.U8());
                }
                else if (request == 7 || request == 8)
                {
                    string savepoint = r.BVarchar();
                    int flags = r.End ? 0 : r.U8();
                    if (request == 8 && savepoint.Length > 0)
                    {
                        db.Execute("ROLLBACK TO SAVEPOINT `" + savepoint.Replace("`", "``") + "`");
                    }
                    else
                    {
                        db.Execute(request == 7 ? "COMMIT" : "ROLLBACK");
                        EnvChange(request == 7 ? 9 : 10, new byte[0], BitConverter.GetBytes(transaction));
                        transaction = 0;
                        if ((flags & 0x01) != 0)
                        {
                            BeginTransaction(r.U8());
                        }
                    }
                }
                else if (request == 9)
                {
                    db.Execute("SAVEPOINT `" + r.BVarchar().Replace("`", "``") + "`");
                }
                else
                {
                    // Other requests, such as distributed transaction enlistment, are refused,
                    // where SQL Server would handle them.
                    throw new StandInException(50000, "The SQL Server stand-in does not handle transaction manager request " + request + ".");
                }
                Done(TokDone, 0, 0, 0);
            }
            catch (Exception ex) when (IsRequestError(ex))
            {
                SendException(ex, "");
                Done(TokDone, DoneError, 0, 0);
            }
        }

        private void BeginTransaction(int isolation)
        {
            // Level 5, which TDS uses for SNAPSHOT, runs as REPEATABLE READ instead of SQL
            // Server's row-versioned snapshot; level 0 leaves the current level.
            string[] levels = { null, "READ UNCOMMITTED", "READ COMMITTED", "REPEATABLE READ", "SERIALIZABLE", "REPEATABLE READ" };
            if (isolation > 0 && isolation < levels.Length)
            {
                db.Execute("SET TRANSACTION ISOLATION LEVEL " + levels[isolation]);
            }
            db.Execute("START TRANSACTION");
            transaction = ++transactionCounter;
            EnvChange(8, BitConverter.GetBytes(transaction), new byte[0]);
        }

        // ---- tokens ----

        // Anything but a broken client socket is answered with an ERROR token; the connection stays usable.
        private static bool IsRequestError(Exception ex) => !(ex is System.IO.IOException || ex is SocketException);

        private void SendException(Exception ex, string proc)
        {
            int number = 50000;
            MySqlException my = ex as MySqlException;
            StandInException own = ex as StandInException;
            if (my != null)
            {
                // SIGNAL / RAISERROR-like errors read as 50000; a few others as SQL Server numbers the code may know.
                number = my.Number == 1644 ? 50000 : my.Number == 1062 ? 2627 : my.Number == 1451 || my.Number == 1452 ? 547
                    : my.Number == 1213 ? 1205 : my.Number;
            }
            else if (own != null)
            {
                // Other MariaDB numbers pass through unchanged, so the client sees MariaDB codes
                // where SQL Server would have its own.
                number = own.Number;
            }
            Program.Log("spid " + spid + ": error " + number + ": " + ex.Message);
            WriteError(number, 16, ex.Message, proc);
        }

        private void WriteError(int number, int severity, string message, string proc)
        {
            w.U8(0xAA);
            int mark = w.BeginLength();
            w.I32(number);
            w.U8(1);
            w.U8(severity);
            w.UsVarchar(message);
            w.BVarchar(ServerName);
            w.BVarchar(proc);
            // The state and the line number are always 1, unlike SQL Server, which reports the
            // line of the failing statement.
            w.I32(1);
            w.EndLength(mark);
        }

        private void Done(byte token, int status, int curCmd, long rows)
        {
            w.U8(token);
            w.U16(status);
            w.U16(curCmd);
            w.I64(rows);
        }

        private void EnvChange(int type, string newValue, string oldValue)
        {
            w.U8(0xE3);
            int mark = w.BeginLength();
            w.U8(type);
            w.BVarchar(newValue);
            w.BVarchar(oldValue);
            w.EndLength(mark);
        }

        private void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            w.U8(0xE3);
            int mark = w.BeginLength();
            w.U8(type);
            w.U8(newValue.Length);
            w.Bytes(newValue);
            w.U8(oldValue.Length);
            w.Bytes(oldValue);
            w.EndLength(mark);
        }
    }
}
