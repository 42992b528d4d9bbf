/*
 * Lets a caller add or edit one alternate product name, chosen by constructor. Both constructors
 * share one setup path: the edit constructor chains to the add constructor, then fills in the
 * stored values. Load opens the database and binds the charge-code list, reading from
 * [dbo].[GetNSChrgCodeLst]. OK checks the part number, then saves through the connection that Load
 * opened.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    /// <summary>
    /// Adds or edits an alternate name of a product: part number, part description, colour,
    /// NetSuite code and charge code. OK returns DialogResult.OK only once the row is saved
    /// ([dbo].[InsAltProdCode] when adding, [dbo].[UpdateAltProdCode] when editing).
    /// </summary>
    public partial class frmAltProdName : Form
    {
        /// <summary>
        /// Created in frmAltProdName_Load and reused by btnOK_Click for the save.
        /// </summary>
        private DBAccess m_DB = null;
        /// <summary>
        /// Stays Guid.Empty in add mode. Only the edit constructor sets it, and btnOK_Click picks
        /// the insert or update procedure from it.
        /// </summary>
        private Guid m_AltID = Guid.Empty;
        private Guid m_ProdID = Guid.Empty;
        /// <summary>
        /// Held until Load has bound the list, then applied as the combo's SelectedValue.
        /// </summary>
        private int m_ChargeCodeID = -1;

        // Add a new alternate name to the product
        public frmAltProdName(Guid prodId, string nsCode, int chargeCodeId)
        {
            InitializeComponent();
            m_ProdID = prodId;
            m_ChargeCodeID = chargeCodeId;
            txtNSCode.Text = nsCode;
            Text = "Add Alternate Product Name";
        }

        // Edit the alternate name altId of the product
        public frmAltProdName(Guid altId, Guid prodId, string partNum, string partDesc, string colour, string nsCode, int chargeCodeId)
            : this(prodId, nsCode, chargeCodeId)
        {
            // The add constructor has already run through this(...), so only the edit fields are
            // set here, and its title is replaced.
            m_AltID = altId;
            txtPartNum.Text = partNum;
            txtPartDesc.Text = partDesc;
            txtColour.Text = colour;
            Text = "Edit Alternate Product Name";
        }

        private void frmAltProdName_Load(object sender, EventArgs e)
        {
            try
            {
                m_DB = new DBAccess(Program.m_Key);
                SqlCommand cmd = new SqlCommand("[dbo].[GetNSChrgCodeLst]", m_DB.GetConnection());
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.ConnectionTimeout;
                DataTable dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                cmd.Connection.Close();
                cboChrgCode.DisplayMember = "DisplayCode";
                cboChrgCode.ValueMember = "NSCodeID";
                // DisplayMember and ValueMember are set before DataSource so the binding uses
                // those columns. SelectedValue comes last so it can match a bound NSCodeID row.
                cboChrgCode.DataSource = dt;
                cboChrgCode.SelectedValue = m_ChargeCodeID;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error Loading Charge Codes...");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the part number is required. Text made only of spaces counts as empty.
            if (txtPartNum.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter the part number of the alternate name.", "Missing Part Number...");
                return;
            }
            try
            {
                SqlCommand cmd;
                if (m_AltID == Guid.Empty)
                {
                    cmd = new SqlCommand("[dbo].[InsAltProdCode]", m_DB.GetConnection());
                    cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_ProdID;
                }
                else
                {
                    cmd = new SqlCommand("[dbo].[UpdateAltProdCode]", m_DB.GetConnection());
                    cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = m_AltID;
                }
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.ConnectionTimeout;
                cmd.Parameters.Add("@part_num", SqlDbType.VarChar, 20).Value = txtPartNum.Text.Trim();
                cmd.Parameters.Add("@part_desc", SqlDbType.VarChar, 80).Value = txtPartDesc.Text.Trim();
                cmd.Parameters.Add("@colour", SqlDbType.VarChar, 20).Value = txtColour.Text.Trim();
                cmd.Parameters.Add("@ns_id", SqlDbType.Int);
                // When the box is empty, the parameter is added with no Value.
                if (txtNSCode.Text.Length > 0) cmd.Parameters["@ns_id"].Value = Program.ToInt(txtNSCode.Text);
                cmd.Parameters.Add("@ns_chrg_id", SqlDbType.Int);
                // No selection (SelectedIndex -1) leaves @ns_chrg_id with no Value. Otherwise the
                // selected NSCodeID is sent.
                if (cboChrgCode.SelectedIndex != -1) cmd.Parameters["@ns_chrg_id"].Value = (int)cboChrgCode.SelectedValue;
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
                // Reached only after ExecuteNonQuery succeeds. Any failure goes to the catch, and
                // the dialog stays open.
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error Saving Alternate Product Name...");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
