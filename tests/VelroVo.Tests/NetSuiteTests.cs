using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VelroVo.Classes;
using VelroVo.com.netsuite.webservices;
using VelroVo.Forms;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// The NetSuite stand-in that test.sh starts (stubs/NetSuite): its configured login, the
    /// program's settings pointed at it, modal message boxes answered, orders read back.
    /// </summary>
    static class NetSuiteStandIn
    {
        static Dictionary<string, string> s_Conf;

        /// <summary>A value of the stand-in's own config file (account, email, password).</summary>
        public static string Conf(string key)
        {
            if (s_Conf == null)
            {
                string dir = Path.GetDirectoryName(typeof(NetSuiteStandIn).Assembly.Location);
                while (!File.Exists(Path.Combine(dir, "stubs", "NetSuite", "netsuite.conf")))
                    dir = Path.GetDirectoryName(dir);
                s_Conf = File.ReadAllLines(Path.Combine(dir, "stubs", "NetSuite", "netsuite.conf"))
                    .Where(l => l.Contains("=") && !l.StartsWith("#") && !l.StartsWith("customer="))
                    .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
            }
            return s_Conf[key];
        }

        /// <summary>
        /// Points the service address at the stand-in (port VELROVO_NS_PORT, else 18080: the test
        /// run under Mono does not read the program's config file, whose address this is), and
        /// sets the stand-in's login as Connect → Netsuite saves it.
        /// </summary>
        public static void UseStandIn(string password)
        {
            string port = Environment.GetEnvironmentVariable("VELROVO_NS_PORT");
            Properties.Settings.Default["VelroVo_com_netsuite_webservices_NetSuiteService"] = "http://127.0.0.1:" + (string.IsNullOrEmpty(port) ? "18080" : port) + "/services/NetSuitePort_2010_2";
            Properties.Settings.Default.NS_Account = Conf("account");
            Properties.Settings.Default.NS_Email = Conf("email");
            Properties.Settings.Default.NS_Pwd = password;
        }

        /// <summary>
        /// Runs the action while a timer answers every message box (any form opened meanwhile that
        /// is a MessageBox) with the given result; returns the boxes' texts.
        /// </summary>
        public static List<string> AnswerBoxes(DialogResult answer, Action action)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.GetType().Name.Contains("MessageBox"))
                        continue;
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                    f.DialogResult = answer;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>A sales order as the stand-in holds it, read through the program's proxy.</summary>
        public static SalesOrder ReadOrder(string internalId)
        {
            NetSuiteService svc = new NetSuiteService();
            svc.CookieContainer = new System.Net.CookieContainer();
            RecordRef role = new RecordRef();
            role.internalId = "3";
            Passport p = new Passport();
            p.account = Conf("account");
            p.email = Conf("email");
            p.password = Conf("password");
            p.role = role;
            Assert.True(svc.login(p).status.isSuccess);
            RecordRef r = new RecordRef();
            r.internalId = internalId;
            r.type = RecordType.salesOrder;
            r.typeSpecified = true;
            ReadResponse[] resp = svc.getList(new BaseRef[] { r });
            svc.logout();
            Assert.True(resp[0].status.isSuccess);
            return (SalesOrder)resp[0].record;
        }
    }

    [Collection("Settings")]
    public class NetSuiteTests
    {
        /// <summary>
        /// Connect → Netsuite: a wrong password is refused and nothing is saved; the right one is
        /// accepted, Save stores the login, and SyraLioSuite then logs in from the saved settings.
        /// </summary>
        [Fact]
        public void ConnectNetsuiteTestsAndSavesTheLogin()
        {
            NetSuiteStandIn.UseStandIn("stale");
            Properties.Settings.Default.NS_Pwd = "";
            frmNSBuilder frm = new frmNSBuilder();
            frm.Show();
            Ui.Field<TextBox>(frm, "txtAccnt").Text = NetSuiteStandIn.Conf("account");
            Ui.Field<TextBox>(frm, "txtLogon").Text = NetSuiteStandIn.Conf("email");
            Ui.Field<TextBox>(frm, "txtPwd").Text = "wrong password";
            Ui.Field<ComboBox>(frm, "cboRole").SelectedValue = "3";
            Assert.True(Ui.Field<Button>(frm, "btnTest").Visible);

            List<string> shown = NetSuiteStandIn.AnswerBoxes(DialogResult.OK, () => Ui.Run(frm, "btnTest_Click"));
            Assert.Equal(new[] { "The NetSuite Credentials are incorrect!" }, shown);
            // Untested: Save asks first; Cancel keeps the form open and stores nothing.
            shown = NetSuiteStandIn.AnswerBoxes(DialogResult.Cancel, () => Ui.Run(frm, "btnClose_Click"));
            Assert.Single(shown);
            Assert.True(frm.Visible);
            Assert.Equal("", Properties.Settings.Default.NS_Pwd);

            Ui.Field<TextBox>(frm, "txtPwd").Text = NetSuiteStandIn.Conf("password");
            shown = NetSuiteStandIn.AnswerBoxes(DialogResult.OK, () => Ui.Run(frm, "btnTest_Click"));
            Assert.Equal(new[] { "The NetSuite Credentials are correct!" }, shown);
            Ui.Run(frm, "btnClose_Click");
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal(NetSuiteStandIn.Conf("password"), Properties.Settings.Default.NS_Pwd);
            Assert.Equal(NetSuiteStandIn.Conf("account"), Properties.Settings.Default.NS_Account);
            Assert.Equal(NetSuiteStandIn.Conf("email"), Properties.Settings.Default.NS_Email);
            Assert.Equal("3", Properties.Settings.Default.NS_RoleID);

            Assert.True(new SyraLioSuite().IsConnected);
            Properties.Settings.Default.NS_Pwd = "wrong password";
            Assert.False(new SyraLioSuite().IsConnected);
        }

        static DataSet Orders(params string[] billTo)
        {
            DataSet ds = new DataSet("SaleOrders");
            DataTable cust = ds.Tables.Add("Cust"), ord = ds.Tables.Add("Ord");
            foreach (string c in new[] { "BillToName", "ShipToName", "PO", "Address1", "Address2", "City", "Prov", "Country", "Zip", "Phone", "Attention", "Company", "MoveToOut" })
                cust.Columns.Add(c, typeof(string));
            cust.Columns.Add("ID", typeof(int));
            cust.Columns.Add("IsRes", typeof(bool));
            ord.Columns.Add("ID", typeof(int));
            ord.Columns.Add("CustID", typeof(int));
            ord.Columns.Add("Qty", typeof(double));
            ord.Columns.Add("ProdName", typeof(string));
            ord.Columns.Add("ProdNSID", typeof(int));
            ord.Columns.Add("ChrgNSID", typeof(int));
            for (int i = 0; i < billTo.Length; i++)
            {
                cust.Rows.Add(billTo[i], "Ann Lee " + i, "PO-77" + i, "12 Pine St", "Unit 4", "Seattle", "WA", "USA", "98101", "2065550100", "Ann", "Greenleaf", "False", i + 1, false);
                ord.Rows.Add(2 * i + 1, i + 1, 2.0, "BK-1 - Bin black", 501, 601);
                ord.Rows.Add(2 * i + 2, i + 1, 3.0, "CY-1 - Bin cyan", 502, 602);
            }
            return ds;
        }

        /// <summary>
        /// AddPDFSalesOrder: a bill-to customer that exists once gets a sales order with its lines,
        /// status, date, ship address and custom fields; one that does not exist or exists twice
        /// gets none and the error box says why; the list is cleared either way.
        /// </summary>
        [Fact]
        public void PdfSalesOrderNeedsExactlyOneCustomer()
        {
            TestDb.UseStandIn();
            NetSuiteStandIn.UseStandIn(NetSuiteStandIn.Conf("password"));
            SyraLioSuite ns = new SyraLioSuite();
            Assert.True(ns.IsConnected);
            DataSet ds = Orders("Greenleaf Outfitters", "Nobody Known", "Twin Pines");
            TextBox txtErr = new TextBox();
            ListView lv = new ListView();
            lv.Items.Add("row");

            string ids = ns.AddPDFSalesOrder(ref ds, ref txtErr, ref lv);

            Assert.Matches("^[0-9]+, $", ids);
            Assert.Empty(lv.Items);
            string[] errs = txtErr.Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, errs.Length);
            Assert.All(errs, e => Assert.Contains("0 or more than 1 customer records found", e));

            SalesOrder so = NetSuiteStandIn.ReadOrder(ids.TrimEnd(',', ' '));
            Assert.Equal("102", so.entity.internalId);
            Assert.Equal(SalesOrderOrderStatus._pendingFulfillment, so.orderStatus);
            Assert.True(so.orderStatusSpecified && so.tranDateSpecified);
            Assert.Equal("PO-770", so.otherRefNum);
            Assert.Equal("PO-770", ((StringCustomFieldRef)so.customFieldList[0]).value);
            Assert.Equal("Ann Lee 0 C/O Greenleaf", so.transactionShipAddress.shipAddressee);
            Assert.Equal(Country._unitedStates, so.transactionShipAddress.shipCountry);
            Assert.Equal(new[] { "501x2", "601x2", "502x3", "602x3" }, so.itemList.item.Select(i => i.item.internalId + "x" + i.quantity));
        }
    }
}
