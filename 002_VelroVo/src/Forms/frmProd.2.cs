/*
 * Backs the product maintenance form's actions for its four list tabs (products, kits, items and
 * assemblies), all loaded from SQL Server stored procedures for the business chosen in cboBus.
 * Converting between product and kit, or switching business, refills the shared DataTables, and
 * RefreshGridProdLsts then refreshes the grid pick lists. Each tab has a FormState field. Code
 * sets it to CodeState before refilling or resetting controls, so the change handlers here that
 * test for CodeState return early. A tab in NavState moves to EditState on its first user change.
 * Alternate-name buttons, the NS charge code menu, the Excel export and the assembly navigation
 * buttons act on the current tab's record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace VelroVo.Forms
{
    public partial class frmProd : Form
    {
        #region Edit Button Events...

        private void tsbMakeProd_Click(object sender, EventArgs e)
        {
            try
            {
                // The kit list's position is saved before the list is refilled, so a nearby kit
                // can be reselected once the converted one has left the list.
                int                 iSelectedIndex = lstKitCodes.SelectedIndex;
                SqlCommand          sqlCmd = new SqlCommand("dbo.UpdateKitToProduct", m_DB.GetConnection());

                // The command runs on GetConnection's result without any Open call here, so that
                // connection is returned already open.
                sqlCmd.CommandType                                 = System.Data.CommandType.StoredProcedure;
                sqlCmd.CommandTimeout                              = m_DB.ConnectionTimeout;
                sqlCmd.Parameters.Add("@prod_guid", SqlDbType.UniqueIdentifier).Value = m_KProdGuid;
                sqlCmd.Parameters["@prod_guid"].Direction          = ParameterDirection.Input;
                // @rtn_success is read back after ExecuteNonQuery, and the cast to int below needs
                // the procedure to have set it.
                sqlCmd.Parameters.Add("@rtn_success", SqlDbType.Int).Direction = ParameterDirection.Output;
                sqlCmd.ExecuteNonQuery();
                if ((int)sqlCmd.Parameters["@rtn_success"].Value == 1)
                {
                    // Both tabs go to CodeState before the lists are cleared and refilled. The
                    // change handlers in this file that test the state then ignore the selection
                    // churn this causes.
                    m_State                                         = FormState.CodeState;
                    m_KState                                        = FormState.CodeState;                    sqlCmd                      = new SqlCommand("[dbo].[GetProdCodeLst]", m_DB.GetConnection());
                    sqlCmd.CommandType                              = System.Data.CommandType.StoredProcedure;
                    sqlCmd.CommandTimeout                           = m_DB.ConnectionTimeout;
                    // @item_type picks which list GetProdCodeLst returns. The same command gives
                    // products with 2 and kits with 4.
                    sqlCmd.Parameters.Add("@bus_id",   SqlDbType.Int).Value = cboBus.SelectedValue;
                    sqlCmd.Parameters["@bus_id"].Direction          = ParameterDirection.Input;
                    sqlCmd.Parameters.Add("@item_type", SqlDbType.Int).Value = 2;
                    sqlCmd.Parameters["@item_type"].Direction       = ParameterDirection.Input;
                    sqlCmd.Prepare();

                    // The adapter keeps this command, so changing @item_type further down changes
                    // what its next Fill returns. No second command is needed for the kit list.
                    SqlDataAdapter    sda   = new SqlDataAdapter(sqlCmd);
                    m_dtProdLst.Rows.Clear();
                    sda.Fill(m_dtProdLst);
                    lstProdCodes.SelectedIndex = -1;

                    m_State                  = FormState.NavState;
                    // The converted kit is now a product (item_type 2), so selecting by m_KProdGuid
                    // finds it in the product list.
                    lstProdCodes.SelectedValue = m_KProdGuid;
                    m_dtKitLst.Rows.Clear();
                    // Switches the same adapter to kits (4) for the second Fill into m_dtKitLst.
                    sqlCmd.Parameters["@item_type"].Value = 4;
                    sda.Fill(m_dtKitLst);
                    // The connection is closed before RefreshGridProdLsts, which opens its own
                    // through GetConnection.
                    sqlCmd.Connection.Close();
                    RefreshGridProdLsts();
                    m_KState = FormState.NavState;
                    // Restores the saved kit position when it is still in range, otherwise falls
                    // back to the first kit. Example: with 5 kits and index 4 selected, converting
                    // one leaves 4 items. 4 is not less than 4, so index 0 is selected. A saved
                    // index of 0 or -1 goes to the first kit whenever any kits remain.
                    if (iSelectedIndex > 0)
                    {
                        if(iSelectedIndex < lstKitCodes.Items.Count)
                        {
                            lstKitCodes.SelectedIndex = iSelectedIndex;
                        }
                        else
                        {
                            if (lstKitCodes.Items.Count > 0)
                                lstKitCodes.SelectedIndex = 0;
                        }
                    }
                    else if (lstKitCodes.Items.Count > 0)
                    {
                        lstKitCodes.SelectedIndex = 0;
                    }
                }                
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error In Changing Kit To Product...");
            }
        }
        private void updLength_Enter(object sender, EventArgs e)
        {
            // Entering the box selects the text of its current value, so typing replaces it. A
            // value of 25 selects two characters from position 0. The handlers below do the same
            // for each size, weight and label count box on both tabs.
            updLength.Select(0, updLength.Value.ToString().Length);
        }
        private void updWidth_Enter(object sender, EventArgs e)
        {
            updWidth.Select(0, updWidth.Value.ToString().Length);
        }
        private void updHeight_Enter(object sender, EventArgs e)
        {
            updHeight.Select(0, updHeight.Value.ToString().Length);
        }
        private void updWeight_Enter(object sender, EventArgs e)
        {
            updWeight.Select(0, updWeight.Value.ToString().Length);
        }
        private void updNoOfLabels_Enter(object sender, EventArgs e)
        {
            updNoOfLabels.Select(0, updNoOfLabels.Value.ToString().Length);
        }
        private void updKLen_Enter(object sender, EventArgs e)
        {
            updKLen.Select(0, updKLen.Value.ToString().Length);
        }
        private void updKWidth_Enter(object sender, EventArgs e)
        {
            updKWidth.Select(0, updKWidth.Value.ToString().Length);
        }
        private void updKHeight_Enter(object sender, EventArgs e)
        {
            updKHeight.Select(0, updKHeight.Value.ToString().Length);
        }
        private void updKWeight_Enter(object sender, EventArgs e)
        {
            updKWeight.Select(0, updKWeight.Value.ToString().Length);
        }
        private void updKLblPrintNo_Enter(object sender, EventArgs e)
        {
            updKLblPrintNo.Select(0, updKLblPrintNo.Value.ToString().Length);
        }

        /// <summary>
        /// Switching business loads every list for the new one. Index -1 is ignored, and so is
        /// CodeState, which covers changes made while code refills cboBus.
        /// </summary>
        private void cboBus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboBus.SelectedIndex == -1)
                return;
            if (m_State == FormState.CodeState)
                return;

            // Program.BusID follows the chosen business. ExpToExcel reads it, and
            // frmProd_FormClosing puts the starting value back.
            Program.BusID = (int)cboBus.SelectedValue;

            // Both tabs are put in CodeState before reloading. ChangeFormCompany sets each tab's
            // final state once its list is filled.
            m_State = FormState.CodeState;
            m_KState = FormState.CodeState;
            ChangeFormCompany();
        }
        /// <summary>
        /// Reloads the product list, the non-kit grid lists, the kit, item and assembly lists for the business in
        /// cboBus. Each tab goes to NavState on the first row when rows exist; when a list is
        /// empty, its fields are blanked and that tab goes to AddState so a new item can be
        /// entered.
        /// </summary>
        private void ChangeFormCompany()
        {
            try
            {
                //Populate the Product Code List Box...
                SqlCommand cmdProds = new SqlCommand("[dbo].[GetProdCodeLst]",m_DB.GetConnection());
                
                cmdProds.CommandType = System.Data.CommandType.StoredProcedure;
                cmdProds.CommandTimeout = m_DB.ConnectionTimeout;
                cmdProds.Parameters.Add("@bus_id",   SqlDbType.Int).Value = cboBus.SelectedValue;
                cmdProds.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                cmdProds.Parameters.Add("@item_type", SqlDbType.Int).Value = 2;
                cmdProds.Parameters["@item_type"].Direction = ParameterDirection.Input;
                cmdProds.Prepare();

                SqlDataAdapter sda = new SqlDataAdapter(cmdProds);
                m_dtProdLst.Rows.Clear();
                sda.Fill(m_dtProdLst);
                
                // Setting -1 before 0 makes the list raise a selection change even when index 0
                // was already selected. A ListBox raises none when the index is set to the value
                // it already has.
                if (m_dtProdLst.Rows.Count > 0)
                {
                    lstProdCodes.SelectedIndex = -1;
                    m_State = FormState.NavState;                    
                    lstProdCodes.SelectedIndex = 0;
                    SetState(m_State);
                }
                else
                {
                    // With no products for this business, every product field is blanked and the
                    // tab enters AddState. Product categories reset to their first entry (0),
                    // unlike the kit categories below, which reset to -1.
                    lstProdCodes.SelectedIndex = -1;
                    cboPlant.SelectedIndex = -1;
                    txtID.Text = ""; txtPCode.Text = "";
                    txtUPC.Text = ""; txtPName.Text = ""; txtPDesc.Text = "";
                    updLength.Value = 0; updHeight.Value = 0; updWidth.Value = 0;
                    updWeight.Value = 0; cboProdType.SelectedIndex = -1; 
                    cboTariff.SelectedIndex = -1; txtCustomsVal.Text = "";
                    cboCtryOfOrigin.SelectedIndex = -1; cboCat1.SelectedIndex = 0;
                    cboCat2.SelectedIndex = 0; cboCat3.SelectedIndex = 0;
                    updNoOfLabels.Value = 0; m_dtProdKits.Clear();

                    m_State = FormState.AddState;
                    SetState(m_State);
                }
                
                // cmdProds is switched to kits (4) here. The kit list is filled through it at the
                // new adapter further down, after the grid lists.
                cmdProds.Parameters["@item_type"].Value = 4;
                m_dtKitLst.Rows.Clear();

                SqlCommand cmdProdsLst = new SqlCommand("[dbo].[GetNonKitProdList]", m_DB.GetConnection());                
                cmdProdsLst.CommandType = System.Data.CommandType.StoredProcedure;
                cmdProdsLst.CommandTimeout = m_DB.ConnectionTimeout;
                cmdProdsLst.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                cmdProdsLst.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                SqlDataAdapter sdaLst = new SqlDataAdapter(cmdProdsLst);
                // Clear on the table empties its rows before Fill, so the non-kit list is replaced
                // rather than appended to.
                m_dtGridProdLst.Clear();

                sdaLst.Fill(m_dtGridProdLst);
                RefreshGridProdLsts();

                // A new adapter is built over cmdProds, which now carries @item_type 4, so this
                // Fill loads kits.
                sda = new SqlDataAdapter(cmdProds);
                m_KState = FormState.NavState;
                sda.Fill(m_dtKitLst);
                // Mirrors the product branch: first kit selected through -1 then 0, or the kit
                // fields blanked and the kit tab put in AddState when the business has no kits.
                if (m_dtKitLst.Rows.Count > 0)
                {
                    lstKitCodes.SelectedIndex = -1;
                    m_KState = FormState.NavState;                    
                    lstKitCodes.SelectedIndex = 0;
                    SetKState(m_KState);
                }
                else
                {
                    cboPlant.SelectedIndex = -1;
                    txtID.Text = ""; txtKPcode.Text = "";
                    txtKUPC.Text = ""; txtKPName.Text = ""; txtKDesc.Text = "";
                    updKLen.Value = 0; updKWidth.Value = 0; updKHeight.Value = 0;
                    updKWeight.Value = 0; cboKPType.SelectedIndex = -1;
                    cboKTariff.SelectedIndex = -1; txtKCustVal.Text = "";
                    cboKCtryOrig.SelectedIndex = -1; cboKCat1.SelectedIndex = -1;
                    cboKCat2.SelectedIndex = -1; cboKCat3.SelectedIndex = -1;
                    updKLblPrintNo.Value = 0; m_dtKitProds.Clear();
                    
                    m_KState = FormState.AddState;
                    SetKState(m_KState);
                }

                // Items (1) and assemblies (8) are reloaded for the business as well.
                m_IState = FormState.CodeState;
                // Each tab's state comes from its row count. Example: 0 items and 3 assemblies
                // give items AddState with nothing selected, and assemblies NavState with the
                // first assembly selected.
                m_AState = FormState.CodeState;
                // The same adapter is reused with @item_type 1 for items and 8 for assemblies.
                cmdProds.Parameters["@item_type"].Value = 1;
                m_dtItemLst.Rows.Clear();
                sda.Fill(m_dtItemLst);
                cmdProds.Parameters["@item_type"].Value = 8;
                m_dtAssemblyLst.Rows.Clear();
                sda.Fill(m_dtAssemblyLst);
                lstItemCodes.SelectedIndex = -1;
                lstAssemblyCode.SelectedIndex = -1;
                m_IState = (m_dtItemLst.Rows.Count > 0) ? FormState.NavState : FormState.AddState;
                m_AState = (m_dtAssemblyLst.Rows.Count > 0) ? FormState.NavState : FormState.AddState;
                if (m_dtItemLst.Rows.Count > 0) lstItemCodes.SelectedIndex = 0;
                if (m_dtAssemblyLst.Rows.Count > 0) lstAssemblyCode.SelectedIndex = 0;
                SetIState(m_IState);
                SetAState(m_AState);

                // Both commands' connections are closed at the end. Fill leaves a connection open
                // when it was given one already open.
                cmdProds.Connection.Close();
                cmdProdsLst.Connection.Close();
            }
            catch (Exception exc)
            {
                // Any failure during the reload is only reported. The tabs keep whatever state
                // they had reached.
                MessageBox.Show(exc.Message);
            }
            
        }
        /// <summary>
        /// The kit, item and assembly grids pick products from their own copies of the non-kit
        /// list; they are refilled whenever the products change so the grids offer the current
        /// ones.
        /// </summary>
        private void RefreshGridProdLsts()
        {
            // One adapter fills all three grid pick lists from GetNonKitProdList for the current
            // business. Each table is cleared first, so it holds only the current rows.
            SqlCommand cmd = new SqlCommand("[dbo].[GetNonKitProdList]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            m_dtKGridProdLst.Clear();
            da.Fill(m_dtKGridProdLst);
            m_dtIGridProdLst.Clear();
            da.Fill(m_dtIGridProdLst);
            m_dtAGridProdLst.Clear();
            da.Fill(m_dtAGridProdLst);
            // GetConnection returns an open connection, and Fill does not close a connection it
            // did not open, so it is closed here.
            cmd.Connection.Close();
        }
        /// <summary>
        /// When a business is selected, Program.BusID always ends as m_OrigBusID. Example: original
        /// 3, selected 5 sets 5, then the mismatch restores 3. With nothing selected, BusID keeps
        /// the last value cboBus_SelectedIndexChanged set.
        /// </summary>
        private void frmProd_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (cboBus.SelectedIndex == -1)
                return;

            Program.BusID = (int)cboBus.SelectedValue;

            if (m_OrigBusID != Program.BusID)
                Program.BusID = m_OrigBusID;
        }
        
        private void tsbMakeKit_Click(object sender, EventArgs e)
        {
            try
            {
                // The product list's position is saved so a nearby product can be reselected after
                // the converted one leaves the list.
                int                 iSelectedIndex = lstProdCodes.SelectedIndex;
                SqlCommand          sqlCmd = new SqlCommand("dbo.UpdateProductToKit", m_DB.GetConnection());

                sqlCmd.CommandType = System.Data.CommandType.StoredProcedure;
                sqlCmd.CommandTimeout = m_DB.ConnectionTimeout;
                sqlCmd.Parameters.Add("@prod_guid", SqlDbType.UniqueIdentifier).Value = m_ProdGuid;
                sqlCmd.Parameters["@prod_guid"].Direction = ParameterDirection.Input;
                sqlCmd.Parameters.Add("@rtn_success", SqlDbType.Int).Direction = ParameterDirection.Output;

                sqlCmd.ExecuteNonQuery();

                if ((int)sqlCmd.Parameters["@rtn_success"].Value == 1)
                {
                    // CodeState keeps the state-testing change handlers quiet while both lists are
                    // refilled.
                    m_State = FormState.CodeState;
                    m_KState = FormState.CodeState;                    
                    sqlCmd = new SqlCommand("[dbo].[GetProdCodeLst]", m_DB.GetConnection());
                    sqlCmd.CommandType = System.Data.CommandType.StoredProcedure;
                    sqlCmd.CommandTimeout = m_DB.ConnectionTimeout;
                    sqlCmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                    sqlCmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                    sqlCmd.Parameters.Add("@item_type", SqlDbType.Int).Value = 2;
                    sqlCmd.Parameters["@item_type"].Direction = ParameterDirection.Input;
                    sqlCmd.Prepare();

                    SqlDataAdapter sda = new SqlDataAdapter(sqlCmd);
                    m_dtProdLst.Rows.Clear();
                    sda.Fill(m_dtProdLst);
                    lstProdCodes.SelectedIndex = -1;

                    // Both tabs are back in NavState before the new selections are set below.
                    m_State      = FormState.NavState;
                    m_dtKitLst.Rows.Clear();
                    m_KState = FormState.NavState;
                    // The same adapter is switched to kits (4), so the second Fill reloads the kit
                    // list, which now includes the converted item.
                    sqlCmd.Parameters["@item_type"].Value = 4;
                    sda.Fill(m_dtKitLst);
                    sqlCmd.Connection.Close();
                    RefreshGridProdLsts();

                    // The converted product is now a kit, so its GUID selects it in the kit list.
                    lstKitCodes.SelectedValue = m_ProdGuid;
                    // Same restore rule as the kit version, applied to the product list. An index
                    // still below the new count is kept, otherwise index 0 is used when any
                    // products remain.
                    if (iSelectedIndex > 0)
                    {
                        if (iSelectedIndex < lstProdCodes.Items.Count)
                        {
                            lstProdCodes.SelectedIndex = iSelectedIndex;
                        }
                        else
                        {
                            if (lstProdCodes.Items.Count > 0)
                                lstProdCodes.SelectedIndex = 0;
                        }
                    }
                    else if(lstProdCodes.Items.Count > 0)
                    {
                        lstProdCodes.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error In Changing Product To Kit...");
            }
        }        
        /// <summary>
        /// The first edit of the NS code on a product being browsed moves the tab from NavState to
        /// EditState. CodeState is ignored, and AddState or EditState stay as they are. The kit and
        /// item handlers below follow the same rule for their own states.
        /// </summary>
        private void txtNSCode_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }
        private void txtKNSCode_TextChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState)
                return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        /// <summary>
        /// Opens the NS charge code dialog. Unless it is cancelled, the charge code list is
        /// reloaded and the code chosen in the dialog is selected.
        /// </summary>
        private void mnuNSChrgCode_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            frmNSChrgCode fNSChrg = new frmNSChrgCode();
            DialogResult  dlgResult = fNSChrg.ShowDialog(this);

            if (dlgResult == DialogResult.Cancel)
            {
                fNSChrg.Close();
                fNSChrg = null;
                return;
            }

            // ChargeCodeID is read before Close so the value is held once the dialog is gone.
            int iCodeID = fNSChrg.ChargeCodeID;
            fNSChrg.Close();
            fNSChrg = null;

            SqlCommand          sqlCmd = new SqlCommand("[dbo].[GetNSChrgCodeLst]", m_DB.GetConnection());

            sqlCmd.CommandType    = System.Data.CommandType.StoredProcedure;
            sqlCmd.CommandTimeout = m_DB.ConnectionTimeout;
            SqlDataAdapter        sda   = new SqlDataAdapter(sqlCmd);
            DataTable dtNSCharge = new DataTable();

            sda.Fill(dtNSCharge);            
            // Tab 0 gets the new list in the product combo. Any other tab index, for example 2,
            // binds it to the kit combo.
            if (tabCtrlProd.SelectedIndex == 0)
            {
                cboNSChrgCode.DataSource = dtNSCharge;
                // When this changes the value, the combo's change handlers move a tab in NavState
                // to EditState.
                cboNSChrgCode.SelectedValue = iCodeID;
            }
            else
            {
                cboKNSChrgCode.DataSource = dtNSCharge;
                cboKNSChrgCode.SelectedValue = iCodeID;
            }
        }
        private void cboNSChrgCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }
        private void cboKNSChrgCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState)
                return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }
        private void cboINSChrgCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_IState == FormState.CodeState)
                return;

            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }
        private void btnAddAltK_Click(object sender, EventArgs e)
        {
            // An alternate name needs both the NetSuite code text and a selected charge code,
            // because both are passed to the dialog along with the kit's GUID.
            if(txtKNSCode.TextLength > 0 && cboKNSChrgCode.SelectedIndex > -1)
            {
                frmAltProdName  fAltProd = new frmAltProdName(m_KProdGuid, txtKNSCode.Text, (int)cboKNSChrgCode.SelectedValue);
                DialogResult    dlgResult = fAltProd.ShowDialog();

                // Only an OK result reloads the grid from GetAltProdCodesByProdID for this kit.
                // The grid is rebound to a new table each time.
                if(dlgResult == DialogResult.OK)
                {
                    SqlCommand cmdAltD = new SqlCommand("[dbo].[GetAltProdCodesByProdID]", m_DB.GetConnection());

                    cmdAltD.CommandType = CommandType.StoredProcedure;
                    cmdAltD.CommandTimeout = m_DB.ConnectionTimeout;
                    cmdAltD.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_KProdGuid;
                    cmdAltD.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                    SqlDataAdapter  sdaAltD = new SqlDataAdapter(cmdAltD);
                    DataTable dtAltName   = new DataTable();
                    sdaAltD.Fill(dtAltName);
                    dgvAltKName.DataSource = dtAltName;
                }

                fAltProd.Close();
            }
            else
            {
                MessageBox.Show("Please make sure the NetSuite Code and NS Charge Code fields have an entry before trying to add an alternate name.", "Missing NetSuite Code Entries...");
            }            
        }
        /// <summary>
        /// The edit dialog is filled from the current row's ID, PartNum, PartDesc and Colour cells
        /// plus the kit's NetSuite and charge codes. On OK the grid is reloaded the same way as
        /// after an add.
        /// </summary>
        private void btnEditAltK_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvAltKName.SelectedRows.Count > 0)
                {
                    DataGridViewRow dgAltD = dgvAltKName.CurrentRow;
                    // The cell names must match the columns GetAltProdCodesByProdID returns. ID
                    // must hold a Guid for this cast to succeed.
                    frmAltProdName fAltProd = new frmAltProdName((Guid)dgAltD.Cells["ID"].Value, m_KProdGuid, dgAltD.Cells["PartNum"].Value.ToString(), dgAltD.Cells["PartDesc"].Value.ToString(), 
                                                                 dgAltD.Cells["Colour"].Value.ToString(), txtKNSCode.Text, (int)cboKNSChrgCode.SelectedValue);

                    DialogResult dlgResult = fAltProd.ShowDialog();

                    if (dlgResult == DialogResult.OK)
                    {
                        SqlCommand cmdAltD = new SqlCommand("[dbo].[GetAltProdCodesByProdID]", m_DB.GetConnection());

                        cmdAltD.CommandType = CommandType.StoredProcedure;
                        cmdAltD.CommandTimeout = m_DB.ConnectionTimeout;
                        cmdAltD.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_KProdGuid;
                        cmdAltD.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                        SqlDataAdapter sdaAltD = new SqlDataAdapter(cmdAltD);
                        DataTable dtAltName = new DataTable();
                        sdaAltD.Fill(dtAltName);
                        dgvAltKName.DataSource = dtAltName;
                    }

                    fAltProd.Close();
                }
                else
                {
                    MessageBox.Show("Please make sure a row in the Alternate Kit Name grid is selected before trying to edit an entry.", "Missing Grid Selection...");
                }   
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error Editing Alternate Kit Name...");
            }
        }
        /// <summary>
        /// Deletes the current row's alternate name by its ID through DelAltProdCodesByID. The row
        /// is then taken out of the grid directly instead of reloading it.
        /// </summary>
        private void btnDelAltK_Click(object sender, EventArgs e)
        {
            if(dgvAltKName.SelectedRows.Count > 0)
            {
                DataGridViewRow dgAltD                              = dgvAltKName.CurrentRow;
                SqlCommand cmdAltD                                  = new SqlCommand("[dbo].[DelAltProdCodesByID]", m_DB.GetConnection());

                cmdAltD.CommandType                                 = CommandType.StoredProcedure;
                cmdAltD.CommandTimeout                              = m_DB.ConnectionTimeout;
                cmdAltD.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = dgAltD.Cells["ID"].Value;
                cmdAltD.Parameters["@id"].Direction                 = ParameterDirection.Input;
                cmdAltD.ExecuteNonQuery();

                dgvAltKName.Rows.Remove(dgAltD);
            }
            else
            {
                MessageBox.Show("Please make sure a row in the Alternate Kit Name grid is selected before trying to delete and entry.", "Missing Grid Selection...");
            }            
        }
        /// <summary>
        /// Product-tab version of btnAddAltK_Click, keyed on m_ProdGuid and the product tab's NS
        /// code fields.
        /// </summary>
        private void btnAddAltP_Click(object sender, EventArgs e)
        {
            if (txtNSCode.TextLength > 0 && cboNSChrgCode.SelectedIndex > -1)
            {
                frmAltProdName fAltProd = new frmAltProdName(m_ProdGuid, txtNSCode.Text, (int)cboNSChrgCode.SelectedValue);
                DialogResult dlgResult  = fAltProd.ShowDialog();                

                if (dlgResult == DialogResult.OK)
                {
                    SqlCommand cmdAltD = new SqlCommand("[dbo].[GetAltProdCodesByProdID]", m_DB.GetConnection());

                    cmdAltD.CommandType = CommandType.StoredProcedure;
                    cmdAltD.CommandTimeout = m_DB.ConnectionTimeout;
                    cmdAltD.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_ProdGuid;
                    cmdAltD.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                    SqlDataAdapter sdaAltD = new SqlDataAdapter(cmdAltD);
                    DataTable dtAltName = new DataTable();
                    sdaAltD.Fill(dtAltName);
                    dgvAltPName.DataSource = dtAltName;
                }

                fAltProd.Close();
            }
            else
            {
                MessageBox.Show("Please make sure the NetSuite Code and NS Charge Code fields have an entry before trying to add an alternate name.", "Missing NetSuite Code Entries...");
            }          
        }
        /// <summary>
        /// Product-tab version of btnEditAltK_Click, reading the same four cells from dgvAltPName.
        /// </summary>
        private void btnEditAltP_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvAltPName.SelectedRows.Count > 0)
                {
                    DataGridViewRow dgAltD = dgvAltPName.CurrentRow;
                    frmAltProdName fAltProd = new frmAltProdName((Guid)dgAltD.Cells["ID"].Value, m_ProdGuid, dgAltD.Cells["PartNum"].Value.ToString(),
                                                                 dgAltD.Cells["PartDesc"].Value.ToString(), dgAltD.Cells["Colour"].Value.ToString(),
                                                                 txtNSCode.Text, (int)cboNSChrgCode.SelectedValue);

                    DialogResult dlgResult = fAltProd.ShowDialog();

                    if (dlgResult == DialogResult.OK)
                    {
                        SqlCommand cmdAltD = new SqlCommand("[dbo].[GetAltProdCodesByProdID]", m_DB.GetConnection());

                        cmdAltD.CommandType = CommandType.StoredProcedure;
                        cmdAltD.CommandTimeout = m_DB.ConnectionTimeout;
                        cmdAltD.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_ProdGuid;
                        cmdAltD.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                        SqlDataAdapter sdaAltD = new SqlDataAdapter(cmdAltD);
                        DataTable dtAltName = new DataTable();
                        sdaAltD.Fill(dtAltName);
                        dgvAltPName.DataSource = dtAltName;
                    }

                    fAltProd.Close();
                }
                else
                {
                    MessageBox.Show("Please make sure a row in the Alternate Product Name grid is selected before trying to edit an entry.", "Missing Grid Selection...");
                }   
            }
            catch    (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error Editing Alternate Product Name...");
            }
        }
        /// <summary>
        /// Product-tab version of btnDelAltK_Click, deleting by the current row's ID and removing
        /// that row.
        /// </summary>
        private void btnDelAltP_Click(object sender, EventArgs e)
        {
            if (dgvAltPName.SelectedRows.Count > 0)
            {
                DataGridViewRow dgAltD = dgvAltPName.CurrentRow;
                SqlCommand cmdAltD = new SqlCommand("[dbo].[DelAltProdCodesByID]", m_DB.GetConnection());

                cmdAltD.CommandType = CommandType.StoredProcedure;
                cmdAltD.CommandTimeout = m_DB.ConnectionTimeout;
                cmdAltD.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = dgAltD.Cells["ID"].Value;
                cmdAltD.Parameters["@id"].Direction = ParameterDirection.Input;
                cmdAltD.ExecuteNonQuery();

                dgvAltPName.Rows.Remove(dgAltD);
            }
            else
            {
                MessageBox.Show("Please make sure a row in the Alternate Product Name grid is selected before trying to delete and entry.", "Missing Grid Selection...");
            }            
        }

        /// <summary>
        /// Same state rule as the index-changed handlers, so a value change that does not move the
        /// index still marks the record as edited.
        /// </summary>
        private void cboNSChrgCode_SelectedValueChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;

            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }
        private void cboKNSChrgCode_SelectedValueChanged(object sender, EventArgs e)
        {
            if (m_KState == FormState.CodeState)
                return;

            if (m_KState == FormState.NavState)
            {
                m_KState = FormState.EditState;
                SetKState(m_KState);
            }
        }

        #endregion
        #region Excel Expor Methods...

        /// <summary>
        /// Builds a one-sheet workbook named "Data" in a visible Excel instance and fills it with
        /// GetProductExcel's rows for Program.BusID.
        /// </summary>
        private void ExpToExcel()
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                SqlDataAdapter  sqlDA;
                SqlCommand      cmdSQL   = new SqlCommand();
                DataTable dtData   = new DataTable();
                DataTable dtOutput = new DataTable();                             
                Microsoft.Office.Interop.Excel.Application appExcel = new Microsoft.Office.Interop.Excel.Application();
                Microsoft.Office.Interop.Excel.Workbook     wbExcel;
                Microsoft.Office.Interop.Excel.Worksheet    wsExcel;
                int                                         iSheets = 0;

                appExcel.Visible      = true;
                // SheetsInNewWorkbook is an Excel application setting, so the current value is
                // saved, set to 1 for the Add, and put back right after.
                iSheets               = appExcel.SheetsInNewWorkbook;
                appExcel.SheetsInNewWorkbook = 1;
                wbExcel               = appExcel.Workbooks.Add(Type.Missing);
                appExcel.SheetsInNewWorkbook = iSheets;
                // Excel's worksheet collection is 1-based, so index 1 is the only sheet.
                wsExcel               = (Microsoft.Office.Interop.Excel.Worksheet)wbExcel.Worksheets[1];
                wsExcel.Name          = "Data";

                cmdSQL.CommandText    = "[dbo].[GetProductExcel]";
                // This command uses m_DB.CommandTimeout, where the other procedures in this file
                // use ConnectionTimeout.
                cmdSQL.CommandTimeout = m_DB.CommandTimeout;
                cmdSQL.CommandType    = CommandType.StoredProcedure;
                cmdSQL.Connection     = m_DB.GetConnection();

                cmdSQL.Parameters.Add("@BusID", SqlDbType.Int).Value     = Program.BusID;
                cmdSQL.Parameters["@BusID"].Direction                 = ParameterDirection.Input;                
                sqlDA                 = new SqlDataAdapter(cmdSQL);
                sqlDA.Fill(dtData);
                cmdSQL.Connection.Close();
                // The fetched table and the sheet are passed to Program.ExportToExcel, which
                // writes the data into the sheet.
                Program.ExportToExcel(ref dtData, ref wsExcel);
                cmdSQL.Connection.Close();
                // Only the reference is dropped. Excel was made visible, so it stays open for the
                // user with the new workbook.
                appExcel = null;
                Cursor = Cursors.Default;
            }
            catch (Exception exc)
            {
                // The wait cursor is reset on failure as well as on success.
                Cursor = Cursors.Default;
                MessageBox.Show(exc.Message, "Error In ExpToExcel Function...");
            }
        }

        #endregion

        private void tsbExp2Excel_Click(object sender, EventArgs e)
        {
            try
            {
                // ExpToExcel reports its own errors, so this catch only sees failures that escape
                // it.
                ExpToExcel();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error Exporting Prices to Excel...");
            }
        }

        #region Assembly Events...

        /// <summary>
        /// Blanks the assembly fields for a new entry. The tab is held in CodeState while fields
        /// reset, then moved to AddState and shown through SetAState.
        /// </summary>
        private void tsbANew_Click(object sender, EventArgs e)
        {
            m_AState = FormState.CodeState;

            // A plant is filled in only when none is selected and the list has entries, so an
            // existing plant choice is kept.
            if (cboPlant.SelectedIndex == -1 && cboPlant.Items.Count > 0)
                cboPlant.SelectedIndex = 0;

            txtAPCode.Text     = "";
            txtAUPC.Text       = "";
            txtAName.Text      = "";
            txtADesc.Text      = "";
            // The category combos go to their first entry, which needs each combo to hold at least
            // one item.
            cboACat1.SelectedIndex = 0;
            cboACat2.SelectedIndex = 0;
            cboACat3.SelectedIndex = 0;
            txtANSCode.Text    = "";
            cboANSChrgCode.SelectedIndex = -1;
            m_dtAssemProds.Rows.Clear();
            // The component table is emptied and left with no pending changes, so the new assembly
            // starts with an empty, unchanged list.
            m_dtAssemProds.AcceptChanges();
            m_AState = FormState.AddState;
            SetAState(m_AState);
        }
        /// <summary>
        /// Goes to the first assembly. First and Prev are disabled, and Next and Last stay enabled
        /// whenever the list has any items.
        /// </summary>
        private void tsbAFirst_Click(object sender, EventArgs e)
        {
            if (lstAssemblyCode.Items.Count > 0)
                lstAssemblyCode.SelectedIndex = 0;

            tsbAFirst.Enabled = false;
            tsbAPrev.Enabled  = false;
            tsbANext.Enabled  = lstAssemblyCode.Items.Count > 0;
            tsbALast.Enabled  = lstAssemblyCode.Items.Count > 0;
        }
        private void tsbAPrev_Click(object sender, EventArgs e)
        {
            // Steps back one row when not already at the top. First and Prev stay enabled only
            // while there is a row above, for example at index 1 after stepping back from 2.
            if (lstAssemblyCode.SelectedIndex > 0)
                lstAssemblyCode.SelectedIndex = lstAssemblyCode.SelectedIndex - 1;

            tsbAFirst.Enabled = (lstAssemblyCode.SelectedIndex > 0);
            tsbAPrev.Enabled = (lstAssemblyCode.SelectedIndex > 0);
            tsbANext.Enabled = (lstAssemblyCode.Items.Count > 0);
            tsbALast.Enabled = (lstAssemblyCode.Items.Count > 0);
        }
        private void tsbANext_Click(object sender, EventArgs e)
        {
            // Steps forward one row. Next and Last turn off at the end. Example: 4 assemblies, at
            // index 2: stepping gives 3, and 3 < 3 is false, so both disable.
            if (lstAssemblyCode.SelectedIndex < lstAssemblyCode.Items.Count - 1)
                lstAssemblyCode.SelectedIndex = lstAssemblyCode.SelectedIndex + 1;

            tsbAFirst.Enabled = (lstAssemblyCode.Items.Count > 0);
            tsbAPrev.Enabled = (lstAssemblyCode.Items.Count > 0);
            tsbANext.Enabled = (lstAssemblyCode.SelectedIndex < lstAssemblyCode.Items.Count - 1);
            tsbALast.Enabled = (lstAssemblyCode.SelectedIndex < lstAssemblyCode.Items.Count - 1);

        }
        private void tsbALast_Click(object sender, EventArgs e)
        {
            // Jumps to the last row only when the list has more than one item. With one item the
            // selection stays where it is, but Next and Last are still disabled.
            if (lstAssemblyCode.Items.Count > 1)
                lstAssemblyCode.SelectedIndex = lstAssemblyCode.Items.Count - 1;

            tsbAFirst.Enabled = (lstAssemblyCode.Items.Count > 0);
            tsbAPrev.Enabled  = (lstAssemblyCode.Items.Count > 0);
            tsbANext.Enabled  = false;
            tsbALast.Enabled  = false;

        }
        #endregion
    }
}
