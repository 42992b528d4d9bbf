// Stands in for SQL Server: a small test/dev stand-in, not Microsoft SQL Server.
// The MariaDB side of one client connection: the login check, procedure parameter lists from
// information_schema, and turning an RPC into SET @out vars; CALL proc(...); SELECT @out vars.
using System;
using System.Collections.Generic;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn
{
    /// <summary>
    /// Turns a TDS RPC into one MariaDB statement: Plan looks up the procedure's parameters in
    /// information_schema (cached per connection until ForgetProcedures or a reopen), emits SET for
    /// output user variables and a CALL, and ReadOutputs selects those variables back after the
    /// call.
    /// </summary>
    internal sealed class RpcParam
    {
        public string Name = "";
        public byte Status;
        public TdsType Type;
        public object Value;

        public bool IsOutput => (Status & 0x01) != 0;

        public bool IsDefault => (Status & 0x02) != 0;

        public string BareName => Name.TrimStart('@');
    }

    internal sealed class RpcCall
    {
        public string Name;
        public int ProcId;
        public List<RpcParam> Params = new List<RpcParam>();
    }

    internal sealed class ProcParam
    {
        public string Name;
        public string Mode;
        public string DataType;
    }

    internal sealed class ProcInfo
    {
        public string Name;
        public List<ProcParam> Params = new List<ProcParam>();
    }

    // An error the stand-in raises itself, worded like SQL Server's.
    internal sealed class StandInException : Exception
    {
        public StandInException(int number, string message) : base(message)
        {
            Number = number;
        }

        public int Number { get; }
    }

    // What RunProcedure needs after the CALL: which user variable holds which output.
    internal sealed class CallPlan
    {
        public string Sql;
        public List<MySqlParameter> Parameters = new List<MySqlParameter>();
        public Dictionary<RpcParam, string> OutVars = new Dictionary<RpcParam, string>();
        public string ReturnVar;
    }

    internal sealed class MariaBackend : IDisposable
    {
        private readonly Dictionary<string, ProcInfo> procs = new Dictionary<string, ProcInfo>(StringComparer.OrdinalIgnoreCase);

        private MariaBackend(MySqlConnection connection)
        {
            Connection = connection;
        }

        public MySqlConnection Connection { get; }

        public static MariaBackend Open(string baseConnectionString, string user, string password, string database)
        {
            MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder(baseConnectionString);
            b.UserID = user;
            b.Password = password;
            b.Database = database;
            b.AllowUserVariables = true;
            b.ConvertZeroDateTime = true;
            b.DefaultCommandTimeout = 0;
            MySqlConnection c = new MySqlConnection(b.ConnectionString);
            try
            {
                c.Open();
            }
            catch
            {
                c.Dispose();
                throw;
            }
            return new MariaBackend(c);
        }

        // MariaDB errors that mean the user, password or database was refused.
        public static bool IsLoginRefusal(MySqlException ex)
        {
            int n = ex.Number;
            return n == 1045 || n == 1044 || n == 1049 || n == 1698 || n == 1130 || n == 1251;
        }

        public void ForgetProcedures()
        {
            procs.Clear();
        }

        // After MariaDB dropped the connection (e.g. a restart), opens it again; false if it had to.
        public bool EnsureOpen(bool ping)
        {
            if (Connection.State == System.Data.ConnectionState.Open && (!ping || Connection.Ping()))
            {
                return true;
            }
            Program.Log("MariaDB connection was " + Connection.State + "; reopening");
            Connection.Close();
            Connection.Open();
            procs.Clear();
            return false;
        }

        public MySqlCommand Command(string sql) => new MySqlCommand(sql, Connection);

        public void Execute(string sql)
        {
            using (MySqlCommand cmd = Command(sql))
            {
                cmd.ExecuteNonQuery();
            }
        }

        // "dbo.Proc", "[dbo].[Proc]", "Deliveries.dbo.Proc" -> "Proc".
        public static string BareProcName(string name)
        {
            string n = name.Replace("[", "").Replace("]", "").Replace("`", "").Trim();
            int dot = n.LastIndexOf('.');
            return dot >= 0 ? n.Substring(dot + 1) : n;
        }

        public ProcInfo Lookup(string name)
        {
            ProcInfo info;
            if (procs.TryGetValue(name, out info))
            {
                return info;
            }
            const string sql =
                "SELECT r.ROUTINE_NAME, p.PARAMETER_NAME, p.PARAMETER_MODE, p.DATA_TYPE " +
                "FROM information_schema.ROUTINES r LEFT JOIN information_schema.PARAMETERS p " +
                "ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.SPECIFIC_NAME AND p.ROUTINE_TYPE = 'PROCEDURE' " +
                "WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @name AND r.ROUTINE_TYPE = 'PROCEDURE' " +
                "ORDER BY p.ORDINAL_POSITION";
            using (MySqlCommand cmd = Command(sql))
            {
                cmd.Parameters.AddWithValue("@name", name);
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (info == null)
                        {
                            info = new ProcInfo { Name = reader.GetString(0) };
                        }
                        if (!reader.IsDBNull(1))
                        {
                            info.Params.Add(new ProcParam
                            {
                                Name = reader.GetString(1),
                                Mode = reader.IsDBNull(2) ? "IN" : reader.GetString(2).ToUpperInvariant(),
                                DataType = reader.IsDBNull(3) ? "" : reader.GetString(3),
                            });
                        }
                    }
                }
            }
            if (info == null)
            {
                throw new StandInException(2812, "Could not find stored procedure '" + name + "'.");
            }
            procs[name] = info;
            return info;
        }

        // Matches the client's parameters to the procedure's by name and builds the statement text.
        public CallPlan Plan(RpcCall call, string name)
        {
            ProcInfo info = Lookup(name);
            CallPlan plan = new CallPlan();
            List<string> sets = new List<string>();
            List<string> args = new List<string>();
            HashSet<RpcParam> used = new HashSet<RpcParam>();
            for (int i = 0; i < info.Params.Count; i++)
            {
                ProcParam pp = info.Params[i];
                bool isOut = pp.Mode != "IN";
                // The return status comes only from an OUT parameter named RETURN_VALUE; without
                // one, RunProcedure reports 0 whatever the procedure did.
                if (isOut && pp.Name.Equals("RETURN_VALUE", StringComparison.OrdinalIgnoreCase))
                {
                    plan.ReturnVar = "@_rv";
                    sets.Add("@_rv = NULL");
                    args.Add("@_rv");
                    continue;
                }
                RpcParam given = call.Params.Find(p => !used.Contains(p) && p.BareName.Equals(pp.Name, StringComparison.OrdinalIgnoreCase));
                string value = "NULL";
                if (given != null)
                {
                    used.Add(given);
                    if (!given.IsDefault)
                    {
                        value = "@p" + i;
                        plan.Parameters.Add(new MySqlParameter(value, ToMaria(given.Value)));
                    }
                }
                if (isOut)
                {
                    string var = "@_o" + i;
                    sets.Add(var + " = " + value);
                    args.Add(var);
                    if (given != null)
                    {
                        plan.OutVars[given] = var;
                    }
                }
                else
                {
                    args.Add(value);
                }
            }
            foreach (RpcParam p in call.Params)
            {
                if (!used.Contains(p))
                {
                    throw new StandInException(8145, p.Name + " is not a parameter for procedure " + name + ".");
                }
            }
            StringBuilder sql = new StringBuilder();
            if (sets.Count > 0)
            {
                sql.Append("SET ").Append(string.Join(", ", sets)).Append("; ");
            }
            sql.Append("CALL `").Append(info.Name.Replace("`", "``")).Append("`(").Append(string.Join(", ", args)).Append(')');
            plan.Sql = sql.ToString();
            return plan;
        }

        // Reads the output user variables (and RETURN_VALUE's) after the CALL, keyed by variable name.
        public Dictionary<string, object> ReadOutputs(CallPlan plan)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            List<string> vars = new List<string>(plan.OutVars.Values);
            if (plan.ReturnVar != null)
            {
                vars.Add(plan.ReturnVar);
            }
            if (vars.Count == 0)
            {
                return values;
            }
            using (MySqlCommand cmd = Command("SELECT " + string.Join(", ", vars)))
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                reader.Read();
                for (int i = 0; i < vars.Count; i++)
                {
                    values[vars[i]] = reader.GetValue(i);
                }
            }
            return values;
        }

        // A value from a TDS parameter as MariaDB should get it: GUIDs as their canonical text.
        public static object ToMaria(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is Guid)
            {
                return ((Guid)value).ToString("D");
            }
            if (value is DateTimeOffset)
            {
                // The offset is dropped and only the clock time is kept, unlike a SQL Server
                // datetimeoffset.
                return ((DateTimeOffset)value).DateTime;
            }
            return value;
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
