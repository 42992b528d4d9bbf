/*
 * Handles the toolbar buttons of a product form's assembly page and item page. Saving an assembly
 * first writes its own product record with a stored procedure. It then writes its component rows
 * from dgvAsemItm and runs the removals queued in m_dtDelAssemProds. Save, delete and undo share
 * m_AState, m_AssemGuid and the m_dtAssemblyLst table behind lstAssemblyCode: m_AState is set to
 * CodeState while work runs and to NavState or AddState through SetAState afterwards. The
 * item-page handlers blank the item fields for a new entry, or step through lstItemCodes and keep
 * the four navigation buttons enabled to match the position.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace VelroVo.Forms
{
    public partial class frmProd : Form
    {
        #region tsbASave_Click
        /// <summary>
        /// Save btn-click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbASave_Click(object sender, EventArgs e)
        {
            // cmd is reused for several stored-procedure commands in turn, and each new command
            // takes its connection from m_DB.GetConnection().
            SqlCommand cmd;
            // guid is never assigned again; it holds the default-constructed Guid that the add
            // path compares the returned key against.
            Guid guid = new Guid();
            // savestate keeps the state on entry, so a failed update can put the page back into
            // edit mode and the user can correct the values and retry.
            FormState savestate = m_AState;

            // EndEdit commits the grid cell being edited, so the last Qty or Sort typed is
            // included in the cell values read below.
            dgvAsemItm.EndEdit();

            // Only AddState and EditState write to the database; any other state just returns the
            // page to navigation.
            switch (m_AState)
            {
                case FormState.AddState:
                    // The state stays CodeState while the insert runs; success sets NavState and a
                    // rejected insert sets AddState.
                    m_AState = FormState.CodeState;
                    // When no plant is chosen but plants exist, the first entry is picked so
                    // @plant_id gets a value.
                    if ((cboPlant.SelectedIndex == -1) && (cboPlant.Items.Count > 0)) cboPlant.SelectedIndex = 0;

                    // InsProduct creates the assembly's own product record; the components are
                    // written afterwards with InsKitProduct, once the new key is known.
                    cmd = new SqlCommand("[dbo].[InsProduct]", m_DB.GetConnection());
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_DB.ConnectionTimeout;

                    cmd.Parameters.Add("@pcode", SqlDbType.VarChar, 20).Value = txtAPCode.Text;
                    cmd.Parameters["@pcode"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@upc", SqlDbType.VarChar, 5).Value = txtAUPC.Text;
                    cmd.Parameters["@upc"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@pname", SqlDbType.VarChar, 40).Value = txtAName.Text;
                    cmd.Parameters["@pname"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@description", SqlDbType.VarChar, 80).Value = txtADesc.Text;
                    cmd.Parameters["@description"].Direction = ParameterDirection.Input;
                    // The fixed item type 8 is sent for every assembly, in both the insert and the
                    // update.
                    cmd.Parameters.Add("@item_type", SqlDbType.Int).Value = 8;
                    cmd.Parameters["@item_type"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                    cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                    // @plant_id, @prod_cat1-3, @ns_id and @ns_chrg_id get a Value only when the
                    // control has a selection or text; otherwise Value stays null, and SqlClient
                    // then leaves the parameter to the procedure's default.
                    cmd.Parameters.Add("@plant_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (!(cboPlant.SelectedIndex == -1)) cmd.Parameters["@plant_id"].Value = cboPlant.SelectedValue;
                    // @prod_type and @tariff are never given a value here, so the procedure's
                    // defaults always apply to them.
                    cmd.Parameters.Add("@prod_type", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@tariff", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@prod_cat1", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (cboACat1.SelectedIndex > -1) cmd.Parameters["@prod_cat1"].Value = cboACat1.SelectedValue;
                    cmd.Parameters.Add("@prod_cat2", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (cboACat2.SelectedIndex > -1) cmd.Parameters["@prod_cat2"].Value = cboACat2.SelectedValue;
                    cmd.Parameters.Add("@prod_cat3", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (cboACat3.SelectedIndex > -1) cmd.Parameters["@prod_cat3"].Value = cboACat3.SelectedValue;
                    // The customs value is declared as decimal(18,4) and sent as zero, as are the
                    // label count and the dimensions below; the origin country is fixed at 1.
                    cmd.Parameters.Add("@customs_value", SqlDbType.Decimal).Direction = ParameterDirection.Input;
                    cmd.Parameters["@customs_value"].Scale = 4;
                    cmd.Parameters["@customs_value"].Precision = 18;
                    cmd.Parameters["@customs_value"].Value = 0.0000m;
                    cmd.Parameters.Add("@origin_country", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@origin_country"].Value = 1;
                    cmd.Parameters.Add("@no_of_labels", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@no_of_labels"].Value = 0;
                    cmd.Parameters.Add("@length", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@length"].Value = 0;
                    cmd.Parameters.Add("@width", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@width"].Value = 0;
                    cmd.Parameters.Add("@height", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@height"].Value = 0;
                    cmd.Parameters.Add("@weight", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@weight"].Value = 0;
                    cmd.Parameters.Add("@ns_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    // @ns_id is filled from the text box through Program.ToInt only when the box
                    // has text.
                    if (0 < txtANSCode.Text.Length) cmd.Parameters["@ns_id"].Value = Program.ToInt(txtANSCode.Text);
                    cmd.Parameters.Add("@ns_chrg_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (!(cboANSChrgCode.SelectedIndex == -1)) cmd.Parameters["@ns_chrg_id"].Value = (int)cboANSChrgCode.SelectedValue;
                    // Both return GUIDs are InputOutput and seeded with fresh values; after
                    // ExecuteNonQuery they hold whatever the procedure returned in them.
                    cmd.Parameters.Add("@rtn_dm_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.InputOutput;
                    cmd.Parameters["@rtn_dm_guid"].Value = Guid.NewGuid();
                    cmd.Parameters.Add("@rtn_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.InputOutput;
                    cmd.Parameters["@rtn_guid"].Value = Guid.NewGuid();

                    try
                    {
                        cmd.ExecuteNonQuery();
                        // The insert counts as successful when @rtn_guid differs from guid; that
                        // key becomes m_AssemGuid and identifies the assembly in every later
                        // statement.
                        if ((Guid)cmd.Parameters["@rtn_guid"].Value != guid)
                        {
                            m_AssemGuid = (Guid)cmd.Parameters["@rtn_guid"].Value;
                            // The new code is appended to m_dtAssemblyLst, and AcceptChanges marks
                            // the row unchanged, so the code list can show it without a reload and
                            // no pending insert is left on the table.
                            DataRow drow = m_dtAssemblyLst.NewRow();
                            drow["ID"] = m_AssemGuid;
                            drow["PCode"] = txtAPCode.Text;
                            m_dtAssemblyLst.Rows.Add(drow);
                            m_dtAssemblyLst.AcceptChanges();

                            // The component statement declares its five parameters once and is
                            // prepared; the parameters are then re-filled for each grid row.
                            cmd = new SqlCommand("[dbo].[InsKitProduct]", m_DB.GetConnection());
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandTimeout = m_DB.ConnectionTimeout;

                            cmd.Parameters.Add("@pi_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@kit_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@item_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@qty", SqlDbType.Int).Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@sort", SqlDbType.Int).Direction = ParameterDirection.Input;
                            cmd.Prepare();
                            // The loop covers every grid row but the last; with Rows.Count 4, rows
                            // 0-2 are inserted. Each cell is cast directly, so an empty PI_ID, ID,
                            // Qty or Sort cell throws and jumps to the catch below after the
                            // product record has already been inserted.
                            for (int i = 0; i < (dgvAsemItm.Rows.Count - 1); i++)
                            {
                                // In the add path each component row is inserted with the PI_ID
                                // already in its cell, whatever its EditState.
                                cmd.Parameters["@pi_guid"].Value = (Guid)dgvAsemItm.Rows[i].Cells["PI_ID"].Value;
                                cmd.Parameters["@kit_guid"].Value = m_AssemGuid;
                                cmd.Parameters["@item_guid"].Value = (Guid)dgvAsemItm.Rows[i].Cells["ID"].Value;
                                cmd.Parameters["@qty"].Value = (int)dgvAsemItm.Rows[i].Cells["Qty"].Value;
                                cmd.Parameters["@sort"].Value = (int)dgvAsemItm.Rows[i].Cells["Sort"].Value;
                                cmd.ExecuteNonQuery();
                                // Setting EditState to 0 marks the row as saved, so a later edit
                                // save skips it.
                                dgvAsemItm.Rows[i].Cells["EditState"].Value = 0;
                            }
                            cmd.Connection.Close();
                            cmd = null;

                            // Rows queued in m_dtDelAssemProds are removed by their ItemID;
                            // Prepare is used only when the statement will run more than once.
                            if (0 < m_dtDelAssemProds.Rows.Count)  //see if there are deletes
                            {
                                cmd = new SqlCommand("[dbo].[DelKitProdByItemID]", m_DB.GetConnection());
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandTimeout = m_DB.ConnectionTimeout;
                                cmd.Parameters.Add("@pi_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                                if (1 < m_dtDelAssemProds.Rows.Count) cmd.Prepare();
                                foreach (DataRow dr in m_dtDelAssemProds.Rows)
                                {
                                    cmd.Parameters["@pi_guid"].Value = (Guid)dr["ItemID"];
                                    // A failed delete is ignored, so the remaining queued deletes
                                    // still run.
                                    try
                                    {
                                        cmd.ExecuteNonQuery();
                                    }
                                    catch { }
                                }
                            }
                            // The page returns to navigation with the new code selected in
                            // lstAssemblyCode, and SetAState then applies that state.
                            m_AState = FormState.NavState;
                            lstAssemblyCode.SelectedValue = m_AssemGuid;
                            SetAState(m_AState);
                        }
                        else
                        {
                            MessageBox.Show("Could not save new Kit record!! Check values and try again.", "New Kit Product Save Failure...");
                            // AddState leaves the entered values on screen so the user can correct
                            // them and save again.
                            m_AState = FormState.AddState;
                        }
                    }
                    catch (Exception e1)
                    {
                        // The exception message is appended to the standard failure text.
                        MessageBox.Show("Could not save new Kit record!! Check values and try again.\r\n" +
                                        e1.Message, "New Kit Product Save Failure...");
                    }
                    break;

                case FormState.EditState:
                    m_AState = FormState.CodeState;
                    // In the edit path an empty plant selection is filled by selecting value 1,
                    // not by taking the first entry.
                    if ((cboPlant.SelectedIndex == -1) && (cboPlant.Items.Count > 0)) cboPlant.SelectedValue = 1;

                    // UpdateProduct rewrites the assembly record identified by m_AssemGuid, with
                    // the same fields and fixed values as the insert.
                    cmd = new SqlCommand("[dbo].[UpdateProduct]", m_DB.GetConnection());
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_DB.ConnectionTimeout;

                    cmd.Parameters.Add("@prod_guid", SqlDbType.UniqueIdentifier).Value = m_AssemGuid;
                    cmd.Parameters["@prod_guid"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@pcode", SqlDbType.VarChar, 20).Value = txtAPCode.Text;
                    cmd.Parameters["@pcode"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@upc", SqlDbType.VarChar, 5).Value = txtAUPC.Text;
                    cmd.Parameters["@upc"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@pname", SqlDbType.VarChar, 40).Value = txtAName.Text;
                    cmd.Parameters["@pname"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@description", SqlDbType.VarChar, 80).Value = txtADesc.Text;
                    cmd.Parameters["@description"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@item_type", SqlDbType.Int).Value = 8;
                    cmd.Parameters["@item_type"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                    cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@plant_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (cboPlant.SelectedIndex > -1) cmd.Parameters["@plant_id"].Value = (int)cboPlant.SelectedValue;
                    cmd.Parameters.Add("@prod_type", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@tariff", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@prod_cat1", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (cboACat1.SelectedIndex > -1) cmd.Parameters["@prod_cat1"].Value = cboACat1.SelectedValue;
                    cmd.Parameters.Add("@prod_cat2", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (cboACat2.SelectedIndex > -1) cmd.Parameters["@prod_cat2"].Value = cboACat2.SelectedValue;
                    cmd.Parameters.Add("@prod_cat3", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (cboACat3.SelectedIndex > -1) cmd.Parameters["@prod_cat3"].Value = cboACat3.SelectedValue;
                    cmd.Parameters.Add("@customs_value", SqlDbType.Decimal).Direction = ParameterDirection.Input;
                    cmd.Parameters["@customs_value"].Scale = 4;
                    cmd.Parameters["@customs_value"].Precision = 18;
                    cmd.Parameters["@customs_value"].Value = 0.0000m;
                    cmd.Parameters.Add("@origin_country", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@origin_country"].Value = 1;
                    cmd.Parameters.Add("@no_of_labels", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@no_of_labels"].Value = 0;
                    cmd.Parameters.Add("@length", SqlDbType.Int).Value = 0;
                    cmd.Parameters["@length"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@width", SqlDbType.Int).Value = 0;
                    cmd.Parameters["@width"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@height", SqlDbType.Int).Value = 0;
                    cmd.Parameters["@height"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@weight", SqlDbType.Int).Value = 0;
                    cmd.Parameters["@weight"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@ns_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (0 < txtANSCode.Text.Length) cmd.Parameters["@ns_id"].Value = Program.ToInt(txtANSCode.Text);
                    cmd.Parameters.Add("@ns_chrg_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    if (!(cboANSChrgCode.SelectedIndex == -1)) cmd.Parameters["@ns_chrg_id"].Value = (int)cboANSChrgCode.SelectedValue;
                    // @dm_guid is InputOutput but is given no value; @rtn_val carries the outcome
                    // of the update.
                    cmd.Parameters.Add("@dm_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.InputOutput;
                    cmd.Parameters.Add("@rtn_val", SqlDbType.Int).Direction = ParameterDirection.Output;

                    try
                    {
                        cmd.ExecuteNonQuery();
                        // A nonzero @rtn_val, read through ToString and Program.ToInt, counts as
                        // success; zero shows the message and restores savestate.
                        if (Program.ToInt(cmd.Parameters["@rtn_val"].Value.ToString()) != 0)
                        {
                            m_AState = FormState.CodeState;

                            // The list row whose ID matches m_AssemGuid gets the new code; the
                            // filter compares the ID column with the GUID's string form.
                            DataRow[] dr = m_dtAssemblyLst.Select("ID='" + m_AssemGuid + "'");
                            if (0 != dr.Length)
                            {
                                dr[0]["PCode"] = txtAPCode.Text;
                                m_dtAssemblyLst.AcceptChanges();
                            }

                            // Two prepared statements run on separate connections: cmd inserts new
                            // components and cmd1 updates existing ones.
                            cmd = new SqlCommand("[dbo].[InsKitProduct]", m_DB.GetConnection());
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandTimeout = m_DB.ConnectionTimeout;

                            cmd.Parameters.Add("@pi_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@kit_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@item_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@qty", SqlDbType.Int).Direction = ParameterDirection.Input;
                            cmd.Parameters.Add("@sort", SqlDbType.Int).Direction = ParameterDirection.Input;
                            cmd.Prepare();

                            SqlCommand cmd1 = new SqlCommand("[dbo].[UpdateKitProduct]", m_DB.GetConnection());
                            cmd1.CommandType = CommandType.StoredProcedure;
                            cmd1.CommandTimeout = m_DB.ConnectionTimeout;

                            cmd1.Parameters.Add("@pi_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            cmd1.Parameters.Add("@item_guid", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                            cmd1.Parameters.Add("@qty", SqlDbType.Int).Direction = ParameterDirection.Input;
                            cmd1.Parameters.Add("@sort", SqlDbType.Int).Direction = ParameterDirection.Input;
                            cmd1.Prepare();
                            // Each grid row but the last is handled by its EditState: 0 is skipped
                            // as unchanged, 2 is inserted, and any other nonzero value is updated.
                            // With states 0, 2, 1, nothing is sent for row 0, row 1 is inserted
                            // and row 2 is updated.
                            for (int i = 0; i < (dgvAsemItm.Rows.Count - 1); i++)
                            {
                                if (0 != (int)dgvAsemItm.Rows[i].Cells["EditState"].Value)
                                {
                                    if (2 == (int)dgvAsemItm.Rows[i].Cells["EditState"].Value)  //new item for kit
                                    {
                                        // A new component gets a fresh PI_ID written back into its
                                        // cell, so later updates of that row target the key just
                                        // inserted.
                                        dgvAsemItm.Rows[i].Cells["PI_ID"].Value = Guid.NewGuid();
                                        cmd.Parameters["@pi_guid"].Value = dgvAsemItm.Rows[i].Cells["PI_ID"].Value;
                                        cmd.Parameters["@kit_guid"].Value = m_AssemGuid;
                                        cmd.Parameters["@item_guid"].Value = dgvAsemItm.Rows[i].Cells["ID"].Value;
                                        cmd.Parameters["@qty"].Value = dgvAsemItm.Rows[i].Cells["Qty"].Value;
                                        cmd.Parameters["@sort"].Value = dgvAsemItm.Rows[i].Cells["Sort"].Value;
                                        cmd.ExecuteNonQuery();
                                        dgvAsemItm.Rows[i].Cells["EditState"].Value = 0;
                                    }
                                    else
                                    {
                                        // Existing components are matched by the PI_ID in their
                                        // cell; the assembly key is not sent to the update.
                                        cmd1.Parameters["@pi_guid"].Value = dgvAsemItm.Rows[i].Cells["PI_ID"].Value;
                                        cmd1.Parameters["@item_guid"].Value = dgvAsemItm.Rows[i].Cells["ID"].Value;
                                        cmd1.Parameters["@qty"].Value = dgvAsemItm.Rows[i].Cells["Qty"].Value;
                                        cmd1.Parameters["@sort"].Value = dgvAsemItm.Rows[i].Cells["Sort"].Value;
                                        cmd1.ExecuteNonQuery();
                                        dgvAsemItm.Rows[i].Cells["EditState"].Value = 0;
                                    }
                                }
                            }
                            // Queued deletes run on a new command after the insert command's
                            // connection is closed. Unlike the add path, a failure here is not
                            // caught per row and goes to the catch below, and m_dtDelAssemProds is
                            // emptied only after every delete has run.
                            if (0 < m_dtDelAssemProds.Rows.Count)  //see if there are deletes
                            {
                                m_AState = FormState.CodeState;
                                cmd.Connection.Close();
                                cmd = new SqlCommand("[dbo].[DelKitProdByItemID]", m_DB.GetConnection());
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandTimeout = m_DB.ConnectionTimeout;
                                cmd.Parameters.Add("@pi_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                                if (1 < m_dtDelAssemProds.Rows.Count) cmd.Prepare();
                                foreach (DataRow delrow in m_dtDelAssemProds.Rows)
                                {
                                    cmd.Parameters["@pi_id"].Value = (Guid)delrow["ItemID"];
                                    cmd.ExecuteNonQuery();
                                }
                                m_dtDelAssemProds.Rows.Clear();
                            }
                            // cmd is now the insert or the delete command, whichever was created
                            // last; its connection and cmd1's are both closed.
                            cmd.Connection.Close();
                            cmd = null;
                            cmd1.Connection.Close();
                            cmd1 = null;
                            m_AState = FormState.NavState;
                            SetAState(m_AState);
                        }
                        else
                        {
                            MessageBox.Show("Could not save record!! Check values and try again.", "Update Product Failure...");
                            m_AState = savestate;
                        }
                    }
                    catch (Exception e1)
                    {
                        // On any exception the message is shown and the state on entry is
                        // restored, so the grid's unsaved EditState marks remain for a retry.
                        MessageBox.Show("Could not save record!! Check values and try again.\r\n" + e1.Message,
                                        "Update Product Failure...");
                        m_AState = savestate;
                    }
                    break;

                default:
                    // Any other state only returns the assembly page to navigation.
                    m_AState = FormState.NavState;
                    SetAState(m_AState);
                    break;
             }
        }
        #endregion tsbASave_Click

        #region tsbADel_Click
        /// <summary>
        /// Delete a record
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbADel_Click(object sender, EventArgs e)
        {
            // The confirmation names the assembly code; answering No leaves everything unchanged.
            DialogResult response = MessageBox.Show(
                "Are you sure you want to delete this Assembly: " + txtAPCode.Text + " from the database?\r\n" +
                "This action will fail if the product is bound to any order items.\r\n" +
                "Click 'Yes' to delete item.\r\nClick 'No' to cancel action.",
                "Are You Sure You Want To Delete This Item?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (response == DialogResult.No) return;

            // m_AState stays CodeState while the delete and the reselection run.
            m_AState = FormState.CodeState;
            try
            {
                // DelProdByID returns in @rtn_num_in_use how many order items use the assembly; a
                // count above zero is shown to the user and the local tables are left as they are.
                SqlCommand cmd = new SqlCommand("dbo.DelProdByID", m_DB.GetConnection());
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.ConnectionTimeout;
                cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = m_AssemGuid;
                cmd.Parameters["@id"].Direction = ParameterDirection.Input;
                cmd.Parameters.Add("@rtn_num_in_use", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.ExecuteNonQuery();

                // In this branch m_AState is still CodeState, and that is the state passed to
                // SetAState below.
                if ((int)cmd.Parameters["@rtn_num_in_use"].Value > 0)
                {
                    MessageBox.Show("There are " + cmd.Parameters["@rtn_num_in_use"].Value.ToString() +
                                    " Order Items currently using this item.", "Invalid Item Delete: In Use...");
                }
                else
                {
                    // code_index keeps the removed entry's position, used to choose the next
                    // selection once the row is gone.
                    int code_index = lstAssemblyCode.SelectedIndex; 
                    // remove the item code from the m_dtAssemblyLst table so the datasource gets updated
                    DataRow[] dr = m_dtAssemblyLst.Select("ID='" + m_AssemGuid.ToString() + "'");
                    if (dr.Length > 0) m_dtAssemblyLst.Rows.Remove(dr[0]);
                    // The assembly's row is also removed from m_dtAssemProds, and both tables are
                    // accepted so no deleted rows remain pending.
                    dr = m_dtAssemProds.Select("ID='" + m_AssemGuid.ToString() + "'");
                    if (dr.Length > 0) m_dtAssemProds.Rows.Remove(dr[0]);
                    m_dtAssemblyLst.AcceptChanges();
                    m_dtAssemProds.AcceptChanges();

                    m_AState = FormState.NavState;
                    // When no assembly is left, the page switches to AddState for a new entry.
                    if (0 == m_dtAssemblyLst.Rows.Count)
                    {
                        m_AState = FormState.AddState;
                        SetAState(m_AState);
                        return;
                    }

                    // The fallback chain tries the same position, then the previous one, then the
                    // next; each later try runs only if setting SelectedIndex throws. With five
                    // codes and index 4 deleted, four remain (0-3), so index 4 fails and 3 is
                    // chosen.
                    try
                    {
                        lstAssemblyCode.SelectedIndex = code_index;  //this should go to the next item
                    }
                    catch
                    {
                        try
                        {
                            lstAssemblyCode.SelectedIndex = code_index - 1;  //if there was no next item they try the previous item
                        }
                        catch
                        {

                            try
                            {
                                lstAssemblyCode.SelectedIndex = code_index + 1;  //sometimes the item list is sorted and the next item is actually before it
                            }
                            catch
                            {
                                // If all three positions fail, the page goes to AddState.
                                m_AState = FormState.AddState;  //no more items... show the first page again
                            }
                        }
                    }
                }
                SetAState(m_AState);
            }
            catch (Exception e1)
            {
                // Any exception from the procedure call or the table updates is shown with its
                // message.
                MessageBox.Show(e1.Message, "Error Deleting Assembly Record...");
            }
        }
        #endregion tsbADel_Click

        #region tsbAUndo_Click
        /// <summary>
        /// Undo changes made to a record
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbAUndo_Click(object sender, EventArgs e)
        {
            // Undo reloads the current record by moving the selection off the current entry and
            // back. The move away happens while m_AState is CodeState, and the move back happens
            // after it is set to NavState.
            int currentindex = lstAssemblyCode.SelectedIndex;
            m_AState = FormState.CodeState;
            // At the first entry the temporary move goes to index 1, or to -1 when it is the only
            // entry, before returning to 0.
            if (lstAssemblyCode.SelectedIndex == 0)
            {
                if (lstAssemblyCode.Items.Count > 1) lstAssemblyCode.SelectedIndex = 1;
                else lstAssemblyCode.SelectedIndex = -1;
                m_AState = FormState.NavState;
                lstAssemblyCode.SelectedIndex = 0;
            }
            else if (lstAssemblyCode.SelectedIndex == lstAssemblyCode.Items.Count - 1)
            {
                if (lstAssemblyCode.Items.Count > 1) lstAssemblyCode.SelectedIndex = lstAssemblyCode.SelectedIndex - 1;
                m_AState = FormState.NavState;
                lstAssemblyCode.SelectedIndex = lstAssemblyCode.SelectedIndex + 1;
            }
            else
            {
                // In the middle of the list the temporary move is one up and back again; only this
                // branch also calls SetAState.
                if (lstAssemblyCode.Items.Count > 1) lstAssemblyCode.SelectedIndex = lstAssemblyCode.SelectedIndex - 1;
                else lstAssemblyCode.SelectedIndex = -1;
                m_AState = FormState.NavState;
                lstAssemblyCode.SelectedIndex = lstAssemblyCode.SelectedIndex + 1;
                SetAState(m_AState);
            }
        }
        #endregion tsbAUndo_Click

        #region tsbINew_Click
        /// <summary>
        /// Click event to switch to Add New state
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbINew_Click(object sender, EventArgs e)
        {
            // The item page stays CodeState while its fields are blanked, then switches to
            // AddState through SetIState.
            m_IState = FormState.CodeState;
            // The plant is reset to the first entry rather than cleared, unlike the other combo
            // boxes, which are set to -1.
            cboPlant.SelectedIndex = 0;
            txtItmCode.Text = "";
            txtIUPC.Text = "";
            txtIName.Text = "";
            txtIDesc.Text = "";
            updILen.Value = 0;
            updIWidth.Value = 0;
            updIHeight.Value = 0;
            updIWeight.Value = 0;
            cboIProdType.SelectedIndex = -1;
            cboITariff.SelectedIndex = -1;
            txtICustVal.Text = "";
            cboICtryOrig.SelectedIndex = -1;
            cboICat1.SelectedIndex = -1;
            cboICat2.SelectedIndex = -1;
            cboICat3.SelectedIndex = -1;
            txtINSCode.Text = "";
            cboINSChrgCode.SelectedIndex = -1;

            // m_dtItmProds is emptied and accepted, so the new item starts with no rows and no
            // pending changes.
            m_dtItmProds.Rows.Clear();
            m_dtItmProds.AcceptChanges();

            m_IState = FormState.AddState;
            SetIState(FormState.AddState);
        }
        #endregion

        #region tsbIFirst_Click
        /// <summary>
        /// Navigate to first item in the record list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbIFirst_Click(object sender, EventArgs e)
        {
            // First selects index 0 when the list has entries, then disables First and Prev; Next
            // and Last stay enabled whenever the list is not empty, even with a single entry.
            if (0 < this.lstItemCodes.Items.Count) lstItemCodes.SelectedIndex = 0;
            tsbIFirst.Enabled = false;
            tsbIPrev.Enabled = false;
            tsbINext.Enabled = (0 < this.lstItemCodes.Items.Count);
            tsbILast.Enabled = (0 < this.lstItemCodes.Items.Count);
        }
        #endregion

        #region tsbIPrev_Click
        /// <summary>
        /// Navigate to previous item in record list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbIPrev_Click(object sender, EventArgs e)
        {
            // Prev steps back only from an index above 0, and First and Prev stay enabled only
            // while the new index is above 0. From index 1 it moves to 0 and both are disabled.
            if (0 < lstItemCodes.SelectedIndex) lstItemCodes.SelectedIndex = lstItemCodes.SelectedIndex - 1;
            tsbIFirst.Enabled = (0 < lstItemCodes.SelectedIndex);
            tsbIPrev.Enabled = (0 < lstItemCodes.SelectedIndex);
            tsbINext.Enabled = (0 < this.lstItemCodes.Items.Count);
            tsbILast.Enabled = (0 < this.lstItemCodes.Items.Count);
        }
        #endregion

        #region tsbINext_Click
        /// <summary>
        /// Navigate to next item in record list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbINext_Click(object sender, EventArgs e)
        {
            // Next steps forward unless it is at the end, and Next and Last turn off at the last
            // index. With 3 codes at index 1 it moves to 2, and 2 < 2 is false, so both are
            // disabled.
            if (lstItemCodes.SelectedIndex < lstItemCodes.Items.Count - 1) lstItemCodes.SelectedIndex = lstItemCodes.SelectedIndex + 1;
            tsbIFirst.Enabled = (0 < this.lstItemCodes.Items.Count);
            tsbIPrev.Enabled = (0 < this.lstItemCodes.Items.Count);
            tsbINext.Enabled = (lstItemCodes.SelectedIndex < lstItemCodes.Items.Count - 1);
            tsbILast.Enabled = (lstItemCodes.SelectedIndex < lstItemCodes.Items.Count - 1);
        }
        #endregion

        #region tsbILast_Click
        /// <summary>
        /// Navigate to last item in record list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbILast_Click(object sender, EventArgs e)
        {
            // Last moves only when there are at least two entries, so a single entry keeps its
            // selection; Next and Last are disabled in every case.
            if (1 < lstItemCodes.Items.Count) lstItemCodes.SelectedIndex = lstItemCodes.Items.Count - 1;
            tsbIFirst.Enabled = (0 < this.lstItemCodes.Items.Count);
            tsbIPrev.Enabled = (0 < this.lstItemCodes.Items.Count);
            tsbINext.Enabled = false;
            tsbILast.Enabled = false;
        }
        #endregion
    }
}
