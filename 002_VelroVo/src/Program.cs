using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using VelroVo.Classes;

namespace VelroVo
{
    /// <summary>
    /// The program's globals (current business, order, site and employee) and the shared helpers
    /// the forms call. Main (Program.Main.cs) fills the globals at start.
    /// </summary>
    static partial class Program
    {
        /// <summary>
        /// The key that encrypts the stored database password (Settings.Password).
        /// </summary>
        public static string m_Key = "K+764vc13Qa~5~v9k:l'l<?>,\\ZR|}|rfeW9aE,m?Zrxytr%$@3564978-=9=998rfy_@x";

        public static int m_SiteID = 0;
        public static int m_EmpID = 0;
        public static Guid m_EmpGID = Guid.Empty;
        public static int m_WorldShip = 0;
        public static int m_TradeDirect = 0;
        public static int m_WorldEase = 0;
        public static int m_ShipFromCountry = 0;
        public static string m_User = "";
        public static string m_CurrentDomain = "";

        public static int BusID { get; set; }
        public static int OrdID { get; set; }
        public static string ExpPath { get; set; }
        public static int SiteID { get { return m_SiteID; } }
        public static int EmpID { get { return m_EmpID; } }
        public static Guid EmpGID { get { return m_EmpGID; } }
        public static int WorldShip { get { return m_WorldShip; } }
        public static int TradeDirect { get { return m_TradeDirect; } }
        public static string CurrentUser { get { return m_User; } }
        public static string CurrentComputer { get; set; }

        /// <summary>
        /// Sets the user, domain and computer from the environment and, when the stored connection
        /// opens, loads the employee of the current user and the site named by Settings.SiteName.
        /// Returns false when the database cannot be reached.
        /// </summary>
        public static bool LoadUserAndSite()
        {
            m_User = Environment.UserName;
            m_CurrentDomain = Environment.UserDomainName;
            CurrentComputer = Environment.MachineName;
            DBAccess db = new DBAccess(m_Key);
            if (!db.IsOpen)
                return false;
            using (SqlConnection cn = db.GetConnection())
            {
                DataTable dt = new DataTable();
                SqlCommand cmd = new SqlCommand("[dbo].[GetEmployeeByLogin]", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.Parameters.Add("@login", SqlDbType.VarChar, 50).Value = m_User;
                new SqlDataAdapter(cmd).Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    m_EmpID = (int)dt.Rows[0]["ID"];
                    m_EmpGID = (Guid)dt.Rows[0]["GID"];
                }
                dt = new DataTable();
                cmd = new SqlCommand("[dbo].[GetSiteByName]", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.Parameters.Add("@site_name", SqlDbType.VarChar, 50).Value = Properties.Settings.Default.SiteName;
                new SqlDataAdapter(cmd).Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    m_SiteID = (int)dt.Rows[0]["ID"];
                    m_WorldShip = (int)dt.Rows[0]["WorldShip"];
                    m_TradeDirect = (int)dt.Rows[0]["TradeDirect"];
                    m_WorldEase = (int)dt.Rows[0]["WorldEase"];
                    m_ShipFromCountry = (int)dt.Rows[0]["ShipFromCountry"];
                }
            }
            return true;
        }

        #region Converters
        /// <summary>
        /// Text to int; decimal text is rounded as VB's CInt does. null, "", or bad text give 0.
        /// </summary>
        public static int ToInt(this string s)
        {
            int i;
            decimal d;
            if (s == null)
                return 0;
            if (int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out i))
                return i;
            if (decimal.TryParse(s.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out d) && d >= int.MinValue && d <= int.MaxValue)
                return Convert.ToInt32(d);
            return 0;
        }

        /// <summary>
        /// A value or text to decimal; null, DBNull, "" or bad text give 0.
        /// </summary>
        public static decimal ToDecimal(object o)
        {
            decimal d;
            if (o == null || o == DBNull.Value)
                return 0m;
            if (o is IConvertible && !(o is string) && !(o is DateTime))
            {
                try
                {
                    return Convert.ToDecimal(o);
                }
                catch
                {
                    return 0m;
                }
            }
            return decimal.TryParse(o.ToString().Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? d : 0m;
        }

        public static decimal ToDecimal(this string s)
        {
            return ToDecimal((object)s);
        }

        /// <summary>
        /// A value or text to double; null, DBNull, "" or bad text give 0.
        /// </summary>
        public static double ToDouble(object o)
        {
            double d;
            if (o == null || o == DBNull.Value)
                return 0;
            if (o is IConvertible && !(o is string) && !(o is DateTime))
                return Convert.ToDouble(o);
            return double.TryParse(o.ToString().Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? d : 0;
        }

        /// <summary>
        /// True when the value is a number or text that reads as one (no thousands separators).
        /// </summary>
        public static bool IsNumeric(object o)
        {
            double d;
            if (o == null || o == DBNull.Value)
                return false;
            if (o is IConvertible && !(o is string) && !(o is DateTime) && !(o is bool) && !(o is char))
                return true;
            return double.TryParse(o.ToString().Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out d);
        }

        public static bool IsDate(object o)
        {
            DateTime d;
            if (o == null || o == DBNull.Value)
                return false;
            if (o is DateTime)
                return true;
            return DateTime.TryParse(o.ToString(), out d);
        }

        /// <summary>
        /// The .NET type for a column whose import spec stores a SqlDbType code.
        /// </summary>
        public static Type ConvertToColumnType(int sqlDbTypeCode)
        {
            switch ((SqlDbType)sqlDbTypeCode)
            {
                case SqlDbType.Bit:
                    return typeof(Boolean);
                case SqlDbType.DateTime:
                    return typeof(DateTime);
                case SqlDbType.Decimal:
                case SqlDbType.Float:
                    return typeof(Decimal);
                case SqlDbType.Int:
                    return typeof(Int32);
                case SqlDbType.SmallInt:
                    return typeof(Int16);
                default:
                    return typeof(String);
            }
        }
        #endregion

        #region Text formatting
        /// <summary>
        /// Title case: "SPRINGFIELD" gives "Springfield".
        /// </summary>
        public static string GetTitleText(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(s.ToLower());
        }

        /// <summary>
        /// The postal code as the database stores it: Canada (1) "A1A 1A1", the US (2) "12345" or
        /// "12345-6789", others upper case and trimmed.
        /// </summary>
        public static string FormatPostCodeDB(string pcode, int countryId)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in (pcode ?? "").ToUpper())
            {
                if (char.IsLetterOrDigit(c))
                    sb.Append(c);
            }
            string s = sb.ToString();
            if (countryId == 1 && s.Length == 6)
                return s.Substring(0, 3) + " " + s.Substring(3);
            if (countryId == 2 && s.Length == 9)
                return s.Substring(0, 5) + "-" + s.Substring(5);
            if (countryId == 1 || countryId == 2)
                return s;
            return (pcode ?? "").Trim().ToUpper().Replace("'", "");
        }

