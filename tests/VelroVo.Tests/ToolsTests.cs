/*
 * Drives the shipper and set-up forms through their handlers, then checks the effect from another
 * form. A saved shipper must appear in the delivery note's shipper list. Saved set-up values must
 * come back from Program.GetDefaultStr and must fill a new delivery note. Each form sits in a
 * using block with its own MsgBoxCloser, so the form is disposed and message boxes are captured
 * per block.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VelroVo.Forms;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// Tools → Shippers and Tools → Set Up.
    /// </summary>
    [Collection("Settings")]
    public class ToolsTests
    {
        public ToolsTests()
        {
            // Saves the test database settings before every test, so both tests start from the
            // same connection.
            TestDb.UseStandIn();
        }

        [Fact]
        public void ShipperIsAddedThenEdited()
        {
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (frmShipper frm = new frmShipper())
            {
                frm.Show();
                ListView lv = Ui.Find<ListView>(frm, "lvShippers");
                // The count is taken after Show, so it includes whatever shippers the list already
                // loaded.
                int before = lv.Items.Count;
                Ui.Run(frm, "btnNew_Click");
                Ui.Find<TextBox>(frm, "txtName").Text = "Lakeside Freight";
                Ui.Find<TextBox>(frm, "txtCity").Text = "Sarnia";
                // Save is enabled only once the new shipper has a name and city filled in.
                Assert.True(Ui.Find<Button>(frm, "btnSave").Enabled);
                Ui.Run(frm, "btnSave_Click");
                Assert.Equal(before + 1, lv.Items.Count);
                // The list text joins the filled fields with commas, so here it reads "Lakeside
                // Freight, Sarnia".
                Assert.Equal("Lakeside Freight, Sarnia", lv.SelectedItems[0].Text);

                // Changing a field of the listed shipper turns Save on and updates it in place.
                Ui.Find<TextBox>(frm, "txtProv").Text = "ON";
                Assert.True(Ui.Find<Button>(frm, "btnSave").Enabled);
                Ui.Run(frm, "btnSave_Click");
                // The count stays at before + 1, so the second save updated the row instead of
                // adding one.
                Assert.Equal(before + 1, lv.Items.Count);
                Assert.Equal("Lakeside Freight, Sarnia, ON", lv.SelectedItems[0].Text);
                // Save turns off again after a successful save.
                Assert.False(Ui.Find<Button>(frm, "btnSave").Enabled);
                Assert.Empty(boxes.Seen);
            }

            // The delivery note's shipper list shows it.
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (frmDelNote note = new frmDelNote())
            {
                note.Show();
                ComboBox cbo = Ui.Field<ComboBox>(note, "cboShipper");
                // The combo's DataSource is a DataTable, and each row's NameAddress column holds
                // the same text the shipper list showed.
                Assert.Contains("Lakeside Freight, Sarnia, ON", ((DataTable)cbo.DataSource).Rows.Cast<DataRow>().Select(r => r["NameAddress"].ToString()));
                note.Close();
            }
        }

        [Fact]
        public void SetUpSavesTheDefaultsThatGetDefaultStrReads()
        {
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (frmSetup frm = new frmSetup())
            {
                frm.Show();
                Assert.Empty(boxes.Seen);
                // The default shipper saved earlier in the settings is shown before anything is
                // changed.
                Assert.Equal("Bluewater Freight Lines, 1200 Exmouth St, Sarnia, ON", Ui.Find<ComboBox>(frm, "cboShipper").Text);
                ComboBox cboCountry = Ui.Find<ComboBox>(frm, "cboCountry");
                cboCountry.SelectedValue = 2;
                Ui.Find<TextBox>(frm, "txtPortOfOrigin").Text = "Sarnia";
                Ui.Find<TextBox>(frm, "txtNetSuiteShipVia").Text = "4";
                Ui.Run(frm, "btnSave_Click");
            }
            // GetDefaultStr takes a number first, 1 for Country and PortOfOrigin but 2 for
            // NetSuiteShipVia, and returns values as strings.
            Assert.Equal("2", Program.GetDefaultStr(1, "Country"));
            Assert.Equal("Sarnia", Program.GetDefaultStr(1, "PortOfOrigin"));
            Assert.Equal("4", Program.GetDefaultStr(2, "NetSuiteShipVia"));
            // An unknown field name gives an empty string rather than an exception.
            Assert.Equal("", Program.GetDefaultStr(1, "NoSuchField"));

            // A new delivery note takes the defaults.
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (frmDelNote note = new frmDelNote())
            {
                note.Show();
                Ui.Run(note, "tsbNew_Click");
                // SelectedValue is a boxed int, so it is compared with 2 and not with "2".
                Assert.Equal(2, Ui.Field<ComboBox>(note, "cboCountry").SelectedValue);
                Assert.Equal("Sarnia", Ui.Field<TextBox>(note, "txtPointOfOrigin").Text);
                Assert.Empty(boxes.Seen);
                note.Close();
            }

            // Reopening set-up must reload the saved country. No MsgBoxCloser is used here, so any
            // message box would block the test.
            using (frmSetup frm = new frmSetup())
            {
                frm.Show();
                Assert.Equal(2, Ui.Find<ComboBox>(frm, "cboCountry").SelectedValue);
            }
        }
    }
}
