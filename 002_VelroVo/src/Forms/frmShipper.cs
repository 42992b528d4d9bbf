/*
 * Maintains the shipper list. The list view shows each shipper by its NameAddress text and keeps
 * its GUID in Tag. Selecting a shipper loads its fields through GetData, and Save sends the fields
 * to InsShipper or UpdShipper, then reloads the list with the saved row selected. m_State decides
 * which controls are enabled and lets the change handlers ignore updates the code makes itself, so
 * methods that fill controls set CodeState before they assign. Editing a text box while browsing
 * moves to EditState, New moves to AddState, and a successful save returns to NavState through
 * Fill_lvShippers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    /// <summary>
    /// Tools → Shippers: the shippers that delivery notes pick from (GetShipperLst), listed in
    /// lvShippers; a new one is added with InsShipper, a changed one saved with UpdShipper.
    /// </summary>
    public partial class frmShipper : Form
    {
        /// <summary>
        /// CodeState marks changes made by code, so the text handlers skip them. NavState is
        /// browsing with Save off. EditState and AddState turn Save on.
        /// </summary>
        private enum FormState { CodeState, NavState, EditState, AddState }

        /// <summary>
        /// Starts at CodeState, in which both change handlers do nothing, until Fill_lvShippers
        /// sets NavState.
        /// </summary>
        private FormState m_State = FormState.CodeState;
        private DBAccess m_DB;

        public frmShipper()
        {
            InitializeComponent();
        }

        private void SetState(FormState CurState)
        {
            m_State = CurState;
            // Save and New are never enabled together, and the list is locked outside NavState.
            // This keeps the selected item fixed during an edit, since its Tag supplies the ID
            // that UpdShipper uses.
            btnSave.Enabled = (CurState == FormState.EditState || CurState == FormState.AddState);
            btnNew.Enabled = (CurState == FormState.NavState);
            lvShippers.Enabled = (CurState == FormState.NavState);
        }

        private void frmShipper_Load(object sender, EventArgs e)
        {
            m_DB = new DBAccess(Program.m_Key);
            Fill_lvShippers(Guid.Empty);
        }

        /// <summary>
        /// Lists the shippers and selects the one with this ID (the first when it is not listed).
        /// </summary>
        private void Fill_lvShippers(Guid selID)
        {
            try
            {
                // CodeState stops lvShippers_SelectedIndexChanged from calling GetData for each
                // item selected while the list is rebuilt; GetData is called once below instead.
                m_State = FormState.CodeState;
                lvShippers.Items.Clear();
                using (SqlConnection cn = m_DB.GetConnection())
                {
                    SqlCommand cmd = new SqlCommand("[dbo].[GetShipperLst]", cn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_DB.CommandTimeout;
                    DataTable dt = new DataTable();
                    new SqlDataAdapter(cmd).Fill(dt);
                    foreach (DataRow dr in dt.Rows)
                    {
                        ListViewItem item = lvShippers.Items.Add(dr["NameAddress"].ToString());
                        item.Tag = (Guid)dr["ID"];
                        if ((Guid)dr["ID"] == selID)
                            item.Selected = true;
                    }
                }
                // When selID is not among the IDs, as with Guid.Empty from Load, the first item is
                // selected. An empty list leaves the text boxes as they were.
                if (lvShippers.SelectedItems.Count == 0 && lvShippers.Items.Count > 0)
                    lvShippers.Items[0].Selected = true;
                if (lvShippers.SelectedItems.Count > 0)
                    GetData((Guid)lvShippers.SelectedItems[0].Tag);
                SetState(FormState.NavState);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Occured in Fill_lvShippers Method...");
            }
        }

        private void GetData(Guid id)
        {
            // Keeps the caller's state and switches to CodeState only while the text boxes are
            // written, so those writes do not turn NavState into EditState. When no row comes
            // back, the text boxes keep their previous values.
            FormState SaveState = m_State;
            m_State = FormState.CodeState;
            using (SqlConnection cn = m_DB.GetConnection())
            {
                SqlCommand cmd = new SqlCommand("[dbo].[GetShipperByID]", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.CommandTimeout;
                cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = id;
                DataTable dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    txtName.Text = dt.Rows[0]["Name"].ToString();
                    txtAddress.Text = dt.Rows[0]["Address"].ToString();
                    txtCity.Text = dt.Rows[0]["City"].ToString();
                    txtProv.Text = dt.Rows[0]["Prov"].ToString();
                    txtPCode.Text = dt.Rows[0]["PCode"].ToString();
                    txtPhone.Text = dt.Rows[0]["Phone"].ToString();
                }
            }
            m_State = SaveState;
        }

        private void lvShippers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState || lvShippers.SelectedItems.Count == 0)
                return;
            GetData((Guid)lvShippers.SelectedItems[0].Tag);
        }

        private void txtField_TextChanged(object sender, EventArgs e)
        {
            // Only the first edit while browsing changes the state; later edits in EditState or
            // AddState change nothing. With no shipper selected, the form stays in NavState
            // because Save would have no ID to update.
            if (m_State == FormState.NavState && lvShippers.SelectedItems.Count > 0)
                SetState(FormState.EditState);
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // The clears run in CodeState so they do not trigger txtField_TextChanged. AddState
            // then enables Save and locks the list.
            m_State = FormState.CodeState;
            txtName.Text = "";
            txtAddress.Text = "";
            txtCity.Text = "";
            txtProv.Text = "";
            txtPCode.Text = "";
            txtPhone.Text = "";
            SetState(FormState.AddState);
            txtName.Focus();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A blank name stops the save and leaves the form in its edit or add state, so the
            // user can correct it.
            if (txtName.Text.Trim().Length == 0)
            {
                MessageBox.Show("The shipper needs a name.", "Shippers");
                return;
            }
            try
            {
                Guid id;
                using (SqlConnection cn = m_DB.GetConnection())
                {
                    // The state picks the procedure. AddState inserts and gets the new ID back
                    // through the output @id, while any other state updates the selected item's
                    // ID.
                    SqlCommand cmd = new SqlCommand(m_State == FormState.AddState ? "[dbo].[InsShipper]" : "[dbo].[UpdShipper]", cn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_DB.CommandTimeout;
                    cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    if (m_State == FormState.AddState)
                        cmd.Parameters["@id"].Direction = ParameterDirection.Output;
                    else
                        cmd.Parameters["@id"].Value = (Guid)lvShippers.SelectedItems[0].Tag;
                    cmd.Parameters.Add("@name", SqlDbType.VarChar, 50).Value = txtName.Text.Trim();
                    cmd.Parameters.Add("@address", SqlDbType.VarChar, 100).Value = txtAddress.Text.Trim();
                    cmd.Parameters.Add("@city", SqlDbType.VarChar, 50).Value = txtCity.Text.Trim();
                    cmd.Parameters.Add("@prov", SqlDbType.VarChar, 50).Value = txtProv.Text.Trim();
                    cmd.Parameters.Add("@pcode", SqlDbType.VarChar, 20).Value = txtPCode.Text.Trim();
                    cmd.Parameters.Add("@phone", SqlDbType.VarChar, 20).Value = txtPhone.Text.Trim();
                    cmd.ExecuteNonQuery();
                    // After an insert, @id holds the new ID; after an update, it holds the ID that
                    // was sent. Either way, Fill_lvShippers reselects the saved shipper and
                    // returns the form to NavState.
                    id = (Guid)cmd.Parameters["@id"].Value;
                }
                Fill_lvShippers(id);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Occured Saving Current Record");
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
