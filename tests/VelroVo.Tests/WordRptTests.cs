using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using VelroVo.Classes;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// Test data of the delivery-note and report tests (orders as the import leaves them), SQL text
    /// run through the SQL Server stand-in, and reflection helpers to reach a form's controls and
    /// handlers.
    /// </summary>
    static class OrderData
    {
        /// <summary>
        /// An order of a business, shipping to shipTo, with lines 1..lines: line i is part P(no)-i,
        /// "Part i", quantity i at 2.50 x i each. exported: already shipped (ready for the AR export).
        /// </summary>
        public static void AddOrder(int busID, int orderNo, string shipTo, int lines, bool exported = false)
        {
            Guid a = Guid.NewGuid(), c = Guid.NewGuid(), o = Guid.NewGuid();
            TestDb.Scalar(string.Format("INSERT INTO Address (ID, Address1, City, Prov, PostalCode, Country) VALUES ('{0}', '45 Harbor Rd', 'Port Huron', 'MI', '48060', 2)", a));
            TestDb.Scalar(string.Format("INSERT INTO Customer (ID, BusID, CustName, AddID) VALUES ('{0}', {1}, '{2}', '{3}')", c, busID, shipTo, a));
            TestDb.Scalar(string.Format("INSERT INTO Ord (ID, OrderID, BusID, AddID, ShipToID, PONumber, Cur, ShipDate, dtmExported) VALUES ('{0}', {1}, {2}, '{3}', '{4}', 'PO-{1}', 'USD', NOW(), {5})",
                o, orderNo, busID, a, c, exported ? "NOW()" : "NULL"));
            for (int i = 1; i <= lines; i++)
            {
                Guid p = Guid.NewGuid();
                TestDb.Scalar(string.Format("INSERT INTO Product (ID, BusID, PCode, PName) VALUES ('{0}', {1}, 'P{2}-{3}', 'Part {3}')", p, busID, orderNo, i));
                TestDb.Scalar(string.Format("INSERT INTO OrdItems (ID, OrdID, Qty, ProdID, Amount, Sort) VALUES ('{0}', '{1}', {2}, '{3}', {4}, {2})",
                    Guid.NewGuid(), o, i, p, (2.5m * i).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// The folder beside the program where the Word templates lie and the printed documents go.
        /// </summary>
        public static string ReportsDir
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); }
        }

        /// <summary>
        /// Runs an action and returns the texts of the Word documents it wrote, oldest first.
        /// </summary>
        public static string[] Printed(Action print)
        {
            string[] before = Directory.GetFiles(ReportsDir, "*.txt");
            print();
            return Directory.GetFiles(ReportsDir, "*.txt").Except(before).OrderBy(f => File.GetLastWriteTimeUtc(f)).Select(f => File.ReadAllText(f)).ToArray();
        }
    }

    /// <summary>
    /// The Word reports as frmUPSScan and frmDelNote call them: new WordRpt(name, ref hwnd, ref page,
    /// ref {order, business}) fills the template from the report procedure and shows the document,
    /// which the Word stand-in writes out as text beside the template.
    /// </summary>
    [Collection("Settings")]
    public class WordRptTests
    {
        public WordRptTests()
        {
            TestDb.UseStandIn();
        }

        private static string[] Print(string report, params string[] values)
        {
            return OrderData.Printed(delegate
            {
                int hwnd = 0, page = 1;
                new WordRpt(report, ref hwnd, ref page, ref values);
            });
        }

        [Fact]
        public void CommercialInvoiceRunsOverTwoPagesWithTheLineValuesWorkedOut()
        {
            OrderData.AddOrder(1, 7201, "Lakeside Marine Supply", 12);

            string[] docs;
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            {
                docs = Print("Commercial Invoice", "7201", "1");
                Assert.Empty(boxes.Seen);
            }

            Assert.Single(docs);
            string doc = docs[0];
            Assert.Contains("Order: 7201   PO: PO-7201", doc);
            Assert.Contains("Exporter: Solvano | Consignee: Lakeside Marine Supply", doc);
            Assert.Contains("Total value (USD): 1,625.00", doc);
            // Ten lines on page 1, the 11th and 12th on page 2, each line's value a formula of its
            // own page's table (quantity x unit value).
            string[] pages = doc.Split('\f');
            Assert.Equal(2, pages.Length);
            Assert.Contains("Page # 1", pages[0]);
            Assert.Contains("| 3 | P7201-3 | Part 3 | 7.50 | 22.5 |", pages[0]);
            Assert.Contains("| 10 | P7201-10 | Part 10 | 25.00 | 250 |", pages[0]);
            Assert.DoesNotContain("P7201-11", pages[0]);
            Assert.Contains("Page # 2", pages[1]);
            Assert.Contains("| 11 | P7201-11 | Part 11 | 27.50 | 302.5 |", pages[1]);
            Assert.Contains("| 12 | P7201-12 | Part 12 | 30.00 | 360 |", pages[1]);
        }

        [Fact]
        public void PackingListListsTheOrderLines()
        {
            OrderData.AddOrder(2, 7202, "Northshore Outfitters", 2);

            string[] docs;
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            {
                docs = Print("Packing List", "7202", "2");
                Assert.Empty(boxes.Seen);
            }

            Assert.Single(docs);
            Assert.Contains("Shipped by: Greenleaf Outfitters | Ship to: Northshore Outfitters, Attn , 45 Harbor Rd , Port Huron MI 48060, United States", docs[0]);
            Assert.Contains("| 1 | P7202-1 | Part 1 |", docs[0]);
            Assert.Contains("| 2 | P7202-2 | Part 2 |", docs[0]);
            Assert.Contains("Total quantity: 3", docs[0]);
        }

        [Fact]
        public void ReportOfAnOrderNotInTheDatabaseIsCancelledWithoutADocument()
        {
            string[] docs;
            using (MsgBoxCloser boxes = new MsgBoxCloser())
            {
                // Order 7203 belongs to business 1, not 2.
                OrderData.AddOrder(1, 7203, "Lakeside Marine Supply", 1);
                docs = Print("Packing List", "7203", "2");
                Assert.Equal(new[] { "Report Cancelled...: No records were returned for currently selected report." }, boxes.Seen);
            }
            Assert.Empty(docs);
        }
    }
}
