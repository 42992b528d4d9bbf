/*
 * Opens mdiMain the way the program does, with the database and NetSuite settings aimed at the
 * test services, and checks the status bar text and that frmMain is the only first MDI child. It
 * then fires each menu handler and frmMain button handler, checks the MDI children opened in
 * exactly that order, and checks that no message box appeared.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VelroVo.Forms;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// The main window as Program.Main runs it: the status bar, frmMain, and every menu opening its
    /// screen.
    /// </summary>
    [Collection("Settings")]
    public class MainWindowTests
    {
        public MainWindowTests()
        {
            TestDb.UseStandIn();
            NetSuiteStandIn.UseStandIn(NetSuiteStandIn.Conf("password"));
        }

        [Fact]
        public void MenusAndTheMainFormOpenEveryScreen()
        {
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (mdiMain main = new mdiMain())
            {
                main.Show();
                StatusStrip stat = Ui.Find<StatusStrip>(main, "statMain");
                // The status text joins the test server with Program's domain and user, so it
                // reflects whatever those hold when the window is built.
                Assert.Equal("Currently Connected To: Deliveries on " + TestDb.Server + " User: " + Program.m_CurrentDomain + "\\" + Program.m_User, stat.Items[0].Text);
                Form first = main.MdiChildren.Single();
                Assert.IsType<frmMain>(first);

                Ui.Run(main, "mnuUPSScan_Click");
                Ui.Run(main, "mnuImpOrds_Click");
                Ui.Run(main, "mnuImpUPSInv_Click");
                Ui.Run(main, "mnuImpTrackNo_Click");
                Ui.Run(main, "mnuReports_Click");
                Ui.Run(main, "setUpToolStripMenuItem_Click");
                Ui.Run(main, "shippersToolStripMenuItem_Click");
                Ui.Run(main, "impExpSpecsToolStripMenuItem_Click");
                Ui.Run(first, "btnDelNotes_Click");
                Ui.Run(first, "btnProducts_Click");
                Ui.Run(first, "btnEmailOrders_Click");

                // The names follow the order the handlers ran: frmMain, then one new child for
                // each of the eleven handlers.
                Assert.Equal(new[] { "frmMain", "frmUPSScan", "frmImpOrders", "frmImpUPSInv", "frmImpUPSTrackingNo", "frmReporting",
                    "frmSetup", "frmShipper", "frmImpExpSpecs", "frmDelNote", "frmProd", "frmEmailOrders" },
                    main.MdiChildren.Select(f => f.GetType().Name).ToArray());
                Assert.Empty(boxes.Seen);
                main.Close();
            }
        }
    }
}
