/*
 * Shows an order's scan values in text boxes and saves the user's corrections through the
 * UpdateOrdMissingDataByID stored procedure. The constructor fills the boxes and Load titles the
 * window from Program.BusID and Program.OrdID. Save sends the trimmed box values keyed by those
 * same two Program values, not by the order id passed in. A nonzero @rtnvar closes the dialog with
 * DialogResult.OK; zero or an exception keeps it open with a message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace VelroVo.Forms
{
    /// <summary>
    /// Lets the user complete an order's missing data (IR number, company, ship-to, address, city,
    /// state, postal code) that the UPS Scan form found missing before export. The order is the one
    /// Program.OrdID and Program.BusID name; the scan text is shown as given.
    /// </summary>
    public partial class frmMissingData : Form
    {
        /// <summary>
        /// Built when the form is constructed, so Program.m_Key has to be set before this dialog is
        /// created.
        /// </summary>
        VelroVo.Classes.DBAccess m_DBAccess = new VelroVo.Classes.DBAccess(Program.m_Key);

        /// <summary>
        /// The orderId given here is only displayed and quoted in the failure message; the product
        /// is shown but not sent on save.
        /// </summary>
        public frmMissingData(string orderId, string irNumber, string product, string companyName, string shipTo, string address1, string city, string state, string postalCode)
        {
            InitializeComponent();
            txtOrderID.Text = orderId;
            txtIRNumber.Text = irNumber;
            txtProduct.Text = product;
            txtCompanyName.Text = companyName;
            txtShipTo.Text = shipTo;
            txtAddress1.Text = address1;
            txtCity.Text = city;
            txtState.Text = state;
            txtPostalCode.Text = postalCode;
        }

        private void frmMissingData_Load(object sender, EventArgs e)
        {
            // For BusID 12 and OrdID 345 the title reads "Missing Data - Order 12-345".
            this.Text = "Missing Data - Order " + Program.BusID.ToString() + "-" + Program.OrdID.ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                int iRtn;
                using (SqlConnection dbCon = m_DBAccess.GetConnection())
                {
                    SqlCommand cmd = new SqlCommand("UpdateOrdMissingDataByID", dbCon);
                    cmd.CommandTimeout = m_DBAccess.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@ID", SqlDbType.Int).Value = Program.OrdID;
                    cmd.Parameters.Add("@BusID", SqlDbType.Int).Value = Program.BusID;
                    cmd.Parameters.Add("@IRNumber", SqlDbType.VarChar, 20).Value = txtIRNumber.Text.Trim();
                    cmd.Parameters.Add("@CompanyName", SqlDbType.VarChar, 80).Value = txtCompanyName.Text.Trim();
                    cmd.Parameters.Add("@ShipTo", SqlDbType.VarChar, 80).Value = txtShipTo.Text.Trim();
                    cmd.Parameters.Add("@Address1", SqlDbType.VarChar, 80).Value = txtAddress1.Text.Trim();
                    cmd.Parameters.Add("@City", SqlDbType.VarChar, 50).Value = txtCity.Text.Trim();
                    // The state text goes to Program.GetStateCode as typed, without the Trim the
                    // other fields get here.
                    cmd.Parameters.Add("@St", SqlDbType.VarChar, 50).Value = Program.GetStateCode(txtState.Text);
                    cmd.Parameters.Add("@PostalCode", SqlDbType.VarChar, 50).Value = txtPostalCode.Text.Trim().ToUpper();
                    cmd.Parameters.Add("@LastModBy", SqlDbType.Int).Value = Program.m_EmpID;
                    // Starts at 0 and is InputOutput, so if the procedure never sets it the save
                    // reads 0 and reports no update.
                    cmd.Parameters.Add("@rtnvar", SqlDbType.Int).Value = 0;
                    cmd.Parameters["@rtnvar"].Direction = ParameterDirection.InputOutput;
                    cmd.ExecuteNonQuery();
                    iRtn = Program.ToInt(cmd.Parameters["@rtnvar"].Value.ToString());
                }
                if (iRtn == 0)
                {
                    MessageBox.Show("Sorry, but Order# " + txtOrderID.Text + " did not update!", "Order Did Not Update...");
                    return;
                }
                // Only a nonzero return gets here, so the caller sees OK; exceptions go to the
                // catch and leave the dialog open for another try.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error in Missing Data Save...");
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
