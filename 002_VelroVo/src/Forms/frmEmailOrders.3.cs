/*
 * Handlers for the PDF order tab of the email orders form. lvPOrders holds one row per order, and
 * every handler addresses its data by fixed sub-item column numbers. The test-data handler looks
 * up each row's product and postcode through stored procedures, writes the database city, province
 * and country back into the row, and colours it by the first problem found. Save copies the edit
 * boxes into the selected row and then reruns that test. Upload turns all rows into in-memory
 * customer and order tables and hands them to m_NS. The folder buttons store chosen paths in
 * Settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using VelroVo.Classes;
using VelroVo.Properties;

namespace VelroVo.Forms
{
    public partial class frmEmailOrders : Form
    {
        #region Private and Protected Methods

        /// <summary>
        /// Checks every row of lvPOrders. The two stored-procedure commands are built and prepared
        /// once, then reused for every row with only their parameter values changed. Each command
        /// gets its own connection from m_DB, and both connections are closed after the loop.
        /// </summary>
        private void bttnPTestData_Click(System.Object sender, System.EventArgs e)
        {
            SqlCommand sqlCmdProd = new SqlCommand();
            SqlCommand sqlCmdCity = new SqlCommand();
            string sPCode,
                   sPCity,
                   sPProv,
                   sCountry_2,
                   sCity;
            int iNSID,
                iChrgNSID;
            Guid id = new Guid();

            // This replaces the command created in the declaration above. Variable-length
            // parameters are given explicit sizes so the commands can be prepared.
            sqlCmdProd = new SqlCommand("VerifyProductByPCodeBusID");
            sqlCmdProd.CommandType = CommandType.StoredProcedure;
            sqlCmdProd.CommandTimeout = this.m_DB.CommandTimeout;
            sqlCmdProd.Connection = this.m_DB.GetConnection();
            sqlCmdProd.Parameters.Add("@PCode", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            sqlCmdProd.Parameters.Add("@BusID", SqlDbType.Int).Direction = ParameterDirection.Input;
            sqlCmdProd.Parameters.Add("@ID", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Output;
            sqlCmdProd.Prepare();

            sqlCmdCity = new SqlCommand("[VerifyPostCodeCityCountry]");
            sqlCmdCity.CommandType = CommandType.StoredProcedure;
            sqlCmdCity.CommandTimeout = this.m_DB.CommandTimeout;
            sqlCmdCity.Connection = this.m_DB.GetConnection();
            sqlCmdCity.Parameters.Add("@PostCode", SqlDbType.VarChar, 20).Direction = ParameterDirection.Input;
            sqlCmdCity.Parameters.Add("@City", SqlDbType.VarChar, 50).Direction = ParameterDirection.InputOutput;
            sqlCmdCity.Parameters.Add("@Prov", SqlDbType.VarChar, 50).Direction = ParameterDirection.InputOutput;
            sqlCmdCity.Parameters.Add("@CntryCode2", SqlDbType.VarChar, 2).Direction = ParameterDirection.Output;
            sqlCmdCity.Prepare();

            // Columns used per row: 4 city, 5 province, 6 postcode, 9 product code, 12 country, 16
            // database city, 18 and 19 the two ID values, 20 database province.
            foreach (ListViewItem li in lvPOrders.Items)
            {
                sPCode = li.SubItems[9].Text;
                // If Program.IsNumeric accepts the first five characters of the postcode, only
                // those five are sent, so "12345-6789" becomes "12345". A postcode shorter than
                // five characters makes Substring throw, and the catch then sends the whole text.
                try
                {
                    if (Program.IsNumeric(li.SubItems[6].Text.Substring(0, 5)))
                    {
                        sPCity = li.SubItems[6].Text.Substring(0, 5);
                    }
                    else
                    {
                        sPCity = li.SubItems[6].Text;
                    }
                }
                catch  
                {
                    sPCity = li.SubItems[6].Text; 
                }
                sqlCmdProd.Parameters["@PCode"].Value = sPCode;
                sqlCmdProd.Parameters["@BusID"].Value = Program.BusID;
                // @ID is reset to an empty Guid before each call. An empty Guid after the call is
                // read below as "product not found" for this row.
                sqlCmdProd.Parameters["@ID"].Value = new Guid();

                sqlCmdProd.ExecuteNonQuery();
                id = (Guid)(sqlCmdProd.Parameters["@ID"].Value);
                sqlCmdCity.Parameters["@PostCode"].Value = sPCity;
                // The row's province goes in as the input half of @Prov. The value the procedure
                // returns replaces column 20.
                sqlCmdCity.Parameters["@Prov"].Value = li.SubItems[5].Text;
                sqlCmdCity.ExecuteNonQuery();
                sPProv = (sqlCmdCity.Parameters["@Prov"].Value).ToString();
                sCountry_2 = sqlCmdCity.Parameters["@CntryCode2"].Value.ToString();
                sCity = (sqlCmdCity.Parameters["@City"].Value).ToString();
                li.SubItems[16].Text = Program.GetTitleText(sCity);
                li.SubItems[20].Text = sPProv;
                // The country column is overwritten only when the procedure returned a non-empty
                // code that differs from it.
                if ((li.SubItems[12].Text != sCountry_2) && (sCountry_2.Length > 0))
                {
                    li.SubItems[12].Text = sCountry_2;
                }
                // Only the first matching case in this chain sets the colour: both IDs below 1,
                // then only the first ID, then only the charge ID. After those come an unknown
                // product together with a city mismatch, then an unknown product alone, then a
                // city or province mismatch. Each colour is read from a legend label's BackColor.
                // City and province are compared case-insensitively, so "Toronto" and "TORONTO"
                // match.
                iNSID = Program.ToInt(li.SubItems[18].Text);
                iChrgNSID = Program.ToInt(li.SubItems[19].Text);
                if ((iChrgNSID < 1) && (iNSID < 1))
                {
                    li.BackColor = lblNoNSIdsErr.BackColor;
                }
                else if (iNSID < 1)
                {
                    li.BackColor = lblNSIdErr.BackColor;
                }
                else if (iChrgNSID < 1)
                {
                    li.BackColor = lblChrgNSIdErr.BackColor;
                }
                else if (!(id != new Guid()) && (li.SubItems[4].Text.ToUpper() != sCity.ToUpper()))
                {
                    li.BackColor = lblCityProdErr.BackColor;
                }
                else if (id == new Guid())
                {
                    li.BackColor = lblProdErr.BackColor;
                }
                else if ((li.SubItems[4].Text.ToUpper() != sCity.ToUpper()) || (li.SubItems[5].Text.ToUpper() != sPProv.ToUpper()))
                {
                    li.BackColor = lblCityErr.BackColor;
                }
                else if (li.BackColor != Color.White)
                {
                    // A row with no problem is reset to white, which clears a colour left by an
                    // earlier run.
                    li.BackColor = Color.White;
                }
            }
            sqlCmdProd.Connection.Close();
            sqlCmdCity.Connection.Close();
        }

        /// <summary>
        /// Builds the Cust and Ord tables of the DataSet from GetMemRecset out of the list rows.
        /// Rows with the same ship-to name and postcode share a single customer.
        /// </summary>
        private void bttnPUpload_Click(System.Object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            DataSet dsMem = GetMemRecset();

            DataTable dtCust = dsMem.Tables["Cust"],
                      dtOrd = dsMem.Tables["Ord"],
                      dtCodes = new DataTable();
            DataRow aDr = null;
            SqlDataAdapter aDa = null;
            SqlCommand cmdGSCode = null,
                       cmdGetCodes = new SqlCommand();
            DataRow[] aDrs = null;
            int iCustID = 0;
            string sGSProv = "",
                   sCompany = cboPCo.Text.Substring(0, cboPCo.Text.IndexOf(','));

            // Login to NetSuite
            txtPDFErr.Text = "Logging on to NetSuite...";
            // Without a NetSuite connection, the form closes and nothing is uploaded.
            if (!m_NS.IsConnected)
            {
                this.Cursor = Cursors.Default;
                txtPDFErr.Text = "ERROR: Could not connect to Net Suite Online.";
                this.Close();
                return;
            }

            // SQL Commands/Getting Recordsets!!!!!
            txtPDFErr.Text = "";
            // GetStateCode turns a province or state name longer than two characters into a code.
            // dtCodes is loaded once with the country and province list, and each province code is
            // looked up in it to find the customer's three-letter Code3 country.
            cmdGSCode = new SqlCommand("dbo.GetStateCode");
            cmdGSCode.CommandType = CommandType.StoredProcedure;
            cmdGSCode.CommandTimeout = m_DB.CommandTimeout;
            cmdGSCode.Connection = m_DB.GetConnection();
            cmdGSCode.Parameters.Add("@state", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            cmdGSCode.Parameters.Add("@rtn_code", SqlDbType.VarChar, 50).Direction = ParameterDirection.Output;
            cmdGSCode.Prepare();

            cmdGetCodes = new SqlCommand("dbo.GetCountryProvList");
            cmdGetCodes.CommandType = CommandType.StoredProcedure;
            cmdGetCodes.CommandTimeout = m_DB.CommandTimeout;
            cmdGetCodes.Connection = m_DB.GetConnection();
            aDa = new SqlDataAdapter(cmdGetCodes);
            aDa.Fill(dtCodes);
            cmdGetCodes.Connection.Close();
            aDa = null;

            for (int iNo = 0; iNo < (this.lvPOrders.Items.Count); iNo++)
            {

                // Customer
                aDrs = dtCust.Select("ShipToName='" + (this.lvPOrders.Items[iNo].SubItems[1].Text.Replace("'", "''")) + "' AND Zip='" + this.lvPOrders.Items[iNo].SubItems[6].Text.Replace("'", "''") + "'");
                if (aDrs.Length > 0)
                {
                    iCustID = (int)(aDrs[0]["ID"]);
                }
                else
                {
                    aDr = dtCust.NewRow();
                    // New customer IDs are the row count plus one. Because iCustID is set to the
                    // count after the Add, IDs run 1, 2, 3 in order of insertion. For example,
                    // with two customers already present, the new one gets 3.
                    aDr["ID"] = dtCust.Rows.Count + 1;
                    aDr["BillToName"] = "Greenleaf Outfitters";
                    aDr["ShipToName"] = this.lvPOrders.Items[iNo].SubItems[1].Text;
                    aDr["PO"] = this.lvPOrders.Items[iNo].SubItems[11].Text;
                    aDr["Address1"] = this.lvPOrders.Items[iNo].SubItems[2].Text;
                    aDr["Address2"] = this.lvPOrders.Items[iNo].SubItems[3].Text;
                    aDr["City"] = this.lvPOrders.Items[iNo].SubItems[4].Text;
                    aDr["Prov"] = this.lvPOrders.Items[iNo].SubItems[5].Text;
                    aDr["Zip"] = this.lvPOrders.Items[iNo].SubItems[6].Text;
                    aDr["Phone"] = this.lvPOrders.Items[iNo].SubItems[7].Text;
                    aDr["Attention"] = this.lvPOrders.Items[iNo].SubItems[17].Text;
                    aDr["Company"] = sCompany;
                    aDr["MoveToOut"] = false;
                    aDr["IsRes"] = true;
                    sGSProv = this.lvPOrders.Items[iNo].SubItems[5].Text;
                    // A province of one or two characters is taken as a code already and is used
                    // without calling GetStateCode.
                    if (sGSProv.Length > 2)
                    {
                        cmdGSCode.Parameters["@state"].Value = sGSProv;
                        cmdGSCode.ExecuteNonQuery();
                        sGSProv = (cmdGSCode.Parameters["@rtn_code"].Value).ToString();
                    }
                    if (sGSProv.Length > 0)
                    {
                        aDrs = dtCodes.Select("Prov='" + sGSProv.Replace("'", "''") + "'");
                        if (aDrs.Length > 0)
                        {
                            aDr["Country"] = aDrs[0]["Code3"].ToString();
                        }
                        // When no Code3 is found, the error is written and break ends the whole
                        // loop. Later rows are then left out of the tables, and the upload below
                        // still sends the rows built so far.
                        if (aDr["Country"].ToString().Length == 0)
                        {
                            txtPDFErr.Text = txtPDFErr.Text + "Order #" + iCustID + ", Cannot determine Country for Province/State:\r\n" + sGSProv;
                            break;
                        }
                    }
                    else
                    {
                        txtPDFErr.Text = txtPDFErr.Text + "Order #" + iCustID + ", Province/State is missing.\r\n";
                        break;
                    }

                    dtCust.Rows.Add(aDr);
                    iCustID = dtCust.Rows.Count;
                }

                // Order
                aDr = dtOrd.NewRow();
                aDr["ID"] = dtOrd.Rows.Count + 1;
                aDr["CustID"] = iCustID;
                aDr["Qty"] = Program.ToDouble(this.lvPOrders.Items[iNo].SubItems[8].Text.Trim());
                aDr["ProdName"] = this.lvPOrders.Items[iNo].SubItems[9].Text + " - " + this.lvPOrders.Items[iNo].SubItems[10].Text;
                aDr["ProdNSID"] = this.lvPOrders.Items[iNo].SubItems[18].Text;
                aDr["ChrgNSID"] = this.lvPOrders.Items[iNo].SubItems[19].Text;
                dtOrd.Rows.Add(aDr);
            }
            // The built customer and order tables are passed to the upload along with this tab's
            // error box and the list. The returned IDs are appended after the errors it writes.
            string sIDs = m_NS.AddPDFSalesOrder(ref dsMem, ref txtPDFErr, ref lvPOrders);
            txtPDFErr.Text = txtPDFErr.Text + "Successful Sales Record IDs: " + sIDs;

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes the edit boxes back into the first selected row. It does so only when that row's
        /// column 0 still equals txtPID, so edits are not applied to a different row. Validation
        /// then reruns over the whole list whether or not anything was written.
        /// </summary>
        private void bttnPSave_Click(System.Object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection lvsicTemp = this.lvPOrders.SelectedItems;

            if (lvsicTemp.Count > 0)
            {
                ListViewItem li = lvsicTemp[0];

                if (li.SubItems[0].Text == this.txtPID.Text)
                {
                    li.SubItems[1].Text = this.txtPName.Text;
                    li.SubItems[2].Text = this.txtPAdrs1.Text;
                    li.SubItems[3].Text = this.txtPAdrs2.Text;
                    li.SubItems[4].Text = this.txtPCity.Text;
                    li.SubItems[5].Text = this.txtPState.Text;
                    li.SubItems[6].Text = this.txtPMailCode.Text;
                    li.SubItems[7].Text = this.txtPPh.Text;
                    li.SubItems[8].Text = this.txtPQty.Text;
                    li.SubItems[9].Text = this.txtPSKU.Text;
                    li.SubItems[10].Text = this.txtPPName.Text;
                    li.SubItems[11].Text = this.txtPPO.Text;
                    li.SubItems[16].Text = this.txtPCityDB.Text;
                    li.SubItems[17].Text = this.txtPAttn.Text;
                    li.SubItems[18].Text = this.txtPNS_ID.Text;
                    li.SubItems[19].Text = this.txtPChrgCode.Text;
                    li.SubItems[20].Text = this.txtPProvDB.Text;
                }
                // PerformClick runs bttnPTestData_Click, which recomputes the database columns and
                // colour for every row, including the edited one.
                this.bttnPTestData.PerformClick();
            }
        }

        /// <summary>
        /// Starts the dialog at the current input folder, or at C:\Deliveries when the box is
        /// empty. A confirmed choice updates both the text box and the PDF_FldrIn setting.
        /// </summary>
        private void bttnInFldr_Click(System.Object sender, System.EventArgs e)
        {
            FolderBrowserDialog fBD = new FolderBrowserDialog();
            if (this.txtPDFIn.TextLength > 0)
            {
                fBD.SelectedPath = this.txtPDFIn.Text;
            }
            else
            {
                fBD.SelectedPath = "C:\\Deliveries";
            }
            if (fBD.ShowDialog((IWin32Window)this) == DialogResult.OK)
            {
                this.txtPDFIn.Text = fBD.SelectedPath;
                Settings.Default.PDF_FldrIn = fBD.SelectedPath;
            }
        }

        /// <summary>
        /// Same pattern as the input folder, applied to the output folder box and the PDF_FldrOut
        /// setting.
        /// </summary>
        private void bttnOutFldr_Click(System.Object sender, System.EventArgs e)
        {
            FolderBrowserDialog fBD = new FolderBrowserDialog();
            if (this.txtPDFOut.TextLength > 0)
            {
                fBD.SelectedPath = this.txtPDFOut.Text;
            }
            else
            {
                fBD.SelectedPath = "C:\\Deliveries";
            }
            if (fBD.ShowDialog((IWin32Window)this) == DialogResult.OK)
            {
                this.txtPDFOut.Text = fBD.SelectedPath;
                Settings.Default.PDF_FldrOut = fBD.SelectedPath;
            }
        }

        /// <summary>
        /// Same pattern again, for the error folder box and the PDF_FldrErr setting.
        /// </summary>
        private void bttnErrFolder_Click(System.Object sender, System.EventArgs e)
        {
            FolderBrowserDialog fBD = new FolderBrowserDialog();
            if (this.txtPDFErrFldr.TextLength > 0)
            {
                fBD.SelectedPath = this.txtPDFErrFldr.Text;
            }
            else
            {
                fBD.SelectedPath = "C:\\Deliveries";
            }
            if (fBD.ShowDialog((IWin32Window)this) == DialogResult.OK)
            {
                this.txtPDFErrFldr.Text = fBD.SelectedPath;
                Settings.Default.PDF_FldrErr = fBD.SelectedPath;
            }
        }
        /// <summary>
        /// Removes every selected row from lvPOrders, so those rows take no part in a later test or
        /// upload.
        /// </summary>
        private void bttnPDelete_Click(System.Object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection lvsicTemp = this.lvPOrders.SelectedItems;

            foreach (ListViewItem li in lvsicTemp)
            {
                this.lvPOrders.Items.Remove(li);
            }
        }

        #endregion
    }
}
