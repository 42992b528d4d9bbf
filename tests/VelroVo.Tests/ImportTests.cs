/*
 * Drives the import forms for orders, UPS invoices, UPS tracking numbers and import specs by
 * setting their text boxes and calling their click handlers. It then checks status texts and the
 * rows read back with TestDb.Query. UPSAddressValidator is called against the UPS service
 * addresses set by UseUpsStandIn. The constructor seeds products and their delivery-mode shipping
 * rows before each test. Each form test runs inside a MsgBoxCloser, whose Seen list holds the
 * message boxes raised, and query rows pass through Normal so they compare with plain int and null
 * literals.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VelroVo.Classes;
using VelroVo.Forms;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// Open → Import Orders, Import UPS Inv., Import Tracking Num., Tools → ImpExpSpecs, and the UPS
    /// address validation, against the database through the SQL Server stand-in and the UPS
    /// stand-in. The files imported lie in tests/data/imports.
    /// </summary>
    [Collection("Settings")]
    public class ImportTests
    {
        public ImportTests()
        {
            TestDb.UseStandIn();
            // Products are entered on the product screen; these are the ones the order files name.
            // SV-900 has no shipping info for any delivery mode.
            TestDb.Exec("INSERT IGNORE INTO Product (ID, PCode, BusID, Weight) VALUES " +
                "('11111111-0000-0000-0000-000000000100', 'SV-100', 1, 2.5), ('11111111-0000-0000-0000-000000000200', 'SV-200', 1, 1.0), " +
                "('11111111-0000-0000-0000-000000000900', 'SV-900', 1, 1.0), ('22222222-0000-0000-0000-000000000300', 'GL-300', 2, 4.0)");
            // SV-100, SV-200 and GL-300 get ProdDelMode rows, and GL-300 is the only business 2
            // product.
            TestDb.Exec("INSERT IGNORE INTO ProdDelMode (ProdID, DelMode, Country, PkgSurChg, BillableWt) VALUES " +
                "('11111111-0000-0000-0000-000000000100', 3, 1, 2, 3.0), ('11111111-0000-0000-0000-000000000200', 3, 1, 0, 1.0), " +
                "('22222222-0000-0000-0000-000000000300', 4, 2, 5, 4.0)");
        }

        [Fact]
        public void OrderFileOfTwoBusinessesIsImported()
        {
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (frmImpOrders frm = OpenImportOrders("Orders.csv"))
            {
                Ui.Run(frm, "btnImport_Click");
                Assert.Empty(boxes.Seen);
                // The status counts orders and line items, not quantities: three lines here, while
                // the quantities below sum to 3 and 4.
                Assert.Equal("Imported 2 of 2 Orders with 3 of 3 Total Line Items.", Ui.Find<TextBox>(frm, "txtStatus").Text);
            }
            // Joins each order to its ship-to customer, its ordering customer and its address, and
            // sums its item quantities.
            DataTable dt = TestDb.Query("SELECT o.OrderID, o.BusID, s.CustName AS ShipTo, p.CustName AS OrderedBy, a.City, o.Amount, o.Cur, " +
                "o.DelMode, o.ServiceType, (SELECT SUM(i.Qty) FROM OrdItems i WHERE i.OrdID = o.ID) AS Qty " +
                "FROM Ord o JOIN Customer s ON s.ID = o.ShipToID JOIN Customer p ON p.ID = o.OrderPartyID JOIN Address a ON a.ID = o.AddID " +
                "WHERE o.OrderID IN (5001, 6001) ORDER BY o.OrderID");
            Assert.Equal(2, dt.Rows.Count);
            // Order 5001 is business 1 in CAD, with a ship-to that differs from the ordering
            // party. 6001 is business 2 in USD, where both are the same customer. Decimals pass
            // through Normal unchanged, hence the m literals.
            Assert.Equal(new object[] { 5001, 1, "Lakeview Clinic Annex", "Lakeview Clinic", "Sarnia", 120.50m, "CAD", 4, "ST", 3m },
                Normal(dt.Rows[0].ItemArray));
            Assert.Equal(new object[] { 6001, 2, "Trailhead Supply", "Trailhead Supply", "Detroit", 80.00m, "USD", 4, "ST", 4m },
                Normal(dt.Rows[1].ItemArray));
        }

        [Fact]
        public void UnknownProductOrCountryFailsTheOrderAndTheRestImport()
        {
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (frmImpOrders frm = OpenImportOrders("OrdersFailed.csv"))
            {
                Ui.Run(frm, "btnImport_Click");
                // Only the unknown country raises a box; the other failures go to the import
                // status text.
                Assert.Equal(new[] { "Country Not Found...: Cannot find ZZ in the database!" }, boxes.Seen.ToArray());
                string sImp = Ui.Find<TextBox>(frm, "txtImpStatus").Text;
                Assert.Contains("Order 7001 did not import. Product NOPE-1 is not in the database", sImp);
                Assert.Contains("The database is missing a Product with the Product Code of: SV-900", sImp);
                Assert.Contains("Invalid 'Shipping To', Country specified for order # 7003!", sImp);
                // Of four orders only 7004 imports, with one of four lines. 7001 fails on NOPE-1,
                // 7003 on country ZZ, and 7002 is the order left with the SV-900 failure.
                Assert.Equal("Imported 1 of 4 Orders with 1 of 4 Total Line Items.", Ui.Find<TextBox>(frm, "txtStatus").Text);
            }
            // Order 7002's first line was fine, but the order failed on its second and is left out whole.
            DataTable dt = TestDb.Query("SELECT o.OrderID FROM Ord o WHERE o.OrderID BETWEEN 7001 AND 7004");
            // A single row, 7004, so the failed orders left nothing in Ord.
            Assert.Single(dt.Rows);
            Assert.Equal(7004, Convert.ToInt32(dt.Rows[0][0]));
        }

        [Fact]
        public void ExistingOrderIsReplacedOnlyWithDeleteExisting()
        {
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (frmImpOrders frm = OpenImportOrders("OrdersReplace.csv"))
            {
                CheckBox chkDelExisting = Ui.Find<CheckBox>(frm, "chkDelExisting");
                // The first run replaces any 8001 left by an earlier test, so its key can be
                // recorded.
                chkDelExisting.Checked = true;
                Ui.Run(frm, "btnImport_Click");
                Guid first = OrderKey(8001);

                chkDelExisting.Checked = false;
                Ui.Run(frm, "btnImport_Click");
                // Without the check box the import refuses the existing 8001 and its key stays the
                // same.
                Assert.Contains("with the order number of: 8001, could not be added", Ui.Find<TextBox>(frm, "txtImpStatus").Text);
                Assert.Equal("Imported 0 of 1 Orders with 0 of 1 Total Line Items.", Ui.Find<TextBox>(frm, "txtStatus").Text);
                Assert.Equal(first, OrderKey(8001));

                chkDelExisting.Checked = true;
                Ui.Run(frm, "btnImport_Click");
                Assert.Equal("Imported 1 of 1 Orders with 1 of 1 Total Line Items.", Ui.Find<TextBox>(frm, "txtStatus").Text);
                // With the box checked again the order is deleted and added anew, so its key
                // changes.
                Assert.NotEqual(first, OrderKey(8001));
                Assert.Empty(boxes.Seen);
            }
        }

        [Fact]
        public void TrackingNumbersOfBothLayoutsAreImportedOnce()
        {
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (frmImpUPSTrackingNo frm = new frmImpUPSTrackingNo())
            {
                frm.Show();
                TextBox txtPathTxt = Ui.Find<TextBox>(frm, "txtPathTxt");
                Label lblStatus = Ui.Find<Label>(frm, "lblStatus");
                // WorldShip layout (spec 6): the voided package is left out.
                txtPathTxt.Text = Data("WorldShip.csv");
                Ui.Run(frm, "btnImport_Click");
                Assert.Equal("Finished Importing 2 of 3 records.", lblStatus.Text);
                // Importing the same file again adds none of the three, so records already present
                // are recognised.
                Ui.Run(frm, "btnImport_Click");
                Assert.Equal("Finished Importing 0 of 3 records.", lblStatus.Text);
                // Shipment layout (spec 7, first title SHIPDATE).
                txtPathTxt.Text = Data("Shipments.csv");
                Ui.Run(frm, "btnImport_Click");
                Assert.Equal("Finished Importing 2 of 2 records.", lblStatus.Text);
                Assert.Empty(boxes.Seen);
            }
            // Ordered by TrackingNo, the 1Z888BB rows come before the 1Z999AA rows.
            DataTable dt = TestDb.Query("SELECT t.BusID, t.OrdID, t.ProdCode, t.LeadTrackingNo, t.TrackingNo FROM UPSTrackingNo t " +
                "WHERE t.TrackingNo LIKE '1Z999AA%' OR t.TrackingNo LIKE '1Z888BB%' ORDER BY t.TrackingNo");
            Assert.Equal(4, dt.Rows.Count);
            // Every package of a shipment carries the lead package's number as LeadTrackingNo, and
            // the lead package's own row has both equal. In this layout only the lead row has an
            // order id, and neither row has a product code, while the WorldShip rows below carry
            // both.
            Assert.Equal(new object[] { 64, 7004, null, "1Z888BB20000000044", "1Z888BB20000000044" }, Normal(dt.Rows[0].ItemArray));
            Assert.Equal(new object[] { 64, null, null, "1Z888BB20000000044", "1Z888BB20000000055" }, Normal(dt.Rows[1].ItemArray));
            Assert.Equal(new object[] { 2, 5001, "SV-100", "1Z999AA10000000011", "1Z999AA10000000011" }, Normal(dt.Rows[2].ItemArray));
            Assert.Equal(new object[] { 2, 5001, "SV-200", "1Z999AA10000000011", "1Z999AA10000000022" }, Normal(dt.Rows[3].ItemArray));
        }

        [Fact]
        public void UpsInvoiceFileIsImported()
        {
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (frmImpUPSInv frm = new frmImpUPSInv())
            {
                frm.Show();
                Ui.Find<TextBox>(frm, "txtPathTxt").Text = Data("Invoice.csv");
                Ui.Run(frm, "btnImport_Click");
                Assert.Empty(boxes.Seen);
                Assert.Equal("Finished Importing 3 of 3 records.", Ui.Find<Label>(frm, "lblStatus").Text);
            }
            DataTable dt = TestDb.Query("SELECT v.InvoiceNo, v.InvoiceDate, v.AccountNo, v.TrackingNo, v.Reference, v.ChargeDesc, v.BilledWt, v.NetAmt " +
                "FROM UPSInvoice v WHERE v.InvoiceNo = '0000A1B2C3' ORDER BY v.ID");
            // Three records, read back in insert order by ID. The date and amounts come through as
            // DateTime and decimal.
            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal(new object[] { "0000A1B2C3", new DateTime(2026, 12, 19), "A1B2C3", "1Z999AA10000000011", "5001", "UPS Standard", 4.0m, 18.75m },
                Normal(dt.Rows[0].ItemArray));
            // Compared straight from the row, without Normal, as a decimal.
            Assert.Equal(22.40m, dt.Rows[2]["NetAmt"]);
        }

        [Fact]
        public void SpecIsShownAndItsFieldNamesFetchedFromASampleFile()
        {
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            using (frmImpExpSpecs frm = new frmImpExpSpecs())
            {
                frm.Show();
                DataGridView dgvItems = Ui.Find<DataGridView>(frm, "dgvItems");
                // The form opens on the NetSuite Orders spec, whose field grid has CarrerAcctNo in
                // row 28.
                Assert.Equal("NetSuite Orders", Ui.Find<TextBox>(frm, "txtSpecName").Text);
                Assert.Equal("CarrerAcctNo", dgvItems["FieldName", 28].Value);

                // Choosing spec value 12 reloads the name, start row and field grid.
                Ui.Find<ComboBox>(frm, "cboImpExpSpec").SelectedValue = 12;
                Assert.Equal("UPS Invoice", Ui.Find<TextBox>(frm, "txtSpecName").Text);
                Assert.Equal("0", Ui.Find<TextBox>(frm, "txtStartRow").Text);
                Assert.Equal("ReceiverName", dgvItems["FieldName", 3].Value);

                Ui.Find<TextBox>(frm, "txtFile").Text = Data("Invoice.csv");
                // Fetch reads the sample file's header into ImportFieldName by position: Invoice
                // Date first and Net Amount ninth. It also lists the headers comma-separated in
                // txtMsg.
                Ui.Run(frm, "bttnFetch_Click");
                Assert.Equal("Invoice Date", dgvItems["ImportFieldName", 0].Value);
                Assert.Equal("Net Amount", dgvItems["ImportFieldName", 8].Value);
                Assert.StartsWith("Invoice Date, Invoice Number, Account Number,", Ui.Find<TextBox>(frm, "txtMsg").Text);
                Assert.Empty(boxes.Seen);
            }
        }

        [Fact]
        public void AddressIsValidatedByTheUpsService()
        {
            // The service addresses must be set before Validate is called.
            UseUpsStandIn();
            UPSValidationResponse ok = new UPSAddressValidator(AddressValidationType.Regular, "US", "Detroit", "MI", "48226").Validate();
            Assert.True(ok.Success);
            Assert.Null(ok.Message);

            UPSValidationResponse bad = new UPSAddressValidator(AddressValidationType.Regular, "US", "Springfield", "ZZ", "99999").Validate();
            Assert.False(bad.Success);
            // A failed regular check reports its reason in Message.
            Assert.Contains("No address candidates", bad.Message);
        }

        [Fact]
        public void StreetLevelCheckPassesOnlyWithoutCandidateAddresses()
        {
            UseUpsStandIn();
            Assert.True(new UPSAddressValidator(AddressValidationType.StreetLevel, "CA", "Sarnia", "ON", "N7T 7H5", "200 Front St N").Validate().Success);

            // A city/postal code pair that does not belong together comes back with candidates.
            UPSValidationResponse ambiguous = new UPSAddressValidator(AddressValidationType.StreetLevel, "CA", "Toronto", "ON", "N7T 7H5", "200 Front St N").Validate();
            // Candidates make the street-level check fail, yet Message stays null.
            Assert.False(ambiguous.Success);
            Assert.Null(ambiguous.Message);
        }

        #region helpers
        /// <summary>Opens Import Orders as the menu does, with the file at the site's "UPS Import" path.</summary>
        private static frmImpOrders OpenImportOrders(string file)
        {
            // Each test copies its own data to this one fixed name, overwriting the previous
            // test's file because the third argument is true.
            string sImpPath = Path.Combine(TestDb.FilesRoot, "Import", "Orders.csv");
            Directory.CreateDirectory(Path.GetDirectoryName(sImpPath));
            File.Copy(Data(file), sImpPath, true);
            frmImpOrders frm = new frmImpOrders();
            frm.Show();
            return frm;
        }

        private static void UseUpsStandIn()
        {
            // Under the test runner Mono reads no user-setting values from the config file, so the
            // UPS addresses are set here as app.config sets them (the port moved by VELROVO_UPS_PORT).
            string port = Environment.GetEnvironmentVariable("VELROVO_UPS_PORT") ?? "18081";
            Properties.Settings.Default.UPSAVProductionUrl = "http://127.0.0.1:" + port + "/ups.app/xml/AV";
            Properties.Settings.Default.UPSXAVProductionUrl = "http://127.0.0.1:" + port + "/ups.app/xml/XAV";
        }

        private static string Data(string name)
        {
            // Four directories up from the test assembly's base directory, then data/imports.
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "data", "imports", name));
        }

        private static Guid OrderKey(int orderId)
        {
            // Assert.Single fails the test if the order is missing or stored twice. The returned
            // Guid is the row's ID, which changes when the order is deleted and added again.
            DataTable dt = TestDb.Query("SELECT o.ID FROM Ord o WHERE o.OrderID = " + orderId);
            Assert.Single(dt.Rows);
            return (Guid)dt.Rows[0][0];
        }

        /// <summary>DBNull as null, whole numbers as int.</summary>
        private static object[] Normal(object[] values)
        {
            // Changes the given array in place and returns it. Assert.Equal compares boxed values
            // with Equals, where long 5001 is not equal to int 5001, so long, short and byte
            // become int, and DBNull becomes null to match null literals. Decimal, string, Guid
            // and DateTime pass through unchanged.
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] == DBNull.Value)
                    values[i] = null;
                else if (values[i] is long || values[i] is short || values[i] is byte)
                    values[i] = Convert.ToInt32(values[i]);
            }
            return values;
        }
        #endregion
    }
}
