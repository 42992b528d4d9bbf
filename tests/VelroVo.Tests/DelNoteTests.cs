using System;
using System.Data;
using System.Windows.Forms;
using VelroVo.Forms;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// Delivery notes through frmDelNote's own handlers, as the main window opens it: making a note,
    /// adding orders, skids, edits, Go, completing, deleting and printing its bill of lading.
    /// </summary>
    [Collection("Settings")]
    public class DelNoteTests : IDisposable
    {
        private readonly MsgBoxCloser m_Boxes = new MsgBoxCloser();
        private frmDelNote m_Form;

        public DelNoteTests()
        {
            TestDb.UseStandIn();
            Program.BusID = 1;
        }

        public void Dispose()
        {
            // m_Form is still null when a test ends before calling Open.
            if (m_Form != null)
                m_Form.Close();
            m_Boxes.Dispose();
        }

        /// <summary>
        /// Opens the form (after the test's orders are in, so their ship-tos are consignees).
        /// </summary>
        private void Open()
        {
            m_Form = new frmDelNote();
            // Show returns at once, unlike ShowDialog, so the test can go on calling handlers
            // while the form is open.
            m_Form.Show();
        }

        /// <summary>
        /// Looks up one of the form's controls by its field name through Ui.Field.
        /// </summary>
        private T Ctl<T>(string name)
        {
            return Ui.Field<T>(m_Form, name);
        }

        /// <summary>
        /// New, a load name and top note, Save: returns the note's ID and shows it in the list.
        /// </summary>
        private Guid NewNote(string loadName, string topNote)
        {
            Ui.Run(m_Form, "tsbNew_Click");
            Ctl<TextBox>("txtLoadName").Text = loadName;
            Ctl<TextBox>("txtTopNotes").Text = topNote;
            Ui.Run(m_Form, "tsbSave_Click");
            // A save that raised no box leaves the typed load name in place. It also selects the
            // new note in the list, whose value is the note's Guid.
            Assert.Empty(m_Boxes.Seen);
            Assert.Equal(loadName, Ctl<TextBox>("txtLoadName").Text);
            return (Guid)Ctl<ListBox>("lstDelNotes").SelectedValue;
        }

        private void AddOrder(string text)
        {
            Ctl<TextBox>("txtOrderID").Text = text;
            Ui.Run(m_Form, "bttnAddOrder_Click");
        }

        private static object NoteField(Guid id, string column)
        {
            // The column name and Guid are pasted into the SQL text. The delete test relies on a
            // missing note reading back as null.
            return TestDb.Scalar(string.Format("SELECT d.{0} FROM DelNote d WHERE d.ID = '{1}'", column, id));
        }

        private static int ItemCount(Guid id)
        {
            // Counts the order lines stored for the note, whatever the grid shows.
            return Convert.ToInt32(TestDb.Scalar(string.Format("SELECT COUNT(*) FROM DelNoteItems i WHERE i.DelNoteID = '{0}'", id)));
        }

        [Fact]
        public void NewNoteTakesTwoOrdersByScanWithTheFirstShipToAsConsignee()
        {
            OrderData.AddOrder(1, 7301, "Harbour View Marina", 1);
            OrderData.AddOrder(1, 7302, "Bayfront Chandlery", 1);

            Open();
            // Enter in the scan box of an unsaved new note saves it first, as the Add button does.
            Ui.Run(m_Form, "tsbNew_Click");
            Ctl<TextBox>("txtOrderID").Text = "7301";
            // '\r' is the character the Enter key sends.
            Ui.Run(m_Form, "txtOrderID_KeyPress", new KeyPressEventArgs('\r'));
            // The implicit save selects the new note, so its ID can be read from the list.
            Guid id = (Guid)Ctl<ListBox>("lstDelNotes").SelectedValue;
            // An order number may carry a business prefix; here it is 1, the selected BusID. The
            // refusal test shows that a prefix of 2 is turned away.
            AddOrder("1-7302");

            Assert.Empty(m_Boxes.Seen);
            Assert.Equal(2, ItemCount(id));
            DataGridView grid = Ctl<DataGridView>("dgvOrd");
            Assert.Equal(2, grid.Rows.Count);
            // Rows keep the order in which they were added, so the scanned order comes first and
            // 7302 second.
            Assert.Equal("7302", grid.Rows[1].Cells["ShipNum"].Value.ToString());
            // The first order's ship-to fills the empty load name and consignee, and is saved.
            Assert.Equal("Harbour View Marina", Ctl<TextBox>("txtLoadName").Text);
            Assert.Equal("Harbour View Marina", NoteField(id, "LoadName"));
            Assert.Equal("Harbour View Marina", Ctl<ComboBox>("cboConsignee").Text);
            // The scan box is cleared after each order is added.
            Assert.Equal("", Ctl<TextBox>("txtOrderID").Text);
        }

        [Fact]
        public void SkidCountEditIsSavedOnTheLine()
        {
            OrderData.AddOrder(1, 7311, "Harbour View Marina", 1);
            Open();
            Guid id = NewNote("Skids", "");
            AddOrder("7311");

            DataGridView grid = Ctl<DataGridView>("dgvOrd");
            grid.Rows[0].Cells["SkidCount"].Value = 4;
            // Setting a cell's Value does not raise CellEndEdit, so the handler is run by hand.
            // Its arguments name column 4, row 0, the cell just set.
            Ui.Run(m_Form, "dgvOrd_CellEndEdit", new DataGridViewCellEventArgs(4, 0));

            Assert.Empty(m_Boxes.Seen);
            Assert.Equal(4, Convert.ToInt32(TestDb.Scalar(string.Format("SELECT i.SkidCount FROM DelNoteItems i WHERE i.DelNoteID = '{0}'", id))));
        }

        [Fact]
        public void EditedHeaderIsSavedAndKeepsItsNotes()
        {
            Open();
            Guid id = NewNote("Edit me", "Top of the edited note");

            Ctl<TextBox>("txtCarrier").Text = "Bluewater Express";
            // Changing a header field enables Save; after the save it is disabled again.
            Assert.True(Ctl<ToolStripButton>("tsbSave").Enabled);
            Ui.Run(m_Form, "tsbSave_Click");

            Assert.Empty(m_Boxes.Seen);
            Assert.Equal("Bluewater Express", NoteField(id, "Carrier"));
            // Saving the edited carrier must not blank the top note, which was not touched.
            Assert.Equal("Top of the edited note", NoteField(id, "TopNote"));
            Assert.False(Ctl<ToolStripButton>("tsbSave").Enabled);
        }

        [Fact]
        public void GoLoadsANoteByNumberAndMovesTheListOntoIt()
        {
            Open();
            Guid first = NewNote("First load", "First top note");
            // DelNoteID is the note's number as typed into the Go box. It is separate from the
            // Guid in the ID column.
            int firstNo = Convert.ToInt32(NoteField(first, "DelNoteID"));
            NewNote("Second load", "Second top note");

            Ctl<TextBox>("txtDelNoteID").Text = firstNo.ToString();
            Ui.Run(m_Form, "bttnGetOrder_Click");

            Assert.Equal("First load", Ctl<TextBox>("txtLoadName").Text);
            Assert.Equal("First top note", Ctl<TextBox>("txtTopNotes").Text);
            Assert.Equal(first, Ctl<ListBox>("lstDelNotes").SelectedValue);
            // After Go, the list's value is the note's Guid and its text is the note number.
            Assert.Equal(firstNo.ToString(), Ctl<ListBox>("lstDelNotes").Text);

            // Assumes no note has the number 99999, so Go must report it as not found.
            Ctl<TextBox>("txtDelNoteID").Text = "99999";
            Ui.Run(m_Form, "bttnGetOrder_Click");
            Assert.Equal(new[] { "Delivery Note not found...: Sorry, but there is no Delivery Note with the number 99999 in the database." }, m_Boxes.Seen);
        }

        [Fact]
        public void CompletedNoteRefusesEditsAndDeletes()
        {
            OrderData.AddOrder(1, 7321, "Harbour View Marina", 1);
            Open();
            Guid id = NewNote("To complete", "");
            AddOrder("7321");

            Ui.Run(m_Form, "btnComplete_Click");
            // Completing fills in the date on the form and stores it in the database as a
            // DateTime.
            Assert.NotEqual("", Ctl<TextBox>("txtCompleteDate").Text);
            Assert.IsType<DateTime>(NoteField(id, "LoadCompleteDate"));

            // Three attempts follow on the completed note: deleting it, saving a changed carrier
            // and removing its order line. Each must be refused with exactly one box, in that
            // order.
            Ui.Run(m_Form, "tsbDel_Click");
            Ctl<TextBox>("txtCarrier").Text = "Too late";
            Ui.Run(m_Form, "tsbSave_Click");
            DataGridView grid = Ctl<DataGridView>("dgvOrd");
            DataGridViewRowCancelEventArgs del = new DataGridViewRowCancelEventArgs(grid.Rows[0]);
            Ui.Run(m_Form, "dgvOrd_UserDeletingRow", del);

            Assert.Equal(3, m_Boxes.Seen.Count);
            Assert.Equal("Cannot Delete A Completed Delivery Note Record!: Record deletion action has been cancelled!", m_Boxes.Seen[0]);
            // Only the start of the text is fixed; the box may carry more after it.
            Assert.StartsWith("An Error Occured Trying To Update LTL Delivery Note Record...: This delivery note is complete and can no longer be changed.", m_Boxes.Seen[1]);
            Assert.Equal("Delete Row Cancelled..: You cannot remove an order from a delivery note that has already been shipped.", m_Boxes.Seen[2]);
            Assert.True(del.Cancel);
            // The carrier stays the empty string the new note was saved with, so the refused save
            // wrote nothing.
            Assert.Equal("", NoteField(id, "Carrier"));
            Assert.Equal(1, ItemCount(id));
        }

        [Fact]
        public void OrderLineAndThenTheNoteAreDeleted()
        {
            OrderData.AddOrder(1, 7331, "Harbour View Marina", 1);
            Open();
            Guid id = NewNote("To delete", "");
            AddOrder("7331");

            DataGridView grid = Ctl<DataGridView>("dgvOrd");
            // The event's Cancel starts false; the handler sets it only to refuse the removal.
            DataGridViewRowCancelEventArgs del = new DataGridViewRowCancelEventArgs(grid.Rows[0]);
            Ui.Run(m_Form, "dgvOrd_UserDeletingRow", del);
            Assert.False(del.Cancel);
            // Removing the grid row deletes the order line from the database at once, before the
            // note itself is deleted.
            Assert.Equal(0, ItemCount(id));

            Ui.Run(m_Form, "tsbDel_Click");
            Assert.Empty(m_Boxes.Seen);
            Assert.Null(NoteField(id, "ID"));
            // Once the note is deleted, the list no longer sits on its ID.
            Assert.NotEqual(id, Ctl<ListBox>("lstDelNotes").SelectedValue);
        }

        [Fact]
        public void BillOfLadingPrintsTheNoteForEachOrder()
        {
            OrderData.AddOrder(1, 7341, "Harbour View Marina", 2);
            Open();
            Guid id = NewNote("BOL load", "Handle with care");
            AddOrder("7341");
            DataGridView grid = Ctl<DataGridView>("dgvOrd");
            grid.Rows[0].Cells["SkidCount"].Value = 3;
            Ui.Run(m_Form, "dgvOrd_CellEndEdit", new DataGridViewCellEventArgs(4, 0));
            // The list's text is the note number that the bill of lading prints.
            string no = Ctl<ListBox>("lstDelNotes").Text;

            // OrderData.Printed runs the click and returns the documents printed during it. Here
            // that is one document, since the note has one order.
            string[] docs = OrderData.Printed(() => Ui.Run(m_Form, "bttnBOL_Click"));

            Assert.Empty(m_Boxes.Seen);
            Assert.Single(docs);
            Assert.Contains("Delivery note: " + no + "   Order: 7341   PO: PO-7341", docs[0]);
            Assert.Contains("Consignee: Harbour View Marina, 45 Harbor Rd , Port Huron MI 48060, United States", docs[0]);
            Assert.Contains("Shipper: Bluewater Freight Lines 1200 Exmouth St", docs[0]);
            Assert.Contains("Handle with care", docs[0]);
            // The table row shows the skid count of 3 that was just saved on the line.
            Assert.Contains("| 7341 | PO-7341 | 3 | 3 |", docs[0]);
            Assert.Contains("Total skids: 3", docs[0]);
        }

        [Fact]
        public void OrderOfAnotherBusinessOrUnknownOrderIsNotAdded()
        {
            OrderData.AddOrder(2, 7351, "Northshore Outfitters", 1);
            Open();
            Guid id = NewNote("Refusals", "");

            // Order 7351 belongs to business 2, so the prefixed number is refused as another
            // company's. Without the prefix it is read as an order of business 1, where none
            // exists. "abc" is not in the format of an order number at all.
            AddOrder("2-7351");
            AddOrder("7351");
            AddOrder("abc");

            Assert.Equal(new[]
            {
                "Invalid Order Assignment...: You are trying to add an order to this delivery note that is assigned to another company.  Please select the correct business from the top, right business dropdown list first.",
                "Add Order Failure...: 7351 is not a valid OrderID. Please try again",
                "Invalid Order Number...: Input into the Order ID textbox must be in the format of an order number."
            }, m_Boxes.Seen);
            // None of the three refusals stored an order line.
            Assert.Equal(0, ItemCount(id));
        }
    }
}
