/*
 * Drives frmEmailOrders through its own click and selection handlers to check that order e-mails
 * and order PDFs end up as sales orders. The constructor seeds a charge code, products, alternate
 * part names and customers before every test. Each test then sets the shared settings and
 * Program.BusID, opens the form with Open and fills its folders (Fresh, PdfFolders). It runs read,
 * check, edit and upload in that order, asserting on list view columns, the log text box, files
 * moved between folders, and orders read back through NetSuiteStandIn.ReadOrder. The PDF tests
 * write their input with WritePdf, one text line per string.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using VelroVo.Classes;
using VelroVo.com.netsuite.webservices;
using VelroVo.Forms;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// frmEmailOrders: order mails from the Outlook stand-in's mailbox and PDF order documents
    /// from a folder, checked against the database and uploaded as sales orders to the NetSuite
    /// stand-in. The mails lie in tests/data/email; the PDFs are built here with PdfPig.
    /// </summary>
    [Collection("Settings")]
    public class EmailOrdersTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this seeding runs before every test, and
        /// INSERT IGNORE lets it run again over rows left by earlier tests without duplicate-key
        /// failures. Both classes sit in the "Settings" collection, so their tests do not run side
        /// by side while they change Properties.Settings.Default and the static Program.BusID.
        /// </summary>
        public EmailOrdersTests()
        {
            TestDb.UseStandIn();
            NetSuiteStandIn.UseStandIn(NetSuiteStandIn.Conf("password"));
            // Products as the product screen enters them: EM-100..EM-300 in business 1; EM-100..
            // EM-400 with their NetSuite ids in business 2; the PDF part numbers on business 2's.
            TestDb.Exec("INSERT IGNORE INTO NSChargeCode (NSCodeID, ChrgCode, Description) VALUES (9601, '601', 'Handling')");
            // In business 2, EM-200 has no NS_ID and EM-300 no ChargeCodeID, while EM-100 and
            // EM-400 have both. Charge code 9601 has ChrgCode '601', which shows up as the 601
            // line after each product on the uploaded orders.
            TestDb.Exec("INSERT IGNORE INTO Product (ID, BusID, PCode, PName, NS_ID, ChargeCodeID) VALUES " +
                "('33333333-0000-0000-0000-000000000101', 1, 'EM-100', 'Garden bin', NULL, NULL), " +
                "('33333333-0000-0000-0000-000000000102', 1, 'EM-200', 'Garden bin', NULL, NULL), " +
                "('33333333-0000-0000-0000-000000000103', 1, 'EM-300', 'Garden bin', NULL, NULL), " +
                "('33333333-0000-0000-0000-000000000201', 2, 'EM-100', 'Garden bin black', 501, 9601), " +
                "('33333333-0000-0000-0000-000000000202', 2, 'EM-200', 'Garden bin clay', NULL, 9601), " +
                "('33333333-0000-0000-0000-000000000203', 2, 'EM-300', 'Garden bin white', 503, NULL), " +
                "('33333333-0000-0000-0000-000000000204', 2, 'EM-400', 'Garden bin large', 504, 9601)");
            // Maps a PDF part number and colour to a product: GB-10 with BK to EM-100 (NS id 501),
            // and GB-20 with CY to EM-400 (504). The PDF tests expect exactly these ids, and part
            // XY-99 or colour XX matches neither row.
            TestDb.Exec("INSERT IGNORE INTO ProdAltName (ID, ProdID, PartNum, PartDesc, Colour, NS_ID, ChrgCode) VALUES " +
                "('44444444-0000-0000-0000-000000000001', '33333333-0000-0000-0000-000000000201', 'GB-10', 'Bin', 'BK', 501, 9601), " +
                "('44444444-0000-0000-0000-000000000002', '33333333-0000-0000-0000-000000000204', 'GB-20', 'Bin', 'CY', 504, 9601)");
            TestDb.Exec("INSERT IGNORE INTO Address (ID, City) VALUES ('55555555-0000-0000-0000-000000000001', 'Seattle')");
            // Greenleaf Outfitters gets the Seattle address, which is why the PDF company combo
            // reads "Greenleaf Outfitters, Seattle". Solvano Supply has no address, and its code
            // SOLV-01 appears on the first mail row.
            TestDb.Exec("INSERT IGNORE INTO Customer (ID, BusID, CustName, AddID, CustCode) VALUES " +
                "('66666666-0000-0000-0000-000000000001', 1, 'Solvano Supply', NULL, 'SOLV-01'), " +
                "('66666666-0000-0000-0000-000000000002', 2, 'Greenleaf Outfitters', '55555555-0000-0000-0000-000000000001', 'GREEN-01')");
        }

        /// <summary>
        /// Deletes the folder with everything in it and recreates it, so a test starts from an
        /// empty folder whatever an earlier run left there. Returns the same path so it can be used
        /// inline.
        /// </summary>
        private static string Fresh(string dir)
        {
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The form as the main window opens it, shown (Load runs), on the given tab.</summary>
        private static frmEmailOrders Open(int tab)
        {
            frmEmailOrders frm = new frmEmailOrders();
            frm.Show();
            // The tab is chosen after Show, and DoEvents lets the form handle the messages queued
            // by showing and switching tabs before the test calls its handlers.
            Ui.Field<TabControl>(frm, "tabOrders").SelectedIndex = tab;
            Application.DoEvents();
            return frm;
        }

        /// <summary>
        /// The e-mail tab: two order mails read into seven rows, each legend colour once after the
        /// check; a row edited, two deleted; the upload makes one sales order per mail in the
        /// NetSuite stand-in and moves both mails to the Out folder.
        /// </summary>
        [Fact]
        public void OrderMailsBecomeSalesOrders()
        {
            // The mailbox is a folder tree under TestDb.FilesRoot, and its in and out folder names
            // match dfFldrIn and dfFldrOut set below.
            string box = Path.Combine(TestDb.FilesRoot, "Outlook", "Orders");
            string inDir = Fresh(Path.Combine(box, "NetixchangeIn")), outDir = Fresh(Path.Combine(box, "NetixchangeOut"));
            // Four directories up from the test assembly's base directory, then data/email.
            string data = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "data", "email"));
            foreach (string f in Directory.GetFiles(data, "*.eml"))
                File.Copy(f, Path.Combine(inDir, Path.GetFileName(f)));
            Properties.Settings.Default.dfNameSpaceIdx = 0;
            Properties.Settings.Default.dfFldrIn = "NetixchangeIn";
            Properties.Settings.Default.dfFldrOut = "NetixchangeOut";
            // Program.BusID is static and outlives a test, so each test sets it again.
            Program.BusID = 2;
            frmEmailOrders frm = Open(0);
            ListView lv = Ui.Field<ListView>(frm, "lvOrders");
            Ui.Field<ComboBox>(frm, "cboBus").SelectedValue = 1;
            // The in-folder combo shows dfFldrIn, which confirms the setting reached the form when
            // it opened.
            Assert.Equal("NetixchangeIn", Ui.Field<ComboBox>(frm, "cboFolderIn").Text);

            // Two mails give seven rows. Column 9 is the product code and column 1 the orderer,
            // and ZZ-9 matches no product. Column 17 of the last row starts with its order text.
            Ui.Run(frm, "bttnReadMail_Click");
            Assert.Equal(7, lv.Items.Count);
            Assert.Equal(new[] { "EM-100", "EM-400", "EM-100", "EM-400", "EM-200", "EM-300", "ZZ-9" }, lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[9].Text));
            Assert.Equal(new[] { "Ann Lee", "Ann Lee", "Bob Ray" }, lv.Items.Cast<ListViewItem>().Take(3).Select(i => i.SubItems[1].Text));
            Assert.StartsWith("Order 5002|", lv.Items[6].SubItems[17].Text);

            // After the check, row i must have the back colour of legend label i-1, with row 0
            // left white. A Distinct count of 7 proves all seven colours differ, so no two rows
            // share a state.
            Ui.Run(frm, "bttnTestData_Click");
            string[] legend = { "lblProdErr", "lblCityErr", "lblCityProdErr", "lblNSIdErr", "lblChrgNSIdErr", "lblNoNSIdsErr" };
            Color[] expected = new[] { Color.White }.Concat(legend.Select(l => Ui.Field<Label>(frm, l).BackColor)).ToArray();
            Assert.Equal(expected, lv.Items.Cast<ListViewItem>().Select(i => i.BackColor).ToArray());
            Assert.Equal(7, expected.Distinct().Count());
            // Looked-up columns: row 0 gets SOLV-01 in column 15. Row 2, Bob Ray's EM-100, gets
            // city Portland (16), state OR (20), NetSuite id 501 (18) and charge code 601 (19)
            // from the seeded product and charge code.
            Assert.Equal(new[] { "SOLV-01", "Portland", "OR", "501", "601" }, new[] { lv.Items[0].SubItems[15].Text, lv.Items[2].SubItems[16].Text, lv.Items[2].SubItems[20].Text, lv.Items[2].SubItems[18].Text, lv.Items[2].SubItems[19].Text });

            // Edit: the unknown product becomes EM-100; the rows without NetSuite ids go.
            lv.Items[6].Selected = true;
            // The selection handler is invoked explicitly to load the selected row into the edit
            // fields before txtSKU is changed.
            Ui.Run(frm, "lvOrders_SelectedIndexChanged");
            Ui.Field<TextBox>(frm, "txtSKU").Text = "EM-100";
            Ui.Run(frm, "bttnSaveRecord_Click");
            // Row 6 is unselected first so the delete takes only rows 4 and 5 (EM-200 and EM-300).
            // The edited row then moves up to index 4, which is why the list ends with EM-100.
            lv.Items[6].Selected = false;
            lv.Items[4].Selected = true;
            lv.Items[5].Selected = true;
            Ui.Run(frm, "bttnDelete_Click");
            Ui.Run(frm, "bttnTestData_Click");
            Assert.Equal(new[] { "EM-100", "EM-400", "EM-100", "EM-400", "EM-100" }, lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[9].Text));

            Ui.Run(frm, "bttnUpload_Click");
            string log = Ui.Field<TextBox>(frm, "txtErr").Text;
            // The log writes each new id followed by ", ", the last one too, so the pattern allows
            // exactly two ids, one per mail. After the upload the list is empty and both .eml
            // files have moved from the in folder to the out folder.
            Assert.Matches("^Successful Sales Record IDs: [0-9]+, [0-9]+, $", log);
            Assert.Empty(lv.Items);
            Assert.Empty(Directory.GetFiles(inDir));
            Assert.Equal(2, Directory.GetFiles(outDir).Length);
            // For a log "Successful Sales Record IDs: 12, 13, " the text after the colon is " 12,
            // 13, ", and splitting on commas and spaces with empty entries dropped gives ["12",
            // "13"].
            string[] ids = log.Substring(log.IndexOf(':') + 1).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            SalesOrder ann = NetSuiteStandIn.ReadOrder(ids[0]), bob = NetSuiteStandIn.ReadOrder(ids[1]);
            Assert.Equal("101", ann.entity.internalId);
            Assert.Equal("PO-5001", ann.otherRefNum);
            // Each product line is followed by a 601 line with the same quantity, for example
            // 501x2 then 601x2.
            Assert.Equal(new[] { "501x2", "601x2", "504x1", "601x1", "578x3" }, ann.itemList.item.Select(i => i.item.internalId + "x" + i.quantity));
            Assert.Equal("Bob Ray C/O Ray Gardens", bob.transactionShipAddress.shipAddressee);
            // 501x3 and its 601x3 come from the row edited from ZZ-9 to EM-100.
            Assert.Equal(new[] { "501x1", "601x1", "504x1", "601x1", "501x3", "601x3", "578x5" }, bob.itemList.item.Select(i => i.item.internalId + "x" + i.quantity));
            frm.Close();
        }

        /// <summary>A one-page PDF with these lines, top to bottom.</summary>
        private static void WritePdf(string path, params string[] lines)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            for (int i = 0; i < lines.Length; i++)
                page.AddText(lines[i], 9, new PdfPoint(40, 800 - i * 12), font);
            File.WriteAllBytes(path, builder.Build());
        }

        /// <summary>
        /// Creates empty In, Out and Err folders under FilesRoot/PDFs and types their paths into
        /// the form's three folder boxes. Returns them in that order: dirs[0] is input, dirs[1]
        /// processed, dirs[2] errors.
        /// </summary>
        private static string[] PdfFolders(frmEmailOrders frm)
        {
            string root = Path.Combine(TestDb.FilesRoot, "PDFs");
            string[] dirs = { Fresh(Path.Combine(root, "In")), Fresh(Path.Combine(root, "Out")), Fresh(Path.Combine(root, "Err")) };
            Ui.Field<TextBox>(frm, "txtPDFIn").Text = dirs[0];
            Ui.Field<TextBox>(frm, "txtPDFOut").Text = dirs[1];
            Ui.Field<TextBox>(frm, "txtPDFErrFldr").Text = dirs[2];
            return dirs;
        }

        /// <summary>
        /// The PDF tab: one PDF of four orders, two of each layout (a return order whose products
        /// come before its number and date, and an order whose product lines come first), read,
        /// checked and uploaded: four sales orders in the NetSuite stand-in, the PDF in the
        /// processed folder.
        /// </summary>
        [Fact]
        public void PdfOrdersBecomeSalesOrders()
        {
            Program.BusID = 2;
            // PDF_Co holds Greenleaf Outfitters' customer id, so the PDF tab opens with that
            // company chosen, shown as name and address city.
            Properties.Settings.Default.PDF_Co = new Guid("66666666-0000-0000-0000-000000000002");
            frmEmailOrders frm = Open(1);
            Assert.Equal("Greenleaf Outfitters, Seattle", Ui.Field<ComboBox>(frm, "cboPCo").Text);
            string[] dirs = PdfFolders(frm);
            // Dana Fox's city line comes before her street line, and Finn Hale's order has "1 OF
            // 1" in place of "PO #" and no note line.
            WritePdf(Path.Combine(dirs[0], "orders.pdf"),
                "Order #", "2 GB-10 (BK)", "R-7001", "2026-12-02", "Return", "Ship To", "PO #", "Carl Diaz", "9 Oak Rd", "SEATTLE WA 98101", "Leave at door", "1",
                "Order #", "3 GB-20 (CY)", "R-7002", "2026-12-02", "Return", "Ship To", "PO #", "Dana Fox", "PORTLAND OR 97201", "55 Elm Ave", "1",
                "Order #", "2 Garden Bin GB-10 BK", "1 Garden Bin GB-20 CY", "7003", "2026-12-03", "Created by web", "Ship To", "PO #", "Eve Gray", "7 Bay St", "CHICAGO IL 60601", "Side gate", "1",
                "Order #", "1 Garden Bin GB-20 CY", "7004", "2026-12-03", "Created by web", "Ship To", "1 OF 1", "Finn Hale", "10 Main St", "NEW YORK NY 10001", "1");

            // Runs the read with DialogResult.OK as the answer to message boxes. An empty returned
            // list shows that none appeared.
            List<string> boxes = NetSuiteStandIn.AnswerBoxes(DialogResult.OK, () => Ui.Run(frm, "bttnPDRRead_Click"));
            Assert.Empty(boxes);
            ListView lv = Ui.Field<ListView>(frm, "lvPOrders");
            // Columns 1, 2, 4, 5, 6, 8, 9, 11, 17, 18 and 19 are joined with "|": name, street,
            // city, state, postal code, quantity, product code, order number, note, NetSuite id
            // and charge code. Eve Gray's two product lines make two rows of order 7003. Dana's
            // street is still 55 Elm Ave, her note column holds her product line, and Finn's note
            // is empty.
            Assert.Equal(new[] { "Carl Diaz|9 Oak Rd|SEATTLE|WA|98101|2|EM-100|R-7001|Leave at door|501|601",
                "Dana Fox|55 Elm Ave|PORTLAND|OR|97201|3|EM-400|R-7002|3 GB-20 CY|504|601",
                "Eve Gray|7 Bay St|CHICAGO|IL|60601|2|EM-100|7003|Side gate|501|601",
                "Eve Gray|7 Bay St|CHICAGO|IL|60601|1|EM-400|7003|Side gate|504|601",
                "Finn Hale|10 Main St|NEW YORK|NY|10001|1|EM-400|7004||504|601" },
                lv.Items.Cast<ListViewItem>().Select(i => string.Join("|", new[] { 1, 2, 4, 5, 6, 8, 9, 11, 17, 18, 19 }.Select(c => i.SubItems[c].Text))));
            Assert.Equal(Color.White, lv.Items[0].BackColor);
            // nudOrd counts orders, four, not the five rows.
            Assert.Equal(4, (int)Ui.Field<NumericUpDown>(frm, "nudOrd").Value);
            // After the read the PDF has moved from In to Out, and nothing went to Err.
            Assert.Equal(new[] { "orders.pdf" }, Directory.GetFiles(dirs[1]).Select(Path.GetFileName));
            Assert.Empty(Directory.GetFiles(dirs[0]));
            Assert.Empty(Directory.GetFiles(dirs[2]));

            Ui.Run(frm, "bttnPUpload_Click");
            string log = Ui.Field<TextBox>(frm, "txtPDFErr").Text;
            // Four ids, each followed by ", ".
            Assert.Matches("^Successful Sales Record IDs: ([0-9]+, ){4}$", log);
            Assert.Empty(lv.Items);
            string[] ids = log.Substring(log.IndexOf(':') + 1).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // ids[2] is the third order, Eve Gray's 7003, as otherRefNum confirms.
            SalesOrder eve = NetSuiteStandIn.ReadOrder(ids[2]);
            Assert.Equal("102", eve.entity.internalId);
            Assert.Equal("7003", eve.otherRefNum);
            Assert.Equal("Side gate", eve.transactionShipAddress.shipAttention);
            // Eve's two rows give the same product-then-601 pairing as the mail orders.
            Assert.Equal(new[] { "501x2", "601x2", "504x1", "601x1" }, eve.itemList.item.Select(i => i.item.internalId + "x" + i.quantity));
            frm.Close();
        }

        /// <summary>
        /// Orders that cannot be read go to the error folder and the others are still listed: a
        /// colour that cannot be read opens frmPDFFix with the problem and Ignore skips the order;
        /// a return order naming no known part and an order that ends at its date (once an endless
        /// search) are filed too.
        /// </summary>
        [Fact]
        public void UnreadablePdfOrdersGoToTheErrorFolder()
        {
            Program.BusID = 2;
            frmEmailOrders frm = Open(1);
            string[] dirs = PdfFolders(frm);
            // R-8001 has colour XX, which no alternate name matches; R-8002 is valid; R-8003 names
            // part XY-99; 8004 stops right after its date.
            WritePdf(Path.Combine(dirs[0], "colour.pdf"),
                "Order #", "2 GB-10 (XX)", "R-8001", "2026-12-04", "Return", "Ship To", "PO #", "Gil Hart", "9 Oak Rd", "SEATTLE WA 98101", "1",
                "Order #", "1 GB-20 (CY)", "R-8002", "2026-12-04", "Return", "Ship To", "PO #", "Hal Ives", "9 Oak Rd", "SEATTLE WA 98101", "1",
                "Order #", "2 XY-99 (BK)", "R-8003", "2026-12-04", "Return", "Ship To", "PO #", "Ida Jay", "9 Oak Rd", "SEATTLE WA 98101", "1",
                "Order #", "1 Garden Bin GB-20 CY", "8004", "2026-12-04");
            // shown stays null unless frmPDFFix appears, so the assertion below also proves the
            // dialog opened.
            string shown = null;
            // A Windows Forms timer ticks on the UI thread, so it keeps running while the read
            // waits on frmPDFFix and can answer it. Every 100 ms it checks for open frmPDFFix
            // dialogs.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // The open forms are copied with ToArray because closing a dialog changes
                // Application.OpenForms during the loop. Setting DialogResult to Ignore closes the
                // dialog with that result.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is frmPDFFix).ToArray())
                {
                    // Records the order number and error text. If several dialogs opened, only the
                    // last one is kept.
                    shown = Ui.Field<TextBox>(f, "txtOrderNo").Text + ": " + Ui.Field<TextBox>(f, "txtErrors").Text.Trim();
                    f.DialogResult = DialogResult.Ignore;
                }
            };
            timer.Start();
            Ui.Run(frm, "bttnPDRRead_Click");
            // Stopped once the read returns, so the timer cannot touch dialogs in later tests.
            timer.Stop();

            Assert.Equal("R-8001: Cannot determine product colour.", shown);
            // Each failed or skipped order becomes PO_<order number>.txt in Err: the ignored
            // R-8001, R-8003 with no part match, and 8004. R-8002 is not among them. The names are
            // sorted because GetFiles promises no order.
            Assert.Equal(new[] { "PO_8004.txt", "PO_R-8001.txt", "PO_R-8003.txt" }, Directory.GetFiles(dirs[2]).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Contains("Gil Hart", File.ReadAllText(Path.Combine(dirs[2], "PO_R-8001.txt")));
            Assert.StartsWith("Error Occured.\r\nProduct match not found in Alternate Product Name table.", File.ReadAllText(Path.Combine(dirs[2], "PO_R-8003.txt")));
            // The PDF still goes to Out although three of its orders failed, and only Hal Ives's
            // order reaches the list.
            Assert.Equal(new[] { "colour.pdf" }, Directory.GetFiles(dirs[1]).Select(Path.GetFileName));
            ListView lv = Ui.Field<ListView>(frm, "lvPOrders");
            Assert.Equal(new[] { "Hal Ives" }, lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Assert.Contains("Return record skipped by user!", Ui.Field<TextBox>(frm, "txtPDFErr").Text);
            frm.Close();
        }
    }
}
