/*
 * Exercises the reporting form end to end. Each test opens frmReporting, sets its options, invokes
 * its click handlers by reflection through Ui, then finds the frmCrystalView that the handler
 * opened and compares the viewer's title and ReportText with the expected text. The constructor
 * saves the test database settings before each test. Dispose closes any report or reporting
 * windows still open and disposes the MsgBoxCloser, whose Seen list the tests compare with the
 * message boxes they expect. The batch test also reads Ord.ExpToActBatchID through TestDb.Scalar
 * to see which orders joined the export batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using VelroVo.Forms;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// frmReporting as the Reports menu opens it: the picking-ticket and products-required reports
    /// and the batches of orders ready for the accounting (AR) export, each shown in frmCrystalView.
    /// </summary>
    [Collection("Settings")]
    public class ReportingTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own closer.
        /// </summary>
        private readonly MsgBoxCloser m_Boxes = new MsgBoxCloser();

        public ReportingTests()
        {
            // Tests in the Settings collection don't run in parallel, so saving the settings here
            // can't race another test that saves them.
            TestDb.UseStandIn();
        }

        public void Dispose()
        {
            // The list is copied first because closing a form removes it from
            // Application.OpenForms while the loop would still be walking it.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f is frmCrystalView || f is frmReporting)
                    f.Close();
            }
            m_Boxes.Dispose();
        }

        /// <summary>
        /// Runs an action and returns the title and text of the report window it opened.
        /// </summary>
        private static string[] Viewed(Action open)
        {
            // Windows open before the action are recorded so that a viewer left open earlier isn't
            // mistaken for the new one.
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            open();
            // Single throws unless exactly one new viewer appeared, so this also asserts that the
            // action opened one report window.
            frmCrystalView view = Application.OpenForms.OfType<frmCrystalView>().Single(f => !before.Contains(f));
            return new[] { view.Text, Ui.Field<CrystalReportViewer>(view, "crvReport").ReportText };
        }

        [Fact]
        public void EachReportButtonOpensItsReportForTheBusiness()
        {
            // Expected database line of ReportText, built from the same server string the settings
            // were saved with.
            string db = "Database: Deliveries on " + TestDb.Server + " as velrovo";
            // Each case gives the option to tick, the handler to run, the expected window title
            // and the expected report name.
            string[][] cases =
            {
                new[] { "optUSB", "btnOk_Click", "Picking Ticket - UPS WorldShip", "VelroVo.Reports.rptPickingTicketWorldShip.rpt" },
                new[] { "optFedEx", "btnOk_Click", "Picking Ticket - FedEx", "VelroVo.Reports.rptPickingTicketFedEx.rpt" },
                new[] { "optLTL", "btnOk_Click", "Picking Ticket - LTL", "VelroVo.Reports.rptPickingTicketLTL.rpt" },
                new[] { "optUSB", "btnProdReq_Click", "Products Required", "VelroVo.Reports.rptProdRequired.rpt" }
            };
            foreach (string[] c in cases)
            {
                // A fresh form is needed for every case because running the handler disposes the
                // form, as checked below.
                frmReporting rep = new frmReporting();
                rep.Show();
                // The site (Sarnia) uses WorldShip and no Trade Direct; the first business is checked.
                Assert.False(Ui.Field<CheckBox>(rep, "chkTradeDir").Visible);
                Assert.True(Ui.Field<RadioButton>(rep, "optMain0").Checked);
                Ui.Field<RadioButton>(rep, c[0]).Checked = true;

                string[] view = Viewed(() => Ui.Run(rep, c[1]));

                Assert.Equal(c[2], view[0]);
                // For example, the first case expects "Picking Ticket - UPS WorldShip", then its
                // report line, then the database line, then "BusID = 1", because the first
                // business option is the one left checked.
                Assert.Equal(c[2] + "\r\nReport: " + c[3] + "\r\n" + db + "\r\nBusID = 1\r\n", view[1]);
                Assert.True(rep.IsDisposed);
            }
            Assert.Empty(m_Boxes.Seen);
        }

        [Fact]
        public void ReadyOrdersArePreviewedThenProcessedIntoABatchThatCanBeViewedAgain()
        {
            OrderData.AddOrder(2, 7401, "Northshore Outfitters", 1, true);
            OrderData.AddOrder(2, 7402, "Northshore Outfitters", 1, true);
            OrderData.AddOrder(2, 7403, "Northshore Outfitters", 1, false);
            frmReporting rep = new frmReporting();
            rep.Show();
            // The second business's button.
            RadioButton opt = rep.Controls.Find("optMain1", true).OfType<RadioButton>().Single();
            opt.Checked = true;
            // Setting Checked doesn't raise Click, so the handler that switches business is
            // invoked directly.
            typeof(frmReporting).GetMethod("optMain_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(rep, new object[] { opt, EventArgs.Empty });

            string[] preview = Viewed(() => Ui.Run(rep, "btnPreview_Click"));
            // The preview is built before any batch exists, so it carries TransID 0.
            Assert.Contains("TransID = 0\r\nBusID = 2", preview[1]);

            string[] batch = Viewed(() => Ui.Run(rep, "btnProcess_Click"));
            // Both ready orders must share one batch id, and the order added as not ready must
            // keep a NULL id.
            object id = TestDb.Scalar("SELECT o.ExpToActBatchID FROM Ord o WHERE o.OrderID = 7401 AND o.BusID = 2");
            Assert.Equal(id, TestDb.Scalar("SELECT o.ExpToActBatchID FROM Ord o WHERE o.OrderID = 7402 AND o.BusID = 2"));
            Assert.Equal(DBNull.Value, TestDb.Scalar("SELECT o.ExpToActBatchID FROM Ord o WHERE o.OrderID = 7403 AND o.BusID = 2"));
            Assert.Equal("Orders Exported To AR", batch[0]);
            Assert.Contains("TransID = " + id + "\r\nBusID = 2", batch[1]);

            // The new batch heads the list; View opens it again.
            DataGridView grid = Ui.Field<DataGridView>(rep, "dgvExAR");
            // Selecting the first grid row updates the View button's caption with the batch id.
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Assert.Equal("View " + id, Ui.Field<Button>(rep, "btnProcNo").Text);
            string[] again = Viewed(() => Ui.Run(rep, "btnProcNo_Click"));
            Assert.Equal(batch[1], again[1]);

            // Nothing is left to process.
            Ui.Run(rep, "btnProcess_Click");
            Ui.Run(rep, "btnPreview_Click");
            // Equal on the whole list also proves that none of the earlier steps in this test
            // raised a message box.
            Assert.Equal(new[]
            {
                "Sad but true...: There are no Orders to Process for BusID=2",
                "Sad but true...: There are no Orders to that are Ready to Preview for Processing"
            }, m_Boxes.Seen);
        }
    }
}
