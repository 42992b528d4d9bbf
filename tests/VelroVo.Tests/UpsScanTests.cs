/*
 * Tests the UPS scan form one option at a time. Each test inserts its own order with UpsOrder.Add,
 * then runs Scan: Scan ticks one option checkbox, types the scan text and invokes btnScan_Click.
 * The test then reads Tracking and Ord rows back with UpsOrder.Column or Scalar. Each MsgBoxCloser
 * is given its replies to the scan's dialogs in order, and its Seen list is checked against the
 * dialog texts expected. Program.m_WorldShip is static: one test sets it to 0, and Dispose sets it
 * back to 1 after every test. UpsOrder derives every key from the order number, so orders from
 * different tests don't collide.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using VelroVo;
using VelroVo.Classes;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// UPS Scan (Open → UPS Scan): each option of the scan form through its own handlers, against the
    /// database through the SQL Server stand-in and the carriers' stand-in (stubs/Carriers), which
    /// takes the export files and writes the tracking numbers back.
    /// </summary>
    [Collection("Settings")]
    public class UpsScanTests : IDisposable
    {
        public UpsScanTests()
        {
            TestDb.UseStandIn();
        }

        public void Dispose()
        {
            // Dispose runs even when a test fails, so the static setting never stays at 0 for the
            // next test.
            Program.m_WorldShip = 1;
        }

        [Fact]
        public void ProcessLabelsThroughWorldShipStoresATrackingNumberPerPackage()
        {
            UpsOrder.Add(7101, 4, "ST");
            using (MsgBoxCloser dialogs = new MsgBoxCloser("OK"))
            {
                Scan("1-7101", "chkProcess");
                // Processing raises one dialog, titled with the order number and the ship-to
                // customer's name, and "OK" answers it.
                Assert.Equal(new[] { "Order 7101 - Jane Doe" }, dialogs.Seen);
            }
            List<string> trk = UpsOrder.Column("SELECT t.TrackingNo FROM Tracking t JOIN OrdItems i ON i.ID = t.OrdItemsID JOIN Ord o ON o.ID = i.OrdID WHERE o.OrderID = 7101 ORDER BY t.ID");
            // The order has 2 × P100 and 1 × P200, so 3 packages and 3 distinct tracking numbers.
            Assert.Equal(3, trk.Distinct().Count());
            Assert.All(trk, t => Assert.StartsWith("1ZA1B2C311", t));
            // The first line, with quantity 2, owns two of those tracking rows, one per unit.
            Assert.Equal("2", UpsOrder.Scalar("SELECT COUNT(*) FROM Tracking t JOIN OrdItems i ON i.ID = t.OrdItemsID WHERE i.ID = '55555555-0000-0000-0000-000000007101'"));
            // Scalar turns NULL into "" through ToString, so a non-empty value means the order was
            // stamped exported.
            Assert.NotEqual("", UpsOrder.Scalar("SELECT o.dtmExported FROM Ord o WHERE o.OrderID = 7101"));
        }

        [Fact]
        public void ProcessLabelsThroughUpsConnectStoresTrackingNumbersWithTheirService()
        {
            // Cleared for this test only; Dispose restores it.
            Program.m_WorldShip = 0;
            UpsOrder.Add(7102, 3, "03");
            using (MsgBoxCloser dialogs = new MsgBoxCloser("OK"))
            {
                Scan("1-7102", "chkProcess");
                Assert.Equal(new[] { "Order 7102 - Jane Doe" }, dialogs.Seen);
            }
            List<string> trk = UpsOrder.Column("SELECT CONCAT(t.TrackingNo, ' ', t.ServiceType, ' ', t.PublishRate) FROM Tracking t JOIN OrdItems i ON i.ID = t.OrdItemsID JOIN Ord o ON o.ID = i.OrdID WHERE o.OrderID = 7102 ORDER BY t.ID");
            Assert.Equal(3, trk.Distinct().Count());
            // Each row must hold a tracking number of the fixed asserted form, the service type 03
            // and a decimal published rate.
            Assert.All(trk, t => Assert.Matches("^1ZA1B2C303[0-9]{8} 03 [0-9]+\\.[0-9]+$", t));
            Assert.NotEqual("", UpsOrder.Scalar("SELECT o.dtmExported FROM Ord o WHERE o.OrderID = 7102"));
        }

        [Fact]
        public void ProcessLabelsThroughFedExStoresFedExTrackingNumbers()
        {
            // Delivery mode 8 makes UpsOrder.Add store ShipVia 3 instead of 1.
            UpsOrder.Add(7103, 8, "FEDEX_GROUND");
            using (MsgBoxCloser dialogs = new MsgBoxCloser("OK"))
            {
                Scan("1-7103", "chkProcess");
                Assert.Equal(new[] { "Order 7103 - Jane Doe" }, dialogs.Seen);
            }
            List<string> trk = UpsOrder.Column("SELECT CONCAT(t.TrackingNo, ' ', t.ShipVia) FROM Tracking t JOIN OrdItems i ON i.ID = t.OrdItemsID JOIN Ord o ON o.ID = i.OrdID WHERE o.OrderID = 7103 ORDER BY t.ID");
            Assert.Equal(3, trk.Distinct().Count());
            // FedEx numbers are twelve digits, each followed by the stored ShipVia value 3.
            Assert.All(trk, t => Assert.Matches("^[0-9]{12} 3$", t));
        }

        [Fact]
        public void MarkCompleteStampsTheOrderExported()
        {
            UpsOrder.Add(7104, 4, "ST");
            using (MsgBoxCloser dialogs = new MsgBoxCloser())
            {
                Scan("1-7104", "chkMarkComplete");
                // Marking complete raises no dialog, so this closer has no replies to give.
                Assert.Empty(dialogs.Seen);
            }
            Assert.NotEqual("", UpsOrder.Scalar("SELECT o.dtmExported FROM Ord o WHERE o.OrderID = 7104"));
        }

        [Fact]
        public void MarkIncompleteClearsTheExportStamp()
        {
            UpsOrder.Add(7105, 4, "ST");
            // Stamps the order exported first, so the option has something to clear.
            TestDb.Exec("UPDATE Ord o SET o.dtmExported = NOW() WHERE o.OrderID = 7105");
            using (MsgBoxCloser dialogs = new MsgBoxCloser())
            {
                Scan("1-7105", "chkMarkIncomplete");
                Assert.Empty(dialogs.Seen);
            }
            Assert.Equal("", UpsOrder.Scalar("SELECT o.dtmExported FROM Ord o WHERE o.OrderID = 7105"));
        }

        [Fact]
        public void DeleteOrderRemovesTheOrderAndItsLines()
        {
            UpsOrder.Add(7106, 4, "ST");
            // "Yes" confirms the delete and "OK" acknowledges the success message.
            using (MsgBoxCloser dialogs = new MsgBoxCloser("Yes", "OK"))
            {
                Scan("1-7106", "chkDeleteOrder");
                Assert.Equal(2, dialogs.Seen.Count);
                Assert.Contains("successfully deleted", dialogs.Seen[1]);
            }
            Assert.Equal("0", UpsOrder.Scalar("SELECT COUNT(*) FROM Ord o WHERE o.OrderID = 7106"));
            // The lines are looked up by the order's key, because the order row itself is gone.
            Assert.Equal("0", UpsOrder.Scalar("SELECT COUNT(*) FROM OrdItems i WHERE i.OrdID = '44444444-0000-0000-0000-000000007106'"));
        }

        [Fact]
        public void DeleteTrackingRemovesTheTrackingNumbersAndEndsThere()
        {
            UpsOrder.Add(7107, 4, "ST");
            // One tracking row on the first order line gives the confirmation a count of 1.
            TestDb.Exec("INSERT INTO Tracking (OrdItemsID, TrackingNo, ShipVia) VALUES ('55555555-0000-0000-0000-000000007107', '1ZTEST0000007107', 1)");
            using (MsgBoxCloser dialogs = new MsgBoxCloser("Yes"))
            {
                Scan("1-7107", "chkDeleteTracking");
                // A single dialog means nothing runs after the delete, so no further prompt
                // appears.
                Assert.Single(dialogs.Seen);
                Assert.Contains("delete the 1 Tracking Number", dialogs.Seen[0]);
            }
            Assert.Equal("0", UpsOrder.Scalar("SELECT COUNT(*) FROM Tracking t WHERE t.TrackingNo = '1ZTEST0000007107'"));
        }

        [Fact]
        public void VoidShipmentVoidsInWorldShipDeletesTheTrackingAndMarksTheOrderIncomplete()
        {
            UpsOrder.Add(7108, 4, "ST");
            // The first "OK" answers the processing dialog and the second the void result.
            using (MsgBoxCloser dialogs = new MsgBoxCloser("OK", "OK"))
            {
                Scan("1-7108", "chkProcess");
                // The three tracking rows must exist before voiding, or the later zero count would
                // prove nothing.
                Assert.Equal("3", UpsOrder.Scalar("SELECT COUNT(*) FROM Tracking t JOIN OrdItems i ON i.ID = t.OrdItemsID JOIN Ord o ON o.ID = i.OrdID WHERE o.OrderID = 7108"));
                Scan("1-7108", "chkVoidShipment");
                Assert.Equal(2, dialogs.Seen.Count);
                Assert.Contains("was successfully Voided", dialogs.Seen[1]);
            }
            Assert.Equal("0", UpsOrder.Scalar("SELECT COUNT(*) FROM Tracking t JOIN OrdItems i ON i.ID = t.OrdItemsID JOIN Ord o ON o.ID = i.OrdID WHERE o.OrderID = 7108"));
            Assert.Equal("", UpsOrder.Scalar("SELECT o.dtmExported FROM Ord o WHERE o.OrderID = 7108"));
        }

        [Fact]
        public void EditOrderOpensTheOrderAndSavesItsShipTo()
        {
            UpsOrder.Add(7109, 4, "ST");
            using (MsgBoxCloser dialogs = new MsgBoxCloser())
            {
                Scan("1-7109", "chkEditOrder");
                // Single also asserts that exactly one order edit form was opened by the scan.
                Form edit = Application.OpenForms.Cast<Form>().Single(f => f is VelroVo.Forms.frmOrdEdit);
                Assert.Equal("Buffalo", Ui.Find<TextBox>(edit, "txtShipToCity").Text);
                Ui.Find<TextBox>(edit, "txtShipToCity").Text = "Rochester";
                Ui.Find<TextBox>(edit, "txtShipToPostalCode").Text = "14604";
                Ui.Run(edit, "btnSave_Click");
                Assert.Empty(dialogs.Seen);
                // Saving may either close or hide the edit form; both are accepted.
                Assert.True(edit.IsDisposed || !edit.Visible);
            }
            // The ship-to address is reached through Ord.ShipToID, then Customer.AddID.
            Assert.Equal("Rochester 14604", UpsOrder.Scalar("SELECT CONCAT(a.City, ' ', a.PostalCode) FROM Ord o JOIN Customer c ON c.ID = o.ShipToID JOIN Address a ON a.ID = c.AddID WHERE o.OrderID = 7109"));
        }

        [Fact]
        public void MissingDataStopsTheExportAndTheDialogSavesWhatIsMissing()
        {
            UpsOrder.Add(7110, 4, "ST");
            // Blanks the ship-to city so the export check finds it missing.
            TestDb.Exec("UPDATE Address a SET a.City = '' WHERE a.ID = '11111111-0000-0000-0000-000000007110'");
            string shown = "";
            // Runs on the missing-data form. It records the order, ship-to and postal code it
            // displays, fills the city, then saves.
            Action<Form> fill = f =>
            {
                shown = Ui.Find<TextBox>(f, "txtOrderID").Text + " " + Ui.Find<TextBox>(f, "txtShipTo").Text + " " + Ui.Find<TextBox>(f, "txtPostalCode").Text;
                Ui.Find<TextBox>(f, "txtCity").Text = "Buffalo";
                Ui.Run(f, "btnSave_Click");
            };
            // "No" answers the missing-field message, and the fill callback handles the form that
            // follows.
            using (MsgBoxCloser dialogs = new MsgBoxCloser("No", fill))
            {
                Scan("1-7110", "chkProcess");
                Assert.Equal(2, dialogs.Seen.Count);
                Assert.Contains("'City' is missing for ShipTo.", dialogs.Seen[0]);
            }
            // The form showed the scanned text, the ship-to name and postal code 14201 from the
            // test order.
            Assert.Equal("1-7110 Jane Doe 14201", shown);
            Assert.Equal("Buffalo", UpsOrder.Scalar("SELECT a.City FROM Address a WHERE a.ID = '11111111-0000-0000-0000-000000007110'"));
            // Saving the missing field doesn't resume the export: no tracking rows are written and
            // no stamp is set.
            Assert.Equal("0", UpsOrder.Scalar("SELECT COUNT(*) FROM Tracking t WHERE t.OrdItemsID = '55555555-0000-0000-0000-000000007110'"));
            Assert.Equal("", UpsOrder.Scalar("SELECT o.dtmExported FROM Ord o WHERE o.OrderID = 7110"));
        }

        [Fact]
        public void ProcessLabelsRefusesUnknownAlreadyExportedAndTooHeavyOrders()
        {
            // Pre-stamped, so processing 7111 must stop at the already-exported check.
            UpsOrder.Add(7111, 4, "ST");
            TestDb.Exec("UPDATE Ord o SET o.dtmExported = NOW() WHERE o.OrderID = 7111");
            UpsOrder.Add(7112, 4, "ST");
            // Raises P100 from 5 to 80 per unit for order 7112 only, so its packages are refused
            // for weight.
            TestDb.Exec("UPDATE Product p SET p.Weight = 80 WHERE p.ID = '33333333-0000-0000-0000-000000007112'");
            // Replies in order: "OK" to the unknown order, "No" to reprocessing the exported one,
            // "OK" to the LTL notice.
            using (MsgBoxCloser dialogs = new MsgBoxCloser("OK", "No", "OK"))
            {
                // Order 7199 is never added, so its lookup fails.
                Scan("1-7199", "chkProcess");
                Scan("1-7111", "chkProcess");
                Scan("1-7112", "chkProcess");
                Assert.Equal(3, dialogs.Seen.Count);
                Assert.Contains("There is no order 1-7199", dialogs.Seen[0]);
                Assert.Contains("already exported", dialogs.Seen[1]);
                Assert.Contains("You have to ship it LTL!", dialogs.Seen[2]);
            }
            Assert.Equal("0", UpsOrder.Scalar("SELECT COUNT(*) FROM Tracking t JOIN OrdItems i ON i.ID = t.OrdItemsID JOIN Ord o ON o.ID = i.OrdID WHERE o.OrderID IN (7111, 7112)"));
            // The refused heavy order must not be stamped exported.
            Assert.Equal("", UpsOrder.Scalar("SELECT o.dtmExported FROM Ord o WHERE o.OrderID = 7112"));
        }

        /// <summary>
        /// Opens the scan form as the menu does, ticks the option, scans the text and presses Process.
        /// </summary>
        static void Scan(string scanText, string option)
        {
            frmUPSScan scan = new frmUPSScan();
            scan.Show();
            try
            {
                // The option is ticked before the text is typed and the scan button pressed,
                // matching the order a user follows.
                Ui.Find<CheckBox>(scan, option).Checked = true;
                Ui.Find<TextBox>(scan, "txtID").Text = scanText;
                Ui.Run(scan, "btnScan_Click");
            }
            finally
            {
                // Closing in finally keeps a failed handler from leaving the form open for the
                // next test.
                scan.Close();
            }
        }
    }

    /// <summary>
    /// A test order of business 1 (what the order import would have stored): a ship-to in Buffalo NY
    /// (Jane Doe), an ordering party in London ON, and two lines, 2 × P100 and 1 × P200 (3 packages).
    /// Keys are made from the order number, so each test has its own order.
    /// </summary>
    static class UpsOrder
    {
        public static void Add(int orderId, int delMode, string serviceType)
        {
            // The order number is zero-padded to twelve digits, so 7101 becomes "000000007101" and
            // ends every key for that order.
            string n = orderId.ToString("000000000000");
            // The fourth group, 0000 or 0001, tells apart two rows of the same table for one
            // order.
            string shipTo = "11111111-0000-0000-0000-" + n, opAddress = "11111111-0000-0000-0001-" + n;
            string shipToCust = "22222222-0000-0000-0000-" + n, opCust = "22222222-0000-0000-0001-" + n;
            string p1 = "33333333-0000-0000-0000-" + n, p2 = "33333333-0000-0000-0001-" + n;
            // Tariff ids 901 and 902 are fixed rather than derived from the order number, so all
            // test orders share them.
            TestDb.Exec("INSERT IGNORE INTO Tariff (ID, Name) VALUES (901, '7326.90'), (902, '3926.90')");
            // The ship-to address is the one the missing-data test blanks and the edit test
            // changes.
            TestDb.Exec("INSERT INTO Address (ID, Residential, Address1, Address2, City, Prov, Country, PostalCode, Phone) VALUES ('" + shipTo + "', 1, '12 Elm St', '', 'Buffalo', 'NY', 2, '14201', '7165550123')");
            TestDb.Exec("INSERT INTO Address (ID, Address1, City, Prov, Country, PostalCode, Phone) VALUES ('" + opAddress + "', '9 King St', 'London', 'ON', 1, 'N6A 1A1', '5195550111')");
            TestDb.Exec("INSERT INTO Customer (ID, BusID, CustName, AddID, IRNumber) VALUES ('" + opCust + "', 1, 'Acme Retail', '" + opAddress + "', 'IR123')");
            TestDb.Exec("INSERT INTO Customer (ID, BusID, CustName, AddID) VALUES ('" + shipToCust + "', 1, 'Jane Doe', '" + shipTo + "')");
            // P100 is 12 × 10 × 8 and weighs 5; P200 is 6 × 6 × 6 and weighs 2.
            TestDb.Exec("INSERT INTO Product (ID, BusID, PCode, PName, Description, Tariff, CustomsValue, OriginCountry, Length, Width, Height, Weight) VALUES " +
                "('" + p1 + "', 1, 'P100', 'Widget', 'Steel widget', 901, 25, 1, 12, 10, 8, 5), " +
                "('" + p2 + "', 1, 'P200', 'Gadget', 'Plastic gadget', 902, 10, 1, 6, 6, 6, 2)");
            // ShipVia is 3 for delivery mode 8 and 1 for any other mode.
            TestDb.Exec("INSERT INTO Ord (ID, OrderID, BusID, ShipVia, DelMode, OrderPartyID, ShipToID, PONumber, Amount, Cur, Email, Attention, ServiceType) VALUES " +
                "('44444444-0000-0000-0000-" + n + "', " + orderId + ", 1, " + (delMode == 8 ? 3 : 1) + ", " + delMode + ", '" + opCust + "', '" + shipToCust +
                "', 'PO" + orderId + "', 120, 'USD', 'jane@example.com', 'Jane', '" + serviceType + "')");
            // Two lines: quantity 2 of the first product, sorted first, and quantity 1 of the
            // second.
            TestDb.Exec("INSERT INTO OrdItems (ID, OrdID, Qty, ProdID, Amount, Sort) VALUES " +
                "('55555555-0000-0000-0000-" + n + "', '44444444-0000-0000-0000-" + n + "', 2, '" + p1 + "', 100, 1), " +
                "('55555555-0000-0000-0001-" + n + "', '44444444-0000-0000-0000-" + n + "', 1, '" + p2 + "', 20, 2)");
        }

        public static string Scalar(string sql)
        {
            // Single throws unless the query returns exactly one row.
            return Column(sql).Single();
        }

        public static List<string> Column(string sql)
        {
            List<string> values = new List<string>();
            using (SqlConnection cn = new DBAccess(Program.m_Key).GetConnection())
            using (SqlDataReader rd = new SqlCommand(sql, cn).ExecuteReader())
            {
                while (rd.Read())
                    values.Add(rd[0].ToString());
            }
            return values;
        }
    }
}
