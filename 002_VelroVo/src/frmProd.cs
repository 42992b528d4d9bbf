/*
 * Runs the product maintenance screen. Selecting a code in lstProdCodes loads that product through
 * stored procedures into the edit controls and into the kit, alternate-code and price grids; the
 * handlers here also navigate the list, insert, update and delete products, and switch the toolbar
 * between navigation and editing. The shared field m_State (a FormState) controls the flow: the
 * list handler loads only in NavState, and the other handlers move to CodeState, AddState or
 * EditState while they change controls, then return to NavState and call SetState. m_ProdGuid and
 * m_ProdDimGuid keep the current product's keys from a load until the next save or delete. After
 * any insert, update or delete, the two lookup tables m_dtProdLst and m_dtGridProdLst are edited
 * by hand to match and redrawn with RefreshGridProdLsts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace VelroVo
{
    namespace Forms

    {
        //Management of Products - frmProd class
        public partial class frmProd : System.Windows.Forms.Form
        {
            #region ***CONSTRUCTOR AND FORM CODE***

            //Load the selected product
            private void lstProdCodes_SelectedIndexChanged(System.Object sender, System.EventArgs e)
            {
                // Loading happens only in NavState. Switching to CodeState at once stops the
                // control assignments below, which can raise more change events, from re-entering
                // this load. In AddState and EditState, SetState disables the list, and a
                // selection change does nothing here.
                if (m_State == FormState.NavState)
                {
                    m_State = FormState.CodeState;
                    if (lstProdCodes.SelectedIndex > -1)
                    {
                        try
                        {
                            // SelectedValue is cast straight to Guid. If the list hands back
                            // anything else, the cast throws, and the catch restores NavState and
                            // returns without touching any field.
                            m_ProdGuid = (System.Guid)lstProdCodes.SelectedValue;
                            txtID.Text = m_ProdGuid.ToString();
                        }
                        catch
                        {
                            m_State = FormState.NavState;
                            return;
                        }
                        try
                        {
                            // This is the first of four stored-procedure reads for the selected
                            // product. Each one builds its command on a connection from
                            // m_DB.GetConnection() and uses m_DB.ConnectionTimeout as the command
                            // timeout. The header read is filtered by both the business chosen in
                            // cboBus and the product GUID.
                            SqlCommand sqlCmd = new SqlCommand("[dbo].[GetProdByID]", m_DB.GetConnection());
                            sqlCmd.CommandType = CommandType.StoredProcedure;
                            sqlCmd.CommandTimeout = m_DB.ConnectionTimeout;
                            sqlCmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                            sqlCmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                            sqlCmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = (Guid)m_ProdGuid;
                            sqlCmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;

                            SqlDataAdapter sqlAdapt = new SqlDataAdapter(sqlCmd);
                            DataTable dataRes = new DataTable();
                            sqlAdapt.Fill(dataRes);
                            // The header connection is closed here. Each of the later reads
                            // fetches its own connection from m_DB.
                            sqlCmd.Connection.Close();
                            sqlCmd = null;
                            sqlAdapt = null;
                            // If no header row comes back, the edit fields keep the values of the
                            // previously shown product, while the three grids below are still
                            // reloaded for m_ProdGuid.
                            if (dataRes.Rows.Count > 0)
                            {
                                txtPCode.Text = dataRes.Rows[0]["PCode"].ToString();
                                txtUPC.Text = dataRes.Rows[0]["UPC"].ToString();
                                txtPName.Text = dataRes.Rows[0]["PName"].ToString();
                                txtPDesc.Text = dataRes.Rows[0]["Description"].ToString();
                                // For lookup columns, a NULL or non-numeric value clears plant,
                                // product type, tariff and country of origin (index -1). The three
                                // category combos instead fall back to their first entry (index
                                // 0), so a category is always shown as selected.
                                if (Program.IsNumeric(dataRes.Rows[0]["PlantID"])) cboPlant.SelectedValue = (Int32)dataRes.Rows[0]["PlantID"]; else cboPlant.SelectedIndex = -1;
                                if (Program.IsNumeric(dataRes.Rows[0]["ProdType"])) cboProdType.SelectedValue = (Int32)dataRes.Rows[0]["ProdType"]; else cboProdType.SelectedIndex = -1;
                                if (Program.IsNumeric(dataRes.Rows[0]["Tariff"])) cboTariff.SelectedValue = (Int32)dataRes.Rows[0]["Tariff"]; else cboTariff.SelectedIndex = -1;
                                if (Program.IsNumeric(dataRes.Rows[0]["ProdCat1"])) cboCat1.SelectedValue = (Int32)dataRes.Rows[0]["ProdCat1"]; else cboCat1.SelectedIndex = 0;
                                if (Program.IsNumeric(dataRes.Rows[0]["ProdCat2"])) cboCat2.SelectedValue = (Int32)dataRes.Rows[0]["ProdCat2"]; else cboCat2.SelectedIndex = 0;
                                if (Program.IsNumeric(dataRes.Rows[0]["ProdCat3"])) cboCat3.SelectedValue = (Int32)dataRes.Rows[0]["ProdCat3"]; else cboCat3.SelectedIndex = 0;
                                // The customs value is shown with two decimals, so 12.5 becomes
                                // "12.50". Both save paths parse this text back only when
                                // Program.IsNumeric accepts it.
                                decimal cv = Program.ToDecimal(dataRes.Rows[0]["CustomsValue"]);
                                txtCustomsVal.Text = cv.ToString("0.00");
                                if (Program.IsNumeric(dataRes.Rows[0]["OriginCountry"])) cboCtryOfOrigin.SelectedValue = (Int32)dataRes.Rows[0]["OriginCountry"]; else cboCtryOfOrigin.SelectedIndex = -1;
                                // NoOfLabels falls back to 0 when it is not numeric, but the four
                                // dimension columns are converted with no such check. Assigning a
                                // NumericUpDown a value outside its Minimum..Maximum range throws
                                // ArgumentOutOfRangeException, which lands in the outer catch.
                                if (Program.IsNumeric(dataRes.Rows[0]["NoOfLabels"])) updNoOfLabels.Value = (decimal)Program.ToInt(dataRes.Rows[0]["NoOfLabels"].ToString()); else updNoOfLabels.Value = 0;
                                updLength.Value = (decimal)Program.ToInt(dataRes.Rows[0]["Length"].ToString());
                                updWidth.Value = (decimal)Program.ToInt(dataRes.Rows[0]["Width"].ToString());
                                updHeight.Value = (decimal)Program.ToInt(dataRes.Rows[0]["Height"].ToString());
                                updWeight.Value = (decimal)Program.ToInt(dataRes.Rows[0]["Weight"].ToString());
                                // A DBNull column gives an empty string from ToString(), so a
                                // length above zero is the null test used for NS_ID, ChargeCodeID,
                                // ID and PD_ID.
                                if (dataRes.Rows[0]["NS_ID"].ToString().Length > 0) txtNSCode.Text = dataRes.Rows[0]["NS_ID"].ToString(); else txtNSCode.Text = "";
                                if (dataRes.Rows[0]["ChargeCodeID"].ToString().Length > 0) cboNSChrgCode.SelectedValue = (Int32)dataRes.Rows[0]["ChargeCodeID"]; else cboNSChrgCode.SelectedValue = -1;
                                // m_ProdGuid is replaced by the key the database returned, so all
                                // later reads and saves use the stored ID.
                                if (dataRes.Rows[0]["ID"].ToString().Length > 0) m_ProdGuid = (System.Guid)dataRes.Rows[0]["ID"];
                                // m_ProdDimGuid holds the dimension row key that an EditState save
                                // sends as @dm_guid. It is Guid.Empty when the product has no
                                // dimension row.
                                if (dataRes.Rows[0]["PD_ID"].ToString().Length > 0) m_ProdDimGuid = (System.Guid)dataRes.Rows[0]["PD_ID"];
                                else m_ProdDimGuid = Guid.Empty;
                            }
                            // Kit rows go into the long-lived m_dtProdKits table, which is
                            // refilled in place rather than replaced, so other code holding that
                            // table sees the new rows.
                            sqlCmd = new SqlCommand("[dbo].[GetProdKitList]", m_DB.GetConnection());
                            sqlCmd.CommandType = CommandType.StoredProcedure;
                            sqlCmd.CommandTimeout = m_DB.ConnectionTimeout;
                            sqlCmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = (Guid)m_ProdGuid;
                            sqlCmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                            sqlAdapt = new SqlDataAdapter(sqlCmd);
                            dgvProdKits.DataSource = null;  // Unbound while refilled: Mono's grid loses rows a bound table gets after Clear.
                            m_dtProdKits.Rows.Clear();
                            sqlAdapt.Fill(m_dtProdKits);
                            dgvProdKits.DataSource = m_dtProdKits;
                            // The make-kit button is shown only when the loaded product has no kit
                            // rows.
                            tsbMakeKit.Visible = Convert.ToBoolean(m_dtProdKits.Rows.Count == 0);

                            sqlCmd = new SqlCommand("[dbo].[GetAltProdCodesByProdID]", m_DB.GetConnection());
                            sqlCmd.CommandType = CommandType.StoredProcedure;
                            sqlCmd.CommandTimeout = m_DB.ConnectionTimeout;
                            sqlCmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = (Guid)m_ProdGuid;
                            sqlCmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                            sqlAdapt = new SqlDataAdapter(sqlCmd);
                            // Alternate codes get a fresh DataTable on every load. It is bound
                            // straight to the grid and no field keeps it.
                            dataRes = new DataTable();
                            sqlAdapt.Fill(dataRes);
                            dgvAltPName.DataSource = dataRes;
                                                        
                            sqlCmd = new SqlCommand("[dbo].[GetProdPriceListByProdID]", m_DB.GetConnection());
                            sqlCmd.CommandType = CommandType.StoredProcedure;
                            sqlCmd.CommandTimeout = m_DB.ConnectionTimeout;
                            sqlCmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = (Guid)m_ProdGuid;
                            sqlCmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                            sqlAdapt = new SqlDataAdapter(sqlCmd);
                            // m_dtProdPrice is replaced by a new table on every load, so any
                            // reference to the previous price table no longer matches the grid.
                            m_dtProdPrice = new DataTable();
                            sqlAdapt.Fill(m_dtProdPrice);
                            
                            dgvProdPrice.DataSource = m_dtProdPrice;
                            

                            sqlAdapt = null;
                            sqlCmd = null;
                            // The state returns to NavState only after every read and assignment
                            // has succeeded. SetState then recomputes the toolbar for the new list
                            // position.
                            m_State = FormState.NavState;
                            SetState(m_State);
                        }
                        catch (Exception exp)
                        {
                            // Any failure in the four reads or the control assignments is shown
                            // here, and the fields may then be partly filled.
                            MessageBox.Show(exp.Message, "Error Retrieving Product Data...");
                        }
                    }

                }
            }

            //Show the ID of the selected item on the current tab
            private void tabCtrlProd_SelectedIndexChanged(System.Object sender, System.EventArgs e)
            {
                // The tab index picks which list's selected key is shown in txtID: 0 is products,
                // 1 is kits, 2 is items, and any other index is the assembly list. With nothing
                // selected on that tab, txtID is blanked.
                if (tabCtrlProd.SelectedIndex == 0)
                {
                    if (lstProdCodes.SelectedIndex > -1) txtID.Text = lstProdCodes.SelectedValue.ToString(); else txtID.Text = "";
                }
                else if (tabCtrlProd.SelectedIndex == 1)
                {
                    if (lstKitCodes.SelectedIndex > -1) txtID.Text = lstKitCodes.SelectedValue.ToString(); else txtID.Text = "";
                }
                else if (tabCtrlProd.SelectedIndex == 2)
                {
                    if (lstItemCodes.SelectedIndex > -1) txtID.Text = lstItemCodes.SelectedValue.ToString(); else txtID.Text = "";
                }
                else
                {
                    if (lstAssemblyCode.SelectedIndex > -1) txtID.Text = lstAssemblyCode.SelectedValue.ToString(); else txtID.Text = "";
                }
                
            }

            //Add a new product item
            private void tsbNew_Click(System.Object sender, System.EventArgs e)
            {
                // CodeState during the reset keeps the form out of NavState, the only state in
                // which a product list change loads a record over these blank fields.
                m_State = FormState.CodeState;
                // The blank record defaults: plant takes its first entry, product type, tariff,
                // origin country and charge code are cleared, the categories take their first
                // entry, and all numbers are zero. m_ProdGuid is not cleared; the AddState save
                // does not read it and replaces it on success.
                cboPlant.SelectedIndex = 0;
                txtPCode.Text = "";
                txtUPC.Text = "";
                txtPName.Text = "";
                txtPDesc.Text = "";
                updLength.Value = 0;
                updWidth.Value = 0;
                updHeight.Value = 0;
                updWeight.Value = 0;
                cboProdType.SelectedIndex = -1;
                cboTariff.SelectedIndex = -1;
                txtCustomsVal.Text = "";
                cboCtryOfOrigin.SelectedIndex = -1;
                cboCat1.SelectedIndex = 0;
                cboCat2.SelectedIndex = 0;
                cboCat3.SelectedIndex = 0;
                updNoOfLabels.Value = 0;
                txtNSCode.Text = "";
                cboNSChrgCode.SelectedIndex = -1;
                // Clearing and then accepting leaves the kit table empty with no pending deleted
                // rows.
                m_dtProdKits.Rows.Clear();
                m_dtProdKits.AcceptChanges();
                // Activate the save button
                m_State = FormState.AddState;
                SetState(FormState.AddState);


            }

            //Navigate to first product
            private void tsbFirst_Click(object sender, System.EventArgs e)
            {
                // Setting SelectedIndex raises lstProdCodes_SelectedIndexChanged, which loads the
                // record and calls SetState. The Enabled lines after it then overwrite the buttons
                // SetState chose. With an empty list nothing is selected and all four buttons end
                // up disabled.
                if (lstProdCodes.Items.Count > 0) lstProdCodes.SelectedIndex = 0;
                tsbFirst.Enabled = false;
                tsbPrev.Enabled = false;
                tsbNext.Enabled = lstProdCodes.Items.Count > 0;
                tsbLast.Enabled = lstProdCodes.Items.Count > 0;
            }

            //Navigate to previous product
            private void tsbPrev_Click(System.Object sender, System.EventArgs e)
            {
                // From index 1 of 5 this moves to 0, and then First and Prev are disabled while
                // Next and Last stay enabled. At index 0 the selection does not move.
                if (lstProdCodes.SelectedIndex > 0) lstProdCodes.SelectedIndex = lstProdCodes.SelectedIndex - 1;
                tsbFirst.Enabled = lstProdCodes.SelectedIndex > 0;
                tsbPrev.Enabled = lstProdCodes.SelectedIndex > 0;
                tsbNext.Enabled = lstProdCodes.Items.Count > 0;
                tsbLast.Enabled = lstProdCodes.Items.Count > 0;
            }

            //Navigate to next product
            private void tsbNext_Click(System.Object sender, System.EventArgs e)
            {
                // With 5 products at index 3, this moves to 4. Then 4 < 4 is false, so Next and
                // Last are disabled.
                if (lstProdCodes.SelectedIndex < (lstProdCodes.Items.Count - 1)) lstProdCodes.SelectedIndex = lstProdCodes.SelectedIndex + 1;
                tsbFirst.Enabled = lstProdCodes.Items.Count > 0;
                tsbPrev.Enabled = lstProdCodes.Items.Count > 0;
                tsbNext.Enabled = lstProdCodes.SelectedIndex < (lstProdCodes.Items.Count - 1);
                tsbLast.Enabled = lstProdCodes.SelectedIndex < (lstProdCodes.Items.Count - 1);
            }

            //Navigate to last product
            private void tsbLast_Click(System.Object sender, System.EventArgs e)
            {
                // The jump needs at least two products. With one product the selection is left as
                // it is, yet First and Prev are still enabled.
                if (lstProdCodes.Items.Count > 1) lstProdCodes.SelectedIndex = lstProdCodes.Items.Count - 1;
                tsbFirst.Enabled = lstProdCodes.Items.Count > 0;
                tsbPrev.Enabled = lstProdCodes.Items.Count > 0;
                tsbNext.Enabled = false;
                tsbLast.Enabled = false;
            }

            //Delete current record from the database and the lists
            private void tsbDel_Click(System.Object sender, System.EventArgs e)
            {
                // Only the No answer cancels. The dialog offers just Yes and No, so any other
                // result goes on to delete.
                System.Windows.Forms.DialogResult DlgRes = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete Product: " + txtPCode.Text + " from the database?\r\nThis action will fail if the product is bound to any order items.\r\nClick 'Yes' to delete product.\r\nClick 'No' to cancel action.", "Are You Sure You Want To Delete This Product?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                if (DlgRes == System.Windows.Forms.DialogResult.No) { }
                else
                {
                    try
                    {
                        // DelProdByID is called for m_ProdGuid and reports, through
                        // @rtn_num_in_use, how many order items use the product. A count above
                        // zero leaves both lookup tables and the list untouched.
                        SqlCommand sqlCmd = new SqlCommand("dbo.DelProdByID", m_DB.GetConnection());
                        sqlCmd.CommandType = CommandType.StoredProcedure;
                        sqlCmd.CommandTimeout = m_DB.ConnectionTimeout;
                        sqlCmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = m_ProdGuid;
                        sqlCmd.Parameters["@id"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@rtn_num_in_use", SqlDbType.Int).Direction = ParameterDirection.Output;
                        sqlCmd.ExecuteNonQuery();
                        if ((Int32)sqlCmd.Parameters["@rtn_num_in_use"].Value > 0)
                        {
                            // For example, a count of 3 shows "There are 3 Order Items currently
                            // using this product."
                            MessageBox.Show("There are " + sqlCmd.Parameters["@rtn_num_in_use"].Value.ToString() + " Order Items currently using this product.", "Invalid Product Delete: In Use...");
                        }
                        else
                        {
                            // The list position is remembered before the rows are removed, so a
                            // neighbour can be reselected afterwards.
                            int pnlList = lstProdCodes.SelectedIndex;
                            // Both lookup tables are searched with a DataTable filter expression
                            // built from the GUID text. The first match is removed from each, the
                            // changes are accepted, and RefreshGridProdLsts redraws the lists.
                            DataRow[] dataRows = m_dtProdLst.Select("ID='" + m_ProdGuid.ToString() + "'");
                            if (dataRows.Length > 0) m_dtProdLst.Rows.Remove(dataRows[0]);
                            dataRows = m_dtGridProdLst.Select("ID='" + m_ProdGuid.ToString() + "'");
                            if (dataRows.Length > 0) m_dtGridProdLst.Rows.Remove(dataRows[0]);
                            m_dtProdLst.AcceptChanges();
                            m_dtGridProdLst.AcceptChanges();
                            RefreshGridProdLsts();
                            // NavState is set before reselecting so that the selection handler
                            // loads whichever product now sits at the chosen position.
                            m_State = FormState.NavState;
                            // When the last product is gone there is nothing to select, so the
                            // fields still show the deleted product.
                            if (m_dtProdLst.Rows.Count == 0) return;
                            // The same index is tried first, since the next product slides into
                            // it. If that index is past the end, the setter throws, and pnlList -
                            // 1 and then pnlList + 1 are tried. For example, with 4 products and
                            // index 3 deleted, 3 remain; index 3 throws, so index 2 is selected.
                            try
                            {
                                lstProdCodes.SelectedIndex = pnlList;
                            }
                            catch
                            {
                                try
                                {
                                    lstProdCodes.SelectedIndex = pnlList - 1;
                                }
                                catch
                                {
                                    try
                                    {
                                        lstProdCodes.SelectedIndex = pnlList + 1;
                                    }
                                    catch
                                    {
                                        return;
                                    }
                                }
                            }

                        }

                    }
                    catch (Exception exp)
                    {
                        // Errors from the procedure call or from updating the lookup tables and
                        // list are shown here.
                        MessageBox.Show(exp.Message, "Error Deleting Product Record...");
                    }
                }
            }

            //Save a newly added record to the database and set the navigate state
            private void tsbSave_Click(System.Object sender, System.EventArgs e)
            {
                SqlCommand sqlCmd;
                // emptyGuid equals Guid.Empty. An insert counts as successful only when the
                // returned key differs from it.
                Guid emptyGuid = new Guid("00000000-0000-0000-0000-000000000000");
                DataRow newProdRow;
                // m_State decides between an insert and an update. Any other state only returns
                // the form to navigation.
                switch (m_State)
                {
                    case FormState.AddState:
                        // CodeState during the save keeps the list selection handler inactive
                        // until NavState is restored after a successful insert.
                        m_State = FormState.CodeState;
                        // A product saved without a plant choice is stored with plant value 1.
                        if (cboPlant.SelectedIndex == -1) cboPlant.SelectedValue = 1;
                        sqlCmd = new SqlCommand("[dbo].[InsProduct]", m_DB.GetConnection());
                        sqlCmd.CommandType = CommandType.StoredProcedure;
                        sqlCmd.CommandTimeout = m_DB.ConnectionTimeout;
                        sqlCmd.Parameters.Add("@pcode", SqlDbType.VarChar, 20).Value = txtPCode.Text;
                        sqlCmd.Parameters["@pcode"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@upc", SqlDbType.VarChar, 5).Value = txtUPC.Text;
                        sqlCmd.Parameters["@upc"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@pname", SqlDbType.VarChar, 40).Value = txtPName.Text;
                        sqlCmd.Parameters["@pname"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@description", SqlDbType.VarChar, 80).Value = txtPDesc.Text;
                        sqlCmd.Parameters["@description"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@item_type", SqlDbType.Int).Value = 2; // Product Not Kit
                        sqlCmd.Parameters["@item_type"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                        sqlCmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@plant_id", SqlDbType.Int).Value = cboPlant.SelectedValue;
                        sqlCmd.Parameters["@plant_id"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@prod_type", SqlDbType.Int).Value = cboProdType.SelectedValue;
                        sqlCmd.Parameters["@prod_type"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@tariff", SqlDbType.Int).Value = cboTariff.SelectedValue;
                        sqlCmd.Parameters["@tariff"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@prod_cat1", SqlDbType.Int).Value = cboCat1.SelectedValue;
                        sqlCmd.Parameters["@prod_cat1"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@prod_cat2", SqlDbType.Int).Value = cboCat2.SelectedValue;
                        sqlCmd.Parameters["@prod_cat2"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@prod_cat3", SqlDbType.Int).Value = cboCat3.SelectedValue;
                        sqlCmd.Parameters["@prod_cat3"].Direction = ParameterDirection.Input;
                        // The customs value is sent as Decimal(18,4), but only when the text is
                        // numeric; otherwise the parameter is left without a value. @ns_id and
                        // @ns_chrg_id follow the same pattern: set only for non-empty text or a
                        // selected charge code.
                        sqlCmd.Parameters.Add("@customs_value", SqlDbType.Decimal).Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@customs_value"].Scale = 4;
                        sqlCmd.Parameters["@customs_value"].Precision = 18;
                        if (Program.IsNumeric(txtCustomsVal.Text)) sqlCmd.Parameters["@customs_value"].Value = Program.ToDecimal(txtCustomsVal.Text);
                        sqlCmd.Parameters.Add("@origin_country", SqlDbType.Int).Value = cboCtryOfOrigin.SelectedValue;
                        sqlCmd.Parameters["@origin_country"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@no_of_labels", SqlDbType.Int).Value = updNoOfLabels.Value;
                        sqlCmd.Parameters["@no_of_labels"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@length", SqlDbType.Int).Value = updLength.Value;
                        sqlCmd.Parameters["@length"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@width", SqlDbType.Int).Value = updWidth.Value;
                        sqlCmd.Parameters["@width"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@height", SqlDbType.Int).Value = updHeight.Value;
                        sqlCmd.Parameters["@height"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@weight", SqlDbType.Int).Value = updWeight.Value;
                        sqlCmd.Parameters["@weight"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@ns_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (txtNSCode.Text.Length > 0) sqlCmd.Parameters["@ns_id"].Value = Program.ToInt(txtNSCode.Text);
                        sqlCmd.Parameters.Add("@ns_chrg_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (cboNSChrgCode.SelectedIndex != -1) sqlCmd.Parameters["@ns_chrg_id"].Value = (Int32)cboNSChrgCode.SelectedValue;

                        // Both key parameters are InputOutput and seeded with fresh GUIDs. Their
                        // values after execution are read back as the new product key and
                        // dimension key.
                        sqlCmd.Parameters.Add("@rtn_dm_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.InputOutput;
                        sqlCmd.Parameters["@rtn_dm_guid"].Value = Guid.NewGuid();
                        sqlCmd.Parameters.Add("@rtn_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.InputOutput;
                        sqlCmd.Parameters["@rtn_guid"].Value = Guid.NewGuid();
                        try
                        {
                            sqlCmd.ExecuteNonQuery();
                            // Any returned product key other than emptyGuid is treated as a
                            // successful insert.
                            if ((Guid)sqlCmd.Parameters["@rtn_guid"].Value != emptyGuid)
                            {
                                m_ProdGuid = (Guid)sqlCmd.Parameters["@rtn_guid"].Value;
                                m_ProdDimGuid = (Guid)sqlCmd.Parameters["@rtn_dm_guid"].Value;
                                // Each lookup table gets a row holding only ID and PCode.
                                // AcceptChanges marks these rows as unchanged before the lists are
                                // refreshed.
                                newProdRow = m_dtProdLst.NewRow();
                                newProdRow["ID"] = m_ProdGuid;
                                newProdRow["PCode"] = txtPCode.Text;
                                m_dtProdLst.Rows.Add(newProdRow);
                                m_dtProdLst.AcceptChanges();
                                newProdRow = m_dtGridProdLst.NewRow();
                                newProdRow["ID"] = m_ProdGuid;
                                newProdRow["PCode"] = txtPCode.Text;
                                m_dtGridProdLst.Rows.Add(newProdRow);
                                m_dtGridProdLst.AcceptChanges();                                
                                RefreshGridProdLsts();
                                // NavState must be set before selecting the new key, so that the
                                // selection handler reloads the saved product from the database,
                                // including its grids and m_ProdDimGuid.
                                m_State = FormState.NavState;
                                lstProdCodes.SelectedValue = sqlCmd.Parameters["@rtn_guid"].Value;
                                SetState(m_State);
                            }
                            else
                            {
                                // On failure the entered values stay in the controls, so the user
                                // can correct them and save again.
                                MessageBox.Show("Could not save new record!! Check values and try again.", "New Product Save Failure...");
                            }

                        }
                        catch (Exception exp)
                        {
                            System.Exception e2;
                            e2 = exp;
                            MessageBox.Show("Could not save new record!! Check values and try again.\r\n" + e2.Message, "New Product Save Failure...");
                        }
                        break;
                    // The update follows the insert's shape but adds @prod_guid to identify the
                    // row, and it reports success through @rtn_val instead of returned keys.
                    case FormState.EditState:
                        m_State = FormState.CodeState;
                        if (cboPlant.SelectedIndex == -1) cboPlant.SelectedValue = 1;
                        sqlCmd = new SqlCommand("[dbo].[UpdateProduct]", m_DB.GetConnection());
                        sqlCmd.CommandType = CommandType.StoredProcedure;
                        sqlCmd.CommandTimeout = m_DB.ConnectionTimeout;
                        sqlCmd.Parameters.Add("@prod_guid", SqlDbType.UniqueIdentifier).Value = m_ProdGuid;
                        sqlCmd.Parameters["@prod_guid"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@pcode", SqlDbType.VarChar, 20).Value = txtPCode.Text;
                        sqlCmd.Parameters["@pcode"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@upc", SqlDbType.VarChar, 5).Value = txtUPC.Text;
                        sqlCmd.Parameters["@upc"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@pname", SqlDbType.VarChar, 40).Value = txtPName.Text;
                        sqlCmd.Parameters["@pname"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@description", SqlDbType.VarChar, 80).Value = txtPDesc.Text;
                        sqlCmd.Parameters["@description"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@item_type", SqlDbType.Int).Value = 2; //Product Not Kit
                        sqlCmd.Parameters["@item_type"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                        sqlCmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                        // Plant again falls back to value 1 when nothing is selected.
                        if (cboPlant.SelectedIndex > -1) sqlCmd.Parameters.Add("@plant_id", SqlDbType.Int).Value = cboPlant.SelectedValue; else sqlCmd.Parameters.Add("@plant_id", SqlDbType.Int).Value = 1;
                        sqlCmd.Parameters["@plant_id"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@prod_type", SqlDbType.Int).Value = cboProdType.SelectedValue;
                        sqlCmd.Parameters["@prod_type"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@tariff", SqlDbType.Int).Value = cboTariff.SelectedValue;
                        sqlCmd.Parameters["@tariff"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@prod_cat1", SqlDbType.Int).Value = cboCat1.SelectedValue;
                        sqlCmd.Parameters["@prod_cat1"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@prod_cat2", SqlDbType.Int).Value = cboCat2.SelectedValue;
                        sqlCmd.Parameters["@prod_cat2"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@prod_cat3", SqlDbType.Int).Value = cboCat3.SelectedValue;
                        sqlCmd.Parameters["@prod_cat3"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@customs_value", SqlDbType.Decimal).Direction = ParameterDirection.Input;
                        sqlCmd.Parameters["@customs_value"].Scale = 4;
                        sqlCmd.Parameters["@customs_value"].Precision = 18;
                        if (Program.IsNumeric(txtCustomsVal.Text)) sqlCmd.Parameters["@customs_value"].Value = Program.ToDecimal(txtCustomsVal.Text);
                        sqlCmd.Parameters.Add("@origin_country", SqlDbType.Int).Value = cboCtryOfOrigin.SelectedValue;
                        sqlCmd.Parameters["@origin_country"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@no_of_labels", SqlDbType.Int).Value = updNoOfLabels.Value;
                        sqlCmd.Parameters["@no_of_labels"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@length", SqlDbType.Int).Value = updLength.Value;
                        sqlCmd.Parameters["@length"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@width", SqlDbType.Int).Value = updWidth.Value;
                        sqlCmd.Parameters["@width"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@height", SqlDbType.Int).Value = updHeight.Value;
                        sqlCmd.Parameters["@height"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@weight", SqlDbType.Int).Value = updWeight.Value;
                        sqlCmd.Parameters["@weight"].Direction = ParameterDirection.Input;
                        sqlCmd.Parameters.Add("@ns_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (txtNSCode.Text.Length > 0) sqlCmd.Parameters["@ns_id"].Value = Program.ToInt(txtNSCode.Text);
                        sqlCmd.Parameters.Add("@ns_chrg_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (cboNSChrgCode.SelectedIndex != -1) sqlCmd.Parameters["@ns_chrg_id"].Value = (Int32)cboNSChrgCode.SelectedValue;
                        // @dm_guid carries m_ProdDimGuid in, which is Guid.Empty if the loaded
                        // product had no dimension row, and the procedure's value back out.
                        sqlCmd.Parameters.Add("@dm_guid", SqlDbType.UniqueIdentifier).Value = m_ProdDimGuid;
                        sqlCmd.Parameters["@dm_guid"].Direction = ParameterDirection.InputOutput;
                        sqlCmd.Parameters.Add("@rtn_val", SqlDbType.Int).Direction = ParameterDirection.Output;
                        try
                        {
                            sqlCmd.ExecuteNonQuery();
                            // A non-zero @rtn_val means the update succeeded. Zero shows the
                            // failure message and leaves the edits on screen.
                            if ((int)sqlCmd.Parameters["@rtn_val"].Value != 0)
                            {
                                // m_ProdGuid is put into the filter through its string form.
                                // m_ProdDimGuid is updated from @dm_guid only when the product is
                                // found in m_dtProdLst.
                                DataRow[] dataRows = m_dtProdLst.Select("ID='" + m_ProdGuid + "'");

                                if (dataRows.Length != 0)
                                {
                                    dataRows[0]["PCode"] = txtPCode.Text;
                                    m_ProdDimGuid = (Guid)sqlCmd.Parameters["@dm_guid"].Value;
                                    m_dtProdLst.AcceptChanges();
                                }
                                dataRows = null;
                                // The grid lookup table gets the same PCode change, so both lists
                                // show the edited code after RefreshGridProdLsts.
                                dataRows = m_dtGridProdLst.Select("ID='" + m_ProdGuid + "'");
                                if (dataRows.Length != 0)
                                {
                                    dataRows[0]["PCode"] = txtPCode.Text;
                                    m_dtGridProdLst.AcceptChanges();
                                }
                                RefreshGridProdLsts();
                                m_State = FormState.NavState;
                                SetState(m_State);
                            }
                            else
                            {
                                MessageBox.Show("Could not save record!! Check values and try again.", "Update Product Failure...");
                            }
                        }
                        catch (Exception exp)
                        {
                            System.Exception e2;
                            e2 = exp;
                            MessageBox.Show("Could not save record!! Check values and try again.\r\n" + e2.Message, "Update Product Failure...");
                        }
                        break;
                    // Pressing Save in any other state only restores navigation and the toolbar.
                    default:
                        m_State = FormState.NavState;
                        SetState(m_State);
                        break;
                }
            }

            //Set the display state for Product entry
            private void SetState(FormState CurState)
            {
                // AddState and EditState lock navigation, New, Delete and the product list, and
                // they enable Save. The default branch restores navigation from the current list
                // position.
                switch (CurState)
                {
                    case FormState.AddState:
                        tsbNew.Enabled = false;
                        tsbFirst.Enabled = false;
                        tsbPrev.Enabled = false;
                        tsbNext.Enabled = false;
                        tsbLast.Enabled = false;
                        tsbDel.Enabled = false;
                        tsbSave.Enabled = true;
                        // In AddState, Undo is shown only when there are products to return to. In
                        // EditState it is always shown.
                        if (lstProdCodes.Items.Count > 0) tsbUndo.Visible = true;
                        lstProdCodes.Enabled = false;
                        break;
                    case FormState.EditState:
                        tsbNew.Enabled = false;
                        tsbFirst.Enabled = false;
                        tsbPrev.Enabled = false;
                        tsbNext.Enabled = false;
                        tsbLast.Enabled = false;
                        tsbDel.Enabled = false;
                        tsbSave.Enabled = true;
                        tsbUndo.Visible = true;
                        lstProdCodes.Enabled = false;
                        break;
                    // Navigation buttons follow the position. With 3 products at index 0, First
                    // and Prev are off and Next and Last are on; at index 2 this is reversed; at
                    // index 1 all are on. With an empty list, SelectedIndex -1 equals Count - 1 =
                    // -1, so Next and Last are off too. Delete is always enabled here.
                    default:
                        tsbNew.Enabled = true;
                        tsbFirst.Enabled = (lstProdCodes.SelectedIndex > 0);
                        tsbPrev.Enabled = tsbFirst.Enabled;
                        tsbNext.Enabled = (lstProdCodes.SelectedIndex != (lstProdCodes.Items.Count - 1));
                        tsbLast.Enabled = tsbNext.Enabled;
                        tsbDel.Enabled = true;
                        tsbSave.Enabled = false;
                        tsbUndo.Visible = false;
                        lstProdCodes.Enabled = true;
                        break;
                }
            }

            // Set Kit Product State
            private void SetKState(FormState CurState)
            {
                // This does the same as SetState for the kit tab's toolbar and kit list.
                switch (CurState)
                {
                    case FormState.AddState:
                        tsbKNew.Enabled = false;
                        tsbKFirst.Enabled = false;
                        tsbKPrev.Enabled = false;
                        tsbKNext.Enabled = false;
                        tsbKLast.Enabled = false;
                        tsbKDel.Enabled = false;
                        tsbKSave.Enabled = true;
                        if (lstKitCodes.Items.Count > 0) tsbKUndo.Visible = true;
                        lstKitCodes.Enabled = false;
                        break;
                    case FormState.EditState:
                        tsbKNew.Enabled = false;
                        tsbKFirst.Enabled = false;
                        tsbKPrev.Enabled = false;
                        tsbKNext.Enabled = false;
                        tsbKLast.Enabled = false;
                        tsbKDel.Enabled = false;
                        tsbKSave.Enabled = true;
                        tsbKUndo.Visible = true;
                        lstKitCodes.Enabled = false;
                        break;
                    default:
                        // Returning to kit navigation empties m_dtDelKitProds, so nothing
                        // collected in it carries over into the next kit add or edit.
                        m_dtDelKitProds.Rows.Clear();
                        tsbKNew.Enabled = true;
                        tsbKFirst.Enabled = (lstKitCodes.SelectedIndex > 0);
                        tsbKPrev.Enabled = tsbKFirst.Enabled;
                        tsbKNext.Enabled = (lstKitCodes.SelectedIndex != (lstKitCodes.Items.Count - 1));
                        tsbKLast.Enabled = tsbKNext.Enabled;
                        tsbKDel.Enabled = true;
                        tsbKSave.Enabled = false;
                        tsbKUndo.Visible = false;
                        lstKitCodes.Enabled = true;
                        break;
                }
            }
            #endregion


        }
    }
}
