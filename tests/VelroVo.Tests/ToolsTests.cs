using System;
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
                int before = lv.Items.Count;
                Ui.Run(frm, "btnNew_Click");
                Ui.Find<TextBox>(frm, "txtName").Text = "Lakeside Freight";
                Ui.Find<TextBox>(frm, "txtCity").Text = "Sarnia";
                Assert.True(Ui.Find<Button>(frm, "btnSave").Enabled);
                Ui.Run(frm, "btnSave_Click");
                Assert.Equal(before + 1, lv.Items.Count);
                Assert.Equal("Lakeside Freight, Sarnia", lv.SelectedItems[0].Text);

                // Changing a field of the listed shipper turns Save on and updates it in place.
                Ui.Find<TextBox>(frm, "txtProv").Text = "ON";
                Assert.True(Ui.Find<Button>(frm, "btnSave").Enabled);
                Ui.Run(frm, "btnSave_Click");
                Assert.Equal(before + 1, lv.Items.Count);
                Assert.Equal("Lakeside Freight, Sarnia, ON", lv.SelectedItems[0].Text);
                Assert.False(Ui.Find<Button>(frm, "btnSave").Enabled);
                Assert.Empty(boxes.Seen);
            }
        }
    }
}
