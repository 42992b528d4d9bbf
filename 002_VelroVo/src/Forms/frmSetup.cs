/*
 * Shows and edits the stored program defaults. On load, six combos are filled from list
 * procedures, and each is set to its type-1 default read through Program.GetDefaultStr. Two text
 * boxes take the PortOfOrigin (type 1) and NetSuiteShipVia (type 2) defaults. Save writes all
 * eight values back one at a time through SaveDefault, all on one connection. m_DB is created in
 * the load handler and reused by Save, so Save depends on Load having run first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    /// <summary>
    /// Tools → Set Up: the defaults that Program.GetDefaultStr reads (type 1: the delivery notes'
    /// consignor, shipper, terminal, broker, country, ports; type 2: the NetSuite ship-via), shown and
    /// saved with UpdDefaultByFld.
    /// </summary>
    public partial class frmSetup : Form
    {
        private DBAccess m_DB;

        public frmSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills a combo from a list procedure and selects the stored default of the field.
        /// </summary>
        private void FillCombo(SqlConnection cn, ComboBox cbo, string proc, string display, string field)
        {
            SqlCommand cmd = new SqlCommand(proc, cn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.CommandTimeout;
            DataTable dt = new DataTable();
            new SqlDataAdapter(cmd).Fill(dt);
            cbo.DataSource = dt;
            cbo.DisplayMember = display;
            // Every list procedure must return an ID column, because its values are what
            // SelectedValue gives back and what Save stores.
            cbo.ValueMember = "ID";
            string sVal = Program.GetDefaultStr(1, field);
            // A stored default of 36 characters is read as a GUID in its hyphenated form, which is
            // the form Guid.ToString produces when SaveDefault stores a GUID. Numeric text is read
            // as an int ID, so "12" selects the row with ID 12. Anything else, "" included, leaves
            // the combo with no selection. A 36-character text that is not a GUID makes Guid.Parse
            // throw, which ends the load in its catch.
            if (sVal.Length == 36)
                cbo.SelectedValue = Guid.Parse(sVal);
            else if (Program.IsNumeric(sVal))
                cbo.SelectedValue = Program.ToInt(sVal);
            else
                cbo.SelectedIndex = -1;
        }

        private void frmSetup_Load(object sender, EventArgs e)
        {
            try
            {
                m_DB = new DBAccess(Program.m_Key);
                using (SqlConnection cn = m_DB.GetConnection())
                {
                    // Each FillCombo call also opens a separate connection inside GetDefaultStr,
                    // apart from cn. If any call throws, the combos after it stay unfilled.
                    FillCombo(cn, cboConsignor, "[dbo].[GetConsignorLst]", "Name", "Consignor");
                    FillCombo(cn, cboShipper, "[dbo].[GetShipperLst]", "NameAddress", "Shipper");
                    FillCombo(cn, cboShipTerminal, "[dbo].[GetTerminalLst]", "Terminal", "ShipTerminal");
                    FillCombo(cn, cboBroker, "[dbo].[GetBrokerLst]", "Name", "Broker");
                    FillCombo(cn, cboCountry, "[dbo].[GetCountrylst]", "EN", "Country");
                    FillCombo(cn, cboPortOfArrival, "[dbo].[GetPortLst]", "Port", "PortOfArrival");
                }
                txtPortOfOrigin.Text = Program.GetDefaultStr(1, "PortOfOrigin");
                txtNetSuiteShipVia.Text = Program.GetDefaultStr(2, "NetSuiteShipVia");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Occured in frmSetup_Load Method...");
            }
        }

        private void SaveDefault(SqlConnection cn, int type, string field, object value)
        {
            SqlCommand cmd = new SqlCommand("[dbo].[UpdDefaultByFld]", cn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.CommandTimeout;
            cmd.Parameters.Add("@type", SqlDbType.Int).Value = type;
            cmd.Parameters.Add("@fld", SqlDbType.VarChar, 50).Value = field;
            // An unselected combo gives a null SelectedValue, which is stored as "". On the next
            // load, that "" leaves the combo unselected.
            cmd.Parameters.Add("@val", SqlDbType.VarChar, 255).Value = value == null ? "" : value.ToString();
            cmd.ExecuteNonQuery();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The eight writes are separate calls with no transaction. If one throws, the ones
                // before it stay saved and the status label is not set.
                using (SqlConnection cn = m_DB.GetConnection())
                {
                    SaveDefault(cn, 1, "Consignor", cboConsignor.SelectedValue);
                    SaveDefault(cn, 1, "Shipper", cboShipper.SelectedValue);
                    SaveDefault(cn, 1, "ShipTerminal", cboShipTerminal.SelectedValue);
                    SaveDefault(cn, 1, "Broker", cboBroker.SelectedValue);
                    SaveDefault(cn, 1, "Country", cboCountry.SelectedValue);
                    SaveDefault(cn, 1, "PortOfArrival", cboPortOfArrival.SelectedValue);
                    SaveDefault(cn, 1, "PortOfOrigin", txtPortOfOrigin.Text.Trim());
                    SaveDefault(cn, 2, "NetSuiteShipVia", txtNetSuiteShipVia.Text.Trim());
                }
                lblStatus.Text = "Defaults saved.";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Occured in btnSave_Click Method...");
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
