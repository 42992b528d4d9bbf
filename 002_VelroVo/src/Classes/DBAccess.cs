using System;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace VelroVo.Classes
{
    /// <summary>
    /// Holds the SQL Server connection settings, builds the connection string from them and saves
    /// them back to the application settings with the password encrypted.
    /// </summary>
    class DBAccess : IDisposable
    {
             [DllImport("Kernel32")]
             private extern static Boolean CloseHandle(IntPtr handle);

             private IntPtr handle;
             private Component component = new Component();
             private bool disposed = false;


            public enum PacketSizes
            {
                TinyPacket = 512,
                xSmallPacket = 1024,
                SmallPacket = 2048,
                DefaultPacket = 4096,
                LargePacket = 8192,
                XLargePacket = 16384
            }

            /// <summary>
            /// Contructor to wrap an unmanaged resource.
            /// </summary>
            /// <param name="handle">Pointer to the unmanaged resource.</param>

            public DBAccess(IntPtr handle)
            {
                this.handle = handle;
            }

            public DBAccess(string sKey)
            {
                // Every failure here, whether decrypting, converting a setting or opening the test
                // connection, is caught and only leaves IsOpen false, so this constructor never
                // throws. Fields assigned before the failing step keep their new values.
                try
                {
                    // The key must match the one used when SaveDatabaseSettings stored the
                    // password, or decryption fails and IsOpen stays false.
                    MiriTia.Encrypter e = new MiriTia.Encrypter(sKey);
                    this.m_EncryptKey = sKey;
                    this.m_SvrName = VelroVo.Properties.Settings.Default.Server;
                    this.m_DBName = VelroVo.Properties.Settings.Default.Database;
                    this.m_Logon = VelroVo.Properties.Settings.Default.Username;
                    this.m_PWD = e.Decrypt(VelroVo.Properties.Settings.Default.Password);
                    this.m_ConnTimeout = Convert.ToInt32(VelroVo.Properties.Settings.Default.ConnectionTimeout);
                    this.m_CmdTimeout = Convert.ToInt32(VelroVo.Properties.Settings.Default.CommandTimeout);
                    // Casting an int to an enum does not check it. A stored value outside
                    // PacketSizes is kept as it is and written into Packet Size.
                    this.m_PacketSize = (PacketSizes)Convert.ToInt32(VelroVo.Properties.Settings.Default.PacketSize);
                    this.BuildConString();
                    // A throwaway connection proves the settings work; this object keeps no
                    // connection open.
                    using (SqlConnection cn = new SqlConnection(this.m_ConnString))
                    {
                        cn.Open();
                        cn.Close();
                    }
                    this.m_IsOpen = true;
                }
                catch
                {
                    this.m_IsOpen = false;
                }
            }
                        
            #region "Destructor/Dispose"
            
            ~DBAccess()
            {
                    Dispose(false);
            }

            public void Dispose()
            {
                    Dispose(true);
                    // Cleanup has already run, so the finalizer is no longer needed.
                    GC.SuppressFinalize(this);
            }

            // Protected implementation of Dispose pattern.
            private void Dispose(bool disposing)
            {
                // Only the first call closes the handle. The finalizer passes false, so the
                // managed component is disposed only through an explicit Dispose.
                if (!disposed)
                {
                    if (disposing)
                    {
                        component.Dispose();
                    }
                    if (handle != IntPtr.Zero)
                        CloseHandle(handle);
                    handle = IntPtr.Zero;
                }
                disposed = true;
            }
            #endregion

            /// <summary>
            /// These defaults apply only until settings or a connection string are loaded. The
            /// string constructor replaces each of them.
            /// </summary>
            private SqlConnection m_Conn = null;
            private PacketSizes m_PacketSize = PacketSizes.DefaultPacket;
            private bool m_IsOpen = false;
            private string m_ConnString = "";
            private string m_Logon = "sa";
            private string m_PWD = "";
            private string m_EncryptKey = "";
            private string m_DBName = "";
            private string m_SvrName = "local_host";
            private int m_ConnTimeout = 10;
            private int m_CmdTimeout = 20;

            public bool IsOpen
            {
                get
                {
                    return this.m_IsOpen;
                }
            }

              /// <summary>
            /// Sets the Connection Stirng on the object and attempts to make a connection to a
            /// database based on the connection string. If the connection is successful, the 
            /// other, individual, properities will  be set.
            /// </summary>
            public string ConnectionString
            {
                set
                {
                    try
                    {
                        // Parsing comes first so the individual fields follow the new string. The
                        // server and database names read from the opened connection then replace
                        // the parsed ones.
                        this.ParseConnStrParms(value);
                        using (SqlConnection cn = new SqlConnection(value))
                        {
                            cn.Open();
                            m_SvrName = cn.DataSource.ToString();
                            m_DBName = cn.Database.ToString();
                            cn.Close();
                        }
                        this.m_IsOpen = true;
                        this.m_ConnString = value;
                        // The stored string is rebuilt from the fields. It ends up in this class's
                        // own layout, with Packet Size and the fixed options added, rather than
                        // being the text passed in.
                        this.BuildConString();
                    }
                    catch (Exception ex)
                    {
                        // On failure the fields are reparsed from the last accepted string and the
                        // error is passed on. The parse leaves the packet size alone, and m_IsOpen
                        // keeps its earlier value.
                        this.ParseConnStrParms(m_ConnString);
                        throw ex;
                    }
                }
            }

            /// <summary>
            /// Sets and gets the Login for the connection string.
            /// </summary>
            public string Logon
            {
                get
                {
                    return this.m_Logon;
                }
                set
                {
                    this.m_Logon = value;
                    this.BuildConString();
                }
            }

            /// <summary>
            /// Sets the password for the connection string.
            /// </summary>
            public string Password
            {
                set
                {
                    this.m_PWD = value;
                    this.BuildConString();
                }
            }

            /// <summary>
            /// Sets the encryption to be used to encrypt/decrypt the PWD parameter in the connection string
            /// </summary>
            public string EncryptionKey
            {
                set
                {
                    this.m_EncryptKey = value;
                }
            }

            /// <summary>
            /// Sets and gets the PacketSize for the Tabular Data Stream (TDS) connections used by the application with the server.
            /// </summary>
            public PacketSizes PacketSize
            {
                get
                {
                    return this.m_PacketSize;
                }
                set
                {
                    this.m_PacketSize = value;
                    this.BuildConString();
                }
            }

            /// <summary>
            /// Sets and gets ConnectionTimeout for the connections used by the application with the server.
            /// </summary>
            public int ConnectionTimeout
            {
                get
                {
                    return this.m_ConnTimeout;
                }
                set
                {
                    this.m_ConnTimeout = value;
                    this.BuildConString();
                }
            }

            /// <summary>
            /// Sets and gets CommandTimeout for the command objects used by the application with the server.
            /// </summary>
            public int CommandTimeout
            {
                get
                {
                    return this.m_CmdTimeout;
                }
                set
                {
                    // Command timeout is not part of the connection string, so nothing is rebuilt;
                    // the value is only kept and saved.
                    this.m_CmdTimeout = value;
                }
            }

            /// <summary>
            /// Sets the name of the database.
            /// </summary>
            public string DatabaseName
            {
                get
                {
                    return this.m_DBName;
                }
                set
                {
                    this.m_DBName = value;
                    BuildConString();
                }
            }

            /// <summary>
            /// Sets the server name.
            /// </summary>
            public string ServerName
            {
                get
                {
                    return this.m_SvrName;
                }
                set
                {
                    this.m_SvrName = value;
                    BuildConString();
                }
            }

            /// <summary>
            /// Closes any open connection.
            /// </summary>
            public void CloseConnection()
            {
                // Close errors are ignored, and the reference is dropped either way.
                try
                {
                    //if id currently have conn open then close conn
                    if (m_Conn != null)
                    {
                        if (m_Conn.State != ConnectionState.Closed)
                            m_Conn.Close();
                        m_Conn = null;
                    }
                }
                catch
                {
                    m_Conn = null;
                }
            }

            /// <summary>
            /// Builds the Connection string using the individual properties that are set on the object
            /// </summary>
            private void BuildConString()
            {
                // Every setter that feeds the string calls this, so m_ConnString always matches
                // the fields. CommandTimeout and EncryptionKey do not rebuild it because neither
                // is part of it. With server "srv", database "db", user "sa", timeout 10 and
                // DefaultPacket this gives "Data Source=srv;Initial Catalog=db;User
                // ID=sa;Password=...;Connect Timeout=10;Packet Size=4096" followed by the
                // fixed option.
                this.m_ConnString = "Data Source=" + this.m_SvrName;
                this.m_ConnString += ";Initial Catalog=" + this.m_DBName;
                this.m_ConnString += ";User ID=" + this.m_Logon;
                this.m_ConnString += ";Password=" + this.m_PWD;
                this.m_ConnString += ";Connect Timeout=" + this.m_ConnTimeout.ToString();
                // The enum's numeric value is written, so LargePacket becomes "Packet Size=8192".
                this.m_ConnString += ";Packet Size=" + Convert.ToInt32(this.m_PacketSize).ToString();
                this.m_ConnString += ";Persist Security Info=True";
            }

            /// <summary>
            /// Parses the individual properties from a connection string. NOTE: this does not get the PacketSize property value.
            /// </summary>
            /// <param name="sConnStr">A valid connection string representing a connection to an MS SQL database</param>
            private void ParseConnStrParms(string sConnStr)
            {
                string[] delimiter;
                string[] conPropertiesPair;
                string[] conParms;
                int i;
                delimiter = new String[] { ";" };
                conParms = sConnStr.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                delimiter = new String[] { "=" };
                // Keys are matched exactly as written, case and spacing included, so aliases such
                // as "Server" or "Database", or a key with a space before the '=', leave the field
                // unchanged. An empty string gives no entries and the loop does not run.
                for (i = conParms.GetLowerBound(0); i <= conParms.GetUpperBound(0); i++)
                {
                    conPropertiesPair = conParms[i].Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

                    switch (conPropertiesPair[0].ToString())
                    {
                        case "Data Source":
                            this.m_SvrName = conPropertiesPair[1].ToString();
                            break;

                        case "Initial Catalog":
                            this.m_DBName = conPropertiesPair[1].ToString();
                            break;

                        case "User ID":
                            this.m_Logon = conPropertiesPair[1].ToString();
                            break;

                        case "Password":
                            this.m_PWD = conPropertiesPair[1].ToString();
                            break;
                        case "Connect Timeout":
                            this.m_ConnTimeout = Convert.ToInt32(conPropertiesPair[1].ToString());
                            break;
                    }//switch parameter name
                }//for each parameter
            }

            /// <summary>
            /// Sets the Text property of the specified textbox with the stored password.
            /// </summary>
            /// <param name="txtPwd">TextBox to which the password will be loaded.</param>
            public void FillPasswordTextbox(ref TextBox txtPwd)
            {
                // Masking is switched on before the text is set, so the password is never shown
                // unmasked.
                if (txtPwd.UseSystemPasswordChar != true)
                    txtPwd.UseSystemPasswordChar = true;
                txtPwd.Text = this.m_PWD;
            }

            /// <summary>
            /// Saves the database connection settings used to connect to the transaction database.
            /// </summary>
            /// <returns>
            /// True or False reflecting wheither the settings were saved successfully.
            /// </returns>
            public bool SaveDatabaseSettings()
            {
                bool iSaved = false;

                try
                {
                    // A null key throws on Length and, like an empty key, ends in the catch below
                    // with a false result.
                    if (this.m_EncryptKey.Length > 0)
                    {
                        MiriTia.Encrypter encrypter = new MiriTia.Encrypter(this.m_EncryptKey);
                        //save the database settings
                        Properties.Settings.Default.Server = this.m_SvrName;
                        Properties.Settings.Default.Database = this.m_DBName;
                        Properties.Settings.Default.Username = this.m_Logon;
                        // The password is stored only in encrypted form. The string constructor
                        // keeps its key in m_EncryptKey, so an object built that way can save
                        // without setting EncryptionKey.
                        Properties.Settings.Default.Password = encrypter.Encrypt(this.m_PWD);
                        Properties.Settings.Default.ConnectionTimeout = this.m_ConnTimeout.ToString();
                        Properties.Settings.Default.CommandTimeout = this.m_CmdTimeout.ToString();
                        Properties.Settings.Default.PacketSize = Convert.ToInt32(this.m_PacketSize).ToString();
                        Properties.Settings.Default.Save();
                        iSaved = true;
                    }
                    else
                    {
                        throw new Exception("You must set the EncryptKey property of this object before saving the database connection settings.");
                    }
                    return iSaved;
                }
                catch
                {
                    return iSaved;
                }
            }

            /// <summary>
            /// Creates and returns a generic DataTable populated with valid PacketSize values.
            /// </summary>
            /// <returns>
            /// A generic data table populated with the PacketSize contstants (Value and Display Text)
            /// </returns>
            public DataTable GetPacketSizeList()
            {
                DataTable PacketTable = new DataTable("PacketSizeList");

                DataColumn col;
                col = new DataColumn("Value", Type.GetType("System.Int32"));
                col.ReadOnly = true;
                PacketTable.Columns.Add(col);
                col = new DataColumn("Name", Type.GetType("System.String"));
                col.MaxLength = 25;
                col.ReadOnly = true;
                PacketTable.Columns.Add(col);

                DataRow row = PacketTable.NewRow();
                // DataRow lookup by name ignores case when only one column matches, so "value"
                // finds the "Value" column. These rows mirror PacketSizes, and a new enum member
                // needs its own row here.
                row["value"] = (int)DBAccess.PacketSizes.TinyPacket;
                row["Name"] = "Tiny";
                PacketTable.Rows.Add(row);
                row = PacketTable.NewRow();
                row["value"] = (int)DBAccess.PacketSizes.xSmallPacket;
                row["Name"] = "Xtra Small";
                PacketTable.Rows.Add(row);
                row = PacketTable.NewRow();
                row["value"] = (int)DBAccess.PacketSizes.SmallPacket;
                row["Name"] = "Small";
                PacketTable.Rows.Add(row);
                row = PacketTable.NewRow();
                row["value"] = (int)DBAccess.PacketSizes.DefaultPacket;
                row["Name"] = "Default";
                PacketTable.Rows.Add(row);
                row = PacketTable.NewRow();
                row["value"] = (int)DBAccess.PacketSizes.LargePacket;
                row["Name"] = "Large";
                PacketTable.Rows.Add(row);
                row = PacketTable.NewRow();
                row["value"] = (int)DBAccess.PacketSizes.XLargePacket;
                row["Name"] = "Xtra Large";
                PacketTable.Rows.Add(row);
                row = null;
                col = null;
                return (PacketTable);
            }

            /// <summary>
            /// Creates and returns a datatable filled with typical command and connection timeout settings.
            /// </summary>
            /// <returns>
            /// A generic datatable Filled with common Timeout settings.
            /// </returns>
            public DataTable GetTimeoutList()
            {
                DataTable TimeoutTable = new DataTable("TimeoutList");

                DataColumn col;
                col = new DataColumn("Value", Type.GetType("System.Int32"));
                col.ReadOnly = true;
                TimeoutTable.Columns.Add(col);

                DataRow row = TimeoutTable.NewRow();
                // A SqlClient timeout of 0 means waiting without a limit.
                row["value"] = 0;
                TimeoutTable.Rows.Add(row);
                row = TimeoutTable.NewRow();
                row["value"] = 10;
                TimeoutTable.Rows.Add(row);
                row = TimeoutTable.NewRow();
                row["value"] = 15;
                TimeoutTable.Rows.Add(row);
                row = TimeoutTable.NewRow();
                row["value"] = 20;
                TimeoutTable.Rows.Add(row);
                row = TimeoutTable.NewRow();
                row["value"] = 25;
                TimeoutTable.Rows.Add(row);
                row = TimeoutTable.NewRow();
                row["value"] = 30;
                TimeoutTable.Rows.Add(row);
                row = TimeoutTable.NewRow();
                row["value"] = 40;
                TimeoutTable.Rows.Add(row);
                row = TimeoutTable.NewRow();
                row["value"] = 50;
                TimeoutTable.Rows.Add(row);
                row = TimeoutTable.NewRow();
                row["value"] = 60;
                TimeoutTable.Rows.Add(row);
                row = TimeoutTable.NewRow();
                row["value"] = 120;
                TimeoutTable.Rows.Add(row);
                row = TimeoutTable.NewRow();
                row["value"] = 240;
                TimeoutTable.Rows.Add(row);

                return (TimeoutTable);
            }

            /// <summary>
            /// Gets a list of available SQL Servers (Non-Express Edition Only)
            /// </summary>
            /// <returns>
            /// A generic datatable populated with server names.
            /// </returns>
            public DataTable GetServerList()
            {
                //This routine works for SQL Server (Non-Express Edition only)
                try
                {

                    DataTable SqlList = new DataTable("ServerList");
                    DataColumn col;
                    col = new DataColumn("Name", Type.GetType("System.String"));
                    col.MaxLength = 100;
                    col.ReadOnly = true;
                    SqlList.Columns.Add(col);

                    DataRow row;


                    // Retrieve the enumerator instance and then the data.
                    SqlDataSourceEnumerator instance = SqlDataSourceEnumerator.Instance;
                    // The enumerator finds servers by network broadcast, so the call can take
                    // several seconds and lists only the servers that answer.
                    DataTable sqlSources = instance.GetDataSources();

                    foreach (DataRow r in sqlSources.Rows)
                    {
                        row = SqlList.NewRow();
                        row["Name"] = r[1];
                        SqlList.Rows.Add(row);
                    }
                    return (SqlList);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            /// <summary>
            /// Creates a valid Sql Connection based on this object's connection properties, if it can. Otherwise
            /// it returns a null object reference.
            /// </summary>
            /// <returns>A valid Sql Connection if this object contains valid connection parameters, otherwise
            /// a null reference.</returns>
            public SqlConnection GetConnection()
            {
                try
                {
                    //open connection
                    SqlConnection con = new SqlConnection(m_ConnString);
                    // The caller owns the opened connection and must close or dispose it.
                    con.Open();
                    return (con); //return opened conn
                }
                catch (Exception ex)
                {
                
                    MessageBox.Show(ex.Message + "\r\nContact your administrator to help you establish a valid connection to continue. Sorry.\r\nServer-" + Environment.MachineName + 
                        ", User-" + Environment.UserDomainName+"\\"+SystemInformation.UserName, "GetConnection Error");
                    // Application.Exit does not end the program at once, so null is still returned
                    // here and callers must check for it. A failed login keeps the program running
                    // so the settings can be corrected.
                    if (!ex.Message.Contains("Login failed for user"))
                        Application.Exit(); //only exit program if failed do to connection and not security
                    return (null); //something went wrong
                }
            }

            /// <summary>
            /// Determines if the parameters that encompass the database connection parameters for this
            /// instance of the object can be used to successfully connect to a database server
            /// </summary>
            /// <returns>True or False, reflecting weither the set parameters are valid or not.</returns>
            public bool TestConnectionParams()
            {
                bool bOpen = false;

                try
                {
                    // The using block disposes the connection, and any failure gives false.
                    using (SqlConnection conn = new SqlConnection(this.m_ConnString))
                    {
                        conn.Open();
                        bOpen = (conn.State == System.Data.ConnectionState.Open);
                    }
                    return bOpen;
                }
                catch
                {
                    return bOpen;
                }
            }
       }
}
