/*
 * Edits delivery notes. Load fills the lookup combos and the unsent-note list. Selecting a list
 * entry runs GetData, which copies that note's header into the controls and its orders into
 * dgvOrd. Toolbar actions save or delete through stored procedures. m_State drives the flow:
 * CodeState makes the field-change handlers return early while code fills controls, a user change
 * in NavState moves to EditState, and tsbNew sets AddState; SetState then matches the toolbar to
 * the state. A new note must be saved before orders can be attached, because an item insert needs
 * the list's selected GUID. Saves reload the note by clearing and re-setting the list selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    public partial class frmDelNote : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared data-access object used by the handlers after Load, which builds its own local
        /// instance instead. Each command here takes its connection from GetConnection on this
        /// object.
        /// </summary>
        DBAccess m_DB = null;
        DataTable m_rsOrds = new DataTable();
        /// <summary>
        /// Current form mode. It starts as CodeState, and field initializers run before the
        /// constructor body, so events raised while InitializeComponent sets control values (such
        /// as optPrePaid.Checked) return early instead of entering EditState.
        /// </summary>
        FormState m_State = FormState.CodeState;
        /// <summary>
        /// Rows of the note list bound to lstDelNotes, which shows DelNoteID and uses ID as its
        /// value. Each reload replaces this field with a new table and rebinds the list to it.
        /// </summary>
        DataTable m_dtDelNoteLst = new DataTable();
        /// <summary>
        /// Items of the loaded note, bound to dgvOrd. GetData, GetDataByDelNoteNo and AddOrder
        /// replace it with a new table and rebind. tsbNew only clears its rows in memory.
        /// </summary>
        DataTable m_dtOrdGrid = new DataTable();
        /// <summary>
        /// Folder named Resources beside the executable, with a trailing backslash. It is derived
        /// in the constructor.
        /// </summary>
        string m_RptPath = null;
        /// <summary>
        /// Index in lstDelNotes of the note whose data the controls show, or -1 before any note has
        /// loaded. AddOrder re-selects this index before inserting an item, and Undo re-selects it
        /// to throw edits away.
        /// </summary>
        int m_iCurIdx = -1;
        /// <summary>
        /// Business whose unsent notes Load and tsbDel list. It starts from Program.BusID, may be
        /// replaced by Load's fallback search, and then follows cboBusID2.
        /// </summary>
        int m_iBusID = 0;
        /// <summary>
        /// Form modes. SetState and the field handlers read m_State to decide whether a control
        /// change counts as a user edit.
        /// </summary>
        enum FormState
        {
            /// <summary>
            /// Code is filling controls. Change handlers return at once, and grid rows cannot be
            /// deleted.
            /// </summary>
            CodeState,
            /// <summary>
            /// Browsing saved notes. The first user change moves the form to EditState.
            /// </summary>
            NavState,
            /// <summary>
            /// A saved note has unsaved changes. Save updates it through UpdDelNote.
            /// </summary>
            EditState,
            /// <summary>
            /// A blank note not yet in the database. Save inserts it through InsDelNote, and orders
            /// cannot be attached until then.
            /// </summary>
            AddState
        }     	

        /// <summary>
        /// Builds the controls, works out the report folder and creates the shared data access.
        /// Lookup lists are filled later, in the Load event.
        /// </summary>
        public frmDelNote()
        {
            InitializeComponent();
            m_RptPath = System.Windows.Forms.Application.ExecutablePath;
            // Keeps the executable path up to and including its last backslash, then appends
            // Resources\. For a program at C:\App\VelroVo.exe the result is C:\App\Resources\.
            m_RptPath = m_RptPath.Substring(0, (m_RptPath.LastIndexOf("\\") + 1)) + "Resources\\";
            m_DB = new DBAccess(Program.m_Key);
        }

        /// <summary>
        /// Fills the lookup combos and the unsent-note list and adds the grid columns by hand. It
        /// ends in NavState, or in AddState when the business has no unsent notes. An exception
        /// skips the rest of the loading and is shown in a message box.
        /// </summary>
        private void frmDelNote_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Keeps the change handlers inert while the combos below get their data sources
                // and default selections.
                m_State = FormState.CodeState;
                DBAccess objDB = new DBAccess(Program.m_Key);
                DataTable dtTable = new DataTable();
                SqlDataAdapter da = null;
                SqlCommand cmd = null;
                m_iBusID = Program.BusID;               
                using(System.Data.SqlClient.SqlConnection conn = objDB.GetConnection())
                {
                    // Set under CodeState, so the freight handler neither enters EditState nor
                    // clears the 3rd-party address.
                    optPrePaid.Checked = true;
                    cmd = new SqlCommand("[dbo].[GetBusinesslst]", conn);
                    cmd.CommandTimeout = objDB.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    da.Fill(dtTable);
                
                    cboBus.DisplayMember = "BusName";
                    cboBus.ValueMember = "BusID";
                    cboBus.DataSource = dtTable;
                    // A value that is not in the list leaves the combo with no selection and a
                    // null SelectedValue. The checks below test for that null.
                    cboBus.SelectedValue = m_iBusID;
                    if (cboBus.SelectedValue == null)
                    {
                        // Fallback: try BusID masked to bit 1, then to 2, 4, 8 and 16, and stop at
                        // the first result that names a listed business. For BusID 6 with no
                        // business 6 listed, 6 & 1 gives 0, then 6 & 2 gives 2, so business 2 is
                        // chosen if it exists (and no business 0 is listed).
                        cboBus.SelectedValue = (Program.BusID & 0x1);
                        if (cboBus.SelectedValue == null)
                        {
                            cboBus.SelectedValue = (Program.BusID & 0x2);
                            if (cboBus.SelectedValue == null)
                            {
                                cboBus.SelectedValue = (Program.BusID & 0x4);
                                if (cboBus.SelectedValue == null)
                                {
                                    cboBus.SelectedValue = (Program.BusID & 0x8);
                                    if (cboBus.SelectedValue == null)
                                        cboBus.SelectedValue = (Program.BusID & 0x10);
                                }
                            }
                        }
                    }
                    
                    // If no candidate matched, m_iBusID keeps Program.BusID.
                    if (cboBus.SelectedValue != null)
                        m_iBusID = (int)cboBus.SelectedValue;

                    // Each combo gets its own table, filled from the same adapter. Two controls
                    // bound to one DataTable would share a CurrencyManager, so choosing in one
                    // would move the other.
                    dtTable = new DataTable();
                    da.Fill(dtTable);

                    cboBusID2.DisplayMember = "BusName";
                    cboBusID2.ValueMember = "BusID";
                    cboBusID2.DataSource = dtTable;
                    // Binding and selecting here can raise cboBusID2's change handler. That
                    // handler has no CodeState guard and copies the selection into m_iBusID.
                    cboBusID2.SelectedValue = m_iBusID;

                    // Columns are defined by hand, so the grid shows only these eight, in this
                    // order. dgvOrd_CellEndEdit finds the skid column by index 4, which depends on
                    // this order.
                    dgvOrd.AutoGenerateColumns = false;

                    DataGridViewTextBoxColumn dgvTxtCol = new DataGridViewTextBoxColumn();
                    dgvTxtCol.DataPropertyName = "DelNoteItemsID";
                    dgvTxtCol.HeaderText = "DelNoteItemsID";
                    dgvTxtCol.Name = "DelNoteItemsID";
                    // The hidden item ID is read by the row delete and the skid edit. (A width of 0
                    // is below the column's minimum width and throws, so it keeps the default.)
                    dgvTxtCol.Visible = false;
                    dgvTxtCol.ReadOnly = true;
                    dgvOrd.Columns.Add(dgvTxtCol);

                    // A third copy of the business list backs the grid's Business column. The cell
                    // shows BusName, while its Value stays the numeric BusID that the report
                    // buttons pass on.
                    dtTable = new DataTable();
                    da.Fill(dtTable);
                    DataGridViewComboBoxColumn dgvComboCol = new DataGridViewComboBoxColumn();
                    dgvComboCol.DataPropertyName = "BusID";
                    dgvComboCol.HeaderText = "Business";
                    dgvComboCol.Name = "BusID";
                    dgvComboCol.Width = 125;
                    dgvComboCol.ReadOnly = true;
                    dgvComboCol.DisplayMember = "BusName";
                    dgvComboCol.ValueMember = "BusID";
                    dgvComboCol.DataSource = dtTable;
                    dgvOrd.Columns.Add(dgvComboCol);

                    dgvTxtCol = new DataGridViewTextBoxColumn();
                    dgvTxtCol.DataPropertyName = "ShipNum";
                    dgvTxtCol.HeaderText = "Ord #";
                    dgvTxtCol.Name = "ShipNum";
                    dgvTxtCol.Width = 50;
                    dgvTxtCol.ReadOnly = true;
                    dgvOrd.Columns.Add(dgvTxtCol);

                    dgvTxtCol = new DataGridViewTextBoxColumn();
                    dgvTxtCol.DataPropertyName = "ShipTo";
                    dgvTxtCol.HeaderText = "ShipTo";
                    dgvTxtCol.Name = "ShipTo";
                    dgvTxtCol.Width = 140;
                    dgvTxtCol.ReadOnly = true;
                    dgvOrd.Columns.Add(dgvTxtCol);

                    dgvTxtCol = new DataGridViewTextBoxColumn();
                    // The only editable data column, at index 4. Leaving one of its cells sends
                    // the new count to UpdDelNoteItem.
                    dgvTxtCol.DataPropertyName = "SkidCount";
                    dgvTxtCol.HeaderText = "Skids";
                    dgvTxtCol.Name = "SkidCount";
                    dgvTxtCol.Width = 40;
                    dgvTxtCol.ReadOnly = false;
                    dgvOrd.Columns.Add(dgvTxtCol);

                    dgvTxtCol = new DataGridViewTextBoxColumn();
                    // The item's position within the note. AddOrder assigns the row count plus
                    // one, and the skid update sends this value back unchanged.
                    dgvTxtCol.DataPropertyName = "Sort";
                    dgvTxtCol.HeaderText = "Sort";
                    dgvTxtCol.Name = "Sort";
                    dgvTxtCol.Width = 40;
                    dgvTxtCol.ReadOnly = true;
                    dgvOrd.Columns.Add(dgvTxtCol);

                    // Up and Down button columns. Because UseColumnTextForButtonValue is set, each
                    // row's button shows the column's Text.
                    DataGridViewButtonColumn btnCol = new DataGridViewButtonColumn();
                    btnCol.UseColumnTextForButtonValue = true;
                    btnCol.Name = "MoveUp";
                    btnCol.HeaderText = "Move";
                    btnCol.FlatStyle = FlatStyle.Standard;
                    btnCol.Text = "Up";
                    btnCol.ToolTipText = "Move up in the Sort.";
                    btnCol.Width = 38;
                    dgvOrd.Columns.Add(btnCol);

                    btnCol = new DataGridViewButtonColumn();
                    btnCol.UseColumnTextForButtonValue = true;
                    btnCol.Name = "MoveDown";
                    btnCol.HeaderText = "Move";
                    btnCol.FlatStyle = FlatStyle.Standard;
                    btnCol.Text = "Down";
                    btnCol.ToolTipText = "Move Down in the Sort.";
                    btnCol.Width = 38;
                    dgvOrd.Columns.Add(btnCol);

                    dgvOrd.Show();

                    cmd = new SqlCommand("[dbo].[GetPortLst]", conn);
                    cmd.CommandTimeout = objDB.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    dtTable = new DataTable();
                    da.Fill(dtTable);

                    cboPortOfArrival.DisplayMember = "Port";
                    cboPortOfArrival.ValueMember = "ID";
                    cboPortOfArrival.DataSource = dtTable;

                    cmd = new SqlCommand("[dbo].[GetShipperLst]", conn);
                    cmd.CommandTimeout = objDB.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    dtTable = new DataTable();
                    da.Fill(dtTable);
                    cboShipper.DisplayMember = "NameAddress";
                    cboShipper.ValueMember = "ID";
                    cboShipper.DataSource = dtTable;

                    cmd = new SqlCommand("[dbo].[GetBrokerLst]", conn);
                    cmd.CommandTimeout = objDB.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    dtTable = new DataTable();
                    da.Fill(dtTable);
                    cboBroker.DisplayMember = "Name";
                    cboBroker.ValueMember = "ID";
                    cboBroker.DataSource = dtTable;

                    // One employee query fills three separate tables. Dispatcher, Clerk and Last
                    // Mod By therefore keep independent selections.
                    cmd = new SqlCommand("[dbo].[GetEmployeeList]", conn);
                    cmd.CommandTimeout = objDB.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);

                    dtTable = new DataTable();
                    da.Fill(dtTable);
                    cboDispatcher.DisplayMember = "EmpName";
                    cboDispatcher.ValueMember = "GID";
                    cboDispatcher.DataSource = dtTable;
                    // The dispatcher defaults to Program.EmpGID, while the clerk and modifier
                    // below default to Program.m_EmpGID.
                    cboDispatcher.SelectedValue = Program.EmpGID;

                    dtTable = new DataTable();
                    da.Fill(dtTable);
                    cboClerk.DisplayMember = "EmpName";
                    cboClerk.ValueMember = "GID";
                    cboClerk.DataSource = dtTable;
                    cboClerk.SelectedValue = Program.m_EmpGID;

                    dtTable = new DataTable();
                    da.Fill(dtTable);
                    cboModBy.DisplayMember = "EmpName";
                    cboModBy.ValueMember = "GID";
                    cboModBy.DataSource = dtTable;
                    cboModBy.SelectedValue = Program.m_EmpGID;

                    // Closing the connection here does not stop the later Fill calls on conn. A
                    // data adapter opens a closed connection for the fill and closes it again
                    // afterwards.
                    cmd.Connection.Close();

                    cmd = new SqlCommand("[dbo].[GetCountrylst]", conn);
                    cmd.CommandTimeout = objDB.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    dtTable = new DataTable();
                    da.Fill(dtTable);
                    cboCountry.DisplayMember = "EN";
                    cboCountry.ValueMember = "ID";
                    cboCountry.DataSource = dtTable;

                    cmd = new SqlCommand("[dbo].[GetConsignorLst]", conn);
                    cmd.CommandTimeout = objDB.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    dtTable = new DataTable();
                    da.Fill(dtTable);
                    cboConsignor.DisplayMember = "Name";
                    cboConsignor.ValueMember = "ID";
                    cboConsignor.DataSource = dtTable;
                    // Consignor and consignee start with no selection. tsbNew or a loaded note
                    // sets them later.
                    cboConsignor.SelectedIndex = -1;

                    cmd = new SqlCommand("[dbo].[GetConsigneeLst]", conn);
                    cmd.CommandTimeout = objDB.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    da = new SqlDataAdapter(cmd);
                    dtTable = new DataTable();
                    da.Fill(dtTable);
                    cboConsignee.DisplayMember = "CustName";
                    cboConsignee.ValueMember = "ID";
                    cboConsignee.DataSource = dtTable;
                    cboConsignee.SelectedIndex = -1;

                    cmd = new SqlCommand("[dbo].[GetTerminalLst]", objDB.GetConnection());
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = objDB.CommandTimeout;
                    da = new SqlDataAdapter(cmd);
                    dtTable = new DataTable();
                    da.Fill(dtTable);
                    cboTerminal.DisplayMember = "Terminal";
                    cboTerminal.ValueMember = "ID";
                    cboTerminal.DataSource = dtTable;

                    // Shows today's date as the modification date until a note is loaded.
                    txtLastModDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", DateTime.Now);

                    // Lists only unsent notes (@get_completed false) for the business chosen
                    // above.
                    cmd = new SqlCommand("[dbo].[GetDelNoteLstByBusID]", conn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = objDB.CommandTimeout;
                    cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = m_iBusID;
                    cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@get_completed", SqlDbType.Bit).Value = false;
                    cmd.Parameters["@get_completed"].Direction = ParameterDirection.Input;

                    da = new SqlDataAdapter(cmd);
                    da.Fill(m_dtDelNoteLst);
                    // NavState is set before the list is bound. The selection event raised by the
                    // binding then passes the handler's CodeState check and loads the first note
                    // through GetData, which also sets m_iCurIdx.
                    m_State = FormState.NavState;
                    lstDelNotes.DisplayMember = "DelNoteID";
                    lstDelNotes.ValueMember = "ID";
                    lstDelNotes.DataSource = m_dtDelNoteLst;
                }
                da = null;
                dtTable = null;
                cmd = null;
                // With no unsent notes, the form starts in AddState, ready for a new note, with
                // the list and navigation disabled.
                if (m_dtDelNoteLst.Rows.Count == 0) m_State = FormState.AddState;

                SetState(m_State);
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // The cursor is reset here because an exception skips the reset at the end of the
                // try.
                Cursor = Cursors.Default;
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error in Delivery Note Form Load Event...");
            }
        }

        /// <summary>
        /// Pressing Enter in the scan box adds the scanned order, the same as clicking Add.
        /// </summary>
        private void txtOrderID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                Cursor = Cursors.WaitCursor;
                // This path goes through the Add button, which saves an unsaved new note first.
                if (txtOrderID.Text != "")
                    bttnAddOrder_Click(sender, e);
                // Marks the key as handled, so the text box does not process the Enter character
                // further.
                e.Handled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Produces one Bill Of Lading report per order row in the grid. Each report gets the note
        /// number shown in the list and the row's order number.
        /// </summary>
        private void bttnBOL_Click(object sender, EventArgs e)
        {
            string[] sAttr = new string[2];
            // The row count comes straight from the grid. AllowUserToAddRows is off, so there is
            // no empty new-row whose ShipNum would be null.
            int iRows = dgvOrd.Rows.Count;
            int iCopies = 1;
            // The window handle and copy count are passed to WordRpt by reference, so they are
            // held in locals.
            int iHwd = Handle.ToInt32();

            Cursor = Cursors.WaitCursor;
            for (int i = 0; i < iRows; i++)
            {
                // The list's Text is its display member, the DelNoteID number, not the GUID value.
                sAttr[0] = lstDelNotes.Text;
                sAttr[1] = dgvOrd.Rows[i].Cells["ShipNum"].Value.ToString();
                // The same array is overwritten on each pass, and one WordRpt is constructed per
                // row.
                WordRpt wrd = new WordRpt("Bill Of Lading", ref iHwd, ref iCopies, ref sAttr);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Attaches one order to the note shown on screen. It validates the scanned text, resolves
        /// it through GetOrdIDbyOrderIDBusID, inserts an item, and reloads the items. It then fills
        /// an empty consignee and load name from the first item and saves the header. The note must
        /// already be saved, because the insert uses the list's selected GUID.
        /// </summary>
        private void AddOrder(string sOrderID)
        {
            Cursor = Cursors.WaitCursor;
            string[] sBrAr;
            int iOrder = 0;
            // cboBusID2 needs a selection here. This cast runs outside the try below.
            int iBusID = (int)cboBusID2.SelectedValue;
            // The all-zero GUID marks "no item created" when the insert's @id output is checked.
            Guid gOrdsID = new Guid("00000000-0000-0000-0000-000000000000");
            SqlCommand cmd = null;
            SqlDataAdapter da = null;

            // A dash after the first character splits the text into business and order; for
            // example, "3-1045" gives business 3 and order 1045, and that business must match
            // cboBusID2. A dash at index 0 makes IndexOf return 0, so such text is not split and
            // goes to the plain-number test.
            if (sOrderID.IndexOf("-") > 0)  // need to seperate Order ID into BusID and OrderID
            {
                sBrAr = sOrderID.Split('-');
                iBusID = Program.ToInt(sBrAr[0].ToString());
                if ((int)cboBusID2.SelectedValue != iBusID)
                {
                    Cursor = Cursors.Default;
                    MessageBox.Show("You are trying to add an order to this delivery note that is assigned to another company.  Please select the correct business from the top, right business dropdown list first.", "Invalid Order Assignment...");
                    return;
                }
                // Only the first two pieces are read, so anything after a second dash is ignored.
                iOrder = Program.ToInt(sBrAr[1].ToString());
            }
            else if (Program.ToInt(sOrderID) > 0)
                iOrder = Program.ToInt(sOrderID);
            else
            {
                Cursor = Cursors.Default;
                MessageBox.Show("Input into the Order ID textbox must be in the format of an order number.", "Invalid Order Number...");
                return;
            }

            try
            {
                // Confirms that the order exists for this business. @rtnVar carries the result.
                cmd = new SqlCommand("[dbo].[GetOrdIDbyOrderIDBusID]", m_DB.GetConnection());
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.CommandTimeout;
                cmd.Parameters.Add("@OrderID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters["@OrderID"].Value = iOrder;
                cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters["@BusID"].Value = iBusID;
                cmd.Parameters.Add("@rtnVar", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Output;
                cmd.ExecuteNonQuery();

                // A NULL output comes back as DBNull, whose ToString is empty, so an empty string
                // means no matching order.
                if (cmd.Parameters["@rtnVar"].Value.ToString() == "")
                {
                    MessageBox.Show(iOrder.ToString() + " is not a valid OrderID. Please try again", "Add Order Failure...");
                }
                else
                {
                    cmd = new SqlCommand("[dbo].[InsDelNoteItem]", m_DB.GetConnection());
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_DB.CommandTimeout;

                    // If the list selection has moved off the note whose data is shown, it is put
                    // back under CodeState. The selection handler then does not reload the form,
                    // and the item goes to the note on screen.
                    if (lstDelNotes.SelectedIndex != m_iCurIdx)
                    {
                        m_State = FormState.CodeState;
                        lstDelNotes.SelectedIndex = m_iCurIdx;
                        m_State = FormState.NavState;
                    }

                    cmd.Parameters.Add("@delnote_id", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters["@delnote_id"].Value = (Guid)lstDelNotes.SelectedValue;

                    cmd.Parameters.Add("@ord_id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters["@ord_id"].Value = iOrder;

                    cmd.Parameters.Add("@skid_count", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters["@skid_count"].Value = 0;

                    cmd.Parameters.Add("@sort", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                    // Appends the item at the end of the sort order: with 2 rows in the grid, the
                    // new item gets sort 3.
                    cmd.Parameters["@sort"].Value = (dgvOrd.Rows.Count + 1);

                    cmd.Parameters.Add("@id", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Output;

                    cmd.ExecuteNonQuery();
                    // An all-zero @id means nothing was inserted. A DBNull @id would fail the Guid
                    // cast and end in the catch below.
                    if ((Guid)cmd.Parameters["@id"].Value != gOrdsID)
                        gOrdsID = (Guid)cmd.Parameters["@id"].Value;
                    else
                    {
                        MessageBox.Show("Could not add order to current delivery note. Please try again.", "Add Order Failure...");
                        Cursor = Cursors.Default;
                        txtOrderID.Text = "";
                        return;
                    }

                    // Reloads the note's items so the grid includes the new row as stored.
                    cmd = new SqlCommand("[dbo].[GetDelNoteItemsByDelNoteID]", m_DB.GetConnection());
                    cmd.CommandTimeout = m_DB.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@del_note_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                    cmd.Parameters["@del_note_id"].Value = (Guid)lstDelNotes.SelectedValue;

                    m_dtOrdGrid = new DataTable();
                    da = new SqlDataAdapter(cmd);
                    da.Fill(m_dtOrdGrid);

                    // A note with no consignee takes the ShipToID of the first item row returned.
                    if (cboConsignee.SelectedIndex == -1)
                        cboConsignee.SelectedValue = m_dtOrdGrid.Rows[0]["ShipToID"];

                    // Likewise, an empty load name becomes the first item's ShipTo text.
                    if (txtLoadName.Text == "")
                        txtLoadName.Text = m_dtOrdGrid.Rows[0]["ShipTo"].ToString();                    

                    da = null;
                    // The fills above run outside CodeState, so in NavState they switch the form
                    // to EditState, and Save is enabled if ValidateFrm passes. PerformClick does
                    // nothing while the button is disabled, so when neither field changed, no save
                    // happens. When the save does run, any other pending header edits are saved
                    // too, and the reselection inside Save reloads the note.
                    tsbSave.PerformClick();
                    // Binds whatever table m_dtOrdGrid now holds; a save above has replaced it
                    // through GetData.
                    dgvOrd.DataSource = m_dtOrdGrid;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Un Unexpected Error Occured In AddOrder Method...");
            }
            Cursor = Cursors.Default;
            // The scan box is cleared after both success and a caught error, ready for the next
            // scan.
            txtOrderID.Text = "";
        }

        /// <summary>
        /// Entry point for adding an order, from the Add button or from Enter in the scan box.
        /// </summary>
        private void bttnAddOrder_Click(object sender, EventArgs e)
        {
            if (txtOrderID.Text.Length == 0) return;
            // A new note must be saved before items can be attached. If that save fails, the state
            // stays AddState and the warning below appears. The scanned text is kept first, since
            // loading the saved note clears the scan box.
            string sOrderID = txtOrderID.Text;
            // tsbSave_Click is called directly, not through PerformClick, so it runs even while
            // the Save button is disabled. If a required combo is empty, a cast inside it fails
            // and its catch shows the error.
            if (m_State == FormState.AddState) // new DelNote/Unsaved form, save the form first before allowing to edit stuff
                tsbSave_Click(this, e);

            // A successful insert reselects the new note, which leaves the form in NavState and
            // lets the order be added.
            if (m_State == FormState.NavState || m_State == FormState.EditState)
                AddOrder(sOrderID);
            else
                MessageBox.Show("Please Save the main form before adding some items", "Warning");
        }

        private void bttnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Looks up a note by the number typed in the search box. An empty box does nothing.
        /// </summary>
        private void bttnGetOrder_Click(object sender, EventArgs e)
        {
            if (txtDelNoteID.Text.Length == 0)
                return;
            if (!Program.IsNumeric(txtDelNoteID.Text.ToString()))
                MessageBox.Show("Please enter numbers only in the DelNote ID box.", "Invalid DelNote ID Entered...");
            else
                GetDataByDelNoteNo(Program.ToInt(txtDelNoteID.Text.ToString()));
        }

        /// <summary>
        /// Copies one note's header into the controls and its items into the grid, looked up by the
        /// note's GUID. The list's selection handler calls it, which is how saves, deletes and Undo
        /// reload the form.
        /// </summary>
        private void GetData(Guid gDelNoteID)
        {
            try
            {
                // Keeps the field assignments below from being treated as user edits.
                m_State = FormState.CodeState;
                System.Data.DataTable dtTable = new System.Data.DataTable();
                System.Data.SqlClient.SqlDataAdapter da;
                System.Data.SqlClient.SqlCommand cmd;

                using (System.Data.SqlClient.SqlConnection conn = m_DB.GetConnection())
                {
                    cmd = new System.Data.SqlClient.SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandTimeout = m_DB.CommandTimeout;
                    cmd.CommandText = "[dbo].[GetDelNoteByID]";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                    cmd.Parameters["@id"].Value = gDelNoteID;
                    da = new SqlDataAdapter(cmd);
                    da.Fill(dtTable);
                    da = null;

                    // When no header row comes back, the controls keep the previous note's values,
                    // but the item grid is still reloaded.
                    if (dtTable.Rows.Count > 0)
                    {
                        txtOrderID.Text = "";
                        cboBus.SelectedValue = (int)dtTable.Rows[0]["BusID"];
                        txtLoadName.Text = dtTable.Rows[0]["LoadName"].ToString();
                        cboConsignor.SelectedValue = dtTable.Rows[0]["Consignor"];
                        cboConsignee.SelectedValue = dtTable.Rows[0]["Consignee"];

                        // Nullable columns come back as DBNull, whose ToString is empty. These
                        // fields are checked by length and cleared with SelectedIndex -1 rather
                        // than being given DBNull as a value.
                        if (dtTable.Rows[0]["Shipper"].ToString().Length > 0)
                            cboShipper.SelectedValue = dtTable.Rows[0]["Shipper"];
                        else
                            cboShipper.SelectedIndex = -1;

                        if (dtTable.Rows[0]["Broker"].ToString().Length > 0)
                            cboBroker.SelectedValue = dtTable.Rows[0]["Broker"];
                        else
                            cboBroker.SelectedIndex = -1;

                        // ShipDate, BOL, FreightCharge, LastModBy and LastModDate are cast without
                        // a null check, so the row must contain them.
                        dtpShipDate.Value = (DateTime)dtTable.Rows[0]["ShipDate"];

                        if (dtTable.Rows[0]["Terminal"].ToString().Length > 0)
                            cboTerminal.SelectedValue = (int)dtTable.Rows[0]["Terminal"];
                        else
                            cboTerminal.SelectedIndex = -1;

                        txtCarrier.Text = dtTable.Rows[0]["Carrier"].ToString();
                        txtPointOfOrigin.Text = dtTable.Rows[0]["PointOfOrigin"].ToString();
                        txtTruck.Text = dtTable.Rows[0]["Truck"].ToString();
                        txtTrailer.Text = dtTable.Rows[0]["Trailer"].ToString();
                        txtDriver.Text = dtTable.Rows[0]["Driver"].ToString();

                        if (dtTable.Rows[0]["CreateDate"].ToString().Length > 0)
                            txtCreateDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", (DateTime)dtTable.Rows[0]["CreateDate"]);
                        else
                            txtCreateDate.Text = "";

                        if (dtTable.Rows[0]["Dispatcher"].ToString().Length > 0)
                            cboDispatcher.SelectedValue = dtTable.Rows[0]["Dispatcher"];
                        else
                            cboDispatcher.SelectedIndex = -1;

                        if (dtTable.Rows[0]["Clerk"].ToString().Length > 0)
                            cboClerk.SelectedValue = dtTable.Rows[0]["Clerk"];
                        else
                            cboClerk.SelectedIndex = -1;

                        if (dtTable.Rows[0]["Country"].ToString().Length > 0)
                            cboCountry.SelectedValue = dtTable.Rows[0]["Country"];
                        else
                            cboCountry.SelectedIndex = -1;

                        if (dtTable.Rows[0]["PortOfArrival"].ToString().Length > 0)
                            cboPortOfArrival.SelectedValue = dtTable.Rows[0]["PortOfArrival"];
                        else
                            cboPortOfArrival.SelectedIndex = -1;

                        txtNotes.Text = dtTable.Rows[0]["Notes"].ToString();
                        txtDrvNotes.Text = dtTable.Rows[0]["DriverNotes"].ToString();
                        txtTopNotes.Text = dtTable.Rows[0]["TopNote"].ToString();
                        txtBottomNotes.Text = dtTable.Rows[0]["BottomNote"].ToString();

                        if (dtTable.Rows[0]["LoadCompleteDate"].ToString().Length > 0)
                            txtCompleteDate.Text = String.Format("{0:ddd, MMM-dd-yyyy}", (DateTime)dtTable.Rows[0]["LoadCompleteDate"]);
                        else
                            txtCompleteDate.Text = "";

                        // The BOL codes match Save: 1 is none, 2 is one per ship-to, 3 is one
                        // group. Any other value has no case, so the option checked for the
                        // previous note stays checked.
                        switch ((int)dtTable.Rows[0]["BOL"])
                        {
                            case 1:
                                optNoBillOfLading.Checked = true;
                                break;
                            case 2:
                                optBofLforEachShipTo.Checked = true;
                                break;
                            case 3:
                                optOneGroupBofL.Checked = true;
                                break;
                        }

                        // FreightCharge codes: 1 prepaid, 2 collect, 3 third party; unknown values
                        // fall back to prepaid. Under CodeState, the prepaid and collect handlers
                        // return early, so they do not clear the 3rd-party address loaded just
                        // below.
                        switch ((int)dtTable.Rows[0]["FreightCharge"])
                        {
                            case 1:
                                optPrePaid.Checked = true;
                                break;
                            case 2:
                                optCollect.Checked = true;
                                break;
                            case 3:
                                opt3rdParty.Checked = true;
                                break;
                            default:
                                optPrePaid.Checked = true;
                                break;
                        }

                        txt3rdPartyAdd.Text = dtTable.Rows[0]["Freight3rdParty"].ToString();
                        // The cast needs LastModBy to be a non-null GUID in the row.
                        cboModBy.SelectedValue = (Guid)dtTable.Rows[0]["LastModBy"];
                        txtLastModDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", (DateTime)dtTable.Rows[0]["LastModDate"]);

                        // Resets the date label's colour, which ValidateFrm may have painted red
                        // for an earlier note. A loaded past date is not painted red again until
                        // the next validation.
                        lblShipDate.ForeColor = System.Drawing.SystemColors.WindowText;
                    }

                    // Items load on the same connection whether or not the header was found.
                    cmd = new System.Data.SqlClient.SqlCommand("[dbo].[GetDelNoteItemsByDelNoteID]", conn);
                    cmd.CommandTimeout = m_DB.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@del_note_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                    cmd.Parameters["@del_note_id"].Value = gDelNoteID;

                    m_dtOrdGrid = new DataTable();
                    da = new SqlDataAdapter(cmd);
                    da.Fill(m_dtOrdGrid);
                    da = null;
                    dgvOrd.DataSource = m_dtOrdGrid;
                }
                // Back to NavState. SetState recomputes the navigation buttons from the list
                // position and enables Delete only when no complete date was loaded.
                m_State = FormState.NavState;
                SetState(m_State);
            }
            catch (Exception ex)
            {
                // If a step throws, m_State stays at the CodeState set at the top of the method.
                // Field changes are then ignored until a later load resets it.
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error Occured in the DelNote Form's GetData Method...");
            }
        }

        /// <summary>
        /// Loads a note by its typed number instead of the list's ID, and moves the list (and
        /// m_iCurIdx) onto it, so Save, Add, Delete, Complete and print act on the loaded note.
        /// </summary>
        private void GetDataByDelNoteNo(int iDelNoteID)
        {
            try
            {
                // The same CodeState guard as GetData. It also covers the list selection made at
                // the end of this method.
                m_State = FormState.CodeState;
                DataTable dtTable = new DataTable();
                SqlDataAdapter da;
                SqlCommand cmd;

                using (SqlConnection conn = m_DB.GetConnection())
                {
                    cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandTimeout = m_DB.CommandTimeout;
                    // Looks up the note by the integer number users see, not by its GUID.
                    cmd.CommandText = "[dbo].[GetDelNoteByDelNoteID]";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@del_note_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@del_note_id"].Value = iDelNoteID;
                    da = new SqlDataAdapter(cmd);
                    da.Fill(dtTable);
                    da = null;

                    // The control filling below mirrors GetData field for field, including its
                    // null checks and code mappings.
                    if (dtTable.Rows.Count > 0)
                    {
                        txtOrderID.Text = "";
                        cboBus.SelectedValue = (int)dtTable.Rows[0]["BusID"];
                        txtLoadName.Text = dtTable.Rows[0]["LoadName"].ToString();
                        cboConsignor.SelectedValue = dtTable.Rows[0]["Consignor"];
                        cboConsignee.SelectedValue = dtTable.Rows[0]["Consignee"];

                        if (dtTable.Rows[0]["Shipper"].ToString().Length > 0)
                            cboShipper.SelectedValue = dtTable.Rows[0]["Shipper"];
                        else
                            cboShipper.SelectedIndex = -1;

                        if (dtTable.Rows[0]["Broker"].ToString().Length > 0)
                            cboBroker.SelectedValue = dtTable.Rows[0]["Broker"];
                        else
                            cboBroker.SelectedIndex = -1;

                        dtpShipDate.Value = (DateTime)dtTable.Rows[0]["ShipDate"];

                        if (dtTable.Rows[0]["Terminal"].ToString().Length > 0)
                            cboTerminal.SelectedValue = (int)dtTable.Rows[0]["Terminal"];
                        else
                            cboTerminal.SelectedIndex = -1;

                        txtCarrier.Text = dtTable.Rows[0]["Carrier"].ToString();
                        txtPointOfOrigin.Text = dtTable.Rows[0]["PointOfOrigin"].ToString();
                        txtTruck.Text = dtTable.Rows[0]["Truck"].ToString();
                        txtTrailer.Text = dtTable.Rows[0]["Trailer"].ToString();
                        txtDriver.Text = dtTable.Rows[0]["Driver"].ToString();

                        if (dtTable.Rows[0]["CreateDate"].ToString().Length > 0)
                            txtCreateDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", (DateTime)dtTable.Rows[0]["CreateDate"]);
                        else
                            txtCreateDate.Text = "";

                        if (dtTable.Rows[0]["Dispatcher"].ToString().Length > 0)
                            cboDispatcher.SelectedValue = dtTable.Rows[0]["Dispatcher"];
                        else
                            cboDispatcher.SelectedIndex = -1;

                        if (dtTable.Rows[0]["Clerk"].ToString().Length > 0)
                            cboClerk.SelectedValue = dtTable.Rows[0]["Clerk"];
                        else
                            cboClerk.SelectedIndex = -1;

                        if (dtTable.Rows[0]["Country"].ToString().Length > 0)
                            cboCountry.SelectedValue = dtTable.Rows[0]["Country"];
                        else
                            cboCountry.SelectedIndex = -1;

                        if (dtTable.Rows[0]["PortOfArrival"].ToString().Length > 0)
                            cboPortOfArrival.SelectedValue = dtTable.Rows[0]["PortOfArrival"];
                        else
                            cboPortOfArrival.SelectedIndex = -1;

                        txtNotes.Text = dtTable.Rows[0]["Notes"].ToString();
                        txtDrvNotes.Text = dtTable.Rows[0]["DriverNotes"].ToString();
                        txtTopNotes.Text = dtTable.Rows[0]["TopNote"].ToString();
                        txtBottomNotes.Text = dtTable.Rows[0]["BottomNote"].ToString();

                        if (dtTable.Rows[0]["LoadCompleteDate"].ToString().Length > 0)
                            txtCompleteDate.Text = String.Format("{0:ddd, MMM-dd-yyyy}", (DateTime)dtTable.Rows[0]["LoadCompleteDate"]);
                        else
                            txtCompleteDate.Text = "";

                        switch ((int)dtTable.Rows[0]["BOL"])
                        {
                            case 1:
                                optNoBillOfLading.Checked = true;
                                break;
                            case 2:
                                optBofLforEachShipTo.Checked = true;
                                break;
                            case 3:
                                optOneGroupBofL.Checked = true;
                                break;
                        }

                        switch ((int)dtTable.Rows[0]["FreightCharge"])
                        {
                            case 1:
                                optPrePaid.Checked = true;
                                break;
                            case 2:
                                optCollect.Checked = true;
                                break;
                            case 3:
                                opt3rdParty.Checked = true;
                                break;
                            default:
                                optPrePaid.Checked = true;
                                break;
                        }

                        txt3rdPartyAdd.Text = dtTable.Rows[0]["Freight3rdParty"].ToString();
                        cboModBy.SelectedValue = (Guid)dtTable.Rows[0]["LastModBy"];
                        txtLastModDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", (DateTime)dtTable.Rows[0]["LastModDate"]);

                        lblShipDate.ForeColor = System.Drawing.SystemColors.WindowText;

                        cmd = new System.Data.SqlClient.SqlCommand();
                        cmd.Connection = conn;
                        cmd.CommandTimeout = m_DB.CommandTimeout;
                        cmd.CommandText = "[dbo].[GetDelNoteItemsByDelNoteID]";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@del_note_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        // Items are fetched by the GUID taken from the found row, since only the
                        // number was typed.
                        cmd.Parameters["@del_note_id"].Value = dtTable.Rows[0]["ID"];

                        m_dtOrdGrid = new DataTable();
                        da = new SqlDataAdapter(cmd);
                        da.Fill(m_dtOrdGrid);
                        da = null;
                        dgvOrd.DataSource = m_dtOrdGrid;
                        // This runs under CodeState, so selecting the note in the list does not
                        // trigger a second load. If the list now shown does not contain the note,
                        // it ends with no selection and m_iCurIdx becomes -1.
                        lstDelNotes.SelectedValue = dtTable.Rows[0]["ID"];
                        m_iCurIdx = lstDelNotes.SelectedIndex;
                    }
                    else
                        MessageBox.Show("Sorry, but there is no Delivery Note with the number " + iDelNoteID.ToString() + " in the database.", "Delivery Note not found...");                    
                }
                // NavState is set even when no note matched, and the previous note's values stay
                // on screen.
                m_State = FormState.NavState;
                SetState(m_State);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error Occured in the DelNote Form's GetDataByDelNoteNo Method...");
            }
        }

        /// <summary>
        /// Enables or disables the toolbar, list, Sent/Unsent options and report buttons to suit a
        /// mode. It does not change m_State; callers set that first.
        /// </summary>
        private void SetState(FormState CurState)
        {
            switch (CurState)
            {
                // New note: navigation, the list, Delete, BOL and Complete are off, and Undo
                // appears. Save is turned off here; tsbNew re-enables it when ValidateFrm passes,
                // and the change handlers keep it updated.
                case FormState.AddState:
                    optUnsent.Enabled = false;
                    optSent.Enabled = false;
                    tsbNew.Enabled = false;
                    tsbFirst.Enabled = false;
                    tsbPrev.Enabled = false;
                    tsbNext.Enabled = false;
                    tsbLast.Enabled = false;
                    tsbSave.Enabled = false;
                    tsbDel.Enabled = false;
                    tsbUndo.Visible = true;
                    bttnBOL.Enabled = false;
                    btnComplete.Enabled = false;
                    lstDelNotes.Enabled = false;
                    break;
                // Editing: the same lockout as AddState, except that Save follows ValidateFrm at
                // once.
                case FormState.EditState:
                    optUnsent.Enabled = false;
                    optSent.Enabled = false;
                    tsbNew.Enabled = false;
                    tsbFirst.Enabled = false;
                    tsbPrev.Enabled = false;
                    tsbNext.Enabled = false;
                    tsbLast.Enabled = false;
                    tsbSave.Enabled = ValidateFrm();
                    tsbDel.Enabled = false;
                    tsbUndo.Visible = true;
                    bttnBOL.Enabled = false;
                    btnComplete.Enabled = false;
                    lstDelNotes.Enabled = false;
                    break;
                // Browsing: the navigation buttons depend on the list position.
                case FormState.NavState:
                    optUnsent.Enabled = true;
                    optSent.Enabled = true;
                    tsbNew.Enabled = true;
                    // First is on for any index other than 0, including -1 when nothing is
                    // selected. With 5 notes at index 4, First and Previous are on and Next and
                    // Last are off. At index 0 it is the reverse.
                    if (lstDelNotes.SelectedIndex != 0)
                        tsbFirst.Enabled = true;
                    else
                        tsbFirst.Enabled = false;
                    if (lstDelNotes.SelectedIndex > 0)
                        tsbPrev.Enabled = true;
                    else
                        tsbPrev.Enabled = false;
                    // Next and Last use the same test. With an empty list, the index is -1 and the
                    // count 0; -1 < -1 is false, so both are off.
                    if (lstDelNotes.SelectedIndex < (lstDelNotes.Items.Count - 1))
                        tsbNext.Enabled = true;
                    else
                        tsbNext.Enabled = false;
                    if (lstDelNotes.SelectedIndex < (lstDelNotes.Items.Count - 1))
                        tsbLast.Enabled = true;
                    else
                        tsbLast.Enabled = false;
                    tsbSave.Enabled = false;
                    // Delete is offered only while the loaded note has no complete date; tsbDel
                    // checks the same field again when clicked.
                    tsbDel.Enabled = (txtCompleteDate.TextLength == 0);
                    tsbUndo.Visible = false;
                    bttnBOL.Enabled = true;
                    lstDelNotes.Enabled = true;
                    btnComplete.Enabled = true;
                    break;
                // Reached only for CodeState. It behaves like NavState except that First is always
                // enabled.
                default:
                    // This assigns only the parameter; m_State is unchanged.
                    CurState = FormState.NavState;
                    optUnsent.Enabled = true;
                    optSent.Enabled = true;
                    tsbNew.Enabled = true;
                    tsbFirst.Enabled = true;
                    if (lstDelNotes.SelectedIndex > 0)
                        tsbPrev.Enabled = true;
                    else
                        tsbPrev.Enabled = false;
                    if (lstDelNotes.SelectedIndex < (lstDelNotes.Items.Count - 1))
                        tsbNext.Enabled = true;
                    else
                        tsbNext.Enabled = false;
                    if (lstDelNotes.SelectedIndex < (lstDelNotes.Items.Count - 1))
                        tsbLast.Enabled = true;
                    else
                        tsbLast.Enabled = false;
                    tsbSave.Enabled = false;
                    tsbDel.Enabled = (txtCompleteDate.TextLength == 0);
                    tsbUndo.Visible = false;
                    bttnBOL.Enabled = true;
                    lstDelNotes.Enabled = true;
                    btnComplete.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Loads the chosen note and remembers its index. Setting the list's data source or
        /// selection from code raises this event too, which is why code paths set CodeState first
        /// when they do not want a reload.
        /// </summary>
        private void lstDelNotes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState) return;
            // The value must be the note's GUID here, since it is cast to Guid for GetData.
            if (lstDelNotes.SelectedIndex > -1 && lstDelNotes.SelectedValue.ToString() != "1")
            {
                m_iCurIdx = lstDelNotes.SelectedIndex;
                GetData((Guid)lstDelNotes.SelectedValue);
            }
        }

        /// <summary>
        /// Resets the form to a blank new note with default values and enters AddState. Nothing is
        /// written to the database until Save.
        /// </summary>
        private void tsbNew_Click(object sender, EventArgs e)
        {
            double dTest = 0;
            string sVal = "";

            // Switching to Unsent reloads the unsent list. This happens before CodeState is set,
            // so the selection event from that reload runs under the current state.
            if (optUnsent.Checked == false) optUnsent.Checked = true;

            // From here on, field resets do not count as edits.
            m_State = FormState.CodeState;
            txtOrderID.Text = "";
            txtLoadName.Text = "";
            txtCarrier.Text = "";

            // Defaults come from Program.GetDefaultStr. A 36-character value is the length of a
            // hyphenated GUID and is parsed as one. Without such a value, the consignor and
            // shipper keep whatever the previous note had.
            sVal = Program.GetDefaultStr(1, "Consignor");
            if (sVal.Length == 36) cboConsignor.SelectedValue = Guid.Parse(sVal);
            sVal = Program.GetDefaultStr(1, "Shipper");
            if (sVal.Length == 36) cboShipper.SelectedValue = Guid.Parse(sVal);

            txtTruck.Text = "";
            // Consignee and load name are left empty so the first order added can fill them (see
            // AddOrder).
            cboConsignee.SelectedIndex = -1;
            txtTrailer.Text = "";
            dtpShipDate.Value = DateTime.Now;
            txtDriver.Text = "";

            // Numeric defaults are used only if double.TryParse accepts them. As with the GUID
            // defaults, a missing default leaves the previous selection in place.
            sVal = Program.GetDefaultStr(1, "ShipTerminal");
            if (double.TryParse(sVal, out dTest))
                cboTerminal.SelectedValue = Program.ToInt(sVal);

            sVal = Program.GetDefaultStr(1, "Broker");
            if (double.TryParse(sVal, out dTest))
                cboBroker.SelectedValue = Program.ToInt(sVal);

            // The new note belongs to the business chosen in the top-right combo.
            cboBus.SelectedValue = cboBusID2.SelectedValue;
            cboDispatcher.SelectedValue = Program.EmpGID;
            cboClerk.SelectedValue = Program.EmpGID;

            sVal = Program.GetDefaultStr(1, "Country");
            if (double.TryParse(sVal, out dTest))
                cboCountry.SelectedValue = Program.ToInt(sVal);

            sVal = Program.GetDefaultStr(1, "PortOfArrival");
            if (double.TryParse(sVal, out dTest))
                cboPortOfArrival.SelectedValue = Program.ToInt(sVal);

            txtPointOfOrigin.Text = Program.GetDefaultStr(1, "PortOfOrigin");

            txt3rdPartyAdd.Text = "";
            optPrePaid.Checked = true;
            optCollect.Checked = false;
            opt3rdParty.Checked = false;
            txtNotes.Text = "";
            txtDrvNotes.Text = "";
            txtTopNotes.Text = "";
            txtBottomNotes.Text = "";
            optNoBillOfLading.Checked = true;
            optBofLforEachShipTo.Checked = false;
            optOneGroupBofL.Checked = false;

            txtLastModDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", DateTime.Now);
            txtCompleteDate.Text = "";
            cboModBy.SelectedValue = Program.EmpGID;

            txtCreateDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", DateTime.Now);
            txtLastModDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", DateTime.Now);

            // Clears only the in-memory item table, which empties the grid; the previous note's
            // items stay in the database.
            m_dtOrdGrid.Rows.Clear();

            // SetState disables Save in AddState. The next line re-enables it if the defaults
            // already filled every required combo.
            m_State = FormState.AddState;
            SetState(m_State);
            tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// CheckedChanged fires for the option being unchecked as well as the one being checked, so
        /// each of these handlers reloads only when its own option is on.
        /// </summary>
        private void optSent_CheckedChanged(object sender, EventArgs e)
        {
            if (optSent.Checked)
            {
                SqlCommand cmd = new SqlCommand("[dbo].[GetDelNoteLstByBusID]", m_DB.GetConnection());
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.ConnectionTimeout;
                // Lists notes for the business in cboBus; @get_completed true asks for sent notes.
                cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                cmd.Parameters.Add("@get_completed", SqlDbType.Bit).Value = true;
                cmd.Parameters["@get_completed"].Direction = ParameterDirection.Input;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                m_dtDelNoteLst = new DataTable();
                da.Fill(m_dtDelNoteLst);
                lstDelNotes.DisplayMember = "DelNoteID";
                lstDelNotes.ValueMember = "ID";
                // There is no CodeState guard here, so in NavState the selection event raised by
                // the new binding loads a note.
                lstDelNotes.DataSource = m_dtDelNoteLst;
            }
        }

        private void optUnsent_CheckedChanged(object sender, EventArgs e)
        {
            if (optUnsent.Checked)
            {
                SqlCommand cmd = new SqlCommand("[dbo].[GetDelNoteLstByBusID]", m_DB.GetConnection());
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.ConnectionTimeout;
                cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
                cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                cmd.Parameters.Add("@get_completed", SqlDbType.Bit).Value = false;
                cmd.Parameters["@get_completed"].Direction = ParameterDirection.Input;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                m_dtDelNoteLst = new DataTable();
                da.Fill(m_dtDelNoteLst);
                lstDelNotes.DisplayMember = "DelNoteID";
                lstDelNotes.ValueMember = "ID";
                lstDelNotes.DataSource = m_dtDelNoteLst;
            }
        }

        /// <summary>
        /// Writes the header: an insert in AddState, an update in EditState. In any other state it
        /// only moves focus to the scan box. Both writes end by reselecting the note, so GetData
        /// reloads the stored values and returns the form to NavState. If the insert or update
        /// itself fails, a message is shown and the state does not change.
        /// </summary>
        private void tsbSave_Click(object sender, EventArgs e)
        {
            try
            {
                int iID = 0;
                Guid gID = Guid.Parse("00000000-0000-0000-0000-000000000000");
                SqlCommand cmd = new SqlCommand();
                SqlDataAdapter da = null;
                DataTable dtTable = new DataTable();
                cmd.Connection = m_DB.GetConnection();
                cmd.CommandTimeout = m_DB.CommandTimeout;
                cmd.CommandType = CommandType.StoredProcedure;

                switch (m_State)
                {
                    case FormState.AddState:
                        #region Add New Delivery Note
                        cmd.CommandText = "[dbo].[InsDelNote]";

                        cmd.Parameters.Add("@bus_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                        // The unboxing casts below need the required combos to have selections.
                        // ValidateFrm gates the Save button on them, and a direct call without
                        // them ends in the outer catch.
                        cmd.Parameters["@bus_id"].Value = (int)cboBus.SelectedValue;

                        cmd.Parameters.Add("@load_name", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
                        cmd.Parameters["@load_name"].Value = txtLoadName.Text;

                        cmd.Parameters.Add("@consignor", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@consignor"].Value = (Guid)cboConsignor.SelectedValue;
                       
                        cmd.Parameters.Add("@consignee", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        // Consignee is optional. With no selection the parameter value is null,
                        // and ADO.NET does not send a parameter whose Value is null, so the
                        // procedure's handling of an omitted argument applies.
                        if (cboConsignee.SelectedIndex > -1)
                            cmd.Parameters["@consignee"].Value = (Guid)cboConsignee.SelectedValue;
                        else
                            cmd.Parameters["@consignee"].Value = null;

                        cmd.Parameters.Add("@shipper", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@shipper"].Value = (Guid)cboShipper.SelectedValue;

                        cmd.Parameters.Add("@broker", SqlDbType.Int).Direction = ParameterDirection.Input;
                        // Broker and the terminal below likewise stay null when nothing is chosen.
                        if (cboBroker.SelectedIndex > -1)
                            cmd.Parameters["@broker"].Value = (int)cboBroker.SelectedValue;

                        cmd.Parameters.Add("@ship_date", SqlDbType.DateTime).Direction = ParameterDirection.Input;
                        cmd.Parameters["@ship_date"].Value = dtpShipDate.Value;

                        cmd.Parameters.Add("@terminal_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (cboTerminal.SelectedIndex > -1)
                            cmd.Parameters["@terminal_id"].Value = cboTerminal.SelectedValue;

                        cmd.Parameters.Add("@point_of_origin", SqlDbType.VarChar, 20).Direction = ParameterDirection.Input;
                        cmd.Parameters["@point_of_origin"].Value = txtPointOfOrigin.Text;

                        cmd.Parameters.Add("@carrier", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
                        cmd.Parameters["@carrier"].Value = txtCarrier.Text;

                        cmd.Parameters.Add("@truck", SqlDbType.VarChar, 20).Direction = ParameterDirection.Input;
                        cmd.Parameters["@truck"].Value = txtTruck.Text;

                        cmd.Parameters.Add("@trailer", SqlDbType.VarChar, 10).Direction = ParameterDirection.Input;
                        cmd.Parameters["@trailer"].Value = txtTrailer.Text;

                        cmd.Parameters.Add("@driver", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
                        cmd.Parameters["@driver"].Value = txtDriver.Text;

                        cmd.Parameters.Add("@dispatcher", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@dispatcher"].Value = (Guid)cboDispatcher.SelectedValue;

                        cmd.Parameters.Add("@clerk", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@clerk"].Value = (Guid)cboClerk.SelectedValue;

                        cmd.Parameters.Add("@country", SqlDbType.Int).Direction = ParameterDirection.Input;
                        cmd.Parameters["@country"].Value = (int)cboCountry.SelectedValue;

                        cmd.Parameters.Add("@port_of_arrival", SqlDbType.Int).Direction = ParameterDirection.Input;
                        cmd.Parameters["@port_of_arrival"].Value = (int)cboPortOfArrival.SelectedValue;

                        cmd.Parameters.Add("@notes", SqlDbType.VarChar, 255).Direction = ParameterDirection.Input;
                        cmd.Parameters["@notes"].Value = txtNotes.Text;

                        cmd.Parameters.Add("@driver_notes", SqlDbType.VarChar, 255).Direction = ParameterDirection.Input;
                        cmd.Parameters["@driver_notes"].Value = txtDrvNotes.Text;

                        // These codes for the option choices are the same numbers GetData maps
                        // back to the options.
                        cmd.Parameters.Add("@bol", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (optNoBillOfLading.Checked)
                            cmd.Parameters["@bol"].Value = 1;
                        else if (optBofLforEachShipTo.Checked)
                            cmd.Parameters["@bol"].Value = 2;
                        else if (optOneGroupBofL.Checked)
                            cmd.Parameters["@bol"].Value = 3;

                        cmd.Parameters.Add("@freight_charge", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (optPrePaid.Checked)
                            cmd.Parameters["@freight_charge"].Value = 1;
                        else if (optCollect.Checked)
                            cmd.Parameters["@freight_charge"].Value = 2;
                        else if (opt3rdParty.Checked)
                            cmd.Parameters["@freight_charge"].Value = 3;

                        cmd.Parameters.Add("@freight_3rd_party", SqlDbType.VarChar, 255).Direction = ParameterDirection.Input;
                        cmd.Parameters["@freight_3rd_party"].Value = txt3rdPartyAdd.Text;

                        cmd.Parameters.Add("@top_note", SqlDbType.VarChar, 2000).Direction = ParameterDirection.Input;
                        cmd.Parameters["@top_note"].Value = txtTopNotes.Text;

                        cmd.Parameters.Add("@bottom_note", SqlDbType.VarChar, 2000).Direction = ParameterDirection.Input;
                        cmd.Parameters["@bottom_note"].Value = txtBottomNotes.Text;

                        cmd.Parameters.Add("@last_mod_by", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@last_mod_by"].Value = (Guid)cboModBy.SelectedValue;

                        // Outputs: the note number shown in the list, the server's creation date
                        // and the new note's GUID.
                        cmd.Parameters.Add("@del_note_id", SqlDbType.Int).Direction = ParameterDirection.Output;
                        cmd.Parameters.Add("@create_date", SqlDbType.DateTime).Direction = ParameterDirection.Output;
                        cmd.Parameters.Add("@rtn_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Output;
                        try
                        {
                            cmd.ExecuteNonQuery();
                            iID = (int)(cmd.Parameters["@del_note_id"].Value);
                            // Both date boxes take the creation date returned by the insert.
                            txtCreateDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", cmd.Parameters["@create_date"].Value);
                            txtLastModDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", cmd.Parameters["@create_date"].Value);
                            gID = (Guid)cmd.Parameters["@rtn_id"].Value;

                            // Reloads the unsent list under CodeState so rebinding does not load a
                            // note, then clears the selection. NavState is set and the new GUID is
                            // selected, and that selection event runs GetData, which loads the
                            // saved note and stores its index in m_iCurIdx.
                            m_State = FormState.CodeState;
                            cmd = new System.Data.SqlClient.SqlCommand("[dbo].[GetDelNoteLstByBusID]", m_DB.GetConnection());
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;
                            cmd.CommandTimeout = m_DB.CommandTimeout;
                            cmd.Parameters.Add("@bus_id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                            cmd.Parameters["@bus_id"].Value = cboBus.SelectedValue;
                            cmd.Parameters.Add("@get_completed", System.Data.SqlDbType.Bit).Direction = System.Data.ParameterDirection.Input;
                            cmd.Parameters["@get_completed"].Value = false;
                            da = new System.Data.SqlClient.SqlDataAdapter(cmd);
                            m_dtDelNoteLst = new DataTable();
                            da.Fill(m_dtDelNoteLst);
                            lstDelNotes.DisplayMember = "DelNoteID";
                            lstDelNotes.ValueMember = "ID";
                            lstDelNotes.DataSource = m_dtDelNoteLst;
                            lstDelNotes.SelectedIndex = -1;
                            m_State = FormState.NavState;
                            lstDelNotes.SelectedValue = gID;
                        }
                        catch (Exception ex)
                        {
                            // If the insert itself fails, the form stays in AddState with the
                            // entered data kept.
                            MessageBox.Show(ex.Message, "An Error Occured Trying To Add A New LTL Delivery Note...");
                        }
                        break;
                    #endregion
                    case FormState.EditState:
                        #region Edit Current Delivery Note
                        // The note to update is the list's selection; its number is parsed from
                        // the displayed text.
                        gID = (Guid)lstDelNotes.SelectedValue;
                        iID = Program.ToInt(lstDelNotes.Text);
                        cmd.CommandText = "[dbo].[UpdDelNote]";

                        cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@id"].Value = gID;

                        cmd.Parameters.Add("@bus_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                        cmd.Parameters["@bus_id"].Value = (int)cboBus.SelectedValue;
                                                
                        cmd.Parameters.Add("@del_note_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                        cmd.Parameters["@del_note_id"].Value = iID;

                        cmd.Parameters.Add("@load_name", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
                        cmd.Parameters["@load_name"].Value = txtLoadName.Text;

                        cmd.Parameters.Add("@consignor", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@consignor"].Value = (Guid)cboConsignor.SelectedValue;

                        cmd.Parameters.Add("@consignee", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        if (cboConsignee.SelectedIndex > -1)
                            cmd.Parameters["@consignee"].Value = (Guid)cboConsignee.SelectedValue;
                        else
                            cmd.Parameters["@consignee"].Value = null;

                        cmd.Parameters.Add("@shipper", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@shipper"].Value = (Guid)cboShipper.SelectedValue;

                        cmd.Parameters.Add("@broker", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (cboBroker.SelectedIndex > -1)
                            cmd.Parameters["@broker"].Value = (int)cboBroker.SelectedValue;

                        cmd.Parameters.Add("@ship_date", SqlDbType.DateTime).Direction = ParameterDirection.Input;
                        cmd.Parameters["@ship_date"].Value = dtpShipDate.Value;

                        cmd.Parameters.Add("@terminal_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (cboTerminal.SelectedIndex > -1)
                            cmd.Parameters["@terminal_id"].Value = cboTerminal.SelectedValue;

                        cmd.Parameters.Add("@point_of_origin", SqlDbType.VarChar, 20).Direction = ParameterDirection.Input;
                        cmd.Parameters["@point_of_origin"].Value = txtPointOfOrigin.Text;

                        cmd.Parameters.Add("@carrier", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
                        cmd.Parameters["@carrier"].Value = txtCarrier.Text;

                        cmd.Parameters.Add("@truck", SqlDbType.VarChar, 20).Direction = ParameterDirection.Input;
                        cmd.Parameters["@truck"].Value = txtTruck.Text;

                        cmd.Parameters.Add("@trailer", SqlDbType.VarChar, 10).Direction = ParameterDirection.Input;
                        cmd.Parameters["@trailer"].Value = txtTrailer.Text;

                        cmd.Parameters.Add("@driver", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
                        cmd.Parameters["@driver"].Value = txtDriver.Text;

                        cmd.Parameters.Add("@dispatcher", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@dispatcher"].Value = (Guid)cboDispatcher.SelectedValue;

                        cmd.Parameters.Add("@clerk", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@clerk"].Value = (Guid)cboClerk.SelectedValue;

                        cmd.Parameters.Add("@country", SqlDbType.Int).Direction = ParameterDirection.Input;
                        cmd.Parameters["@country"].Value = (int)cboCountry.SelectedValue;

                        cmd.Parameters.Add("@port_of_arrival", SqlDbType.Int).Direction = ParameterDirection.Input;
                        cmd.Parameters["@port_of_arrival"].Value = (int)cboPortOfArrival.SelectedValue;

                        cmd.Parameters.Add("@notes", SqlDbType.VarChar, 255).Direction = ParameterDirection.Input;
                        cmd.Parameters["@notes"].Value = txtNotes.Text;

                        cmd.Parameters.Add("@driver_notes", SqlDbType.VarChar, 255).Direction = ParameterDirection.Input;
                        cmd.Parameters["@driver_notes"].Value = txtDrvNotes.Text;

                        cmd.Parameters.Add("@bol", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (optNoBillOfLading.Checked)
                            cmd.Parameters["@bol"].Value = 1;
                        else if (optBofLforEachShipTo.Checked)
                            cmd.Parameters["@bol"].Value = 2;
                        else if (optOneGroupBofL.Checked)
                            cmd.Parameters["@bol"].Value = 3;

                        cmd.Parameters.Add("@freight_charge", SqlDbType.Int).Direction = ParameterDirection.Input;
                        if (optPrePaid.Checked)
                            cmd.Parameters["@freight_charge"].Value = 1;
                        else if (optCollect.Checked)
                            cmd.Parameters["@freight_charge"].Value = 2;
                        else if (opt3rdParty.Checked)
                            cmd.Parameters["@freight_charge"].Value = 3;

                        cmd.Parameters.Add("@freight_3rd_party", SqlDbType.VarChar, 255).Direction = ParameterDirection.Input;
                        cmd.Parameters["@freight_3rd_party"].Value = txt3rdPartyAdd.Text;

                        cmd.Parameters.Add("@top_note", SqlDbType.VarChar, 2000).Direction = ParameterDirection.Input;
                        cmd.Parameters["@top_note"].Value = txtTopNotes.Text;

                        cmd.Parameters.Add("@bottom_note", SqlDbType.VarChar, 2000).Direction = ParameterDirection.Input;
                        cmd.Parameters["@bottom_note"].Value = txtBottomNotes.Text;

                        cmd.Parameters.Add("@last_mod_by", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                        cmd.Parameters["@last_mod_by"].Value = (Guid)cboModBy.SelectedValue;

                        try
                        {
                            cmd.ExecuteNonQuery();
                            m_State = FormState.CodeState;
                            // Clearing the selection first makes the reselect below a real change.
                            // The selection event then fires, and GetData reloads the saved record
                            // even though it is the same note.
                            lstDelNotes.SelectedIndex = -1;
                            m_State = FormState.NavState;
                            lstDelNotes.SelectedValue = gID;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "An Error Occured Trying To Update LTL Delivery Note Record...");
                        }
                        break;
                        #endregion                                       
                }                
                // Focus returns to the scan box so the next order can be scanned.
                txtOrderID.Focus();
            }
            catch (Exception ex)
            {
                // Catches failures while building the parameters, such as a required combo with no
                // selection.
                MessageBox.Show(ex.Message, "Error Occured Saving Current Record...");
            }
        }

        /// <summary>
        /// Returns whether the required combos all have selections; callers assign the result to
        /// tsbSave.Enabled. As a side effect, it recolours the Ship Date label.
        /// </summary>
        private bool ValidateFrm()
        {
            // The comparison uses date and time, so a ship date set to DateTime.Now counts as
            // earlier once time moves on, and the label turns red.
            if (dtpShipDate.Value < DateTime.Now)
                lblShipDate.ForeColor = System.Drawing.Color.Red;
            else
                lblShipDate.ForeColor = System.Drawing.SystemColors.WindowText;

            // These are the fields marked with an asterisk, and the port of arrival, which Save
            // needs too. Save stays disabled until each has a selection.
            if (cboBus.SelectedIndex == -1) return false;
            else if (cboConsignor.SelectedIndex == -1) return false;
            else if (cboShipper.SelectedIndex == -1) return false;
            else if (cboTerminal.SelectedIndex == -1) return false;
            else if (cboDispatcher.SelectedIndex == -1) return false;
            else if (cboClerk.SelectedIndex == -1) return false;
            else if (cboCountry.SelectedIndex == -1) return false;
            else if (cboPortOfArrival.SelectedIndex == -1) return false;
            else return true;
        }

        /// <summary>
        /// Pattern shared by the field handlers below. Changes made under CodeState are ignored. A
        /// first user change while browsing enters EditState, which locks navigation and shows
        /// Undo. In AddState or EditState, the handler just rechecks whether Save may be enabled.
        /// </summary>
        private void txtLoadName_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Carrier is not required, but an edit still refreshes the Save button.
        /// </summary>
        private void txtCarrier_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Consignor is required, so clearing it disables Save.
        /// </summary>
        private void cboConsignor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// The same edit pattern, for the truck field.
        /// </summary>
        private void txtTruck_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Consignee is optional. From NavState the handler enters EditState, where SetState
        /// evaluates Save, but in AddState or EditState it does not recheck Save.
        /// </summary>
        private void cboConsignee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
            }
        }

        /// <summary>
        /// The same edit pattern, for the trailer field.
        /// </summary>
        private void txtTrailer_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// A date change also recolours the Ship Date label, through ValidateFrm.
        /// </summary>
        private void dtpShipDate_ValueChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// The same edit pattern, for the driver field.
        /// </summary>
        private void txtDriver_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Terminal is required, so clearing it disables Save.
        /// </summary>
        private void cboTerminal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Broker is optional, but an edit still rechecks Save.
        /// </summary>
        private void cboBroker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Business is required. This is the note's own business in cboBus, separate from cboBusID2
        /// at the top.
        /// </summary>
        private void cboBus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Dispatcher is required.
        /// </summary>
        private void cboDispatcher_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Port of arrival is required for Save.
        /// </summary>
        private void cboPortOfArrival_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// The same edit pattern, for point of origin.
        /// </summary>
        private void txtPointOfOrigin_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Clerk is required.
        /// </summary>
        private void cboClerk_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Country is required.
        /// </summary>
        private void cboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Besides the edit pattern, typing a 3rd-party address selects the 3rd Party option.
        /// </summary>
        private void txt3rdPartyAdd_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();

            // This happens only when text is present, so clearing the box from the prepaid or
            // collect handlers does not switch the option back.
            if (opt3rdParty.Checked == false && txt3rdPartyAdd.TextLength > 0)
                opt3rdParty.Checked = true;
        }

        /// <summary>
        /// The same edit pattern, for the general notes.
        /// </summary>
        private void txtNotes_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// The same edit pattern, for the driver notes.
        /// </summary>
        private void txtDrvNotes_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// The same edit pattern, for the top notes.
        /// </summary>
        private void txtTopNotes_TextChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Option handlers fire once for the option losing its check and once for the one gaining
        /// it. The first call moves NavState to EditState, and the second only rechecks Save.
        /// </summary>
        private void optNoBillOfLading_CheckedChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        private void optPrePaid_CheckedChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();

            // Choosing prepaid discards any 3rd-party address. Under CodeState the early return
            // skips this, so loading a note does not clear it.
            if (optPrePaid.Checked) txt3rdPartyAdd.Text = "";
        }

        private void optCollect_CheckedChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();

            // Choosing collect discards the 3rd-party address in the same way.
            if (optCollect.Checked) txt3rdPartyAdd.Text = "";
        }

        /// <summary>
        /// Choosing 3rd Party keeps whatever address text is present.
        /// </summary>
        private void opt3rdParty_CheckedChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// Shipper is required.
        /// </summary>
        private void cboShipper_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
            // With no consignee chosen, the consignee is set to the shipper's ID; if that ID is
            // not in the consignee list, the consignee stays empty. Under CodeState this is
            // skipped, so tsbNew's default shipper does not fill it.
            if (cboConsignee.SelectedIndex == -1)
                cboConsignee.SelectedValue = cboShipper.SelectedValue;
        }

        /// <summary>
        /// The same option pattern, for one bill of lading per ship-to.
        /// </summary>
        private void optBofLforEachShipTo_CheckedChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        /// <summary>
        /// The same option pattern, for one group bill of lading.
        /// </summary>
        private void optOneGroupBofL_CheckedChanged(object sender, EventArgs e)
        {
            if (m_State == FormState.CodeState)
                return;
            if (m_State == FormState.NavState)
            {
                m_State = FormState.EditState;
                SetState(m_State);
                tsbSave.Enabled = ValidateFrm();
            }
            else
                tsbSave.Enabled = ValidateFrm();
        }

        private void tsmEdAdCosignor_Click(object sender, EventArgs e)
        {
        }

        private void tsmInactivateCosignor_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes the selected note through DelDelNoteByID, then reloads the unsent list for
        /// m_iBusID. If no notes remain, a blank new note is started.
        /// </summary>
        private void tsbDel_Click(object sender, EventArgs e)
        {
            Guid gDelNoteID = Guid.Parse("00000000-0000-0000-0000-000000000000");

            // With no selection, the Delete button is disabled and nothing is deleted.
            if (lstDelNotes.SelectedIndex > -1)
                gDelNoteID = (Guid)lstDelNotes.SelectedValue;
            else
            {
                MessageBox.Show("Record deletion action has been cancelled!", "No Delivery Note Record Selected To Delete!");
                tsbDel.Enabled = false;
                return;
            }

            try
            {
                // Completed notes cannot be deleted. btnComplete does not call SetState, so this
                // check is what stops a note completed during the current view from being deleted.
                if (txtCompleteDate.TextLength > 0)
                {
                    MessageBox.Show("Record deletion action has been cancelled!", "Cannot Delete A Completed Delivery Note Record!");
                    tsbDel.Enabled = false;
                    return;
                }
                
                SqlCommand cmd = new SqlCommand("[dbo].[DelDelNoteByID]", m_DB.GetConnection());
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.ConnectionTimeout;
                cmd.Parameters.Add("@del_note_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                cmd.Parameters["@del_note_id"].Value = gDelNoteID;
                cmd.ExecuteNonQuery();

                m_State = FormState.NavState;

                cmd = new SqlCommand("[dbo].[GetDelNoteLstByBusID]", m_DB.GetConnection());
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.CommandTimeout;
                // Uses m_iBusID, the top-right business, and the unsent list, whichever option is
                // checked.
                cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = m_iBusID;
                cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
                cmd.Parameters.Add("@get_completed", SqlDbType.Bit).Value = false;
                cmd.Parameters["@get_completed"].Direction = ParameterDirection.Input;
                // CodeState covers only the fill. NavState is restored before binding, so the
                // selection event raised by binding loads the first remaining note through
                // GetData.
                m_State = FormState.CodeState;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                m_dtDelNoteLst = new DataTable();
                da.Fill(m_dtDelNoteLst);
                m_State = FormState.NavState;
                lstDelNotes.DisplayMember = "DelNoteID";
                lstDelNotes.ValueMember = "ID";
                lstDelNotes.DataSource = m_dtDelNoteLst;

                // With an empty list, a fresh note is opened in AddState.
                if (m_dtDelNoteLst.Rows.Count == 0) tsbNew.PerformClick();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Current DelNote Record Was Not Deleted Due To The Following Error...");
            }
        }

        /// <summary>
        /// Discards unsaved edits or an unsaved new note. It reloads the last loaded note, or
        /// starts a blank note if none has been loaded.
        /// </summary>
        private void tsbUndo_Click(object sender, EventArgs e)
        {
            if (m_State == FormState.AddState || m_State == FormState.EditState)
            {
                m_State = FormState.CodeState;
                if (m_iCurIdx > -1)
                {
                    // Clearing the selection first ensures the reselect below raises the selection
                    // event and reloads from the database, even when the index has not changed.
                    if (lstDelNotes.SelectedIndex > -1) lstDelNotes.SelectedIndex = -1;
                    m_State = FormState.NavState;
                    SetState(m_State);
                    // The selection event runs GetData for the stored note, which restores
                    // NavState.
                    lstDelNotes.SelectedIndex = m_iCurIdx;
                }
                else
                {
                    m_State = FormState.NavState;
                    // SetState disabled New in AddState and EditState, and PerformClick does
                    // nothing on a disabled item, so the button is re-enabled first.
                    tsbNew.Enabled = true;
                    tsbNew.PerformClick();
                }
            }
            else
                tsbUndo.Visible = false;
        }

        /// <summary>
        /// Removes an item from the database as the user deletes its grid row. Cancelling the event
        /// keeps the row on screen.
        /// </summary>
        private void dgvOrd_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // A note with a complete date keeps its orders.
            if (txtCompleteDate.TextLength != 0)
            {
                MessageBox.Show("You cannot remove an order from a delivery note that has already been shipped.","Delete Row Cancelled..");
                e.Cancel = true;
            }
            else if (m_State == FormState.CodeState)
            {
                // Row deletion is refused while code is filling the form.
                e.Cancel = true;
            }
            else
            {
                try
                {   
                    // The hidden DelNoteItemsID column holds the item's GUID.
                    Guid gID = (Guid)e.Row.Cells["DelNoteItemsID"].Value;
                    SqlCommand cmd = new SqlCommand("[dbo].[DelDelNoteItemByID]", m_DB.GetConnection());
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_DB.CommandTimeout;

                    cmd.Parameters.Add("@del_note_item_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                    cmd.Parameters["@del_note_item_id"].Value = gID;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // On a database error the row stays, so the grid still matches the stored
                    // items.
                    e.Cancel = true;
                    MessageBox.Show(ex.Message + "\r\nTry closing and and reopening this form. Then try again.", "Error removing order from Delivery Note.");
                }
            }
        }

        /// <summary>
        /// Saves a skid count as soon as the user leaves an edited skid cell.
        /// </summary>
        private void dgvOrd_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Index 4 is the SkidCount column, given the order in which Load adds the columns.
            // Adding or moving a column changes which column this is.
            if (e.ColumnIndex == 4)
            {
                try
                {
                    Guid gID = (Guid)dgvOrd.Rows[e.RowIndex].Cells["DelNoteItemsID"].Value;
                    // The unboxing casts need int cell values; a cell without one ends in the
                    // catch.
                    int iSkidCount = (int)dgvOrd.Rows[e.RowIndex].Cells["SkidCount"].Value;
                    // Sort is sent back unchanged along with the new count.
                    int iSort = (int)dgvOrd.Rows[e.RowIndex].Cells["Sort"].Value;
                    SqlCommand cmd = new SqlCommand("[dbo].[UpdDelNoteItem]", m_DB.GetConnection());
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = m_DB.CommandTimeout;

                    cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                    cmd.Parameters["@id"].Value = gID;
                    cmd.Parameters.Add("@skid_count", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@skid_count"].Value = iSkidCount;
                    cmd.Parameters.Add("@sort", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters["@sort"].Value = iSort;
                    
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\r\nTry closing and and reopening this form. Then try again.", "Error updating order on Delivery Note.");
                }
            }
        }

        /// <summary>
        /// Produces one Commercial Invoice per grid row, from the row's order number and business
        /// ID.
        /// </summary>
        private void btnCommercialInv_Click(object sender, EventArgs e)
        {
            string[] sAttr = new string[2];
            int iRows = dgvOrd.Rows.Count;
            int iCopies = 1;
            int iHwd = Handle.ToInt32();

            Cursor = Cursors.WaitCursor;
            for (int i = 0; i < iRows; i++)
            {
                sAttr[0] = dgvOrd.Rows[i].Cells["ShipNum"].Value.ToString();
                // The combo cell's Value is the BusID, not the displayed name.
                sAttr[1] = dgvOrd.Rows[i].Cells["BusID"].Value.ToString();
                WordRpt wrd = new WordRpt("Commercial Invoice", ref iHwd, ref iCopies, ref sAttr);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// The same per-row loop as the commercial invoice, for the Packing List report.
        /// </summary>
        private void btnPackingList_Click(object sender, EventArgs e)
        {
            string[] sAttr = new string[2];
            int iRows = dgvOrd.Rows.Count;
            int iCopies = 1;
            int iHwd = Handle.ToInt32();

            Cursor = Cursors.WaitCursor;
            for (int i = 0; i < iRows; i++)
            {
                sAttr[0] = dgvOrd.Rows[i].Cells["ShipNum"].Value.ToString();
                sAttr[1] = dgvOrd.Rows[i].Cells["BusID"].Value.ToString();
                WordRpt wrd = new WordRpt("Packing List", ref iHwd, ref iCopies, ref sAttr);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Marks the selected note complete with the date returned by UpdDelNoteCompleteDate and
        /// shows that date.
        /// </summary>
        private void btnComplete_Click(object sender, EventArgs e)
        {
            try
            {
                // Needs a list selection; without one the cast fails and the catch shows the
                // message.
                Guid gDelNoteID = (Guid)lstDelNotes.SelectedValue;
                SqlCommand cmd = new SqlCommand("[dbo].[UpdDelNoteCompleteDate]", m_DB.GetConnection());
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DB.CommandTimeout;
                cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                cmd.Parameters["@id"].Value = gDelNoteID;
                cmd.Parameters.Add("@rtn_date", SqlDbType.DateTime).Direction = ParameterDirection.Output;                
                cmd.ExecuteNonQuery();

                // Once this box has text, tsbDel and grid row deletion are refused for the note.
                // The form stays in its current state, and txtCompleteDate has no change handler,
                // so this does not start an edit.
                txtCompleteDate.Text = string.Format("{0:ddd, MMM-dd-yyyy}", (DateTime)cmd.Parameters["@rtn_date"].Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "An Unexpected Error Occured....");
            }
        }

        /// <summary>
        /// Tracks the top-right business, with no CodeState guard, so it also runs while Load binds
        /// this combo. AddOrder reads the combo directly, while m_iBusID feeds the list queries in
        /// Load and tsbDel.
        /// </summary>
        private void cboBusID2_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_iBusID = (int)cboBusID2.SelectedValue;
        }
    }
}
