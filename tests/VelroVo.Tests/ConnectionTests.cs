using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using VelroVo.Classes;
using VelroVo.Forms;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// Connect → Database: frmConBuilder saves the login, and the program reaches the database
    /// through the SQL Server stand-in with it.
    /// </summary>
    [Collection("Settings")]
    public class ConnectionTests
    {
        static void SaveThroughBuilder(string password)
        {
            using (frmConBuilder frm = new frmConBuilder())
            {
                Ui.Run(frm, "frmConBuilder_Load");
                Ui.Find<ComboBox>(frm, "cboServer").Text = TestDb.Server;
                Ui.Find<TextBox>(frm, "txtDatabase").Text = "Deliveries";
                Ui.Find<TextBox>(frm, "txtLogon").Text = "velrovo";
                Ui.Find<TextBox>(frm, "txtPwd").Text = password;
                Ui.Run(frm, "btnTest_Click");
                Assert.Equal(password == "velrovo" ? "Connection succeeded." : "Connection failed.", Ui.Find<Label>(frm, "lblResult").Text);
                Ui.Run(frm, "btnSave_Click");
                Assert.Equal(DialogResult.OK, frm.DialogResult);
            }
        }

        [Fact]
        public void SavedLoginOpensTheDatabaseAndRunsProcedures()
        {
            SaveThroughBuilder("velrovo");
            DBAccess db = new DBAccess(Program.m_Key);
            Assert.True(db.IsOpen);
            Assert.Equal("Deliveries", db.DatabaseName);

            using (SqlConnection cn = db.GetConnection())
            {
                SqlCommand cmd = new SqlCommand("[dbo].[GetPathBySiteByID]", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@site_id", SqlDbType.Int).Value = 1;
                cmd.Parameters.Add("@path_type", SqlDbType.VarChar, 50).Value = "UPS Log";
                cmd.Parameters.Add("@rtn_path", SqlDbType.VarChar, 1280).Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();
                Assert.EndsWith("/Log/", cmd.Parameters["@rtn_path"].Value.ToString());

                DataTable dt = new DataTable();
                cmd = new SqlCommand("[dbo].[GetEmployeeList]", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                new SqlDataAdapter(cmd).Fill(dt);
                Assert.Equal(1, dt.Rows.Count);
                Assert.IsType<Guid>(dt.Rows[0]["GID"]);
            }

            // Program's start loads the employee and the site named by the settings.
            Assert.True(Program.LoadUserAndSite());
            Assert.Equal(1, Program.SiteID);
            Assert.Equal(1, Program.WorldShip);
            Assert.NotEqual(Guid.Empty, Program.EmpGID);
            Assert.Equal("ON", Program.GetStateCode("Ontario"));
        }

        [Fact]
        public void WrongPasswordLeavesTheConnectionClosed()
        {
            SaveThroughBuilder("not the password");
            Assert.False(new DBAccess(Program.m_Key).IsOpen);
        }
    }
}