        /// <summary>
        /// A phone of ten digits (a leading 1 dropped) as "(555) 555-0199"; fewer digits come back as
        /// they are, digits only.
        /// </summary>
        public static string FormatPhoneFMT10(string phone)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in phone ?? "")
            {
                if (char.IsDigit(c))
                    sb.Append(c);
            }
            string s = sb.ToString();
            if (s.Length == 11 && s[0] == '1')
                s = s.Substring(1);
            if (s.Length < 10)
                return s;
            return "(" + s.Substring(0, 3) + ") " + s.Substring(3, 3) + "-" + s.Substring(6, 4);
        }

        /// <summary>
        /// The first address of a list, trimmed; "" when it has no '@'.
        /// </summary>
        public static string FormatEmail(string email)
        {
            string[] parts = (email ?? "").Split(new char[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string s = parts.Length > 0 ? parts[0].Trim() : "";
            return s.IndexOf('@') > 0 ? s : "";
        }

        /// <summary>
        /// Splits one CSV line on the commas outside double quotes, drops the enclosing quotes and
        /// pads the result with "" up to count fields.
        /// </summary>
        public static string[] ITLSplit(string line, int count)
        {
            List<string> fields = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool inQuotes = false;
            string s = line ?? "";
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '"')
                {
                    if (inQuotes && i + 1 < s.Length && s[i + 1] == '"')
                    {
                        sb.Append('"');
                        i++;
                    }
                    else
                        inQuotes = !inQuotes;
                }
                else if (c == ',' && !inQuotes)
                {
                    fields.Add(sb.ToString());
                    sb.Length = 0;
                }
                else
                    sb.Append(c);
            }
            fields.Add(sb.ToString());
            while (fields.Count < count)
                fields.Add("");
            return fields.ToArray();
        }
        #endregion

        #region Database and files
        /// <summary>
        /// The short code of a state or province name through dbo.GetStateCode; two characters or
        /// fewer come back trimmed.
        /// </summary>
        public static string GetStateCode(string prov)
        {
            string s = (prov ?? "").Trim();
            if (s.Length <= 2)
                return s;
            try
            {
                DBAccess db = new DBAccess(m_Key);
                using (SqlConnection cn = db.GetConnection())
                {
                    SqlCommand cmd = new SqlCommand("dbo.GetStateCode", cn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = db.CommandTimeout;
                    cmd.Parameters.Add("@state", SqlDbType.VarChar, 50).Value = s;
                    cmd.Parameters.Add("@rtn_code", SqlDbType.VarChar, 50).Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    string code = cmd.Parameters["@rtn_code"].Value.ToString();
                    return code.Length > 0 ? code : s;
                }
            }
            catch
            {
                return s;
            }
        }

        /// <summary>
        /// The stored default of a field (type 1: delivery notes, 2: NetSuite) as text; "" when none.
        /// </summary>
        public static string GetDefaultStr(int type, string field)
        {
            try
            {
                DBAccess db = new DBAccess(m_Key);
                using (SqlConnection cn = db.GetConnection())
                {
                    SqlCommand cmd = new SqlCommand("[dbo].[GetDefaultByFld]", cn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = db.CommandTimeout;
                    cmd.Parameters.Add("@type", SqlDbType.Int).Value = type;
                    cmd.Parameters.Add("@fld", SqlDbType.VarChar, 50).Value = field;
                    cmd.Parameters.Add("@rtn_val", SqlDbType.VarChar, 255).Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    return cmd.Parameters["@rtn_val"].Value.ToString();
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// True while another process holds the file; false when it is free or does not exist.
        /// </summary>
        public static bool IsFileInUse(string path)
        {
            if (!File.Exists(path))
                return false;
            try
            {
                using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }
        #endregion
    }
}
