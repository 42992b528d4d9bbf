using System;
using System.Data;
using System.Data.SqlClient;
using VelroVo.Classes;

namespace VelroVo.Tests
{
    /// <summary>
    /// Points the program's stored database settings at the SQL Server stand-in that test.sh starts
    /// (127.0.0.1, port VELROVO_SQL_PORT), as Connect → Database does, and loads the user and site.
    /// </summary>
    static class TestDb
    {
        public static string Server
        {
            get { return "127.0.0.1," + (Environment.GetEnvironmentVariable("VELROVO_SQL_PORT") ?? "14330"); }
        }

        public static string FilesRoot
        {
            get { return Environment.GetEnvironmentVariable("VELROVO_FILES") ?? ""; }
        }

        public static void UseStandIn()
        {
            DBAccess db = new DBAccess(Program.m_Key);
            db.ServerName = Server;
            db.DatabaseName = "Deliveries";
            db.Logon = "velrovo";
            db.Password = "velrovo";
            db.SaveDatabaseSettings();
            Program.LoadUserAndSite();
        }

        /// <summary>
        /// SQL text run through the stand-in (test data and checks).
        /// </summary>
        public static void Exec(string sql)
        {
            using (SqlConnection cn = new DBAccess(Program.m_Key).GetConnection())
            {
                new SqlCommand(sql, cn).ExecuteNonQuery();
            }
        }

        public static DataTable Query(string sql)
        {
            DataTable dt = new DataTable();
            using (SqlConnection cn = new DBAccess(Program.m_Key).GetConnection())
            {
                new SqlDataAdapter(new SqlCommand(sql, cn)).Fill(dt);
            }
            return dt;
        }

        public static object Scalar(string sql)
        {
            using (SqlConnection cn = new DBAccess(Program.m_Key).GetConnection())
            {
                return new SqlCommand(sql, cn).ExecuteScalar();
            }
        }
    }
}
