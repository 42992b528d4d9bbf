/*
 * Reads order mails from a chosen Outlook folder into the lvOrders list, one row per order line,
 * and lets the user edit, copy, delete and check those rows against SQL Server stored procedures
 * before uploading them. The rows share fixed column positions: 1 name, 2–3 address, 4 city, 5
 * province, 6 postal code, 7 phone, 8 quantity, 9 SKU, 10 product, 11 PO, 12 country, 13 delivery
 * type, 14 company, 15 bill-to ID, 16 looked-up city, 17 mail key, 18–19 NetSuite IDs and 20
 * looked-up province. bttnUpload_Click turns the rows into a customer/order DataSet built by
 * GetMemRecset and hands it to m_NS.AddSalesOrder, while bttnMoveToOut_Click moves a row's mail to
 * the Out folder and drops its rows. frmEmailOrders_Load must run first, as it creates m_DB,
 * m_olNS and m_NS, which the other handlers use. The folder, mailbox and PDF company choices are
 * written back to Settings.Default so later loads preselect them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Office.Interop.Outlook;
using VelroVo.Classes;
using VelroVo.Properties;

namespace VelroVo.Forms
{
    public partial class frmEmailOrders : Form
    {
        /// <summary>
        /// Turns every list row into one order row, grouping rows into customers by ship-to name
        /// and postal code, and sends the DataSet to AddSalesOrder; the results and any errors are
        /// written to txtErr.
        /// </summary>
        private void bttnUpload_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // A fresh empty pair of Cust and Ord tables per upload, so IDs restart at 1 each time.
            DataSet dsTemp = GetMemRecset();
            DataTable dtC = dsTemp.Tables["Cust"];
            DataTable dtO = dsTemp.Tables["Ord"];
            DataTable dtCtryProv = new DataTable();
            DataRow drC = null;
            SqlDataAdapter da = null;
            SqlCommand cmd = null;
            SqlCommand cmdS = new SqlCommand();
            DataRow[] drs = null;
            int iCustID = 0;
            string sRC = "";

            txtErr.Visible = true;
            txtErr.Text = "Logging on to NetSuite...";
            // When not connected the form closes; FormClosing then drops m_NS and the other shared
            // references.
            if (!m_NS.IsConnected)
            {
                this.Cursor = Cursors.Default;
                txtErr.Text = "ERROR: Could not connect to Net Suite Online.";
                this.Close();
            } else
            {
                txtErr.Text = "";
                // Prepared once and reused for every new customer whose province text is longer
                // than two characters.
                cmdS = new SqlCommand("dbo.GetStateCode");
                cmdS.CommandType = CommandType.StoredProcedure;
                cmdS.CommandTimeout = m_DB.CommandTimeout;
                cmdS.Connection = m_DB.GetConnection();
                cmdS.Parameters.Add("@state", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
                cmdS.Parameters.Add("@rtn_code", SqlDbType.VarChar, 50).Direction = ParameterDirection.Output;
                cmdS.Prepare();
                // The full country/province table is loaded into memory once, so each row's
                // country is found with DataTable.Select and not with a further database call.
                cmd = new SqlCommand("dbo.GetCountryProvList");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.CommandTimeout;
                cmd.Connection = m_DB.GetConnection();
                da = new SqlDataAdapter(cmd);
                da.Fill(dtCtryProv);
                cmd.Connection.Close();
                da = null;
                for (int y = 0; y < lvOrders.Items.Count; y++)
                {
                    // Quotes in the name are doubled for the Select expression. Two rows with the
                    // same name and postal code make one Cust row and two Ord rows sharing its ID.
                    drs = dtC.Select("ShipToName='" + lvOrders.Items[y].SubItems[1].Text.Replace("'","''") + "' AND Zip='" + lvOrders.Items[y].SubItems[6].Text + "'");
                    if (drs.Length > 0)
                        iCustID = (int)drs[0]["ID"];
                    else
                    {
                        // A new customer's ID is the row count plus one, so IDs run 1, 2, 3 and
                        // line up with iCustID taken from the count after Add.
                        drC = dtC.NewRow();
                        drC["ID"] = dtC.Rows.Count + 1;
                        // Every new customer gets the same fixed bill-to name; the ship-to fields
                        // come from the row.
                        drC["BillToName"] = "Solvano";
                        drC["ShipToName"] = lvOrders.Items[y].SubItems[1].Text;
                        drC["PO"] = lvOrders.Items[y].SubItems[11].Text;
                        drC["Address1"] = lvOrders.Items[y].SubItems[2].Text;
                        drC["Address2"] = lvOrders.Items[y].SubItems[3].Text;
                        drC["City"] = lvOrders.Items[y].SubItems[4].Text;
                        drC["Prov"] = lvOrders.Items[y].SubItems[5].Text;
                        drC["Zip"] = lvOrders.Items[y].SubItems[6].Text;
                        drC["Phone"] = lvOrders.Items[y].SubItems[7].Text;
                        drC["Attention"] = lvOrders.Items[y].SubItems[7].Text;
                        drC["Company"] = lvOrders.Items[y].SubItems[14].Text;
                        drC["MoveToOut"] = lvOrders.Items[y].SubItems[17].Text;
                        // Only delivery type "R" marks the customer residential; any other value
                        // keeps the column's default false.
                        if (lvOrders.Items[y].SubItems[13].Text == "R")
                            drC["IsRes"] = true;
                        // A two-character province is used as the code directly; a longer one,
                        // such as a full name, is replaced by the @rtn_code output of
                        // dbo.GetStateCode.
                        sRC = lvOrders.Items[y].SubItems[5].Text;
                        if (sRC.Length > 2)
                        {
                            cmdS.Parameters["@state"].Value = sRC;
                            cmdS.ExecuteNonQuery();

                            sRC = cmdS.Parameters["@rtn_code"].Value.ToString();
                        }
                        if (sRC.Length > 0)
                        {
                            // Code3 from the matching province row becomes the country. With no
                            // match, Country keeps its default empty string, which the next check
                            // catches.
                            drs = dtCtryProv.Select("Prov='" + sRC + "'");
                            if (drs.Length > 0)
                                drC["Country"] = drs[0]["Code3"].ToString();
                            if (drC["Country"].ToString().Length == 0)
                            {
                                txtErr.Text = txtErr.Text + "Order #" + iCustID +
                                    ", Cannot determine Country for Province/State:\r\n" + sRC;
                                if (!txtErr.Visible)
                                    txtErr.Visible = true;
                                // The break ends the whole loop, not just this row, so later rows
                                // are not added; rows already added stay in dsTemp and still reach
                                // AddSalesOrder below.
                                break;
                            }
                        } else
                        {
                            txtErr.Text = txtErr.Text + "Order #"+iCustID+", Province/State is missing.\r\n";
                            if (!txtErr.Visible)
                                txtErr.Visible = true;
                            break;
                        }
                        dtC.Rows.Add(drC);
                        // The count after Add equals the new row's ID, e.g. a third customer gets
                        // ID 3 and iCustID becomes 3.
                        iCustID = dtC.Rows.Count;
                    }
                    // The Ord row's CustID must name an existing Cust row, because the relation
                    // from GetMemRecset adds a foreign-key constraint to the DataSet.
                    drC = dtO.NewRow();
                    drC["ID"] = dtO.Rows.Count + 1;
                    drC["CustID"] = iCustID;
                    drC["Qty"] = Program.ToDouble(lvOrders.Items[y].SubItems[8].Text.Trim());
                    // The product name is SKU and product text joined, e.g. "AB12" and "Widget"
                    // give "AB12 - Widget".
                    drC["ProdName"] = lvOrders.Items[y].SubItems[9].Text + " - " + lvOrders.Items[y].SubItems[10].Text;
                    // Columns 18 and 19 go into Int32 columns, so they must hold whole numbers;
                    // reading mail sets them to "0" and Test Data fills them.
                    drC["ProdNSID"] = lvOrders.Items[y].SubItems[18].Text;
                    drC["ChrgNSID"] = lvOrders.Items[y].SubItems[19].Text;
                    dtO.Rows.Add(drC);
                }
                // AddSalesOrder gets the list, the mailbox and the folder combos by reference, and
                // its returned ID list is appended after the errors it writes.
                string sIDs = m_NS.AddSalesOrder(ref dsTemp,ref txtErr, ref lvOrders, ref cboNameSpace, ref cboFolderIn, ref cboFolderOut);
                txtErr.Text = txtErr.Text + "Successful Sales Record IDs: " + sIDs;
                txtErr.Visible = true;
                this.Cursor = Cursors.Default;
            }
        }

        private void frmEmailOrders_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Drops the references to the shared helper objects and the Outlook application when
            // the form closes.
            m_NS = null;
            m_olNS = null;
            m_oLk = null;
            m_DB = null;
        }

        private void cboFolderIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sVal = "";
            // Saves the chosen In folder name so that cboNameSpace_SelectedIndexChanged can
            // preselect it next time; an empty name leaves the setting unchanged.
            sVal = cboFolderIn.Items[cboFolderIn.SelectedIndex].ToString();
            if (sVal.Length == 0)
                return;
            if (sVal != Settings.Default.dfFldrIn)
                Settings.Default.dfFldrIn = sVal;
        }

        private void cboFolderOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sVal = "";
            // Same as the In folder handler, for the folder that mails are moved to.
            sVal = cboFolderOut.Items[cboFolderOut.SelectedIndex].ToString();
            if (sVal.Length == 0)
                return;
            if (sVal != Settings.Default.dfFldrOut)
                Settings.Default.dfFldrOut = sVal;
        }

        private void bttnDelete_Click(object sender, EventArgs e)
        {
            // Removes the selected rows from the list only; their mails stay in the In folder, so
            // reading mail again lists them again.
            ListView.SelectedListViewItemCollection occ = lvOrders.SelectedItems;
            string[] sID = new string[occ.Count];
            string[] sPC = new string[occ.Count];
            int i = 0;
            foreach (ListViewItem olvi in occ)
            {
                sID[i] = olvi.SubItems[1].Text;
                sPC[i] = olvi.SubItems[6].Text;
                i += 1;
                lvOrders.Items.Remove(olvi);
            }
        }

        /// <summary>
        /// Copies the first selected row into the edit boxes. Column 17, the mail key, has no box
        /// and so can't be edited.
        /// </summary>
        private void lvOrders_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection occ = lvOrders.SelectedItems;
            if (occ.Count > 0)
            {
                ListViewItem olvi = occ[0];
                txtID.Text = olvi.SubItems[0].Text;
                txtCustName.Text = olvi.SubItems[1].Text;
                txtAddress1.Text = olvi.SubItems[2].Text;
                txtAddress2.Text = olvi.SubItems[3].Text;
                txtCity.Text = olvi.SubItems[4].Text;
                txtProv.Text = olvi.SubItems[5].Text;
                txtPCode.Text = olvi.SubItems[6].Text;
                txtPh.Text = olvi.SubItems[7].Text;
                txtQty.Text = olvi.SubItems[8].Text;
                txtSKU.Text = olvi.SubItems[9].Text;
                txtProduct.Text = olvi.SubItems[10].Text;
                txtCustPO.Text = olvi.SubItems[11].Text;
                txtCountry.Text = olvi.SubItems[12].Text;
                txtDelType.Text = olvi.SubItems[13].Text;
                txtCompany.Text = olvi.SubItems[14].Text;
                txtBillToID.Text = olvi.SubItems[15].Text;
                txtCityDB.Text = olvi.SubItems[16].Text;
                txtNetSuiteProdID.Text = olvi.SubItems[18].Text;
                txtChargeCode.Text = olvi.SubItems[19].Text;
                txtProvDB.Text = olvi.SubItems[20].Text;
            }
        }

        /// <summary>
        /// Writes the edit boxes back into the first selected row, leaving columns 0 and 17
        /// untouched.
        /// </summary>
        private void bttnSaveRecord_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection occ = lvOrders.SelectedItems;
            if (occ.Count > 0)
            {
                ListViewItem olvi = occ[0];
                // The row is changed only when its number still matches the one shown in txtID, so
                // edits are not written into a row other than the one they were loaded from.
                if (olvi.SubItems[0].Text == txtID.Text)
                {
                    olvi.SubItems[1].Text = txtCustName.Text;
                    olvi.SubItems[2].Text = txtAddress1.Text;
                    olvi.SubItems[3].Text = txtAddress2.Text;
                    olvi.SubItems[4].Text = txtCity.Text;
                    olvi.SubItems[5].Text = txtProv.Text;
                    olvi.SubItems[6].Text = txtPCode.Text;
                    olvi.SubItems[7].Text = txtPh.Text;
                    olvi.SubItems[8].Text = txtQty.Text;
                    olvi.SubItems[9].Text = txtSKU.Text;
                    olvi.SubItems[10].Text = txtProduct.Text;
                    olvi.SubItems[11].Text = txtCustPO.Text;
                    olvi.SubItems[12].Text = txtCountry.Text;
                    olvi.SubItems[13].Text = txtDelType.Text;
                    olvi.SubItems[14].Text = txtCompany.Text;
                    olvi.SubItems[15].Text = txtBillToID.Text;
                    olvi.SubItems[16].Text = txtCityDB.Text;
                    olvi.SubItems[18].Text = txtNetSuiteProdID.Text;
                    olvi.SubItems[19].Text = txtChargeCode.Text;
                    olvi.SubItems[20].Text = txtProvDB.Text;
                }
            }
        }

        /// <summary>
        /// Checks each row against the database, writes the looked-up city, province, country,
        /// bill-to ID and NetSuite IDs into the row, and colours the row by the first problem
        /// found.
        /// </summary>
        private void bttnTestData_Click(object sender, EventArgs e)
        {
            DataSet dsTemp = GetMemRecset();
            DataTable dtC = dsTemp.Tables["Cust"];
            DataTable dtO = dsTemp.Tables["Ord"];
            DataTable dtS = new DataTable();
            SqlCommand cmdV = new SqlCommand();
            SqlCommand cmdP = new SqlCommand();
            SqlCommand cmdNS = new SqlCommand();
            SqlCommand cmdCID = new SqlCommand();
            string sSKU = "";
            string sPCode = "";
            string sCntryCode2 = "";
            string sCity = "";
            string sProv = "";
            string sCID_Code = "";
            int iNS_ID = 0;
            int iChrg_NS_ID=0;
            Guid myTmp;
            myTmp = new Guid();
            ListView lv = lvOrders;
            // Four stored-procedure commands are prepared once, each on its own connection from
            // m_DB, and reused for every row; all four connections are closed at the end.
            cmdNS.Connection = m_DB.GetConnection();
            cmdNS.CommandTimeout = m_DB.CommandTimeout;
            cmdNS.CommandText = "dbo.GetNSProdCodes";
            cmdNS.CommandType = CommandType.StoredProcedure;
            cmdNS.Parameters.Add("@bus_id", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdNS.Parameters["@bus_id"].Value = Program.BusID;
            cmdNS.Parameters.Add("@prod_code", SqlDbType.VarChar, 20).Direction = ParameterDirection.Input;
            cmdNS.Parameters.Add("@chrg_code", SqlDbType.VarChar, 20).Direction = ParameterDirection.Output;
            cmdNS.Parameters.Add("@ns_id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmdNS.Parameters.Add("@chrg_ns_id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmdNS.Prepare();
            cmdCID = new SqlCommand("GetCustIDLookUp");
            cmdCID.CommandType = CommandType.StoredProcedure;
            cmdCID.CommandTimeout = m_DB.CommandTimeout;
            cmdCID.Connection = m_DB.GetConnection();
            cmdCID.Parameters.Add("@CustCode", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            cmdCID.Parameters.Add("@BusID", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdCID.Parameters.Add("@CustID", SqlDbType.VarChar, 50).Direction = ParameterDirection.Output;
            cmdCID.Prepare();
            cmdV = new SqlCommand("VerifyProductByPCodeBusID");
            cmdV.CommandType = CommandType.StoredProcedure;
            cmdV.CommandTimeout = m_DB.CommandTimeout;
            cmdV.Connection = m_DB.GetConnection();
            cmdV.Parameters.Add("@PCode", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            cmdV.Parameters.Add("@BusID", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdV.Parameters.Add("@ID", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Output;
            cmdV.Prepare();
            cmdP = new SqlCommand("[VerifyPostCodeCityCountry]");
            cmdP.CommandType = CommandType.StoredProcedure;
            cmdP.CommandTimeout = m_DB.CommandTimeout;
            cmdP.Connection = m_DB.GetConnection();
            cmdP.Parameters.Add("@PostCode", SqlDbType.VarChar, 20).Direction = ParameterDirection.Input;
            cmdP.Parameters.Add("@City", SqlDbType.VarChar, 50).Direction = ParameterDirection.InputOutput;
            cmdP.Parameters.Add("@Prov", SqlDbType.VarChar, 50).Direction = ParameterDirection.InputOutput;
            cmdP.Parameters.Add("@CntryCode2", SqlDbType.VarChar, 2).Direction = ParameterDirection.Output;
            cmdP.Prepare();
            foreach (ListViewItem li in lvOrders.Items)
            {
                sSKU = li.SubItems[9].Text;
                // A postal code whose first five characters pass Program.IsNumeric is cut to those
                // five, e.g. "12345-6789" becomes "12345"; any other code is sent whole.
                if (li.SubItems[6].Text.Length >= 5 && Program.IsNumeric(li.SubItems[6].Text.Substring(0, 5)))
                    sPCode = li.SubItems[6].Text.Substring(0, 5);
                else
                    sPCode = li.SubItems[6].Text;
                //Start with Product validation. Then Post Code check.
                cmdV.Parameters["@PCode"].Value = sSKU;
                // The product is looked up by SKU for the business chosen in cboBus; an empty Guid
                // back is treated below as no product match.
                cmdV.Parameters["@BusID"].Value = cboBus.SelectedValue;
                // @ID is reset before each call so that a value from the previous row can't carry
                // over.
                cmdV.Parameters["@ID"].Value = new Guid();
                cmdV.ExecuteNonQuery();
                myTmp = (Guid)cmdV.Parameters["@ID"].Value;
                sCID_Code = "";
                // The bill-to code in column 15 is looked up, and it is replaced only when the
                // result differs and is longer than one character.
                cmdCID.Parameters["@CustCode"].Value = li.SubItems[15].Text;
                cmdCID.Parameters["@BusID"].Value = cboBus.SelectedValue;
                cmdCID.Parameters["@CustID"].Value = "";
                cmdCID.ExecuteNonQuery();
                sCID_Code = cmdCID.Parameters["@CustID"].Value.ToString();
                if ((li.SubItems[15].Text != sCID_Code) && (sCID_Code.Length > 1))
                    li.SubItems[15].Text = sCID_Code;
                //End Cust ID validation
                cmdP.Parameters["@PostCode"].Value = sPCode;
                // The province is sent in and may come back changed; the returned city and
                // province are stored in columns 16 and 20 for the colour checks below.
                cmdP.Parameters["@Prov"].Value = li.SubItems[5].Text;
                cmdP.ExecuteNonQuery();
                sProv = cmdP.Parameters["@Prov"].Value.ToString();
                sCntryCode2 = cmdP.Parameters["@CntryCode2"].Value.ToString();
                sCity = cmdP.Parameters["@City"].Value.ToString();
                // The city is stored through Program.GetTitleText, while the compare at the end
                // uses the raw sCity, case-insensitively.
                li.SubItems[16].Text = Program.GetTitleText(sCity);
                li.SubItems[20].Text = sProv;
                // The country code in column 12 is overwritten only when the lookup returned one.
                if ((li.SubItems[12].Text != sCntryCode2) && (sCntryCode2.Length > 0))
                    li.SubItems[12].Text = sCntryCode2;
                try
                {
                    // The int casts fail when an output is not an int, such as a database null;
                    // the catch then zeros both IDs and leaves columns 18 and 19 as they were.
                    cmdNS.Parameters["@prod_code"].Value = sSKU;
                    cmdNS.ExecuteNonQuery();
                    iNS_ID = (int)cmdNS.Parameters["@ns_id"].Value;
                    iChrg_NS_ID = (int)cmdNS.Parameters["@chrg_ns_id"].Value;
                    li.SubItems[18].Text = iNS_ID.ToString();
                    li.SubItems[19].Text = iChrg_NS_ID.ToString();
                } catch
                {
                    iNS_ID = 0;
                    iChrg_NS_ID = 0;
                }
                // The first match applies, as on the PDF tab: both IDs missing, then the NetSuite
                // ID, then the charge ID. The city and product colours are only used once both
                // IDs exist.
                if ((iChrg_NS_ID < 1) && (iNS_ID < 1))
                    li.BackColor = lblNoNSIdsErr.BackColor;
                else if (iNS_ID < 1)
                    li.BackColor = lblNSIdErr.BackColor;
                else if (iChrg_NS_ID < 1)
                    li.BackColor = lblChrgNSIdErr.BackColor;
                else
                {
                    // True when the product is unknown and the city also differs,
                    // case-insensitively, from the looked-up one, which gets its own colour ahead
                    // of the single-fault colours.
                    bool bColorFound = ((myTmp == new Guid()) && (li.SubItems[4].Text.ToUpper() != sCity.ToUpper()));
                    if (bColorFound)
                        li.BackColor = lblCityProdErr.BackColor;
                    else if (myTmp == new Guid())
                        li.BackColor = lblProdErr.BackColor;
                    else if ((li.SubItems[4].Text.ToUpper() != sCity.ToUpper()) ||
                        (li.SubItems[5].Text.ToUpper() != sProv.ToUpper()))
                        li.BackColor = lblCityErr.BackColor;
                    else if (li.BackColor != Color.White)
                        li.BackColor = Color.White;
                }
            }
            cmdV.Connection.Close();
            cmdP.Connection.Close();
            cmdNS.Connection.Close();
            cmdCID.Connection.Close();
        }

        /// <summary>
        /// Builds the untyped DataSet that is passed to AddSalesOrder: a Cust table and an Ord
        /// table, each keyed on an Int32 ID, linked from Cust.ID to Ord.CustID.
        /// </summary>
        private System.Data.DataSet GetMemRecset()
        {
            DataSet dsNew = new DataSet("SaleOrders");
            System.Data.DataColumn dtColumn;
            System.Data.DataRelation dtRelation;

            System.Data.DataTable dtCust = new DataTable("Cust");
            System.Data.DataTable dtOrd = new DataTable("Ord");

            // The ID is unique, non-null and the primary key, so adding two customers with the
            // same ID throws.
            DataColumn dtCol = new DataColumn("ID", Type.GetType("System.Int32"));
            dtCol.Unique = true;
            dtCol.AllowDBNull = false;
            dtCust.Columns.Add(dtCol);
            dtCust.PrimaryKey = new DataColumn[] { dtCust.Columns[0] };


            // Each string column is non-null with an empty default, so fields that are never set
            // hold "" rather than DBNull; a value longer than MaxLength throws when it is
            // assigned.
            dtColumn = new System.Data.DataColumn("BillToName");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 100;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("ShipToName");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 100;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("PO");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 50;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("Address1");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 200;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("Address2");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 100;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("City");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 80;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("Prov");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 80;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("Country");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 40;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("Zip");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 12;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("Phone");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 40;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("Attention");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 400;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            // Defaults to false, so only residential customers need this column set.
            dtColumn = new System.Data.DataColumn("IsRes");
            dtColumn.DataType = System.Type.GetType("System.Boolean");
            dtColumn.AllowDBNull = false;
            dtColumn.DefaultValue = false;
            dtCust.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("Company");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 150;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);
            dtColumn = new System.Data.DataColumn("MoveToOut");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 500;
            dtColumn.DefaultValue = "";
            dtCust.Columns.Add(dtColumn);

            dsNew.Tables.Add(dtCust);

            //Order Information

            dtColumn = new DataColumn("ID", Type.GetType("System.Int32"));
            // The order ID is the Ord table's primary key, numbered the same way as the customer
            // IDs.
            dtColumn.Unique = true;
            dtColumn.AllowDBNull = false;
            dtOrd.Columns.Add(dtColumn);
            dtOrd.PrimaryKey = new DataColumn[] { dtOrd.Columns[0] };

            // CustID holds the ID of the order's Cust row.
            dtColumn = new System.Data.DataColumn("CustID");
            dtColumn.DataType = System.Type.GetType("System.Int32");
            dtColumn.AllowDBNull = false;
            dtOrd.Columns.Add(dtColumn);

            // The ID columns and Qty have no default and allow no null, so every order row must
            // set them before Add.
            dtColumn = new System.Data.DataColumn("ProdNSID");
            dtColumn.DataType = System.Type.GetType("System.Int32");
            dtColumn.AllowDBNull = false;
            dtOrd.Columns.Add(dtColumn);
            dtColumn = new System.Data.DataColumn("ChrgNSID");
            dtColumn.DataType = System.Type.GetType("System.Int32");
            dtColumn.AllowDBNull = false;
            dtOrd.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("Qty");
            dtColumn.DataType = System.Type.GetType("System.Double");
            dtColumn.AllowDBNull = false;
            dtOrd.Columns.Add(dtColumn);

            dtColumn = new System.Data.DataColumn("ProdName");
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.AllowDBNull = false;
            dtColumn.MaxLength = 500;
            dtColumn.DefaultValue = "";
            dtOrd.Columns.Add(dtColumn);

            dsNew.Tables.Add(dtOrd);
            // Adding this relation to the DataSet also adds a constraint, so each CustID must
            // match an existing Cust ID.
            dtRelation = new DataRelation("relOrd_to_Cust_CustID_To_ID",
                dtCust.Columns["ID"], dtOrd.Columns["CustID"]);

            dsNew.Relations.Add(dtRelation);

            return dsNew;
        }

        private void mnuErr_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Copies the selected text of the error box, or all of it when nothing is selected.
            if (e.ClickedItem.Name == "mnuCopy")
            {
                if (txtErr.SelectionLength == 0)
                    Clipboard.SetText(txtErr.Text);
                else
                    Clipboard.SetText(txtErr.SelectedText);
            }
        }

        private void btnAddSel_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection occ = lvOrders.SelectedItems;
            ListViewItem olvi = null;
            string[] sStr = null;
            foreach (ListViewItem olv in occ)
            {
                // The copy keeps the customer, address, PO, country, delivery, company, bill-to
                // and mail-key columns but blanks quantity, SKU, product and columns 18–20, so
                // another product line can be entered for the same customer and mail.
                sStr = new string[] {olv.SubItems[0].Text, olv.SubItems[1].Text, olv.SubItems[2].Text, 
                    olv.SubItems[3].Text, olv.SubItems[4].Text, olv.SubItems[5].Text, olv.SubItems[6].Text,
                    olv.SubItems[7].Text, "", "", "", olv.SubItems[11].Text, olv.SubItems[12].Text, olv.SubItems[13].Text, olv.SubItems[14].Text, 
                    olv.SubItems[15].Text, olv.SubItems[16].Text, olv.SubItems[17].Text, "", "", "" };
                olvi = new ListViewItem(sStr);
                lvOrders.Items.Add(olvi);
            }
        }

        private void bttnMoveToOut_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection occ = lvOrders.SelectedItems;
            foreach (ListViewItem olvi in occ)
            {
                // Each selected row moves the mail named by its key in column 17, and all rows
                // with that key are then removed from the list.
                MoveToOutFld(olvi.SubItems[17].Text);
            }
        }

        /// <summary>
        /// Finds the mail in the In folder whose key matches the given text, moves it to the Out
        /// folder and removes every list row carrying that key.
        /// </summary>
        private void MoveToOutFld(string sSubjectDate)
        {
            string sSD = "";
            Microsoft.Office.Interop.Outlook.Application oLk;
            Microsoft.Office.Interop.Outlook._NameSpace oNS;
            Microsoft.Office.Interop.Outlook.MAPIFolder mTmp;
            // A separate Outlook application object is opened here, not m_oLk; the mailbox is
            // chosen by combo index plus one because Outlook collections start at 1.
            oLk = new Microsoft.Office.Interop.Outlook.Application();
            oNS = oLk.GetNamespace("MAPI");
            Microsoft.Office.Interop.Outlook._Folders oFolders = oNS.Folders;
            // Get the selected mailbox
            Microsoft.Office.Interop.Outlook.MAPIFolder nl = oFolders[cboNameSpace.SelectedIndex+1];
            // Get the in and out folders under the mailbox
            Microsoft.Office.Interop.Outlook.MAPIFolder fc = nl.Folders[cboFolderIn.Items[cboFolderIn.SelectedIndex].ToString()];
            Microsoft.Office.Interop.Outlook.MAPIFolder fd = nl.Folders[cboFolderOut.Items[cboFolderOut.SelectedIndex].ToString()];
            Microsoft.Office.Interop.Outlook.Items itmMI = fc.Items;
            Microsoft.Office.Interop.Outlook.MailItem myMsg;
            int i = 0;
            i = fc.Items.Count;
            // The loop walks from the last mail down and stops after the first move, so when
            // several mails share a key only the one with the highest index is moved.
            for (; i > 0; i--)
            {
                myMsg = (Microsoft.Office.Interop.Outlook.MailItem)fc.Items[i];

                // Built the same way as in bttnReadMail_Click, subject, a bar and CreationTime as
                // text, so a key read earlier matches here.
                sSD = myMsg.Subject + "|" + myMsg.CreationTime;
                if (sSD == sSubjectDate)
                {
                    myMsg.Move(fd);
                    break;
                }
            }
            ListView.SelectedListViewItemCollection occ = lvOrders.SelectedItems;
            // Rows are removed from the end backwards, so removing one doesn't shift the rows that
            // have not been checked yet.
            i = lvOrders.Items.Count-1;
            for (; i > -1; i--)
            {
                if (sSubjectDate == lvOrders.Items[i].SubItems[17].Text)
                    lvOrders.Items.Remove(lvOrders.Items[i]);
            }
        }

        /// <summary>
        /// Fills the business, mailbox and PDF company combos and the PDF folder boxes from the
        /// settings, then connects to NetSuite.
        /// </summary>
        private void frmEmailOrders_Load(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            SqlCommand cmd = null;
            Guid gCo = Settings.Default.PDF_Co;
            m_DB = new DBAccess(Program.m_Key);
            // Each list is filled through its own connection from m_DB, which is closed right
            // after the fill.
            cmd = new SqlCommand("[dbo].[GetBusinesslst]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.CommandTimeout;
            new SqlDataAdapter(cmd).Fill(dt);
            cmd.Connection.Close();
            cboBus.DisplayMember = "BusName";
            cboBus.ValueMember = "BusID";
            cboBus.DataSource = dt;
            // DisplayMember and ValueMember are set before DataSource, so SelectedValue can be set
            // to the saved business ID.
            cboBus.SelectedValue = Program.BusID;

            // The PDF companies: ID (Guid) and "name, city"; the value member is set before the
            // data source so the combo's handler always sees a Guid.
            dt = new DataTable();
            cmd = new SqlCommand("[dbo].[GetPDFCoList]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.CommandTimeout;
            new SqlDataAdapter(cmd).Fill(dt);
            cmd.Connection.Close();
            cboPCo.DisplayMember = "CoName";
            cboPCo.ValueMember = "ID";
            cboPCo.DataSource = dt;
            // The saved company is chosen when it is still listed; otherwise the first one stays.
            foreach (DataRow dr in dt.Rows)
                if ((Guid)dr["ID"] == gCo)
                    cboPCo.SelectedValue = gCo;

            // The PDF folder boxes are filled from the settings.
            txtPDFIn.Text = Settings.Default.PDF_FldrIn;
            txtPDFOut.Text = Settings.Default.PDF_FldrOut;
            txtPDFErrFldr.Text = Settings.Default.PDF_FldrErr;

            // The mailboxes in Outlook's order; choosing one lists its folders.
            m_oLk = new Microsoft.Office.Interop.Outlook.Application();
            m_olNS = m_oLk.GetNamespace("MAPI");
            // Mailbox names are added in Outlook's 1-based order, so combo index i matches Outlook
            // folder i+1.
            for (int i = 1; i <= m_olNS.Folders.Count; i++)
                cboNameSpace.Items.Add(m_olNS.Folders[i].Name);
            // The saved mailbox index is used only when it is within the list. Setting it triggers
            // cboNameSpace_SelectedIndexChanged, which needs m_olNS, so the namespace has to be
            // set first.
            if (Settings.Default.dfNameSpaceIdx < cboNameSpace.Items.Count)
                cboNameSpace.SelectedIndex = Settings.Default.dfNameSpaceIdx;

            m_NS = new SyraLioSuite();
        }

        private void cboNameSpace_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The saved folder names are read before the combos are refilled, because the folder
            // combos' own handlers write these same settings.
            string sIn = Settings.Default.dfFldrIn;
            string sOut = Settings.Default.dfFldrOut;
            Microsoft.Office.Interop.Outlook._Folders oFolders = m_olNS.Folders[cboNameSpace.SelectedIndex + 1].Folders;
            cboFolderIn.Items.Clear();
            cboFolderOut.Items.Clear();
            // Both combos list the same top-level folders of the chosen mailbox.
            for (int i = 1; i <= oFolders.Count; i++)
            {
                cboFolderIn.Items.Add(oFolders[i].Name);
                cboFolderOut.Items.Add(oFolders[i].Name);
            }
            // Each saved folder is preselected by name; IndexOf returns -1 when the name is not in
            // this mailbox.
            cboFolderIn.SelectedIndex = cboFolderIn.Items.IndexOf(sIn);
            cboFolderOut.SelectedIndex = cboFolderOut.Items.IndexOf(sOut);
        }

        /// <summary>
        /// Lists the order mails of the chosen In folder, one row per order line. A mail's body
        /// holds one "Caption: value" line per list column (the captions of the list's header); a
        /// caption met again starts the mail's next order line, which keeps the values given
        /// before it. Column 0 is the running row number, column 17 the mail's key
        /// (Subject|CreationTime) that the move to the Out folder finds the mail by, and the
        /// NetSuite IDs (18, 19) stay 0 until the data is tested.
        /// </summary>
        private void bttnReadMail_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Outlook.Application oLk = new Microsoft.Office.Interop.Outlook.Application();
            // Opens the In folder by mailbox index plus one and by the name shown in cboFolderIn.
            Microsoft.Office.Interop.Outlook.MAPIFolder fc = oLk.GetNamespace("MAPI").Folders[cboNameSpace.SelectedIndex + 1].Folders[cboFolderIn.Items[cboFolderIn.SelectedIndex].ToString()];
            Microsoft.Office.Interop.Outlook.MailItem myMsg;
            string[] sRow;
            bool[] bSet;
            int iCol;
            this.Cursor = Cursors.WaitCursor;
            lvOrders.Items.Clear();
            for (int i = 1; i <= fc.Items.Count; i++)
            {
                myMsg = (Microsoft.Office.Interop.Outlook.MailItem)fc.Items[i];
                // A new row per mail: every column is empty except the NetSuite IDs, which start
                // as "0".
                sRow = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "0", "0", "" };
                sRow[17] = myMsg.Subject + "|" + myMsg.CreationTime.ToString();
                bSet = new bool[21];
                // Blank lines are dropped by RemoveEmptyEntries, so CR and LF pairs don't create
                // empty entries.
                foreach (string sLine in myMsg.Body.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    iCol = -1;
                    // The caption is the text before the first colon, matched case-insensitively
                    // to header texts from column 1 on, skipping 17. A line with no colon, or one
                    // at the start, matches nothing; when two headers match, the later column
                    // wins.
                    for (int c = 1; c < lvOrders.Columns.Count && sLine.IndexOf(':') > 0; c++)
                        if (c != 17 && string.Equals(lvOrders.Columns[c].Text, sLine.Substring(0, sLine.IndexOf(':')).Trim(), StringComparison.OrdinalIgnoreCase))
                            iCol = c;
                    if (iCol < 0)
                        continue;
                    // A caption already set in this mail closes the current line. For example,
                    // lines "A: 1", "B: 2", "A: 3" give a first row with A=1, B=2 and a second
                    // with A=3, B=2.
                    if (bSet[iCol])
                    {
                        sRow[0] = (lvOrders.Items.Count + 1).ToString();
                        // A clone is added, so the values written for the next line don't change
                        // the row just added.
                        lvOrders.Items.Add(new ListViewItem((string[])sRow.Clone()));
                        bSet = new bool[21];
                    }
                    // The value is everything after the first colon, trimmed, so "Time: 10:30"
                    // gives "10:30".
                    sRow[iCol] = sLine.Substring(sLine.IndexOf(':') + 1).Trim();
                    bSet[iCol] = true;
                }
                // The last line of every mail is added here, so even a mail with no matching lines
                // gives one row holding only its key and the zero IDs.
                sRow[0] = (lvOrders.Items.Count + 1).ToString();
                lvOrders.Items.Add(new ListViewItem(sRow));
            }
            this.Cursor = Cursors.Default;
        }

        private void frmEmailOrders_Activated(object sender, EventArgs e)
        {
            // Brings back the normal cursor when the form is activated again, in case a handler
            // left the wait cursor on.
            this.Cursor = Cursors.Default;
        }

        private void cboPCo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The -1 guard skips the moment the combo has no selection; the Guid cast relies on ID
            // being the value member.
            if (cboPCo.SelectedIndex > -1)
                if (Settings.Default.PDF_Co != (Guid)cboPCo.SelectedValue)
                    Settings.Default.PDF_Co = (Guid)cboPCo.SelectedValue;
        }

        /// <summary>
        /// Fills the PDF tab's edit boxes from the first selected PDF order. In this list, column
        /// 17 goes to the attention box, and columns 12 to 15 are not shown.
        /// </summary>
        private void lvPOrders_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection occ = lvPOrders.SelectedItems;

            if (occ.Count > 0)
            {
                ListViewItem olvi = occ[0];
                txtPID.Text = olvi.SubItems[0].Text;
                txtPName.Text = olvi.SubItems[1].Text;
                txtPAdrs1.Text = olvi.SubItems[2].Text;
                txtPAdrs2.Text = olvi.SubItems[3].Text;
                txtPCity.Text = olvi.SubItems[4].Text;
                txtPState.Text = olvi.SubItems[5].Text;
                txtPMailCode.Text = olvi.SubItems[6].Text;
                txtPPh.Text = olvi.SubItems[7].Text;
                txtPQty.Text = olvi.SubItems[8].Text;
                txtPSKU.Text = olvi.SubItems[9].Text;
                txtPPName.Text = olvi.SubItems[10].Text;
                txtPPO.Text = olvi.SubItems[11].Text;
                txtPCityDB.Text = olvi.SubItems[16].Text;
                txtPAttn.Text = olvi.SubItems[17].Text;
                txtPNS_ID.Text = olvi.SubItems[18].Text;
                txtPChrgCode.Text = olvi.SubItems[19].Text;
                txtPProvDB.Text = olvi.SubItems[20].Text;
            }
        }
    }
}
