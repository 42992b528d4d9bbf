/*
 * Collects a charge code and description, requires a nonblank code, and inserts both with one
 * stored procedure call whose output id is kept for the caller. The caller reads ChargeCodeID
 * after an OK result; otherwise it stays 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    /// <summary>
    /// Adds a NetSuite charge code (its code and description). OK saves it through
    /// [dbo].[InsNSChrgCode] and leaves its id in ChargeCodeID; Cancel adds nothing.
    /// </summary>
    public partial class frmNSChrgCode : Form
    {
        private int m_ChargeCodeID = 0;

        public frmNSChrgCode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns 0 until a save succeeds, so read it only when the dialog returns OK.
        /// </summary>
        public int ChargeCodeID
        {
            get { return m_ChargeCodeID; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Whitespace-only codes are rejected too; the description may be empty.
            if (txtChrgCode.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter the NetSuite charge code.", "Missing Charge Code...");
                return;
            }
            try
            {
                DBAccess oDB = new DBAccess(Program.m_Key);
                SqlCommand cmd = new SqlCommand("[dbo].[InsNSChrgCode]", oDB.GetConnection());
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = oDB.ConnectionTimeout;
                cmd.Parameters.Add("@chrg_code", SqlDbType.VarChar, 20).Value = txtChrgCode.Text.Trim();
                cmd.Parameters.Add("@description", SqlDbType.VarChar, 50).Value = txtDescription.Text.Trim();
                cmd.Parameters.Add("@rtn_id", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
                // If the output comes back as DBNull the cast throws, the catch shows the message,
                // and ChargeCodeID stays 0 with the dialog open.
                m_ChargeCodeID = (int)cmd.Parameters["@rtn_id"].Value;
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error Adding NetSuite Charge Code...");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
