/*
 * Loads one order header's ship-to, PO and service-type fields into text boxes and writes edits
 * back through a matching update procedure. Load copies Program.OrdID and Program.BusID into
 * fields. It reads the header with GetOrdersHByID, also filtered by Program.SiteID, and fills the
 * boxes from the first row. Save sends every box, trimmed, keyed by the copied ids, and closes
 * only when the procedure's @rtnvar comes back nonzero. Exit closes without saving.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace VelroVo.Forms
{
    /// <summary>
    /// Edits the header of the order that Program.OrdID and Program.BusID name (opened by the UPS
    /// Scan form's "Edit Order" option): the ship-to fields as GetOrdersHByID returns them.
    /// </summary>
    public partial class frmOrdEdit : Form
    {
        /// <summary>
        /// Created with the form, so Program.m_Key must already be set.
        /// </summary>
        VelroVo.Classes.DBAccess m_DBAccess = new VelroVo.Classes.DBAccess(Program.m_Key);
        /// <summary>
        /// Copied from Program at Load so that Save updates the order that was loaded, even if
        /// Program.OrdID or Program.BusID change while the form is open.
        /// </summary>
        int m_OrdID = 0;
        int m_BusID = 0;

        public frmOrdEdit()
        {
            InitializeComponent();
        }

        private void frmOrdEdit_Load(object sender, EventArgs e)
        {
            m_OrdID = Program.OrdID;
            m_BusID = Program.BusID;
            this.Text = "Edit Order " + m_BusID.ToString() + "-" + m_OrdID.ToString();
            try
            {
                DataTable dt = new DataTable();
                using (SqlConnection dbCon = m_DBAccess.GetConnection())
                {
                    SqlCommand cmd = new SqlCommand("GetOrdersHByID", dbCon);
                    cmd.CommandTimeout = m_DBAccess.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@ord_num", SqlDbType.Int).Value = m_OrdID;
                    cmd.Parameters.Add("@BusID", SqlDbType.Int).Value = m_BusID;
                    cmd.Parameters.Add("@site_id", SqlDbType.Int).Value = Program.SiteID;
                    // Fill works whether GetConnection hands back an open or a closed connection,
                    // and the using block disposes it afterwards.
                    new SqlDataAdapter(cmd).Fill(dt);
                }
                // With no matching row the boxes stay empty and Save is disabled, so blanks can't
                // be written over a missing order.
                if (dt.Rows.Count == 0)
                {
                    btnSave.Enabled = false;
                    MessageBox.Show("There is no order " + m_BusID.ToString() + "-" + m_OrdID.ToString() + " to edit.", "Edit Order");
                    return;
                }
                // Only the first row is used. A column absent from the result makes the indexer
                // throw, which the catch below handles, and a NULL column shows as an empty box.
                DataRow row = dt.Rows[0];
                txtShipToName.Text = row["ShipToName"].ToString();
                txtShipToAttention.Text = row["ShipToAttention"].ToString();
                txtShipToAddress1.Text = row["ShipToAddress1"].ToString();
                txtShipToAddress2.Text = row["ShipToAddress2"].ToString();
                txtShipToCity.Text = row["ShipToCity"].ToString();
                txtShipToProv.Text = row["ShipToProv"].ToString();
                txtShipToPostalCode.Text = row["ShipToPostalCode"].ToString();
                txtShipToPhone.Text = row["ShipToPhone"].ToString();
                txtShipToEmail.Text = row["ShipToEmail"].ToString();
                txtPONumber.Text = row["PONumber"].ToString();
                txtServiceType.Text = row["ServiceType"].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error in Edit Order Form Load Event...");
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                int iRtn;
                using (SqlConnection dbCon = m_DBAccess.GetConnection())
                {
                    SqlCommand cmd = new SqlCommand("UpdateOrdersHByID", dbCon);
                    cmd.CommandTimeout = m_DBAccess.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@ord_num", SqlDbType.Int).Value = m_OrdID;
                    cmd.Parameters.Add("@BusID", SqlDbType.Int).Value = m_BusID;
                    cmd.Parameters.Add("@ShipToName", SqlDbType.VarChar, 80).Value = txtShipToName.Text.Trim();
                    cmd.Parameters.Add("@ShipToAttention", SqlDbType.VarChar, 50).Value = txtShipToAttention.Text.Trim();
                    cmd.Parameters.Add("@ShipToAddress1", SqlDbType.VarChar, 80).Value = txtShipToAddress1.Text.Trim();
                    cmd.Parameters.Add("@ShipToAddress2", SqlDbType.VarChar, 80).Value = txtShipToAddress2.Text.Trim();
                    cmd.Parameters.Add("@ShipToCity", SqlDbType.VarChar, 50).Value = txtShipToCity.Text.Trim();
                    // The state/province text goes to Program.GetStateCode as typed; postal codes
                    // are upper-cased, e.g. "k1a 0b1" becomes "K1A 0B1".
                    cmd.Parameters.Add("@ShipToProv", SqlDbType.VarChar, 50).Value = Program.GetStateCode(txtShipToProv.Text);
                    cmd.Parameters.Add("@ShipToPostalCode", SqlDbType.VarChar, 50).Value = txtShipToPostalCode.Text.Trim().ToUpper();
                    cmd.Parameters.Add("@ShipToPhone", SqlDbType.VarChar, 30).Value = txtShipToPhone.Text.Trim();
                    cmd.Parameters.Add("@ShipToEmail", SqlDbType.VarChar, 50).Value = txtShipToEmail.Text.Trim();
                    cmd.Parameters.Add("@PONumber", SqlDbType.VarChar, 25).Value = txtPONumber.Text.Trim();
                    cmd.Parameters.Add("@ServiceType", SqlDbType.VarChar, 50).Value = txtServiceType.Text.Trim();
                    cmd.Parameters.Add("@LastModBy", SqlDbType.Int).Value = Program.m_EmpID;
                    // InputOutput starting at 0: a procedure that leaves it untouched reads back
                    // as 0 and is treated as a failed update.
                    cmd.Parameters.Add("@rtnvar", SqlDbType.Int).Value = 0;
                    cmd.Parameters["@rtnvar"].Direction = ParameterDirection.InputOutput;
                    cmd.ExecuteNonQuery();
                    iRtn = Program.ToInt(cmd.Parameters["@rtnvar"].Value.ToString());
                }
                if (iRtn == 0)
                {
                    MessageBox.Show("Sorry, but Order# " + m_BusID.ToString() + "-" + m_OrdID.ToString() + " did not update!", "Order Did Not Update...");
                    return;
                }
                // Success only closes the form; DialogResult is not set here, unlike the OK that
                // frmMissingData returns.
                this.Close();
            }
            catch (Exception ex)
            {
                // Connection or procedure errors keep the form open with the edits intact, so Save
                // can be retried.
                MessageBox.Show(ex.Message, "Error in Edit Order Save...");
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
