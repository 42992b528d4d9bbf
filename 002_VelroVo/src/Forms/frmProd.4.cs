/*
 * Handles the item form's toolbar save, delete and undo actions, and moves the form into edit mode
 * when an item field changes. Save and delete call stored procedures through m_DB, then copy the
 * outcome into the in-memory item list m_dtItemLst, the kit grid dgvItmProds and the
 * pending-delete table m_dtDelItemProds. The shared field m_IState governs all of it. Code that
 * changes controls first sets CodeState so the change handlers below return early, and a handler
 * that sees NavState switches the form to EditState. Save, delete and undo finish by clearing and
 * re-setting the lstItemCodes selection while in NavState, so that selection fires again for the
 * current item.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    public partial class frmProd : Form
    {
        //Save form data
        private void tsbISave_Click(object sender, EventArgs e)
        {
            // Reused for each stored procedure in turn: product insert or update, kit inserts,
            // then kit deletes.
            SqlCommand objCmd;
            // All-zero GUID, compared against the insert's returned GUID to detect failure and
            // used as the fallback dimension GUID.
            Guid zGuid = new Guid("00000000-0000-0000-0000-000000000000");
            // Holds the list selection in the edit path so it can be restored after the selection
            // is cleared.
            int intPrevState = -1;

            //save current state
            FormState tFormState = m_IState;
            //save kit items
            dgvItmProds.EndEdit();

            // AddState inserts a new item, EditState updates the current one, and any other state
            // simply returns the form to navigation.
            switch (m_IState)
            {
                // tFormState keeps AddState so a failed insert can put the form back in add mode
                // with the user's entries intact.
                case FormState.AddState:
                    // CodeState stops the change handlers from flipping the form to EditState
                    // while the save itself touches controls.
                    m_IState = FormState.CodeState;
                    // Save main header record
                    if (cboPlant.SelectedIndex == -1) cboPlant.SelectedIndex = 0;
                    //build insert product statement
                    objCmd = new SqlCommand("[dbo].[InsProduct]", m_DB.GetConnection());
                    // Each parameter's SqlDbType and size must match the InsProduct procedure
                    // signature; the text lengths cap what is sent for code, UPC, name and
                    // description.
                    objCmd.CommandType = CommandType.StoredProcedure;
                    objCmd.CommandTimeout = m_DB.ConnectionTimeout;
                    objCmd.Parameters.Add("@pcode", SqlDbType.VarChar, 20).Value = txtItmCode.Text;
                    objCmd.Parameters["@pcode"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@upc", SqlDbType.VarChar, 5).Value = txtIUPC.Text;
                    objCmd.Parameters["@upc"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@pname", SqlDbType.VarChar, 40).Value = txtIName.Text;
                    objCmd.Parameters["@pname"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@description", SqlDbType.VarChar, 80).Value = txtIDesc.Text;
                    objCmd.Parameters["@description"].Direction = ParameterDirection.Input;
                    // Item type is always sent as 1 from this form, and @no_of_labels below is
                    // always 0.
                    objCmd.Parameters.Add("@item_type", SqlDbType.Int).Value = 1;
                    objCmd.Parameters["@item_type"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                    objCmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@plant_id", SqlDbType.Int).Value = cboPlant.SelectedValue;
                    objCmd.Parameters["@plant_id"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@prod_type", SqlDbType.Int).Value = cboIProdType.SelectedValue;
                    objCmd.Parameters["@prod_type"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@tariff", SqlDbType.Int).Value = cboITariff.SelectedValue;
                    objCmd.Parameters["@tariff"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@prod_cat1", SqlDbType.Int).Value = cboICat1.SelectedValue;
                    objCmd.Parameters["@prod_cat1"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@prod_cat2", SqlDbType.Int).Value = cboICat2.SelectedValue;
                    objCmd.Parameters["@prod_cat2"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@prod_cat3", SqlDbType.Int).Value = cboICat3.SelectedValue;
                    objCmd.Parameters["@prod_cat3"].Direction = ParameterDirection.Input;
                    // Declared as decimal(18,4); when txtICustVal is not numeric the parameter is
                    // left without a value rather than being set to zero.
                    objCmd.Parameters.Add("@customs_value", SqlDbType.Decimal).Direction = ParameterDirection.Input;
                    objCmd.Parameters["@customs_value"].Scale = 4;
                    objCmd.Parameters["@customs_value"].Precision = 18;
                    if (Program.IsNumeric(txtICustVal.Text)) objCmd.Parameters["@customs_value"].Value = Program.ToDecimal(txtICustVal.Text);
                    objCmd.Parameters.Add("@origin_country", SqlDbType.Int).Value = cboICtryOrig.SelectedValue;
                    objCmd.Parameters["@origin_country"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@no_of_labels", SqlDbType.Int).Value = 0;
                    objCmd.Parameters["@no_of_labels"].Direction = ParameterDirection.Input;
                    // Only length is cast to int here; width, height and weight pass the
                    // NumericUpDown decimal straight into the Int parameters.
                    objCmd.Parameters.Add("@length", SqlDbType.Int).Value = (int)updILen.Value;
                    objCmd.Parameters["@length"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@width", SqlDbType.Int).Value = updIWidth.Value;
                    objCmd.Parameters["@width"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@height", SqlDbType.Int).Value = updIHeight.Value;
                    objCmd.Parameters["@height"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@weight", SqlDbType.Int).Value = updIWeight.Value;
                    objCmd.Parameters["@weight"].Direction = ParameterDirection.Input;
                    // @ns_id gets a value only when txtINSCode has text, and @ns_chrg_id only when
                    // a charge code is selected; otherwise both are left unset.
                    objCmd.Parameters.Add("@ns_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (txtINSCode.Text.Length > 0) objCmd.Parameters["@ns_id"].Value = Program.ToInt(txtINSCode.Text);
                    objCmd.Parameters.Add("@ns_chrg_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (cboINSChrgCode.SelectedIndex != -1) objCmd.Parameters["@ns_chrg_id"].Value = (int)cboINSChrgCode.SelectedValue;
                    // Both return GUIDs are InputOutput and pre-filled with fresh GUIDs, so the
                    // procedure receives candidate keys and sends back the keys actually used.
                    objCmd.Parameters.Add("@rtn_dm_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.InputOutput;
                    objCmd.Parameters["@rtn_dm_guid"].Value = Guid.NewGuid();
                    objCmd.Parameters.Add("@rtn_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.InputOutput;
                    objCmd.Parameters["@rtn_guid"].Value = Guid.NewGuid();
                    try
                    {
                        // Any database error jumps to the catch at the end of this case, which
                        // restores the previous state and shows the message.
                        objCmd.ExecuteNonQuery();
                        // An all-zero returned GUID is treated as a failed insert. Any other value
                        // becomes the new item key.
                        if ((Guid)objCmd.Parameters["@rtn_guid"].Value != zGuid)
                        {
                            m_ItemGuid = (Guid)objCmd.Parameters["@rtn_guid"].Value;
                            txtID.Text = m_ItemGuid.ToString();
                            // DBNull.ToString() returns an empty string, so a null dimension GUID
                            // from the procedure falls back to the all-zero GUID instead of
                            // failing the cast.
                            if (objCmd.Parameters["@rtn_dm_guid"].Value.ToString().Length > 0)
                                m_ItemDimGuid = (Guid)objCmd.Parameters["@rtn_dm_guid"].Value;
                            else
                                m_ItemDimGuid = zGuid;
                            // Adds the new item to the cached list with its ID and code and
                            // commits it, so the row does not show as pending in the DataTable.
                            DataRow tNewRow = m_dtItemLst.NewRow();
                            tNewRow["ID"] = m_ItemGuid;
                            tNewRow["PCode"] = txtItmCode.Text;
                            m_dtItemLst.Rows.Add(tNewRow);
                            m_dtItemLst.AcceptChanges();
                            // Refreshes the grid product lists now that m_dtItemLst holds the new
                            // row.
                            RefreshGridProdLsts();

                            //insert kit items
                            objCmd = new SqlCommand("[dbo].[InsKitProduct]", m_DB.GetConnection());
                            // Kit rows are written only after the header insert, because each one
                            // needs m_ItemGuid as its @item_guid.
                            objCmd.CommandType = CommandType.StoredProcedure;
                            objCmd.CommandTimeout = m_DB.ConnectionTimeout;
                            objCmd.Parameters.Add("@pi_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            objCmd.Parameters.Add("@kit_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            objCmd.Parameters.Add("@item_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            objCmd.Parameters.Add("@qty", SqlDbType.Int).Direction = ParameterDirection.Input;
                            objCmd.Parameters.Add("@sort", SqlDbType.Int).Direction = ParameterDirection.Input;
                            // Prepared once and then executed per row, with only the parameter
                            // values changing in the loop.
                            objCmd.Prepare();
                            // Stops one short of Rows.Count, so the grid's final row is never
                            // written. Sort order is the row index, so a grid of 3 data rows plus
                            // that final row sends sorts 0, 1 and 2.
                            for (int intIdx = 0; intIdx < dgvItmProds.Rows.Count - 1; intIdx++)
                            {
                                // Each value is cast directly from the cell. An empty ID, ProdID
                                // or Qty cell throws, which lands in the outer catch after the
                                // header row is already inserted.
                                objCmd.Parameters["@pi_guid"].Value = (Guid)dgvItmProds.Rows[intIdx].Cells["ID"].Value;
                                objCmd.Parameters["@kit_guid"].Value = (Guid)dgvItmProds.Rows[intIdx].Cells["ProdID"].Value;
                                objCmd.Parameters["@item_guid"].Value = m_ItemGuid;
                                objCmd.Parameters["@qty"].Value = (int)dgvItmProds.Rows[intIdx].Cells["Qty"].Value;
                                objCmd.Parameters["@sort"].Value = intIdx;
                                objCmd.ExecuteNonQuery();
                                //reset edit state of grid item
                                dgvItmProds.Rows[intIdx].Cells["EditState"].Value = 0;
                            }
                            // Closes the connection used by the kit inserts before the delete
                            // command opens its own.
                            objCmd.Connection.Close();
                            objCmd = null;

                            // Runs only when rows were queued in m_dtDelItemProds. Each row
                            // carries the kit line key in its ItemID column.
                            if (m_dtDelItemProds.Rows.Count > 0)
                            {
                                objCmd = new SqlCommand("[dbo].[DelKitProdByItemID]", m_DB.GetConnection());
                                objCmd.CommandType = CommandType.StoredProcedure;
                                objCmd.CommandTimeout = m_DB.ConnectionTimeout;
                                objCmd.Parameters.Add("@pi_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                                // Preparing pays off only when the command will run more than
                                // once, so a single delete executes unprepared.
                                if (m_dtDelItemProds.Rows.Count > 1)
                                    objCmd.Prepare();
                                foreach (DataRow dr in m_dtDelItemProds.Rows)
                                {
                                    objCmd.Parameters["@pi_guid"].Value = (Guid)dr["ItemID"];
                                    // A failed delete for one row is swallowed so the remaining
                                    // queued deletes still run.
                                    try
                                    {
                                        objCmd.ExecuteNonQuery();
                                    }
                                    catch
                                    {
                                        //looks like the user added and then deleted this item
                                        //nothing to actually delete
                                    }
                                }
                                // Emptying the queue keeps these keys from being sent again on the
                                // next save.
                                m_dtDelItemProds.Rows.Clear();
                            }
                            // The toolbar button tsbITurnIntoProd is shown only when the kit grid
                            // has no rows at all.
                            if (dgvItmProds.RowCount == 0)
                                tspItem.Items["tsbITurnIntoProd"].Visible = true;
                            else
                                tspItem.Items["tsbITurnIntoProd"].Visible = false;
                            // Clears the selection and then selects the saved item by value in
                            // NavState, so the list raises a fresh selection change for the new
                            // item.
                            lstItemCodes.SelectedIndex = -1;
                            m_IState = FormState.NavState;
                            lstItemCodes.SelectedValue = m_ItemGuid;
                            // Applies the navigation state to the toolbar and controls once the
                            // reselection is done.
                            SetIState(m_IState);
                        }
                        else
                        {
                            // Restores AddState so the user can correct the values and save again.
                            m_IState = tFormState;
                            MessageBox.Show("Could not save new Item record!! Check values and try again.", "New Item Save Failure...");
                        }
                    }
                    catch (Exception ex)
                    {
                        m_IState = tFormState;
                        // Uses the same message as the zero-GUID path, with the exception text
                        // added.
                        MessageBox.Show("Could not save new Item record!! Check values and try again.\r\n" + ex.Message, "New Item Save Failure...");
                    }
                    break;

                // EditState updates the item identified by m_ItemGuid, with the same field mapping
                // as the insert plus the product and dimension GUIDs.
                case FormState.EditState:
                    m_IState = FormState.CodeState;
                    // Unlike the add path, which selects the first plant entry, an unselected
                    // plant here is set by value to 1.
                    if (cboPlant.SelectedIndex == -1) cboPlant.SelectedValue = 1;
                    //build update product statement
                    objCmd = new SqlCommand("[dbo].[UpdateProduct]", m_DB.GetConnection());
                    objCmd.CommandType = CommandType.StoredProcedure;
                    objCmd.CommandTimeout = m_DB.ConnectionTimeout;
                    objCmd.Parameters.Add("@prod_guid", SqlDbType.UniqueIdentifier).Value = m_ItemGuid;
                    objCmd.Parameters["@prod_guid"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@pcode", SqlDbType.VarChar, 20).Value = txtItmCode.Text;
                    objCmd.Parameters["@pcode"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@upc", SqlDbType.VarChar, 5).Value = txtIUPC.Text;
                    objCmd.Parameters["@upc"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@pname", SqlDbType.VarChar, 40).Value = txtIName.Text;
                    objCmd.Parameters["@pname"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@description", SqlDbType.VarChar, 80).Value = txtIDesc.Text;
                    objCmd.Parameters["@description"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@item_type", SqlDbType.Int).Value = 1;
                    objCmd.Parameters["@item_type"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                    objCmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                    // If setting SelectedValue above still left no selection, 1 is sent directly
                    // so @plant_id is never sent from an empty selection.
                    if (cboPlant.SelectedIndex > -1)
                        objCmd.Parameters.Add("@plant_id", SqlDbType.Int).Value = cboPlant.SelectedValue;
                    else
                        objCmd.Parameters.Add("@plant_id", SqlDbType.Int).Value = 1;
                    objCmd.Parameters["@plant_id"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@prod_type", SqlDbType.Int).Value = cboIProdType.SelectedValue;
                    objCmd.Parameters["@prod_type"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@tariff", SqlDbType.Int).Value = cboITariff.SelectedValue;
                    objCmd.Parameters["@tariff"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@prod_cat1", SqlDbType.Int).Value = cboICat1.SelectedValue;
                    objCmd.Parameters["@prod_cat1"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@prod_cat2", SqlDbType.Int).Value = cboICat2.SelectedValue;
                    objCmd.Parameters["@prod_cat2"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@prod_cat3", SqlDbType.Int).Value = cboICat3.SelectedValue;
                    objCmd.Parameters["@prod_cat3"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@customs_value", SqlDbType.Decimal).Direction = ParameterDirection.Input;
                    objCmd.Parameters["@customs_value"].Scale = 4;
                    objCmd.Parameters["@customs_value"].Precision = 18;
                    if (Program.IsNumeric(txtICustVal.Text)) objCmd.Parameters["@customs_value"].Value = Program.ToDecimal(txtICustVal.Text);
                    objCmd.Parameters.Add("@origin_country", SqlDbType.Int).Value = cboICtryOrig.SelectedValue;
                    objCmd.Parameters["@origin_country"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@no_of_labels", SqlDbType.Int).Value = 0;
                    objCmd.Parameters["@no_of_labels"].Direction = ParameterDirection.Input;
                    // Length goes in uncast here, unlike the add path.
                    objCmd.Parameters.Add("@length", SqlDbType.Int).Value = updILen.Value;
                    objCmd.Parameters["@length"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@width", SqlDbType.Int).Value = updIWidth.Value;
                    objCmd.Parameters["@width"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@height", SqlDbType.Int).Value = updIHeight.Value;
                    objCmd.Parameters["@height"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@weight", SqlDbType.Int).Value = updIWeight.Value;
                    objCmd.Parameters["@weight"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@ns_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (txtINSCode.Text.Length > 0) objCmd.Parameters["@ns_id"].Value = Program.ToInt(txtINSCode.Text);
                    objCmd.Parameters.Add("@ns_chrg_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (cboINSChrgCode.SelectedIndex != -1) objCmd.Parameters["@ns_chrg_id"].Value = (int)cboINSChrgCode.SelectedValue;
                    objCmd.Parameters.Add("@dm_guid", SqlDbType.UniqueIdentifier).Value = m_ItemDimGuid;
                    objCmd.Parameters["@dm_guid"].Direction = ParameterDirection.InputOutput;
                    // @rtn_val is the success flag: any nonzero value counts as a saved update,
                    // and zero shows the failure message.
                    objCmd.Parameters.Add("@rtn_val", SqlDbType.Int).Direction = ParameterDirection.Output;
                    try
                    {
                        objCmd.ExecuteNonQuery();
                        // The output value is read through ToString and Program.ToInt, so a null
                        // output becomes an empty string before conversion.
                        if (Program.ToInt(objCmd.Parameters["@rtn_val"].Value.ToString()) != 0)
                        {
                            m_IState = FormState.CodeState;
                            // The filter embeds the GUID's string form in quotes to find the
                            // cached list row for this item. When no row matches, the code and
                            // dimension GUID are not refreshed here.
                            DataRow[] tRows = m_dtItemLst.Select("ID='" + m_ItemGuid + "'");
                            if (tRows.Length > 0)
                            {
                                tRows[0]["PCode"] = txtItmCode.Text;
                                m_ItemDimGuid = (Guid)objCmd.Parameters["@dm_guid"].Value;
                                m_dtItemLst.AcceptChanges();
                            }

                            //process kit items
                            objCmd = new SqlCommand("[dbo].[InsKitProduct]", m_DB.GetConnection());
                            objCmd.CommandType = CommandType.StoredProcedure;
                            objCmd.CommandTimeout = m_DB.ConnectionTimeout;
                            objCmd.Parameters.Add("@pi_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            objCmd.Parameters.Add("@kit_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            objCmd.Parameters.Add("@item_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            objCmd.Parameters.Add("@qty", SqlDbType.Int).Direction = ParameterDirection.Input;
                            objCmd.Parameters.Add("@sort", SqlDbType.Int).Direction = ParameterDirection.Input;
                            objCmd.Prepare();
                            // A second command is kept open side by side so inserts and updates
                            // can alternate row by row within one loop.
                            SqlCommand objCmd2 = new SqlCommand("[dbo].[UpdateItemProduct]", m_DB.GetConnection());
                            objCmd2.CommandType = CommandType.StoredProcedure;
                            objCmd2.CommandTimeout = m_DB.ConnectionTimeout;
                            objCmd2.Parameters.Add("@pi_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            objCmd2.Parameters.Add("@prod_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            objCmd2.Parameters.Add("@qty", SqlDbType.Int).Direction = ParameterDirection.Input;
                            objCmd2.Parameters.Add("@sort", SqlDbType.Int).Direction = ParameterDirection.Input;
                            objCmd2.Prepare();
                            // The EditState cell decides each row's action: 0 skips the row, 2
                            // inserts it as new, and any other nonzero value updates it. Sort is
                            // rewritten from the row index for every changed row.
                            for (int intIdx = 0; intIdx < dgvItmProds.Rows.Count - 1; intIdx++)
                            {
                                if ((int)dgvItmProds.Rows[intIdx].Cells["EditState"].Value != 0)
                                {
                                    if ((int)dgvItmProds.Rows[intIdx].Cells["EditState"].Value == 2)
                                    {
                                        // A new row gets a freshly generated ID written back into
                                        // the grid cell, so a later update of the same row reuses
                                        // that key.
                                        dgvItmProds.Rows[intIdx].Cells["ID"].Value = Guid.NewGuid();
                                        objCmd.Parameters["@pi_guid"].Value = dgvItmProds.Rows[intIdx].Cells["ID"].Value;
                                        objCmd.Parameters["@kit_guid"].Value = dgvItmProds.Rows[intIdx].Cells["ProdID"].Value;
                                        objCmd.Parameters["@item_guid"].Value = m_ItemGuid;
                                        objCmd.Parameters["@qty"].Value = dgvItmProds.Rows[intIdx].Cells["Qty"].Value;
                                        objCmd.Parameters["@sort"].Value = intIdx;
                                        objCmd.ExecuteNonQuery();
                                        //reset edit state of grid item
                                        dgvItmProds.Rows[intIdx].Cells["EditState"].Value = 0;
                                    }
                                    else
                                    {
                                        // Updates go by the row's existing ID and rewrite product,
                                        // quantity and sort.
                                        objCmd2.Parameters["@pi_guid"].Value = dgvItmProds.Rows[intIdx].Cells["ID"].Value;
                                        objCmd2.Parameters["@prod_guid"].Value = dgvItmProds.Rows[intIdx].Cells["ProdID"].Value;
                                        objCmd2.Parameters["@qty"].Value = dgvItmProds.Rows[intIdx].Cells["Qty"].Value;
                                        objCmd2.Parameters["@sort"].Value = intIdx;
                                        objCmd2.ExecuteNonQuery();
                                        //reset edit state of grid item
                                        dgvItmProds.Rows[intIdx].Cells["EditState"].Value = 0;
                                    }
                                }
                            }

                            //delete kit items
                            if (m_dtDelItemProds.Rows.Count > 0)
                            {
                                m_IState = FormState.CodeState;
                                objCmd = new SqlCommand("[dbo].[DelKitProdByItemID]", m_DB.GetConnection());
                                objCmd.CommandType = CommandType.StoredProcedure;
                                objCmd.CommandTimeout = m_DB.ConnectionTimeout;
                                objCmd.Parameters.Add("@pi_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                                if (m_dtDelItemProds.Rows.Count > 1)
                                    objCmd.Prepare();
                                foreach (DataRow dr in m_dtDelItemProds.Rows)
                                {
                                    objCmd.Parameters["@pi_id"].Value = (Guid)dr["ItemID"];
                                    objCmd.ExecuteNonQuery();
                                }
                                m_dtDelItemProds.Rows.Clear();
                            }
                            // objCmd is the delete command if deletions ran, otherwise the kit
                            // insert command; its connection is closed either way.
                            objCmd.Connection.Close();
                            objCmd = null;
                            objCmd2.Connection.Close();
                            objCmd2 = null;
                            m_IState = FormState.CodeState;
                            // Clears and then restores the current index in NavState so the list
                            // raises a selection change for the same item.
                            intPrevState = lstItemCodes.SelectedIndex;
                            lstItemCodes.SelectedIndex = -1;
                            m_IState = FormState.NavState;
                            lstItemCodes.SelectedIndex = intPrevState;
                            SetIState(m_IState);
                        }
                        else
                        {
                            // A zero flag keeps the form in EditState with the user's edits still
                            // in place.
                            MessageBox.Show("Could not save record!! Check values and try again.", "Update Item Failure...");
                            m_IState = tFormState;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Could not save record!! Check values and try again.\r\n" + ex.Message, "Update Item Failure...");
                        m_IState = tFormState;
                    }
                    break;

                // Save from any other state just returns the form to navigation without touching
                // the database.
                default:
                    m_IState = FormState.NavState;
                    SetIState(m_IState);
                    break;
            }
        }

        //Delete record 
        private void tsbIDel_Click(object sender, EventArgs e)
        {
            // Asks for confirmation first. Only the Yes answer proceeds to the delete.
            DialogResult result;
            result = MessageBox.Show("Are you sure you want to delete this Item: " + txtItmCode.Text +
                                     " from the database?\r\nThis action will fail if the product is bound to any order items.\r\n" +
                                     "Click 'Yes' to delete item.\r\nClick 'No' to cancel action.",
                                     "Are You Sure You Want To Delete This Item?",
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
            }
            else
            {
                try
                {
                    // DelProdByID reports how many order items still use the product through
                    // @rtn_num_in_use.
                    SqlCommand objCmd = new SqlCommand("dbo.DelProdByID", m_DB.GetConnection());
                    objCmd.CommandType = CommandType.StoredProcedure;
                    objCmd.CommandTimeout = m_DB.ConnectionTimeout;
                    objCmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = m_ItemGuid;
                    objCmd.Parameters["@id"].Direction = ParameterDirection.Input;
                    objCmd.Parameters.Add("@rtn_num_in_use", SqlDbType.Int).Direction = ParameterDirection.Output;
                    //execute product delete proc
                    objCmd.ExecuteNonQuery();
                    // A positive count means nothing was removed from the cached tables. The
                    // message shows the count, and the form state is reapplied below.
                    if ((int)objCmd.Parameters["@rtn_num_in_use"].Value > 0)
                        MessageBox.Show("There are " + objCmd.Parameters["@rtn_num_in_use"].Value.ToString() + " Order Items currently using this item.", "Invalid Item Delete: In Use...");
                    else
                    {
                        // The current index is captured before rows are removed so a nearby item
                        // can be selected afterwards.
                        int intSel = lstItemCodes.SelectedIndex;
                        // Removes the item from both cached tables by ID string match. Each Select
                        // removes at most the first match.
                        DataRow[] tRows = m_dtItemLst.Select("ID='" + m_ItemGuid.ToString() + "'");
                        if (tRows.Length > 0)
                            m_dtItemLst.Rows.Remove(tRows[0]);
                        tRows = m_dtItmProds.Select("ID='" + m_ItemGuid.ToString() + "'");
                        if (tRows.Length > 0)
                            m_dtItmProds.Rows.Remove(tRows[0]);
                        m_dtItemLst.AcceptChanges();
                        m_dtItmProds.AcceptChanges();
                        m_IState = FormState.NavState;

                        // With no items left there is nothing to show, so the form switches to add
                        // mode and returns early after applying the state itself.
                        if (m_dtItemLst.Rows.Count == 0)
                        {
                            m_IState = FormState.AddState;
                            this.SetIState(m_IState);
                            return;
                        }
                        // Setting a ListBox SelectedIndex past the end throws, so each catch tries
                        // the next neighbour. With 5 items and index 4 deleted, 4 items remain:
                        // index 4 throws and index 3 is selected.
                        try
                        {
                            lstItemCodes.SelectedIndex = intSel;
                        }
                        catch
                        {
                            try
                            {
                                lstItemCodes.SelectedIndex = intSel - 1;
                            }
                            catch
                            {
                                try
                                {
                                    lstItemCodes.SelectedIndex = intSel + 1;
                                }
                                catch
                                {
                                    // If no neighbour index is valid, the form falls back to add
                                    // mode.
                                    m_IState = FormState.AddState;
                                }
                            }
                        }
                    }
                    // Runs after both the in-use message and a successful delete, applying
                    // whatever m_IState was reached.
                    SetIState(m_IState);
                }
                catch (Exception ex)
                {
                    // Any database or cast error from the delete is shown and leaves the cached
                    // tables untouched.
                    MessageBox.Show(ex.Message, "Error Deleting Product Record...");
                }
            }
        }

        //Undo changes made
        private void tsbIUndo_Click(object sender, EventArgs e)
        {
            // Undo discards edits by moving the selection off the current item in CodeState and
            // back onto it in NavState, so the item is selected afresh.
            int intSel = lstItemCodes.SelectedIndex;
            // CodeState keeps the temporary selection moves from putting the form back into
            // EditState.
            m_IState = FormState.CodeState;
            // For the first item the temporary target is index 1, or -1 when it is the only item;
            // the selection then returns to 0.
            if (lstItemCodes.SelectedIndex == 0)
            {
                if (lstItemCodes.Items.Count > 1)
                    lstItemCodes.SelectedIndex = 1;
                else
                    lstItemCodes.SelectedIndex = -1;
                m_IState = FormState.NavState;
                lstItemCodes.SelectedIndex = 0;
            }
            else if (lstItemCodes.SelectedIndex == lstItemCodes.Items.Count - 1)
            {
                // For the last item the temporary target is the previous index. With 4 items at
                // index 3 it steps to 2, then back to 3.
                if (lstItemCodes.Items.Count > 1)
                    lstItemCodes.SelectedIndex = lstItemCodes.SelectedIndex - 1;
                m_IState = FormState.NavState;
                lstItemCodes.SelectedIndex = lstItemCodes.SelectedIndex + 1;
            }
            else
            {
                // For a middle item the temporary target is the previous index, then one step
                // forward returns to the original.
                if (lstItemCodes.Items.Count > 1)
                    lstItemCodes.SelectedIndex = lstItemCodes.SelectedIndex - 1;
                else
                    lstItemCodes.SelectedIndex = -1;
                m_IState = FormState.NavState;
                lstItemCodes.SelectedIndex = lstItemCodes.SelectedIndex + 1;
            }
            // Applies NavState to the toolbar and controls after the reselection.
            SetIState(m_IState);
        }

        /// <summary>
        /// Click handler for the button whose visibility the save path controls; its body is empty.
        /// </summary>
        private void tsbITurnIntoProd_Click(object sender, EventArgs e)
        {
        }

        //Event Handlers
        private void txtItmCode_TextChanged(object sender, EventArgs e)
        {
            // Field changes made while code is loading or saving are ignored, so loading an item
            // does not put the form into EditState.
            if (m_IState == FormState.CodeState) return;
            // The first user change while navigating switches to EditState. In AddState or
            // EditState the form stays as it is.
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void txtIUPC_TextChanged(object sender, EventArgs e)
        {
            // Same rule as the code field: ignored in CodeState, and moves NavState to EditState.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void txtIName_TextChanged(object sender, EventArgs e)
        {
            // Name edits follow the same CodeState and NavState rule.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void txtIDesc_TextChanged(object sender, EventArgs e)
        {
            // Description edits follow the same rule, so any text change while navigating starts
            // an edit.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void updILen_ValueChanged(object sender, EventArgs e)
        {
            // ValueChanged also fires when code sets the spinner value, which is why the CodeState
            // guard comes first.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void updIWidth_ValueChanged(object sender, EventArgs e)
        {
            // Width changes follow the same guard and switch to EditState.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void updIHeight_ValueChanged(object sender, EventArgs e)
        {
            // Height changes follow the same guard and switch to EditState.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void updIWeight_ValueChanged(object sender, EventArgs e)
        {
            // Weight changes follow the same guard and switch to EditState.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void cboIProdType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when code changes the combo selection, so the
            // CodeState return keeps loads from counting as edits.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void cboITariff_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tariff selection changes follow the same guard.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void txtICustVal_TextChanged(object sender, EventArgs e)
        {
            // Customs value text changes follow the same guard.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void cboICtryOrig_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Country of origin selection changes follow the same guard.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void cboICat1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // First category selection changes follow the same guard.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void cboICat2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Second category selection changes follow the same guard.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void cboICat3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Third category selection changes follow the same guard.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }

        private void txtINSCode_TextChanged(object sender, EventArgs e)
        {
            // NS code text changes follow the same guard.
            if (m_IState == FormState.CodeState) return;
            if (m_IState == FormState.NavState)
            {
                m_IState = FormState.EditState;
                SetIState(m_IState);
            }
        }
    }
}
