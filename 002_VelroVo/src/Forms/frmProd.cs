/*
 * Runs the toolbar actions of the kit tab on the product form: starting a new kit, stepping
 * through the kit list, saving, deleting and undoing. A kit is saved as a product with item type 4
 * through InsProduct or UpdateProduct, and its component rows from dgvKit are then written through
 * InsKitProduct or UpdateKitProduct. Rows queued in m_dtDelKitProds are removed through
 * DelKitProdByItemID. m_KState picks the save path and is held at CodeState around programmatic
 * list changes, then set to NavState before the final selection. After a save, the kit is mirrored
 * into m_dtKitLst, and the lstProdCodes selection is cleared and restored so the product list
 * raises its selection change again; New, Undo and successful saves end by passing the resulting
 * state to SetKState.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    public partial class frmProd : Form
    {

        #region Kit Tab Routines
        /// <summary>
        /// Resets every kit field to blank, zero or its first entry and empties the component table
        /// so a new kit can be typed in.
        /// </summary>
        private void tsbKNew_Click(object sender, EventArgs e)
        {
            // The kit state is held at CodeState while the fields are cleared and switched to
            // AddState only after all of them are reset, so the cleared values go in before the
            // new entry starts.
            m_KState = FormState.CodeState;

            if (cboPlant.SelectedIndex == -1) cboPlant.SelectedIndex = 0;      // If no Plant use first
            txtKPcode.Text                              = "";
            txtKUPC.Text                                = "";
            txtKPName.Text                              = "";
            txtKDesc.Text                               = "";
            // All four dimensions go back to 0, and a save sends that value if they are left
            // untouched.
            updKLen.Value = 0; updKWidth.Value = 0; updKHeight.Value = 0; updKWeight.Value = 0;
            // Index -1 leaves type, tariff, country of origin and, below, the charge code with no
            // selection.
            cboKPType.SelectedIndex = -1; cboKTariff.SelectedIndex = -1; txtKCustVal.Text = "";
            cboKCtryOrig.SelectedIndex = -1; updKLblPrintNo.Value = 0;
            // The three categories start at their first entry rather than empty, so unlike the
            // combos above they begin with a selection.
            cboKCat1.SelectedIndex                      = 0;
            cboKCat2.SelectedIndex                      = 0;
            cboKCat3.SelectedIndex                      = 0;
            txtKNSCode.Text                             = "";
            cboKNSChrgCode.SelectedIndex                = -1;
            // AcceptChanges after Clear leaves the kit component table empty with no pending
            // deletions, so the new entry starts with no row changes.
            m_dtKitProds.Rows.Clear();
            m_dtKitProds.AcceptChanges();
            m_KState                                    = FormState.AddState;
            SetKState(m_KState);
        }

        private void tsbKFirst_Click(object sender, EventArgs e)
        {
            // Setting SelectedIndex raises the list box's SelectedIndexChanged event, so any
            // reaction to the newly selected kit happens in that event's handler, not here.
            if (lstKitCodes.Items.Count > 0) lstKitCodes.SelectedIndex   = 0;

            // Nothing precedes the first kit, so First and Prev are disabled. Next and Last are
            // enabled whenever the list has items.
            tsbKFirst.Enabled           = false;
            tsbKPrev.Enabled            = false;
            tsbKNext.Enabled            = (lstKitCodes.Items.Count > 0);  
            tsbKLast.Enabled            = (lstKitCodes.Items.Count > 0);   
        }

        /// <summary>
        /// Steps back one kit unless the selection is already at the top.
        /// </summary>
        private void tsbKPrev_Click(object sender, EventArgs e)
        {
            if (lstKitCodes.SelectedIndex > 0) lstKitCodes.SelectedIndex -= 1;

            // First and Prev stay enabled only while the new index is above 0. For example, moving
            // from index 1 to 0 disables both.
            tsbKFirst.Enabled           = (lstKitCodes.SelectedIndex > 0);
            tsbKPrev.Enabled            = (lstKitCodes.SelectedIndex > 0);
            tsbKNext.Enabled            = (lstKitCodes.Items.Count > 0);
            tsbKLast.Enabled            = (lstKitCodes.Items.Count > 0);
        }

        /// <summary>
        /// Steps forward one kit unless the selection is already at index Count - 1.
        /// </summary>
        private void tsbKNext_Click(object sender, EventArgs e)
        {
            if (lstKitCodes.SelectedIndex < (lstKitCodes.Items.Count - 1)) lstKitCodes.SelectedIndex += 1;

            tsbKFirst.Enabled           = (lstKitCodes.Items.Count > 0);  
            tsbKPrev.Enabled            = (lstKitCodes.Items.Count > 0);  
            // Next and Last stay enabled only while the new index is below Count - 1. For example,
            // with 4 kits, moving from index 2 to 3 disables both.
            tsbKNext.Enabled            = (lstKitCodes.SelectedIndex < (lstKitCodes.Items.Count - 1));
            tsbKLast.Enabled            = (lstKitCodes.SelectedIndex < (lstKitCodes.Items.Count - 1));
        }

        private void tsbKLast_Click(object sender, EventArgs e)
        {
            // The jump happens only when there are at least two kits; with a single kit the
            // selection is left as it is.
            if (lstKitCodes.Items.Count > 1) 
              lstKitCodes.SelectedIndex = (lstKitCodes.Items.Count - 1);

            // First and Prev are enabled whenever the list has items. Next and Last are disabled
            // because nothing follows the last kit.
            tsbKFirst.Enabled           = (lstKitCodes.Items.Count > 0);
            tsbKPrev.Enabled            = (lstKitCodes.Items.Count > 0);
            tsbKNext.Enabled            = false;
            tsbKLast.Enabled            = false;
        }

        /// <summary>
        /// Saves the kit according to m_KState. AddState inserts a new product and all its
        /// component rows. EditState updates the product and writes only the component rows whose
        /// EditState is not 0. Both save paths also send the deletions queued in m_dtDelKitProds.
        /// Any other state just returns both tabs to navigation.
        /// </summary>
        private void tsbKSave_Click(object sender, EventArgs e)
        {
            SqlCommand aCmd;
            SqlCommand iCmd;
            SqlCommand uCmd;
            // Compared with the product guid the insert returns; the insert counts as a success
            // only when the two differ.
            System.Guid mNullGuid          = new System.Guid("00000000-0000-0000-0000-000000000000");
            // Holds the product list index while that list's selection is cleared and put back.
            int        mSelected           = -1;

            // Without this, a value still being typed in a grid cell would not yet be in the cell
            // Value that the loops below read.
            dgvKit.EndEdit();                                     // Move record to table

            // m_KState, not m_State, picks the branch. The product tab state is only touched by
            // the list refreshes and by the default case.
            switch (m_KState)
            {
                case FormState.AddState:
                    #region Add Kit Product  Record Stored Procedure
                    // CodeState is held through the whole insert, so list selection changes made
                    // along the way happen outside NavState. It becomes NavState only after the
                    // component rows and deletes are written.
                    m_KState            = FormState.CodeState;
                    if (cboPlant.SelectedIndex == -1) cboPlant.SelectedIndex = 0;      // If no Plant use first
                    // The product record is written first, because its returned guid is the kit
                    // guid that every component row is tied to.
                    aCmd                = new SqlCommand("[dbo].[InsProduct]", m_DB.GetConnection());
                    aCmd.CommandType    = System.Data.CommandType.StoredProcedure;
                    aCmd.CommandTimeout = m_DB.ConnectionTimeout;

                    aCmd.Parameters.Add("@pcode", System.Data.SqlDbType.VarChar, 20).Value = txtKPcode.Text;
                    aCmd.Parameters["@pcode"].Direction             = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@upc", System.Data.SqlDbType.VarChar, 5).Value = txtKUPC.Text;
                    aCmd.Parameters["@upc"].Direction               = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@pname", System.Data.SqlDbType.VarChar, 40).Value = txtKPName.Text;
                    aCmd.Parameters["@pname"].Direction             = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@description", System.Data.SqlDbType.VarChar, 80).Value = txtKDesc.Text;
                    aCmd.Parameters["@description"].Direction       = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@item_type", System.Data.SqlDbType.Int).Value = 4;     // Fixed for Kits Tab
                    aCmd.Parameters["@item_type"].Direction         = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@bus_id", System.Data.SqlDbType.Int).Value = cboBus.SelectedValue;
                    aCmd.Parameters["@bus_id"].Direction            = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@plant_id", System.Data.SqlDbType.Int).Value = cboPlant.SelectedValue;
                    aCmd.Parameters["@plant_id"].Direction          = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@prod_type", System.Data.SqlDbType.Int).Value = cboKPType.SelectedValue;
                    aCmd.Parameters["@prod_type"].Direction         = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@tariff", System.Data.SqlDbType.Int).Value = cboKTariff.SelectedValue;
                    aCmd.Parameters["@tariff"].Direction            = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@prod_cat1", System.Data.SqlDbType.Int).Value = cboKCat1.SelectedValue;
                    aCmd.Parameters["@prod_cat1"].Direction         = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@prod_cat2", System.Data.SqlDbType.Int).Value = cboKCat2.SelectedValue;
                    aCmd.Parameters["@prod_cat2"].Direction         = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@prod_cat3", System.Data.SqlDbType.Int).Value = cboKCat3.SelectedValue;
                    aCmd.Parameters["@prod_cat3"].Direction         = System.Data.ParameterDirection.Input;

                    // Precision 18 and scale 4 allow four decimal places, for example 12.3456.
                    // When the text isn't numeric, no Value is assigned to this parameter at all.
                    aCmd.Parameters.Add("@customs_value", System.Data.SqlDbType.Decimal).Direction = System.Data.ParameterDirection.Input;
                    aCmd.Parameters["@customs_value"].Scale         = 4;
                    aCmd.Parameters["@customs_value"].Precision     = 18;
                    if (Program.IsNumeric(txtKCustVal.Text))
                      aCmd.Parameters["@customs_value"].Value       = Program.ToDecimal(txtKCustVal.Text);

                    aCmd.Parameters.Add("@origin_country", System.Data.SqlDbType.Int).Value = cboKCtryOrig.SelectedValue;
                    aCmd.Parameters["@origin_country"].Direction    = System.Data.ParameterDirection.Input;

                    // The up-down controls hold decimals, and the cast to int drops any fraction;
                    // for example, 3.7 becomes 3.
                    aCmd.Parameters.Add("@no_of_labels", System.Data.SqlDbType.Int).Value = (int)updKLblPrintNo.Value;
                    aCmd.Parameters["@no_of_labels"].Direction      = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@length", System.Data.SqlDbType.Int).Value = (int)updKLen.Value;
                    aCmd.Parameters["@length"].Direction            = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@width", System.Data.SqlDbType.Int).Value = updKWidth.Value;
                    aCmd.Parameters["@width"].Direction             = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@height", System.Data.SqlDbType.Int).Value = updKHeight.Value;
                    aCmd.Parameters["@height"].Direction            = System.Data.ParameterDirection.Input;

                    aCmd.Parameters.Add("@weight", System.Data.SqlDbType.Int).Value = updKWeight.Value;
                    aCmd.Parameters["@weight"].Direction            = System.Data.ParameterDirection.Input;

                    // An empty NS code leaves @ns_id with no Value assigned; otherwise the text
                    // goes through Program.ToInt.
                    aCmd.Parameters.Add("@ns_id", System.Data.SqlDbType.Int).Direction     = System.Data.ParameterDirection.Input;
                    if (txtKNSCode.Text.Length > 0) aCmd.Parameters["@ns_id"].Value    = Program.ToInt(txtKNSCode.Text);

                    // With no charge code chosen, @ns_chrg_id also gets no Value.
                    aCmd.Parameters.Add("@ns_chrg_id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                    if (cboKNSChrgCode.SelectedIndex != -1) aCmd.Parameters["@ns_chrg_id"].Value = (int)cboKNSChrgCode.SelectedValue; 

                    // Both return guids are InputOutput and are seeded with fresh guids. Their
                    // Value is read back after the call.
                    aCmd.Parameters.Add("@rtn_dm_guid", System.Data.SqlDbType.UniqueIdentifier).Direction   = System.Data.ParameterDirection.InputOutput;
                    aCmd.Parameters["@rtn_dm_guid"].Value           = System.Guid.NewGuid();

                    aCmd.Parameters.Add("@rtn_guid", System.Data.SqlDbType.UniqueIdentifier).Direction      = System.Data.ParameterDirection.InputOutput;
                    aCmd.Parameters["@rtn_guid"].Value              = System.Guid.NewGuid();

                    try
                    {
                      // Any error from the insert jumps to the catch below before m_dtKitLst is
                      // touched.
                      aCmd.ExecuteNonQuery();

                      // Success is judged only by the returned product guid differing from
                      // mNullGuid; no row count is checked.
                      if ((System.Guid)aCmd.Parameters["@rtn_guid"].Value != mNullGuid)
                      {
                        m_KProdGuid     = (System.Guid)aCmd.Parameters["@rtn_guid"].Value;
                        // A DBNull result becomes an empty string through ToString, so a dimension
                        // guid that came back null is replaced by a freshly made one.
                        if (aCmd.Parameters["@rtn_dm_guid"].Value.ToString().Length > 0)
                          m_KProdDimGuid = (System.Guid)aCmd.Parameters["@rtn_dm_guid"].Value;
                        else
                          m_KProdDimGuid = System.Guid.NewGuid();
                        // The new kit is appended to m_dtKitLst with its guid and code and
                        // committed at once. This way the table holds the kit before its guid is
                        // selected in lstKitCodes further down.
                        System.Data.DataRow aRow    = m_dtKitLst.NewRow();
                        aRow["ID"]                  = m_KProdGuid;
                        aRow["PCode"]               = txtKPcode.Text;
                        m_dtKitLst.Rows.Add(aRow);
                        m_dtKitLst.AcceptChanges();

                        // The insert's connection is closed before a second command is built on
                        // m_DB.GetConnection() for the component rows.
                        aCmd.Connection.Close();
                        // A new kit sends every component row, whatever its EditState.
                        aCmd                    = new SqlCommand("[dbo].[InsKitProduct]", m_DB.GetConnection());
                        aCmd.CommandType        = System.Data.CommandType.StoredProcedure;
                        aCmd.CommandTimeout     = m_DB.ConnectionTimeout;

                        aCmd.Parameters.Add("@pi_guid", System.Data.SqlDbType.UniqueIdentifier).Direction   = System.Data.ParameterDirection.Input;
                        aCmd.Parameters.Add("@kit_guid", System.Data.SqlDbType.UniqueIdentifier).Direction  = System.Data.ParameterDirection.Input;
                        aCmd.Parameters.Add("@item_guid", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Input;
                        aCmd.Parameters.Add("@qty", System.Data.SqlDbType.Int).Direction                    = System.Data.ParameterDirection.Input;
                        aCmd.Parameters.Add("@sort", System.Data.SqlDbType.Int).Direction                   = System.Data.ParameterDirection.Input;
                        // Prepared once, because the same statement runs for every component row
                        // with only the values changing.
                        aCmd.Prepare();

                        // The loop stops one short of Rows.Count, so the grid's final row is never
                        // written; with 3 grid rows, rows 0 and 1 are inserted. The casts throw on
                        // an empty cell. That exception reaches the outer catch after InsProduct
                        // has already run and the kit was added to m_dtKitLst.
                        for (int i = 0;i < dgvKit.Rows.Count - 1;i++)
                        {
                          aCmd.Parameters["@pi_guid"].Value      = (System.Guid)dgvKit.Rows[i].Cells["PI_ID"].Value;
                          aCmd.Parameters["@kit_guid"].Value     = m_KProdGuid;
                          aCmd.Parameters["@item_guid"].Value    = (System.Guid)dgvKit.Rows[i].Cells["ID"].Value;
                          aCmd.Parameters["@qty"].Value          = (int)dgvKit.Rows[i].Cells["Qty"].Value;
                          aCmd.Parameters["@sort"].Value         = (int)dgvKit.Rows[i].Cells["Sort"].Value;
                          aCmd.ExecuteNonQuery();
                          // EditState 0 marks the row as saved; the edit path uses this to skip
                          // unchanged rows.
                          dgvKit.Rows[i].Cells["EditState"].Value       = 0;
                        }

                        aCmd.Connection.Close();
                        aCmd = null;

                        // Queued deletions are sent by their ItemID. Prepare is only called when
                        // more than one delete will reuse the command.
                        if (m_dtDelKitProds.Rows.Count > 0)
                        {
                          aCmd                      = new SqlCommand("[dbo].[DelKitProdByItemID]", m_DB.GetConnection());
                          aCmd.CommandType          = System.Data.CommandType.StoredProcedure;
                          aCmd.CommandTimeout       = m_DB.ConnectionTimeout;
                          aCmd.Parameters.Add("@pi_guid", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Input;
                          if (m_dtDelKitProds.Rows.Count > 1) aCmd.Prepare();
                          foreach (System.Data.DataRow aDelRow in m_dtDelKitProds.Rows)
                          {
                            aCmd.Parameters["@pi_guid"].Value = (System.Guid)aDelRow["ItemID"];
                            // A failing delete is swallowed and the loop moves on, so one failure
                            // does not stop the remaining deletes.
                            try
                            {
                              aCmd.ExecuteNonQuery();
                            }
                            catch
                            {
                            }
                          }
                        }

                          if (dgvKit.RowCount == 0)   // If none, offer auto assembly of Product
                            tspKit.Items["tsbMakeProd"].Visible = true;
                          else
                            tspKit.Items["tsbMakeProd"].Visible = false;
                          // NavState is set before the list selection moves to the new kit's guid,
                          // so that selection change is made in navigation mode.
                          m_KState                              = FormState.NavState;
                          lstKitCodes.SelectedValue             = m_KProdGuid;

                          SetKState(m_KState);

                        // The product list is cleared under CodeState, then set back to the same
                        // index under NavState. The list therefore raises a selection change for
                        // the same product again, now in NavState. For example, index 5 goes to -1
                        // and back to 5.
                        m_State                               = FormState.CodeState;
                        mSelected                             = lstProdCodes.SelectedIndex;
                        lstProdCodes.SelectedIndex            = -1;
                        m_State                               = FormState.NavState;
                        lstProdCodes.SelectedIndex            = mSelected;
                      }
                      else
                      {
                        // Reached when the procedure hands back mNullGuid. m_KState is left at
                        // CodeState here.
                        MessageBox.Show("Could not save new Kit record!! Check values and try again.",
                                        "New Kit Product Save Failure...");
                      }
                    }
                    catch (Exception ex)
                    {
                      MessageBox.Show("Could not save new Kit record!! Check values and try again.\r\n" +
                                      ex.Message, "New Kit Product Save Failure...");
                    }
                    #endregion
                    break;
                case FormState.EditState:
                    #region Update Kit Product  Record Stored Procedure
                    // Uses m_KProdGuid and m_KProdDimGuid as they currently stand to update the
                    // product. It then writes only the component rows whose EditState is not 0.
                    m_KState            = FormState.CodeState;
                    // Setting SelectedValue to 1 selects the plant whose value is 1 if the combo
                    // holds one. If it holds none, the index stays -1 and the fallback below still
                    // sends 1.
                    if (cboPlant.SelectedIndex == -1) cboPlant.SelectedValue = 1;      // If no Plant use 1
                    uCmd                = new SqlCommand("[dbo].[UpdateProduct]", m_DB.GetConnection());
                    uCmd.CommandType    = System.Data.CommandType.StoredProcedure;
                    uCmd.CommandTimeout = m_DB.ConnectionTimeout;

                    uCmd.Parameters.Add("@prod_guid", System.Data.SqlDbType.UniqueIdentifier).Value = m_KProdGuid;
                    uCmd.Parameters["@prod_guid"].Direction          = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@pcode", System.Data.SqlDbType.VarChar, 20).Value = txtKPcode.Text;
                    uCmd.Parameters["@pcode"].Direction              = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@upc", System.Data.SqlDbType.VarChar, 5).Value = txtKUPC.Text;
                    uCmd.Parameters["@upc"].Direction                = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@pname", System.Data.SqlDbType.VarChar, 40).Value = txtKPName.Text;
                    uCmd.Parameters["@pname"].Direction              = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@description", System.Data.SqlDbType.VarChar, 80).Value = txtKDesc.Text;
                    uCmd.Parameters["@description"].Direction        = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@item_type", System.Data.SqlDbType.Int).Value = 4;     // Fixed for Kit Tab
                    uCmd.Parameters["@item_type"].Direction          = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@bus_id", System.Data.SqlDbType.Int).Value = cboBus.SelectedValue;
                    uCmd.Parameters["@bus_id"].Direction             = System.Data.ParameterDirection.Input;

                    // For example, a plant combo at index 2 sends its SelectedValue, while index
                    // -1 sends the literal 1.
                    if (cboPlant.SelectedIndex > -1) uCmd.Parameters.Add("@plant_id", System.Data.SqlDbType.Int).Value = cboPlant.SelectedValue;
                        else uCmd.Parameters.Add("@plant_id", System.Data.SqlDbType.Int).Value = 1;
                    uCmd.Parameters["@plant_id"].Direction           = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@prod_type", System.Data.SqlDbType.Int).Value = cboKPType.SelectedValue;
                    uCmd.Parameters["@prod_type"].Direction          = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@tariff", System.Data.SqlDbType.Int).Value = cboKTariff.SelectedValue;
                    uCmd.Parameters["@tariff"].Direction             = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@prod_cat1", System.Data.SqlDbType.Int).Value = cboKCat1.SelectedValue;
                    uCmd.Parameters["@prod_cat1"].Direction          = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@prod_cat2", System.Data.SqlDbType.Int).Value = cboKCat2.SelectedValue;
                    uCmd.Parameters["@prod_cat2"].Direction          = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@prod_cat3", System.Data.SqlDbType.Int).Value = cboKCat3.SelectedValue;
                    uCmd.Parameters["@prod_cat3"].Direction          = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@customs_value", System.Data.SqlDbType.Decimal).Direction = System.Data.ParameterDirection.Input;
                    uCmd.Parameters["@customs_value"].Scale          = 4;
                    uCmd.Parameters["@customs_value"].Precision      = 18;
                    if (Program.IsNumeric(txtKCustVal.Text))
                      uCmd.Parameters["@customs_value"].Value        = Program.ToDecimal(txtKCustVal.Text);

                    uCmd.Parameters.Add("@origin_country", System.Data.SqlDbType.Int).Value = cboKCtryOrig.SelectedValue;
                    uCmd.Parameters["@origin_country"].Direction     = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@no_of_labels", System.Data.SqlDbType.Int).Value = updKLblPrintNo.Value;
                    uCmd.Parameters["@no_of_labels"].Direction       = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@length", System.Data.SqlDbType.Int).Value = updKLen.Value;
                    uCmd.Parameters["@length"].Direction             = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@width", System.Data.SqlDbType.Int).Value = updKWidth.Value;
                    uCmd.Parameters["@width"].Direction              = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@height", System.Data.SqlDbType.Int).Value = updKHeight.Value;
                    uCmd.Parameters["@height"].Direction             = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@weight", System.Data.SqlDbType.Int).Value = updKWeight.Value;
                    uCmd.Parameters["@weight"].Direction             = System.Data.ParameterDirection.Input;

                    uCmd.Parameters.Add("@ns_id", System.Data.SqlDbType.Int).Direction     = System.Data.ParameterDirection.Input;
                    if (txtKNSCode.Text.Length > 0) uCmd.Parameters["@ns_id"].Value    = Program.ToInt(txtKNSCode.Text);

                    uCmd.Parameters.Add("@ns_chrg_id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                    if (cboKNSChrgCode.SelectedIndex != -1) uCmd.Parameters["@ns_chrg_id"].Value = (int)cboKNSChrgCode.SelectedValue; 

                    // The current dimension guid goes in as InputOutput, and the value that comes
                    // back replaces m_KProdDimGuid further down.
                    uCmd.Parameters.Add("@dm_guid", System.Data.SqlDbType.UniqueIdentifier).Value = m_KProdDimGuid;
                    uCmd.Parameters["@dm_guid"].Direction            = System.Data.ParameterDirection.InputOutput;

                    // A non-zero @rtn_val is read as success. A 0 shows the failure message and
                    // returns the kit to EditState.
                    uCmd.Parameters.Add("@rtn_val", System.Data.SqlDbType.Int).Direction           = System.Data.ParameterDirection.Output;

                    try
                    {
                      uCmd.ExecuteNonQuery();

                      if (Program.ToInt(uCmd.Parameters["@rtn_val"].Value.ToString()) != 0)
                      {
                        m_KState                                      = FormState.CodeState;
                        // The list row is found by filtering on the guid's string form. Only when
                        // a row is found are its code updated, the dimension guid refreshed and
                        // the table committed.
                        System.Data.DataRow[] aRow                    = m_dtKitLst.Select("ID='" + m_KProdGuid + "'");
                        if (aRow.Length > 0)
                        {
                          aRow[0]["PCode"]                            = txtKPcode.Text;
                          m_KProdDimGuid                              = (Guid)uCmd.Parameters["@dm_guid"].Value;
                          m_dtKitLst.AcceptChanges();
                        }

                        // Two prepared commands serve the component rows: iCmd inserts rows marked
                        // NewRow, and uCmd updates any other changed row. uCmd is reused for
                        // UpdateKitProduct now that the product update is done.
                        iCmd                    = new SqlCommand("[dbo].[InsKitProduct]", m_DB.GetConnection());
                        iCmd.CommandType        = System.Data.CommandType.StoredProcedure;
                        iCmd.CommandTimeout     = m_DB.ConnectionTimeout;

                        iCmd.Parameters.Add("@pi_guid", System.Data.SqlDbType.UniqueIdentifier).Direction   = System.Data.ParameterDirection.Input;
                        iCmd.Parameters.Add("@kit_guid", System.Data.SqlDbType.UniqueIdentifier).Direction  = System.Data.ParameterDirection.Input;
                        iCmd.Parameters.Add("@item_guid", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Input;
                        iCmd.Parameters.Add("@qty", System.Data.SqlDbType.Int).Direction                    = System.Data.ParameterDirection.Input;
                        iCmd.Parameters.Add("@sort", System.Data.SqlDbType.Int).Direction                   = System.Data.ParameterDirection.Input;
                        iCmd.Prepare();

                        uCmd                    = new SqlCommand("[dbo].[UpdateKitProduct]", m_DB.GetConnection());
                        uCmd.CommandType        = System.Data.CommandType.StoredProcedure;
                        uCmd.CommandTimeout     = m_DB.ConnectionTimeout;

                        uCmd.Parameters.Add("@pi_guid", System.Data.SqlDbType.UniqueIdentifier).Direction   = System.Data.ParameterDirection.Input;
                        uCmd.Parameters.Add("@item_guid", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Input;
                        uCmd.Parameters.Add("@qty", System.Data.SqlDbType.Int).Direction                    = System.Data.ParameterDirection.Input;
                        uCmd.Parameters.Add("@sort", System.Data.SqlDbType.Int).Direction                   = System.Data.ParameterDirection.Input;
                        uCmd.Prepare();

                        // The grid's final row is skipped, and so is any row with EditState 0. For
                        // example, in a 4-row grid whose rows 0 to 2 hold 0, NewRow and another
                        // non-zero state, one insert is sent for row 1 and one update for row 2.
                        for (int i = 0; i < dgvKit.Rows.Count - 1; i++)
                        {
                          if ((int)dgvKit.Rows[i].Cells["EditState"].Value != 0)
                          {
                            if ((int)dgvKit.Rows[i].Cells["EditState"].Value == (int)DataGridEditStatus.NewRow)
                            {
                              // A new component gets a fresh PI_ID in the grid before the insert,
                              // so the grid and the database share that key for later updates.
                              dgvKit.Rows[i].Cells["PI_ID"].Value           = System.Guid.NewGuid();

                              iCmd.Parameters["@pi_guid"].Value      = dgvKit.Rows[i].Cells["PI_ID"].Value;
                              iCmd.Parameters["@kit_guid"].Value     = m_KProdGuid;
                              iCmd.Parameters["@item_guid"].Value    = dgvKit.Rows[i].Cells["ID"].Value;
                              iCmd.Parameters["@qty"].Value          = dgvKit.Rows[i].Cells["Qty"].Value;
                              iCmd.Parameters["@sort"].Value         = dgvKit.Rows[i].Cells["Sort"].Value;
                              iCmd.ExecuteNonQuery();
                              dgvKit.Rows[i].Cells["EditState"].Value       = 0;
                            }
                            else
                            {
                              // Updates are keyed by PI_ID, and the kit guid isn't passed to
                              // UpdateKitProduct.
                              uCmd.Parameters["@pi_guid"].Value      = dgvKit.Rows[i].Cells["PI_ID"].Value;
                              uCmd.Parameters["@item_guid"].Value    = dgvKit.Rows[i].Cells["ID"].Value;
                              uCmd.Parameters["@qty"].Value          = dgvKit.Rows[i].Cells["Qty"].Value;
                              uCmd.Parameters["@sort"].Value         = dgvKit.Rows[i].Cells["Sort"].Value;
                              uCmd.ExecuteNonQuery();
                              dgvKit.Rows[i].Cells["EditState"].Value       = 0;
                            }

                            // This clear-and-restore of the product list runs once for every
                            // changed row, and once more after the loop.
                            m_State                         = FormState.CodeState;
                            mSelected                       = lstProdCodes.SelectedIndex;
                            lstProdCodes.SelectedIndex      = -1;
                            m_State                         = FormState.NavState;
                            lstProdCodes.SelectedIndex      = mSelected;
                          }
                        }

                        // Delete Kit Item Products
                        if (m_dtDelKitProds.Rows.Count > 0)
                        {
                          // These deletes aren't wrapped one by one. A failure here therefore goes
                          // to the outer catch after inserts and updates have already run, and the
                          // kit returns to EditState.
                          m_KState = FormState.CodeState;
                          // iCmd's connection is closed before iCmd is replaced by the delete
                          // command.
                          iCmd.Connection.Close();
                          iCmd = new SqlCommand("[dbo].[DelKitProdByItemID]", m_DB.GetConnection());
                          iCmd.CommandType = System.Data.CommandType.StoredProcedure;
                          iCmd.CommandTimeout = m_DB.ConnectionTimeout;
                          iCmd.Parameters.Add("@pi_id", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Input;
                          if (m_dtDelKitProds.Rows.Count > 1) iCmd.Prepare();
                          foreach (System.Data.DataRow aDelRow in m_dtDelKitProds.Rows)
                          {
                            iCmd.Parameters["@pi_id"].Value = (System.Guid)aDelRow["ItemID"];
                            iCmd.ExecuteNonQuery();
                          }
                        }

                        // When nothing was deleted, iCmd is still the insert command. Either way,
                        // its connection is closed here, along with the UpdateKitProduct one.
                        iCmd.Connection.Close();
                        iCmd = null;
                        uCmd.Connection.Close();
                        uCmd = null;

                        // NavState is set only after every component write and delete has
                        // finished.
                        m_KState                                = FormState.NavState;
                        SetKState(m_KState);

                        m_State                                 = FormState.CodeState;
                        mSelected                               = lstProdCodes.SelectedIndex;
                        lstProdCodes.SelectedIndex              = -1;
                        m_State                                 = FormState.NavState;
                        lstProdCodes.SelectedIndex              = mSelected;
                      }
                      else
                      {
                        MessageBox.Show("Could not save record!! Check values and try again.",
                                        "Update Kit Failure...");
                        // Restoring EditState keeps the kit in edit mode so it can be corrected
                        // and saved again. The check leaves any other state alone.
                        if (m_KState == FormState.CodeState) m_KState = FormState.EditState;
                      }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Could not save record!! Check values and try again.\r\n" + ex.Message,
                                        "Update Kit Failure...");
                        if (m_KState == FormState.CodeState) m_KState = FormState.EditState;
                    }
                    #endregion
                    break;
                default:
                    // Any state other than Add or Edit has nothing to write, so both the product
                    // and kit tabs are put back into navigation.
                    m_State                             = FormState.NavState;
                    SetState(m_State);
                    m_KState                            = FormState.NavState;
                    SetKState(m_KState);
                    break;
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes the selected kit through DelProdByID, which reports
        /// how many order items still use it. The kit is removed from m_dtKitLst only when that
        /// count is 0.
        /// </summary>
        private void tsbKDel_Click(object sender, EventArgs e)
        {
            DialogResult mRslt          = MessageBox.Show(
                      "Are you sure you want to delete Kit: " + txtKPcode.Text + 
                      " from the database?\r\nThis action will fail if the kit" +
                      " is bound to any order items.\r\n" +
                      "This action will not delete any Products bound to the kit.\r\n" +
                      "Click 'Yes' to delete the kit.\r\nClick 'No' to cancel action.", 
                      "Are You Sure You Want To Delete This Kit?",
                      MessageBoxButtons.YesNo,
                      MessageBoxIcon.Question
                    );

            if (mRslt == DialogResult.No)
            {
            }
            else
            {
                try
                {
                    // If SelectedValue isn't a Guid, for example when nothing is selected, the
                    // cast throws and the catch below shows the error.
                    m_KProdGuid             = (System.Guid)lstKitCodes.SelectedValue;
                    SqlCommand mCmd         = new SqlCommand("dbo.DelProdByID", m_DB.GetConnection());
                    mCmd.CommandType        = System.Data.CommandType.StoredProcedure;
                    mCmd.CommandTimeout     = m_DB.ConnectionTimeout;

                    mCmd.Parameters.Add("@id", System.Data.SqlDbType.UniqueIdentifier).Value   = m_KProdGuid;
                    mCmd.Parameters["@id"].Direction                                            = System.Data.ParameterDirection.Input;

                    mCmd.Parameters.Add("@rtn_num_in_use", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;

                    mCmd.ExecuteNonQuery();

                    // A positive in-use count shows the count and skips removing the kit from
                    // m_dtKitLst.
                    if ((int)mCmd.Parameters["@rtn_num_in_use"].Value > 0)
                    {
                        MessageBox.Show("There are " + mCmd.Parameters["@rtn_num_in_use"].Value.ToString() +
                                        " Order Items currently using this kit code.",
                                        "Invalid Kit Delete: In Use...");
                        m_KState                = FormState.NavState;
                    }
                    else
                    {
                        // Delete record from lstKitCodes
                        m_KState                    = FormState.CodeState;
                        // The old index is kept so the selection can land near the deleted kit
                        // once its row is gone.
                        int mSelected               = lstKitCodes.SelectedIndex;
                        System.Data.DataRow[] aRow  = m_dtKitLst.Select("ID='" + m_KProdGuid.ToString() + "'");

                        if (aRow.Length > 0)
                        {
                            m_dtKitLst.Rows.Remove(aRow[0]);
                            m_dtKitLst.AcceptChanges();
                        }

                        // The selection is cleared under CodeState, and the old index is then
                        // tried under NavState.
                        lstKitCodes.SelectedIndex   = -1;
                        m_KState                    = FormState.NavState;
                        // An out-of-range index throws, so the old index is tried first, then the
                        // one above it, then the one below. For example, with 3 kits and index 2
                        // deleted, 2 kits remain; index 2 throws and index 1 is selected.
                        try
                        {
                            lstKitCodes.SelectedIndex   = mSelected;
                        }
                        catch
                        {
                            try
                            {
                                lstKitCodes.SelectedIndex   = mSelected - 1;
                            }
                            catch
                            {
                                try
                                {
                                    lstKitCodes.SelectedIndex   = mSelected + 1;
                                }
                                catch
                                {
                                    // If no index could be set, the kit tab is switched to
                                    // AddState.
                                    m_KState = FormState.AddState;
                                    SetKState(m_KState);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, 
                                  "Error Deleting Kit Records...");
                }
            }
        }

        /// <summary>
        /// Moves the selection to a neighbouring kit under CodeState and back under NavState. The
        /// list therefore raises a selection change for the same kit again, with the final change
        /// made in navigation mode.
        /// </summary>
        private void tsbKUndo_Click(object sender, EventArgs e)
        {
            int mSelected = lstKitCodes.SelectedIndex;

            m_KState = FormState.CodeState;
            // At index 0 the neighbour is index 1. With only one kit there is no neighbour, so the
            // selection is cleared to -1 and then reset to 0.
            if (lstKitCodes.SelectedIndex == 0)
            {
                if (lstKitCodes.Items.Count > 1)
                {
                    lstKitCodes.SelectedIndex = 1;
                    m_KState = FormState.NavState;
                    lstKitCodes.SelectedIndex = 0;
                }
                else
                {
                    lstKitCodes.SelectedIndex = -1;
                    m_KState = FormState.NavState;
                    lstKitCodes.SelectedIndex = 0;
                }
            }
            else if (lstKitCodes.SelectedIndex == (lstKitCodes.Items.Count - 1))
            {
                // At the last index the neighbour is the one before; for example, with 5 kits,
                // index 4 moves to 3 and back to 4.
                lstKitCodes.SelectedIndex = lstKitCodes.SelectedIndex - 1;
                m_KState = FormState.NavState;
                lstKitCodes.SelectedIndex = lstKitCodes.SelectedIndex + 1;
            }
            else
            {
                // Any other index moves up one and back; for example, index 2 goes to 1 and then
                // to 2 again.
                if (lstKitCodes.Items.Count > 1)
                {
                    lstKitCodes.SelectedIndex = lstKitCodes.SelectedIndex - 1;
                    m_KState = FormState.NavState;
                    lstKitCodes.SelectedIndex = lstKitCodes.SelectedIndex + 1;
                }
                else
                {
                    lstKitCodes.SelectedIndex = -1;
                    m_KState = FormState.NavState;
                    lstKitCodes.SelectedIndex = 0;
                }
            }
            // Each branch above ends by setting NavState, so that is the state passed on here.
            SetKState(m_KState);
        }
        #endregion
    }
}
