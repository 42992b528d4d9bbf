/*
 * Handles the two product-component grids on the product form: the item grid (dgvItmProds) and the
 * assembly grid (dgvAsemItm), along with the list selections that load a product into each.
 * Picking a code in lstItemCodes or lstAssemblyCode runs GetProdByID and fills the edit controls.
 * If a product row comes back, it refills the shared component DataTable and rebinds the grid, and
 * in every case it then loads the price list. Each side keeps its own state field, m_IState for
 * items and m_AState for assemblies. Handlers set that field to CodeState before writing cells
 * themselves, so the CellValueChanged handlers return early, and move it from NavState to
 * EditState through SetIState or SetAState when the user changes something. Each row carries an
 * EditState cell: 2 means new and 1 means changed. Deleted rows are queued by ID in
 * m_dtDelItemProds or m_dtDelAssemProds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Linq;

namespace VelroVo.Forms
{
    public partial class frmProd
    {
        #region Events Section
        /// <summary>
        /// Reacts to cell edits in the item component grid. It returns at once in CodeState because
        /// the form's own cell writes, made under that state, raise this event again and must not
        /// be treated as user edits.
        /// </summary>
        private void dgvItmProds_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_IState == FormState.CodeState)
                return;

            // iEditState takes the row's flag. It is 2 when the EditState cell is empty, the
            // cell's int when Program.ToInt reads it as nonzero, and 0 otherwise.
            int iEditState = 0;
            if (e.RowIndex > -1)
            {
                // An empty EditState cell is taken as a new row. When the form is still in
                // NavState, 2 is written into the cell under CodeState so the write does not
                // re-enter this handler, and the form then switches to EditState and enables its
                // buttons.
                if (dgvItmProds.Rows[e.RowIndex].Cells["EditState"].Value.ToString().Length == 0)
                {
                   iEditState = 2;

                    if (m_IState == FormState.NavState)
                    {
                        m_IState = FormState.CodeState;
                        // Set to New Record
                        dgvItmProds.Rows[e.RowIndex].Cells["EditState"].Value = 2;
                        // Set to Edit State
                        m_IState = FormState.EditState;
                        // Enable buttons
                        SetIState(m_IState);
                    }
                }
                else if (Program.ToInt(dgvItmProds.Rows[e.RowIndex].Cells["EditState"].Value.ToString()) != 0)
                    iEditState = (int)dgvItmProds.Rows[e.RowIndex].Cells["EditState"].Value;

                // temp holds the state before the column-specific work, so the Qty branch can tell
                // whether the edit started from NavState and otherwise put the state back.
                frmProd.FormState temp = m_IState;
                // Column 1 is the product ID and column 3 the quantity. Edits in any other column
                // get only the flag handling above.
                switch (e.ColumnIndex)
                {
                    case 1: // ID column, change product
                        // For rows flagged 0 or 1, the row's ProdID is kept in m_IProdItmGuid. A
                        // row still at 0 is promoted to 1 so it counts as changed.
                        if (iEditState == 0 || iEditState == 1)
                        {
                            // If iEditState = 0 - It's new, If iEditState = 1 - We are occupied
                            m_IProdItmGuid = (Guid)dgvItmProds.Rows[e.RowIndex].Cells["ProdID"].Value;
    
                            if (iEditState == 0)
                            {
                                // set it to occupied
                                m_IState = FormState.CodeState;
                                // The flag write happens under CodeState so it does not fire this
                                // handler again. EditState is set afterwards and SetIState
                                // refreshes the buttons.
                                dgvItmProds.Rows[e.RowIndex].Cells["EditState"].Value = 1;
                                m_IState = FormState.EditState;
                                SetIState(m_IState);
                            }
                        }
                        else
                        {
                            // For new rows (flag 2), the ID cell's value is copied into PName
                            // unless its text equals the empty Guid's string form.
                            if (dgvItmProds[e.ColumnIndex, e.RowIndex].Value.ToString() != "00000000-0000-0000-0000-000000000000")
                            {
                                // They changed product, propogate it to all fields
                                frmProd.FormState iDoNotUWant = m_IState;
   
                                // CodeState keeps the PName write from re-entering this handler.
                                // iDoNotUWant then puts the previous state back without calling
                                // SetIState, so the buttons stay as they were.
                                m_IState = FormState.CodeState;
 
                                dgvItmProds.Rows[e.RowIndex].Cells["PName"].Value = dgvItmProds[e.ColumnIndex, e.RowIndex].Value;

                                m_IState = iDoNotUWant;
                                
                            }
                        }
                        break;
                    // A Qty change on a row flagged 0 marks it 1. Rows already flagged 1 or 2 keep
                    // their flag.
                    case 3:    // Qty column, update EditState
                        if (Program.ToInt(dgvItmProds.Rows[e.RowIndex].Cells["EditState"].Value.ToString()) == 0)
                        {
                            // Flag row as updated
                            m_IState = FormState.CodeState;
                            dgvItmProds.Rows[e.RowIndex].Cells["EditState"].Value = 1;
                            // Example: while browsing, the user changes the Qty of a loaded row.
                            // temp is NavState, the flag goes from 0 to 1, and the form enters
                            // EditState with buttons enabled. If the form was already in
                            // EditState, the flag still becomes 1 and the state is simply
                            // restored.
                            if (temp == FormState.NavState)
                            {
                                m_IState = FormState.EditState;
                                SetIState(m_IState);
                            }
                            else
                                m_IState = temp; // Restore state
                        }
                        break;
                }// switch (e.ColumnIndex)
            }// if (e.RowIndex > -1)
        }// private void dgvItmProds_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        /// <summary>
        /// e.Row is the blank row the grid adds once the user starts a record, so the row being
        /// filled in sits one index above it. Example: with rows 0–2 present, the user types into
        /// the placeholder at index 3, the grid adds a new placeholder at 4, row becomes 3, and
        /// Sort is set to 4.
        /// </summary>
        private void dgvItmProds_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            int row = e.Row.Index - 1;   // Get correct row index
            // Initialize Row values
            dgvItmProds.Rows[row].Cells["ID"].Value = Guid.NewGuid();
            // New rows get a fresh ID, a quantity of 1, and a Sort one higher than their own
            // index.
            dgvItmProds.Rows[row].Cells["Qty"].Value = 1;
            dgvItmProds.Rows[row].Cells["Sort"].Value = e.Row.Index;

            // Set new record flag
            dgvItmProds.Rows[row].Cells["EditState"].Value = 2; 

            // The form only moves to EditState when it was in NavState. CodeState and EditState
            // are left untouched.
            if (m_IState == FormState.NavState)
            {
                // Set to Edit State
                m_IState = FormState.EditState;
                // Enable buttons
                SetIState(m_IState);
            }
        }
        /// <summary>
        /// Queues the row's ID in m_dtDelItemProds before the grid removes the row, because the row
        /// and its ID are gone once deletion finishes. The event is not cancelled, so the row is
        /// always removed. The ID cell must hold a Guid for the cast.
        /// </summary>
        private void dgvItmProds_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Save item in delete table so we can delete it on the save
            DataRow dr = m_dtDelItemProds.NewRow();
            // A new row (flag 2) that is deleted is queued here like any loaded row.
            dr["ItemID"] = (Guid)e.Row.Cells["ID"].Value;
            m_dtDelItemProds.Rows.Add( dr );

            if (m_IState == FormState.NavState)
            {
                // Set to Edit State
                m_IState = FormState.EditState;
                // Enable buttons
                SetIState(m_IState);
            }
        }
        #endregion

        #region Item Selection Grid Section 
        /// <summary>
        /// Loads the item chosen in lstItemCodes. It only runs in NavState, so selection changes
        /// during an edit do not discard it. CodeState is held for the whole load so the control
        /// and grid events it triggers are ignored by the grid handler.
        /// </summary>
        private void lstItemCodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_IState != FormState.NavState)
                return;

            m_IState = FormState.CodeState;

            // SelectedIndex -1 means nothing is selected, and then nothing is loaded.
            if (lstItemCodes.SelectedIndex > -1)
            {
                try
                {
                    // SelectedValue must cast to Guid. Any other value makes the handler return
                    // without loading.
                    m_ItemGuid = (Guid)lstItemCodes.SelectedValue;
                    txtID.Text = m_ItemGuid.ToString();                        
                }
                catch
                {
                    return;
                }

                // Three stored procedure calls run in this order: GetProdByID with the business
                // chosen in cboBus, then GetItemProducts only when a product row came back, then
                // GetProdPriceListByProdID in every case. Any exception shows a message box titled
                // with the item context.
                try
                {
                    // First go get the product
                    SqlCommand cmd = new SqlCommand("[dbo].[GetProdByID]", m_DB.GetConnection()) { CommandType = CommandType.StoredProcedure, CommandTimeout = m_DB.ConnectionTimeout };
                    cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                    cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_ItemGuid;
                    cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
  
                    SqlDataAdapter sda = new SqlDataAdapter(cmd);
                    DataTable dtTemp = new DataTable();
                    // SqlDataAdapter.Fill opens the command's connection if it is closed and
                    // returns it to its prior state afterwards.
                    sda.Fill(dtTemp);

                    // Was there something in the result set?
                    if (dtTemp.Rows.Count > 0)
                    {
                        // Load Item
                        // PLCD is item.Code
                        txtItmCode.Text = dtTemp.Rows[0]["PCode"].ToString();
                        // UPC is item.SCAN
                        txtIUPC.Text = dtTemp.Rows[0]["UPC"].ToString();
                        // PLONG is item.Label
                        txtIName.Text = dtTemp.Rows[0]["PName"].ToString();
                        // PDESC is item.Descrip
                        txtIDesc.Text = dtTemp.Rows[0]["Description"].ToString();
                        // PLANT is item.Plant
                        if (Program.IsNumeric(dtTemp.Rows[0]["PlantID"]) == true)
                            cboPlant.SelectedValue = (int)dtTemp.Rows[0]["PlantID"];// item.Plant
                        else
                            cboPlant.SelectedIndex = -1;
                        // TYPE is item.Type
                        if (Program.IsNumeric(dtTemp.Rows[0]["ProdType"]) == true)
                            cboIProdType.SelectedValue = (int)dtTemp.Rows[0]["ProdType"]; // item.Type
                        else
                            cboIProdType.SelectedIndex = -1;
                        // Tariff
                        if (Program.IsNumeric(dtTemp.Rows[0]["Tariff"]) == true)
                            cboITariff.SelectedValue = (int)dtTemp.Rows[0]["Tariff"]; // item.Tariff
                        else
                            cboITariff.SelectedIndex = -1;
                        // OptionGrpID is item.OptionGrp
                        if (Program.IsNumeric(dtTemp.Rows[0]["ProdCat1"]) == true)
                            cboICat1.SelectedValue = (int)dtTemp.Rows[0]["ProdCat1"]; // item.OptionGrp
                        else
                            cboICat1.SelectedIndex = -1;
                        // OptionValID is item.OptionVal
                        if (Program.IsNumeric(dtTemp.Rows[0]["ProdCat2"]) == true)
                            cboICat2.SelectedValue = (int)dtTemp.Rows[0]["ProdCat2"]; // item.OptionVal
                        else
                            cboICat2.SelectedIndex = -1;
                            // ProdCat3 is item.Cat3
                        if (Program.IsNumeric(dtTemp.Rows[0]["ProdCat3"]) == true)
                            cboICat3.SelectedValue = (int)dtTemp.Rows[0]["ProdCat3"]; // item.Cat3
                        else
                            cboICat3.SelectedIndex = -1;
                        // CustomsValue is itm.CustVal
                        decimal d = Program.ToDecimal(dtTemp.Rows[0]["CustomsValue"]);
                        // Lookup columns set their combo's SelectedValue only when
                        // Program.IsNumeric accepts the value, and otherwise clear the selection.
                        // Customs value is shown with two decimals, for example 12.5 becomes
                        // "12.50".
                        txtICustVal.Text = d.ToString("0.00");
                        // OriginCountry
                        if (Program.IsNumeric(dtTemp.Rows[0]["OriginCountry"]) == true)
                            cboICtryOrig.SelectedValue = (int)dtTemp.Rows[0]["OriginCountry"];
                        else
                            cboICtryOrig.SelectedIndex = -1;

                        // SLEN is item.DimSlen, SWID is item.DimSwid, SHGT is item.DimSHeight, SWGT is item.DimSWgt
                        updILen.Value = Program.ToInt(dtTemp.Rows[0]["Length"].ToString());
                        // Like Length above, each dimension goes through Program.ToInt into a
                        // NumericUpDown. A value outside the control's Minimum..Maximum throws,
                        // and the throw ends the load in the catch below.
                        updIWidth.Value = Program.ToInt(dtTemp.Rows[0]["Width"].ToString());
                        updIHeight.Value = Program.ToInt(dtTemp.Rows[0]["Height"].ToString());
                        updIWeight.Value = Program.ToInt(dtTemp.Rows[0]["Weight"].ToString());
                        // DBNull converts to an empty string, so a missing NS_ID clears the box.
                        // After this step, m_ItemGuid is reread from the row's ID and
                        // m_ItemDimGuid from PD_ID, falling back to the empty Guid.
                        if (dtTemp.Rows[0]["NS_ID"].ToString().Length > 0)
                            txtINSCode.Text = dtTemp.Rows[0]["NS_ID"].ToString();
                        else
                            txtINSCode.Text = "";
                        // For Charge Codes...
                        if (dtTemp.Rows[0]["ChargeCodeID"].ToString().Length > 0)
                            cboINSChrgCode.SelectedValue = (int)dtTemp.Rows[0]["ChargeCodeID"];
                        else
                            cboINSChrgCode.SelectedValue = -1;

                        // ID is item.ID
                        if (dtTemp.Rows[0]["ID"].ToString().Length > 0)
                            m_ItemGuid = (Guid)dtTemp.Rows[0]["ID"];
                        // DI_ID is item.DimID
                        if (dtTemp.Rows[0]["PD_ID"].ToString().Length > 0)
                            m_ItemDimGuid = (Guid)dtTemp.Rows[0]["PD_ID"];
                        else
                            m_ItemDimGuid = new Guid("00000000-0000-0000-0000-000000000000");

                        // Now get the item components
                        cmd = new SqlCommand("[dbo].[GetItemProducts]", m_DB.GetConnection()) { CommandType = CommandType.StoredProcedure, CommandTimeout = m_DB.ConnectionTimeout };
                        // The component query uses m_ItemGuid as just reread from the product row.
                        cmd.Parameters.Add("@prod_guid", SqlDbType.UniqueIdentifier).Value = m_ItemGuid;
                        cmd.Parameters["@prod_guid"].Direction = ParameterDirection.Input;
                        sda = new SqlDataAdapter(cmd);
                        // DataTable should be fresh each time
                        dgvItmProds.DataSource = null;  // Unbound while refilled: Mono's grid loses rows a bound table gets after Clear.
                        // The existing table object is cleared and refilled rather than replaced,
                        // so anything holding m_dtItmProds sees the new rows. Without Clear, Fill
                        // would add the new item's rows to the previous item's rows.
                        m_dtItmProds.Rows.Clear();
                        // DataSource was set to null above, so the check below always rebinds the
                        // grid to the refilled table.
                        sda.Fill(m_dtItmProds);
    
                        // tsbITurnIntoProd is shown only when the item has no component rows.
                        if (m_dtItmProds.Rows.Count == 0)
                            tspItem.Items["tsbITurnIntoProd"].Visible =true;
                        else
                            tspItem.Items["tsbITurnIntoProd"].Visible = false;

                        // Finally Bind it all
                        // If we have valid data inside table, but the data grid is bound, don't bind again
                        if (dgvItmProds.DataSource != m_dtItmProds)
                            dgvItmProds.DataSource = m_dtItmProds;
                    }

                    // The price list is fetched even when GetProdByID returned nothing, using the
                    // Guid taken from the list. Unlike the component table, a new DataTable is
                    // created each time and bound in place of the old one.
                    cmd = new SqlCommand("[dbo].[GetProdPriceListByProdID]", m_DB.GetConnection()) { CommandType = CommandType.StoredProcedure, CommandTimeout = m_DB.ConnectionTimeout };
                    cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_ItemGuid;
                    cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;

                    sda = new SqlDataAdapter(cmd);
                    m_dtItmPrice = new DataTable();
                    sda.Fill(m_dtItmPrice);
                    dgvItmPrice.DataSource = m_dtItmPrice;

                    sda = null;
                    cmd = null;

                    // Returning to NavState ends CodeState, so user edits reach the grid handlers
                    // again, and SetIState sets the buttons for browsing.
                    m_IState = FormState.NavState; // restore for user save property
 
                    SetIState(m_IState);
                }
                catch (Exception ex)
                { MessageBox.Show(ex.Message, "Error Retrieving Product Data..."); }
            }
        }
        #endregion

        #region	DataError Handeling
        /// <summary>
        /// Shows only the error context flags, not the exception. Because a handler is attached,
        /// the grid shows no dialog of its own, and it does not rethrow while ThrowException stays
        /// false.
        /// </summary>
        private void dgvKit_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Context.ToString());
        }
        /// <summary>
        /// Shows the full exception text, including its stack trace.
        /// </summary>
        private void dgvItmProds_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.ToString());
        }
        #endregion
        #region Assembly Routines
        /// <summary>
        /// Assembly counterpart of the item loader. It works on m_AState, m_AssemGuid,
        /// GetKitProducts, m_dtAssemProds and m_dtAssemPrice, and ends with SetAState. It loads no
        /// type, tariff, customs or dimension fields, but shares cboPlant and txtID with the item
        /// side.
        /// </summary>
        private void lstAssemblyCode_SelectedIndexChanged(object sender, EventArgs e)
        { 
            if (m_AState != FormState.NavState)
                return;

            m_AState = FormState.CodeState;

            if (lstAssemblyCode.SelectedIndex > -1)
            {
                try {
                    // Same rule as the item side: a SelectedValue that is not a Guid ends the
                    // handler without loading.
                    m_AssemGuid = (Guid)lstAssemblyCode.SelectedValue;
                    txtID.Text = m_AssemGuid.ToString();
                }
                catch {
                    return;
                }

                try
                {
                    // First go get the product
                    SqlCommand cmd = new SqlCommand("[dbo].[GetProdByID]", m_DB.GetConnection()) { CommandType = CommandType.StoredProcedure, CommandTimeout = m_DB.ConnectionTimeout };
                    // @bus_id comes from cboBus, as in the item loader.
                    cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                    cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_AssemGuid;
                    cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
  
                    SqlDataAdapter sda = new SqlDataAdapter(cmd);
                    DataTable dtTemp = new DataTable();
                    // The same three-step order applies: product row first, kit components only
                    // when the row exists, then the price list.
                    sda.Fill(dtTemp);
  
                    // Was there something in the result set?
                    if (dtTemp.Rows.Count > 0)
                    {
                        // Load Item
                        // PLCD is item.Code
                        txtAPCode.Text = dtTemp.Rows[0]["PCode"].ToString();
                        // UPC is item.SCAN
                        txtAUPC.Text = dtTemp.Rows[0]["UPC"].ToString();
                        // PLONG is item.Label
                        txtAName.Text = dtTemp.Rows[0]["PName"].ToString();
                        // PDESC is item.Descrip
                        txtADesc.Text = dtTemp.Rows[0]["Description"].ToString();
                        // PLANT is item.Plant
                        if (Program.IsNumeric(dtTemp.Rows[0]["PlantID"]) == true)
                            cboPlant.SelectedValue = (int)dtTemp.Rows[0]["PlantID"];// item.Plant
                        else
                            cboPlant.SelectedIndex = -1;
                        // OptionGrpID is item.OptionGrp
                        if (Program.IsNumeric(dtTemp.Rows[0]["ProdCat1"]) == true)
                            cboACat1.SelectedValue = (int)dtTemp.Rows[0]["ProdCat1"]; // item.OptionGrp
                        else
                            cboACat1.SelectedIndex = -1;
                        // OptionValID is item.OptionVal
                        if (Program.IsNumeric(dtTemp.Rows[0]["ProdCat2"]) == true)
                            cboACat2.SelectedValue = (int)dtTemp.Rows[0]["ProdCat2"]; // item.OptionVal
                        else
                            cboACat2.SelectedIndex = -1;
                        // ProdCat3 is item.Cat3
                        if (Program.IsNumeric(dtTemp.Rows[0]["ProdCat3"]) == true)
                            cboACat3.SelectedValue = (int)dtTemp.Rows[0]["ProdCat3"]; // item.Cat3
                        else
                            cboACat3.SelectedIndex = -1;
                        // An NS_ID or ChargeCodeID that converts to an empty string clears its
                        // control. m_AssemGuid is then replaced by the row's ID only when the two
                        // differ.
                        if (dtTemp.Rows[0]["NS_ID"].ToString().Length > 0)
                            txtANSCode.Text = dtTemp.Rows[0]["NS_ID"].ToString();
                        else
                            txtANSCode.Text = "";
                        // For Charge Codes...
                        if (dtTemp.Rows[0]["ChargeCodeID"].ToString().Length > 0)
                            cboANSChrgCode.SelectedValue = (int)dtTemp.Rows[0]["ChargeCodeID"];
                        else
                            cboANSChrgCode.SelectedValue = -1;
                        // ID is item.ID
                        if ((dtTemp.Rows[0]["ID"].ToString().Length > 0) && (m_AssemGuid != (Guid)dtTemp.Rows[0]["ID"]))
                            m_AssemGuid = (Guid)dtTemp.Rows[0]["ID"];

                        // Now get the associated components
                        cmd = new SqlCommand("[dbo].[GetKitProducts]", m_DB.GetConnection()) { CommandType = CommandType.StoredProcedure, CommandTimeout = m_DB.ConnectionTimeout };
                        // The kit components are fetched for m_AssemGuid as it stands after that
                        // check.
                        cmd.Parameters.Add("@prod_guid", SqlDbType.UniqueIdentifier).Value = m_AssemGuid;
                        cmd.Parameters["@prod_guid"].Direction = ParameterDirection.Input;
                        sda = new SqlDataAdapter(cmd);
                        // DataTable should be fresh each time
                        dgvAsemItm.DataSource = null;  // Unbound while refilled: Mono's grid loses rows a bound table gets after Clear.
                        // The assembly table is cleared and refilled in place for the same reason
                        // as the item table, and the unbinding above means the grid is always
                        // rebound.
                        m_dtAssemProds.Rows.Clear();
                        sda.Fill(m_dtAssemProds);
    
                        // Finally Bind it all
                        // If we have valid data inside table, but the data grid is bound, don't bind again
                        if (dgvAsemItm.DataSource != m_dtAssemProds)
                            dgvAsemItm.DataSource = m_dtAssemProds;
                    }

                    // As on the item side, the price list loads even without a product row and is
                    // bound as a new DataTable.
                    cmd = new SqlCommand("[dbo].[GetProdPriceListByProdID]", m_DB.GetConnection()) { CommandType = CommandType.StoredProcedure, CommandTimeout = m_DB.ConnectionTimeout };
                    cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_AssemGuid;
                    cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;

                    sda = new SqlDataAdapter(cmd);
                    m_dtAssemPrice = new DataTable();
                    sda.Fill(m_dtAssemPrice);
                    dgvAssemPrice.DataSource = m_dtAssemPrice;

                    sda = null;
                    cmd = null;

                    // Leaving CodeState lets the assembly grid handlers react to user edits again.
                    m_AState = FormState.NavState; // restore for user save property
 
                    SetAState(m_AState);
                }
                catch (Exception ex)
                { MessageBox.Show(ex.Message, "Error Retrieving Assembly Product Data..."); }
            }
        }
        /// <summary>
        /// Reacts to edits in the assembly grid, using m_AState the same way the item handler uses
        /// m_IState. The columns here are 0 for ID, 1 for name, 3 for quantity and 4 for sort.
        /// </summary>
        private void dgvAsemItm_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_AState == FormState.CodeState)
                return;

            int iEditState = 0;
            if (e.RowIndex > -1)
            {
                // An empty EditState cell counts as a new row. From NavState, the flag 2 is
                // written under CodeState and the form enters EditState.
                if (dgvAsemItm.Rows[e.RowIndex].Cells["EditState"].Value.ToString().Length == 0)
                {
                    iEditState = 2;
                    if (m_AState == FormState.NavState)
                    {
                        m_AState = FormState.CodeState;
                        // Set to New Record
                        dgvAsemItm.Rows[e.RowIndex].Cells["EditState"].Value = 2;
                        // Set to Edit State
                        m_AState = FormState.EditState;
                        // Enable buttons
                        SetAState(m_AState);
                    }
                }
                else if (Program.ToInt(dgvAsemItm.Rows[e.RowIndex].Cells["EditState"].Value.ToString()) != 0)
                    iEditState = (int)dgvAsemItm.Rows[e.RowIndex].Cells["EditState"].Value;

                // ok holds the state before the column-specific work, for the Qty and Sort
                // branches to test and restore.
                frmProd.FormState ok = m_AState;
                // Some columns have special processing
                switch (e.ColumnIndex)
                {
                    // Product ID Code
                    case 0:
                        // For rows flagged 0 or 1, m_AProdItmGuid takes the row's PI_ID and a 0
                        // flag is promoted to 1. The product in the row's ID cell is then looked
                        // up to refresh its name, dimension ID and dimensions.
                        if (iEditState == 0 || iEditState == 1)
                        {
                            // If iEditState = 0 - It's new, If iEditState = 1 - We are occupied
                            m_AProdItmGuid = (Guid)dgvAsemItm.Rows[e.RowIndex].Cells["PI_ID"].Value;
    
                            if (iEditState == 0)
                            {
                                // Set it to occupied.
                                m_AState = FormState.CodeState;
                                dgvAsemItm.Rows[e.RowIndex].Cells["EditState"].Value = 1;
                                m_AState = FormState.EditState;
                                SetAState(m_AState);
                            }

                            SqlCommand cmd = new SqlCommand("dbo.GetProdByID", m_DB.GetConnection()) { CommandType = CommandType.StoredProcedure, CommandTimeout = m_DB.CommandTimeout };
                            cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                            cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = (Guid)dgvAsemItm.Rows[e.RowIndex].Cells["ID"].Value;
                            cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                            SqlDataAdapter sda = new SqlDataAdapter(cmd);
                            DataTable dtTemp = new DataTable();
                            sda.Fill(dtTemp);
                            // The connection is closed explicitly once the lookup table is filled.
                            cmd.Connection.Close();

                            if (dtTemp.Rows.Count > 0)
                            {
                                // Cell writes here run under CodeState so they do not re-enter
                                // this handler. Afterwards the state is set to EditState whatever
                                // it was before, without calling SetAState.
                                m_AState = FormState.CodeState;
                                // Update name
                                dgvAsemItm.Rows[e.RowIndex].Cells["PName"].Value = dgvAsemItm.Rows[e.RowIndex].Cells["ID"].Value;
                                // Set item's dimension ID
                                if ((dtTemp.Rows[0]["PD_ID"] != null) && (dtTemp.Rows[0]["PD_ID"].ToString().Length > 0))
                                    dgvAsemItm.Rows[e.RowIndex].Cells["PD_ID"].Value = (Guid)dtTemp.Rows[0]["PD_ID"];
                                else
                                    dgvAsemItm.Rows[e.RowIndex].Cells["PD_ID"].Value = Guid.NewGuid();

                                // Update dimensions
                                dgvAsemItm.Rows[e.RowIndex].Cells["Length"].Value = Program.ToDecimal(dtTemp.Rows[0]["Length"]).ToString("0.##");
                                // Dimensions are written as text with up to two decimals and no
                                // trailing zeros: 12.50 becomes "12.5" and 3.00 becomes "3". When
                                // the product has no PD_ID, a new Guid is written in its place.
                                dgvAsemItm.Rows[e.RowIndex].Cells["Width"].Value = Program.ToDecimal(dtTemp.Rows[0]["Width"]).ToString("0.##");
                                dgvAsemItm.Rows[e.RowIndex].Cells["Height"].Value = Program.ToDecimal(dtTemp.Rows[0]["Height"]).ToString("0.##");
                                dgvAsemItm.Rows[e.RowIndex].Cells["Weight"].Value = Program.ToDecimal(dtTemp.Rows[0]["Weight"]).ToString("0.##");

                                m_AState = FormState.EditState;
                            }
                        }
                        // New Row's ID changed
                        else
                        {
                            // Pending window messages are processed before the cell is read, and
                            // they can raise other grid events in the meantime. A null cell value
                            // ends the handler.
                            Application.DoEvents();
                            if (dgvAsemItm[e.ColumnIndex, e.RowIndex].Value == null)
                                return;

                            // For new rows (flag 2), a non-empty ID cell, cast to Guid, drives the
                            // same lookup as above.
                            if (dgvAsemItm[e.ColumnIndex, e.RowIndex].Value.ToString().Length > 0)
                            {
                                // Go grab item name, theoretically, this field will never be readonly
                                SqlCommand cmd = new SqlCommand("dbo.GetProdByID", m_DB.GetConnection()) { CommandType = CommandType.StoredProcedure, CommandTimeout = m_DB.CommandTimeout };
                                cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                                cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                                cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = (Guid)dgvAsemItm[e.ColumnIndex, e.RowIndex].Value;
                                cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
                                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                                DataTable dtTemp = new DataTable();
                                sda.Fill(dtTemp);
                                cmd.Connection.Close();

                                if (dtTemp.Rows.Count > 0)
                                {
                                    // iDoNotUWant holds the current state so it can be restored
                                    // after the CodeState writes, unlike the 0/1 branch, which
                                    // forces EditState.
                                    frmProd.FormState iDoNotUWant = m_AState;
   
                                    m_AState = FormState.CodeState;
                                    // Update name
                                    dgvAsemItm.Rows[e.RowIndex].Cells["PName"].Value = (Guid)dgvAsemItm.Rows[e.RowIndex].Cells["ID"].Value;
                                    // Set item's dimension ID
                                    if ((dtTemp.Rows[0]["PD_ID"] != null) && (dtTemp.Rows[0]["PD_ID"].ToString().Length > 0))
                                        dgvAsemItm.Rows[e.RowIndex].Cells["PD_ID"].Value = (Guid)dtTemp.Rows[0]["PD_ID"];
                                    else
                                        dgvAsemItm.Rows[e.RowIndex].Cells["PD_ID"].Value = Guid.NewGuid();

                                    // Update dimensions
                                    dgvAsemItm.Rows[e.RowIndex].Cells["Length"].Value = Program.ToDecimal(dtTemp.Rows[0]["Length"]).ToString("0.##");
                                    dgvAsemItm.Rows[e.RowIndex].Cells["Width"].Value = Program.ToDecimal(dtTemp.Rows[0]["Width"]).ToString("0.##");
                                    dgvAsemItm.Rows[e.RowIndex].Cells["Height"].Value = Program.ToDecimal(dtTemp.Rows[0]["Height"]).ToString("0.##");
                                    dgvAsemItm.Rows[e.RowIndex].Cells["Weight"].Value = Program.ToDecimal(dtTemp.Rows[0]["Weight"]).ToString("0.##");

                                    m_AState = iDoNotUWant;
                                }
                            }
                        }
                        break;
                    case 1: // Product ID Name
                        // Picking a name copies the PName value, which must be a Guid, into ID.
                        // That write is not under CodeState, so it raises this handler again for
                        // the ID cell. From NavState, the form moves to EditState without calling
                        // SetAState.
                        dgvAsemItm.Rows[e.RowIndex].Cells["ID"].Value = (Guid)dgvAsemItm.Rows[e.RowIndex].Cells["PName"].Value;
                        if (m_AState == FormState.NavState)
                            m_AState = FormState.EditState;
                        break;
                    case 3:    // Qty
                        // A Qty change on a row flagged 0 marks it 1. From NavState, the form
                        // enters EditState with buttons enabled, and otherwise ok is restored.
                        if (Program.ToInt(dgvAsemItm.Rows[e.RowIndex].Cells["EditState"].Value.ToString()) == 0)
                        {
                            // Flag row as updated
                            m_AState = FormState.CodeState;
                            dgvAsemItm.Rows[e.RowIndex].Cells["EditState"].Value = 1;
                            if (ok == FormState.NavState)
                            {
                                m_AState = FormState.EditState;
                                SetAState(m_AState);
                            }
                            else
                                m_AState = ok; // Restore state
                        }
                        break;
                    case 4:    // Sort column, update EditState
                        // The Sort column follows the same rule as Qty: only rows flagged 0 are
                        // marked 1.
                        if (Program.ToInt(dgvAsemItm.Rows[e.RowIndex].Cells["EditState"].Value.ToString()) == 0)
                        {
                            // Flag row as updated
                            m_AState = FormState.CodeState;
                            dgvAsemItm.Rows[e.RowIndex].Cells["EditState"].Value = 1;
                            if (ok == FormState.NavState)
                            {
                                m_AState = FormState.EditState;
                                SetAState(m_AState);
                            }
                            else
                                m_AState = ok; // Restore state
                        }
                        break;
                }// switch (e.ColumnIndex)
            }// if (e.RowIndex > -1)
        }
        /// <summary>
        /// Column 10 holds the delete image. Clicking it deletes that row through DelAButton_Click,
        /// while header clicks (row -1) are ignored.
        /// </summary>
        private void dgvAsemItm_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Catch cell click events for onclick events on bitmap columns
            if (e.RowIndex > -1) {
                // Catch Delete
                if (e.ColumnIndex == 10)
                    DelAButton_Click(e.RowIndex);
            }
        }
        /// <summary>
        /// Removes an assembly component by PI_ID. Any exception, such as a PI_ID that is not a
        /// Guid, is swallowed, and then nothing is removed or queued.
        /// </summary>
        private void DelAButton_Click(int iRowIndex)
        {
            try
            {
                Guid g = (Guid)dgvAsemItm.Rows[iRowIndex].Cells["PI_ID"].Value;
                // The filter reads like PI_ID='<guid text>'. Only the first match is removed.
                DataRow[] dr = m_dtAssemProds.Select("PI_ID='" + g.ToString() + "'");

                // With no match, nothing is removed or queued and the state stays as it was.
                if (dr.Length > 0)
                {
                    // Remove row
                    m_dtAssemProds.Rows.Remove(dr[0]);
                    // Rows.Remove takes the row out of the table outright rather than marking it
                    // deleted, so the bound grid row disappears at once.
                    dr = null;

                    // Flag as deleted
                    DataRow r = m_dtDelAssemProds.NewRow();
                    r["ItemID"] = g;
                    m_dtDelAssemProds.Rows.Add(r);
                    // AcceptChanges leaves the queued delete rows Unchanged rather than Added.
                    m_dtDelAssemProds.AcceptChanges();

                    if (m_AState == FormState.NavState)
                    {
                        m_AState = FormState.EditState;
                        SetAState(m_AState);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Assembly version of the item add handler, using the same one-row offset: with the
        /// placeholder at index 3 and a new one added at 4, row 3 gets Sort 4.
        /// </summary>
        private void dgvAsemItm_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            int row = e.Row.Index - 1;   // Get correct row index
            // Initialize Row values
            m_AProdItmGuid = Guid.NewGuid();
            // The new PI_ID is also kept in m_AProdItmGuid and written to the cell as the Guid's
            // string form.
            dgvAsemItm.Rows[row].Cells["PI_ID"].Value = m_AProdItmGuid.ToString();
            dgvAsemItm.Rows[row].Cells["Qty"].Value = 1;
            dgvAsemItm.Rows[row].Cells["Sort"].Value = e.Row.Index;

            // Set new record flag
            dgvAsemItm.Rows[row].Cells["EditState"].Value = 2; 

            if (m_AState == FormState.NavState)
            {
                // Set to Edit State
                m_AState = FormState.EditState;
                // Enable buttons
                SetAState(m_AState);
            }
        }
        /// <summary>
        /// Queues the row's PI_ID in m_dtDelAssemProds before the grid removes the row. The
        /// deletion is never cancelled.
        /// </summary>
        private void dgvAsemItm_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Save item in delete table so we can delete it on the save
            DataRow dr = m_dtDelAssemProds.NewRow();
            dr["ItemID"] = (Guid)e.Row.Cells["PI_ID"].Value;
            m_dtDelAssemProds.Rows.Add( dr );

            // Only NavState moves to EditState, while other states are left as they are.
            if (m_AState == FormState.NavState)
            {
                // Set to Edit State
                m_AState = FormState.EditState;
                // Enable buttons
                SetAState(m_AState);
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer components container when called with disposing true, then lets
        /// the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
