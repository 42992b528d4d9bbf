/*
 * Drives frmProd through its own controls and handlers as a user would, then checks the rows it
 * leaves in the database and the state of its lists, toolbars and grids. Each test writes its
 * starting rows with SQL through NewProduct and the other helpers, then opens a fresh form with
 * Open. It acts through Click, Select, Tab and Call, each of which pumps the message loop so Load
 * and the handlers finish before the next step. A Dialogs timer made per test answers or records
 * each modal dialog, and most tests end by asserting that none was seen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VelroVo.Classes;
using VelroVo.Forms;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// frmProd's jobs through its own handlers against the database behind the SQL Server
    /// stand-in: products, kits, items, assemblies, prices, alternate names, charge codes and the
    /// Excel export.
    /// </summary>
    [Collection("Settings")]
    public class ProdTests : IDisposable
    {
        /// <summary>
        /// Created in the constructor and disposed last, so its timer covers every form a test
        /// opens.
        /// </summary>
        private readonly Dialogs m_Dialogs;

        public ProdTests()
        {
            TestDb.UseStandIn();
            // NewProduct's rows default to business 1 too, so they match the business the form
            // starts with.
            Program.BusID = 1;
            m_Dialogs = new Dialogs();
        }

        public void Dispose()
        {
            // Only the form from the latest Open is disposed; a form its test already closed and
            // disposed is skipped.
            if (m_Open != null && !m_Open.IsDisposed)
                m_Open.Dispose();
            m_Dialogs.Dispose();
        }

        // ---- jobs ---------------------------------------------------------------------------

        [Fact]
        public void NewProductIsSavedAndSelected()
        {
            frmProd f = Open();
            Click(f, "tsbNew");
            string code = Code();
            Ctl<TextBox>(f, "txtPCode").Text = code;
            Ctl<TextBox>(f, "txtPName").Text = "Cotton shirt";
            Ctl<TextBox>(f, "txtPDesc").Text = "Short sleeve";
            Ctl<ComboBox>(f, "cboProdType").SelectedValue = 1;
            Ctl<ComboBox>(f, "cboTariff").SelectedValue = 1;
            Ctl<ComboBox>(f, "cboCtryOfOrigin").SelectedValue = 1;
            Ctl<TextBox>(f, "txtCustomsVal").Text = "12.50";
            Ctl<NumericUpDown>(f, "updWeight").Value = 3;
            Ctl<NumericUpDown>(f, "updLength").Value = 30;
            Click(f, "tsbSave");

            // PCode is a fresh random code, so exactly one row matches and Row's single-row check
            // holds.
            DataRow row = Row("SELECT ID, PName, ItemType, Weight, Length, CustomsValue, PD_ID FROM Product WHERE PCode = '" + code + "'");
            Assert.Equal("Cotton shirt", row["PName"]);
            // The new product is stored with ItemType 2, the value the other tests also give plain
            // products.
            Assert.Equal(2, Convert.ToInt32(row["ItemType"]));
            Assert.Equal(3, Convert.ToInt32(row["Weight"]));
            Assert.Equal(12.5m, Convert.ToDecimal(row["CustomsValue"]));
            // Save must also fill PD_ID; only its presence is checked.
            Assert.NotEqual(DBNull.Value, row["PD_ID"]);
            // After saving, the list selects the new code, which is what lstProdCodes.Text
            // returns.
            Assert.Equal(code, Ctl<ListBox>(f, "lstProdCodes").Text);
            Assert.True(Ctl<ToolStrip>(f, "tspProd").Items["tsbNew"].Enabled);
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void EditedProductIsUpdated()
        {
            // The product is inserted before Open, so the form's first load already lists it.
            Guid id = NewProduct(Code(), 2);
            frmProd f = Open();
            Select(f, "lstProdCodes", id);
            Ctl<TextBox>(f, "txtPName").Text = "Renamed";
            Ctl<NumericUpDown>(f, "updHeight").Value = 7;
            Ctl<ComboBox>(f, "cboCat1").SelectedValue = 2;
            Click(f, "tsbSave");

            DataRow row = Row("SELECT PName, Height, ProdCat1 FROM Product WHERE ID = '" + id + "'");
            Assert.Equal("Renamed", row["PName"]);
            Assert.Equal(7, Convert.ToInt32(row["Height"]));
            Assert.Equal(2, Convert.ToInt32(row["ProdCat1"]));
            // A successful save disables Save again until the next edit.
            Assert.False(Ctl<ToolStrip>(f, "tspProd").Items["tsbSave"].Enabled);
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void NavigationLoadsEachProduct()
        {
            // Two inserts make sure the list has at least two entries, so that Prev from the last
            // entry and Next from the first both have somewhere to go.
            NewProduct(Code(), 2);
            NewProduct(Code(), 2);
            frmProd f = Open();
            ListBox lst = Ctl<ListBox>(f, "lstProdCodes");
            TextBox txt = Ctl<TextBox>(f, "txtPCode");
            Click(f, "tsbLast");
            // Each step checks both the list index and that txtPCode shows the selected code, so
            // the record itself was reloaded and the selection did more than move.
            Assert.Equal(lst.Items.Count - 1, lst.SelectedIndex);
            Assert.Equal(lst.Text, txt.Text);
            Click(f, "tsbPrev");
            Assert.Equal(lst.Items.Count - 2, lst.SelectedIndex);
            Assert.Equal(lst.Text, txt.Text);
            Click(f, "tsbFirst");
            Assert.Equal(lst.Text, txt.Text);
            // Prev is disabled on the first entry, and Next from index 0 must reach index 1.
            Assert.False(Ctl<ToolStrip>(f, "tspProd").Items["tsbPrev"].Enabled);
            Click(f, "tsbNext");
            Assert.Equal(1, lst.SelectedIndex);
            Assert.Equal(lst.Text, txt.Text);
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void DeletedProductIsGone()
        {
            Guid id = NewProduct(Code(), 2);
            frmProd f = Open();
            Select(f, "lstProdCodes", id);
            // Answer makes the Dialogs timer press Yes on the confirmation box instead of its
            // first button.
            m_Dialogs.Answer = "Yes";
            Click(f, "tsbDel");

            Assert.Equal(0, Count("SELECT COUNT(*) FROM Product WHERE ID = '" + id + "'"));
            // The form's own product table must drop the row too, not only the database.
            Assert.DoesNotContain(Ui.Field<DataTable>(f, "m_dtProdLst").Rows.Cast<DataRow>(), r => (Guid)r["ID"] == id);
            // The confirmation is the only dialog expected, and it was answered rather than left
            // open.
            Assert.Equal(new[] { "Are You Sure You Want To Delete This Product?" }, m_Dialogs.Seen);
        }

        [Fact]
        public void KitIsSavedWithItsComponentLines()
        {
            Guid a = NewProduct(Code(), 2), b = NewProduct(Code(), 2);
            NewProduct(Code(), 4);              // a kit to browse, so the kit grid has its columns
            frmProd f = Open();
            Tab(f, 1);
            Click(f, "tsbKNew");
            // New Kit clears the code box.
            Assert.Equal("", Ctl<TextBox>(f, "txtKPcode").Text);
            string code = Code();
            Ctl<TextBox>(f, "txtKPcode").Text = code;
            Ctl<TextBox>(f, "txtKPName").Text = "Gift kit";
            DataTable lines = Ui.Field<DataTable>(f, "m_dtKitProds");
            // The kit line table is empty after New, so the two AddLine rows make up the whole
            // kit.
            Assert.Equal(0, lines.Rows.Count);
            // Component a with quantity 2 at sort 0, then b with quantity 1 at sort 1; Lines reads
            // them back ordered by Sort, giving "a:2" then "b:1".
            AddLine(Ctl<DataGridView>(f, "dgvKit"), lines, a, 2, 0);
            AddLine(Ctl<DataGridView>(f, "dgvKit"), lines, b, 1, 1);
            Click(f, "tsbKSave");

            // The saved kit is found by its fresh code and ItemType 4, and it must be the one
            // selected in the kit list after saving.
            Guid kit = (Guid)Row("SELECT ID FROM Product WHERE PCode = '" + code + "' AND ItemType = 4")["ID"];
            Assert.Equal(new[] { a + ":2", b + ":1" }, Lines(kit));
            Assert.Equal(kit, (Guid)Ctl<ListBox>(f, "lstKitCodes").SelectedValue);
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void KitLinesAreChangedAndRemoved()
        {
            Guid a = NewProduct(Code(), 2), b = NewProduct(Code(), 2);
            Guid kit = NewProduct(Code(), 4);
            // Two lines with quantity 1 at sorts 0 and 1 are written directly, with the database's
            // UUID() as their keys.
            Sql("INSERT INTO ProdItem (ID, KitID, ItemID, Qty, Sort) VALUES (UUID(), '" + kit + "', '" + a + "', 1, 0), (UUID(), '" + kit + "', '" + b + "', 1, 1)");
            frmProd f = Open();
            Tab(f, 1);
            Select(f, "lstKitCodes", kit);
            DataGridView dgv = Ctl<DataGridView>(f, "dgvKit");
            Assert.Equal(3, dgv.Rows.Count);         // two lines and the new-row line
            dgv.Rows[0].Cells["Qty"].Value = 5;      // through dgvKit_CellValueChanged
            Call(f, "dgvKit_CellClick", dgv, new DataGridViewCellEventArgs(11, 1));     // "Del" on the second line
            // Changing a quantity or deleting a line must enable the kit's Save.
            Assert.True(Ctl<ToolStrip>(f, "tspKit").Items["tsbKSave"].Enabled);
            Click(f, "tsbKSave");

            // After saving, only the first line remains, its quantity raised from 1 to 5; the
            // deleted line is gone from ProdItem.
            Assert.Equal(new[] { a + ":5" }, Lines(kit));
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void ItemIsSavedWithTheProductsItIsIn()
        {
            Guid prod = NewProduct(Code(), 2);
            NewProduct(Code(), 1);               // an item to browse, so the item grid has its columns
            frmProd f = Open();
            Tab(f, 2);
            Click(f, "tsbINew");
            string code = Code();
            Ctl<TextBox>(f, "txtItmCode").Text = code;
            Ctl<TextBox>(f, "txtIName").Text = "Button";
            DataTable lines = Ui.Field<DataTable>(f, "m_dtItmProds");
            DataGridView dgv = Ctl<DataGridView>(f, "dgvItmProds");
            dgv.DataSource = null;              // see AddLine
            DataRow r = lines.NewRow();
            // An item line holds the product in ProdID and its own key in ID, which differs from
            // AddLine's kit and assembly lines; EditState 2 is the same value AddLine sets.
            r["ID"] = Guid.NewGuid(); r["ProdID"] = prod; r["Qty"] = 4; r["Sort"] = 0; r["EditState"] = 2;
            lines.Rows.Add(r);
            dgv.DataSource = lines;
            Click(f, "tsbISave");

            Guid item = (Guid)Row("SELECT ID FROM Product WHERE PCode = '" + code + "' AND ItemType = 1")["ID"];
            // The saved link runs the other way: the product is the KitID and the new item is the
            // ItemID, with quantity 4.
            Assert.Equal(1, Count("SELECT COUNT(*) FROM ProdItem WHERE KitID = '" + prod + "' AND ItemID = '" + item + "' AND Qty = 4"));
            Assert.Equal(item, (Guid)Ctl<ListBox>(f, "lstItemCodes").SelectedValue);
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void AssemblyIsSavedWithItsItems()
        {
            Guid item = NewProduct(Code(), 1);
            NewProduct(Code(), 8);               // an assembly to browse, so its grid has columns
            frmProd f = Open();
            Tab(f, 3);
            Click(f, "tsbANew");
            string code = Code();
            Ctl<TextBox>(f, "txtAPCode").Text = code;
            Ctl<TextBox>(f, "txtAName").Text = "Frame";
            DataTable lines = Ui.Field<DataTable>(f, "m_dtAssemProds");
            // A single line of six of the item.
            AddLine(Ctl<DataGridView>(f, "dgvAsemItm"), lines, item, 6, 0);
            Click(f, "tsbASave");

            Guid asm = (Guid)Row("SELECT ID FROM Product WHERE PCode = '" + code + "' AND ItemType = 8")["ID"];
            // Assembly lines are stored in ProdItem like kit lines, so Lines reads them the same
            // way.
            Assert.Equal(new[] { item + ":6" }, Lines(asm));
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void ProductTurnsIntoKitAndBack()
        {
            Guid id = NewProduct(Code(), 2);
            frmProd f = Open();
            Select(f, "lstProdCodes", id);
            Click(f, "tsbMakeKit");
            // Make Kit changes the stored row to ItemType 4 in place and keeps its ID; Count
            // returns the single value it reads, so here that value is the ItemType and not a
            // count.
            Assert.Equal(4, Count("SELECT ItemType FROM Product WHERE ID = '" + id + "'"));
            // The converted product is then selected in the kit list.
            Assert.Equal(id, (Guid)Ctl<ListBox>(f, "lstKitCodes").SelectedValue);

            Tab(f, 1);
            Click(f, "tsbMakeProd");
            // Make Product on the kit page turns the row back to ItemType 2 and selects it in the
            // product list.
            Assert.Equal(2, Count("SELECT ItemType FROM Product WHERE ID = '" + id + "'"));
            Assert.Equal(id, (Guid)Ctl<ListBox>(f, "lstProdCodes").SelectedValue);
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void PricesOfTheProductAreShown()
        {
            Guid id = NewProduct(Code(), 2);
            // A single price row for price list 2 with Price 15 and RetailPrice 20; the expected
            // Margin of 25 agrees with (20 − 15) / 20 expressed as a percentage.
            Sql("INSERT INTO ProdPrice (PriceListID, ProdID, Price, RetailPrice) VALUES (2, '" + id + "', 15, 20)");
            frmProd f = Open();
            Select(f, "lstProdCodes", id);
            DataGridView dgv = Ctl<DataGridView>(f, "dgvProdPrice");
            // Single fails if no grid row, or more than one, is described as Retail.
            DataGridViewRow retail = dgv.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Description"].Value == "Retail");
            Assert.Equal(15m, Convert.ToDecimal(retail.Cells["Price"].Value));
            Assert.Equal(25m, Convert.ToDecimal(retail.Cells["Margin"].Value));
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void AlternateNameIsAddedAndEdited()
        {
            // A fresh charge code gives the product a charge code ID that the alternate name is
            // expected to copy.
            int chrg = ChargeCode();
            // NS_ID 9100 and that charge code are set on the product so the test can see them
            // copied onto the alternate name row.
            Guid id = NewProduct(Code(), 2, 9100, chrg);
            frmProd f = Open();
            Select(f, "lstProdCodes", id);
            // OnForm fills in and confirms frmAltProdName; any other modal dialog still gets the
            // default handling and is recorded.
            m_Dialogs.OnForm = d => FillAndOk(d, "ALT-1", "Blue shirt", "Blue");
            Click(f, "btnAddAltP");
            DataRow row = Row("SELECT ID, PartDesc, Colour, NS_ID, ChrgCode FROM ProdAltName WHERE ProdID = '" + id + "'");
            Assert.Equal("Blue", row["Colour"]);
            Assert.Equal(9100, Convert.ToInt32(row["NS_ID"]));
            Assert.Equal(chrg, Convert.ToInt32(row["ChrgCode"]));
            DataGridView dgv = Ctl<DataGridView>(f, "dgvAltPName");
            // The grid holds exactly the one new alternate name.
            Assert.Equal(1, dgv.Rows.Count);

            // The current cell and the row selection both point at the only row before Edit is
            // clicked.
            dgv.CurrentCell = dgv.Rows[0].Cells["PartNum"];
            dgv.Rows[0].Selected = true;
            m_Dialogs.OnForm = d => FillAndOk(d, "ALT-1", "Navy shirt", "Navy");
            Click(f, "btnEditAltP");
            // The stored row, found by its ID, and the grid cell must both show the new colour.
            Assert.Equal("Navy", Row("SELECT Colour FROM ProdAltName WHERE ID = '" + row["ID"] + "'")["Colour"]);
            Assert.Equal("Navy", dgv.Rows[0].Cells["Colour"].Value);
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void ChargeCodeIsAddedAndSelected()
        {
            Guid id = NewProduct(Code(), 2);
            frmProd f = Open();
            Select(f, "lstProdCodes", id);
            string code = Code();
            // The handler returns false for anything but frmNSChrgCode, so any other dialog falls
            // through to the default handling and later fails AssertNone.
            m_Dialogs.OnForm = d =>
            {
                if (!(d is frmNSChrgCode)) return false;
                d.Controls["txtChrgCode"].Text = code;
                d.Controls["txtDescription"].Text = "Freight";
                ((Button)d.Controls["btnOK"]).PerformClick();
                return true;
            };
            ContextMenuStrip mnu = Ui.Field<ContextMenuStrip>(f, "mnuNSChrgCode");
            // The context menu is never shown; its ItemClicked handler is called directly with the
            // add entry as the clicked item.
            Call(f, "mnuNSChrgCode_ItemClicked", mnu, new ToolStripItemClickedEventArgs(mnu.Items["mnuNSCodeAdd"]));

            // Count returns the new row's NSCodeID, the charge code's key.
            int newId = Count("SELECT NSCodeID FROM NSChargeCode WHERE ChrgCode = '" + code + "'");
            Assert.Equal(newId, (int)Ctl<ComboBox>(f, "cboNSChrgCode").SelectedValue);
            // The combo text joins the code and the description with " - ".
            Assert.Equal(code + " - Freight", Ctl<ComboBox>(f, "cboNSChrgCode").Text);
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void PriceListIsExportedToExcel()
        {
            // A folder unique to this run keeps the single _Data.csv lookup from seeing files left
            // by other runs.
            string dir = Path.Combine(Path.GetTempPath(), "prodtests-excel-" + Guid.NewGuid().ToString("N"));
            // Set before the export, so the export writes its files into that folder, where the
            // test then reads the CSV.
            Environment.SetEnvironmentVariable("VELROVO_OFFICE_OUT", dir);
            string code = Code();
            Guid id = NewProduct(code, 2);
            // The CSV line checked below names this price list Wholesale with price 9.5.
            Sql("INSERT INTO ProdPrice (PriceListID, ProdID, Price, RetailPrice) VALUES (1, '" + id + "', 9.5, 14)");
            frmProd f = Open();
            Click(f, "tsbExp2Excel");

            // Single requires exactly one data CSV in the folder.
            string[] csv = File.ReadAllLines(Directory.GetFiles(dir, "*_Data.csv").Single());
            Assert.Equal("PCode,PName,Description,ItemType,PriceList,Price,RetailPrice", csv[0]);
            // The line starts with the code, the name NewProduct gives, an empty description,
            // Product for ItemType 2, the list name and the price; the retail price after them is
            // not checked.
            Assert.Contains(csv, l => l.StartsWith(code + ",Test product,,Product,Wholesale,9.5"));
            m_Dialogs.AssertNone();
        }

        // ---- rules --------------------------------------------------------------------------

        [Fact]
        public void ProductInUseIsNotDeleted()
        {
            Guid id = NewProduct(Code(), 2);
            // An order line pointing at the product, with a new UUID as its order ID, puts the
            // product in use.
            Sql("INSERT INTO OrdItems (ID, OrdID, ProdID) VALUES (UUID(), UUID(), '" + id + "')");
            frmProd f = Open();
            Select(f, "lstProdCodes", id);
            m_Dialogs.Answer = "Yes";
            Click(f, "tsbDel");

            // The product row remains even though the confirmation was answered Yes.
            Assert.Equal(1, Count("SELECT COUNT(*) FROM Product WHERE ID = '" + id + "'"));
            // Last skips any boxes shown before the refusal, such as the confirmation.
            Assert.Equal("Invalid Product Delete: In Use...", m_Dialogs.Seen.Last());
        }

        [Fact]
        public void UndoRestoresTheStoredValues()
        {
            Guid id = NewProduct(Code(), 2);
            frmProd f = Open();
            Select(f, "lstProdCodes", id);
            Ctl<TextBox>(f, "txtPName").Text = "Not saved";
            // Editing a field enables Save, which is what Undo must reverse.
            Assert.True(Ctl<ToolStrip>(f, "tspProd").Items["tsbSave"].Enabled);
            Click(f, "tsbUndo");

            Assert.Equal("Test product", Ctl<TextBox>(f, "txtPName").Text);
            // The database still holds the inserted name, so Undo only reloaded the form.
            Assert.Equal("Test product", Row("SELECT PName FROM Product WHERE ID = '" + id + "'")["PName"]);
            Assert.False(Ctl<ToolStrip>(f, "tspProd").Items["tsbSave"].Enabled);
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void ChangingBusinessReloadsEveryList()
        {
            // Both rows are inserted under business 2, so the lists must reload to contain them.
            Guid other = NewProduct(Code(), 2, null, null, 2);
            Guid item = NewProduct(Code(), 1, null, null, 2);
            frmProd f = Open();
            Ctl<ComboBox>(f, "cboBus").SelectedValue = 2;

            // Picking a business in cboBus also changes Program.BusID.
            Assert.Equal(2, Program.BusID);
            Assert.Contains(Ui.Field<DataTable>(f, "m_dtProdLst").Rows.Cast<DataRow>(), r => (Guid)r["ID"] == other);
            Assert.Contains(Ui.Field<DataTable>(f, "m_dtItemLst").Rows.Cast<DataRow>(), r => (Guid)r["ID"] == item);
            // The kit grid's product list must reload too, not only the product and item lists.
            Assert.Contains(Ui.Field<DataTable>(f, "m_dtKGridProdLst").Rows.Cast<DataRow>(), r => (Guid)r["ID"] == other);
            f.Close();
            // Closing the form sets Program.BusID back to 1.
            Assert.Equal(1, Program.BusID);
            m_Dialogs.AssertNone();
        }

        [Fact]
        public void LoadingAnItemDoesNotEditTheProduct()
        {
            // The product has no plant (NULL) while the two items have plants 2 and 1, so a plant
            // value carried over from an item would show on the product.
            Guid prod = NewProduct(Code(), 2, null, null, 1, "NULL");
            Guid itemA = NewProduct(Code(), 1, null, null, 1, "2");
            Guid itemB = NewProduct(Code(), 1, null, null, 1, "1");
            frmProd f = Open();
            Select(f, "lstProdCodes", prod);
            // With no plant, the combo selects nothing.
            Assert.Equal(-1, Ctl<ComboBox>(f, "cboPlant").SelectedIndex);
            Tab(f, 2);
            // Loading item B and then item A changes the plant combo twice; with A loaded last it
            // must show plant 2.
            Select(f, "lstItemCodes", itemB);
            Select(f, "lstItemCodes", itemA);

            Assert.Equal(2, (int)Ctl<ComboBox>(f, "cboPlant").SelectedValue);
            // The form must stay in NavState with product Save disabled, so those plant changes
            // were not taken as edits to the product.
            Assert.Equal("NavState", FormStateName(f, "m_State"));
            Assert.False(Ctl<ToolStrip>(f, "tspProd").Items["tsbSave"].Enabled);
        }

        // ---- helpers ------------------------------------------------------------------------

        private frmProd m_Open;

        // Opens the form as frmMain does (new + Show) and lets Load run.
        private frmProd Open()
        {
            m_Open = new frmProd();
            m_Open.Show();
            // DoEvents lets Load and any posted messages run before the test touches the controls.
            Application.DoEvents();
            return m_Open;
        }

        private static string Code()
        {
            // "T" plus the first 12 hex digits of a new GUID in upper case makes a 13-character
            // code that is unlikely to match rows from other tests or runs.
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
        }

        // Clicks a toolbar button or a button as the user does (through the form's wiring).
        private static void Click(frmProd f, string name)
        {
            // Controls are private fields of frmProd, read by reflection under the given name.
            FieldInfo fi = typeof(frmProd).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            object c = fi.GetValue(f);
            if (c is ToolStripItem)
            {
                // A disabled control fails the test with its name instead of being clicked.
                Assert.True(((ToolStripItem)c).Enabled, name + " is disabled");
                ((ToolStripItem)c).PerformClick();
            }
            else
            {
                Button b = (Button)c;
                Assert.True(b.Enabled, name + " is disabled");
                b.PerformClick();
            }
            // Pumping messages lets the handler's follow-up work finish before the next assertion.
            Application.DoEvents();
        }

        private static void Tab(frmProd f, int index)
        {
            Ctl<TabControl>(f, "tabCtrlProd").SelectedIndex = index;
            Application.DoEvents();
        }

        private void Select(frmProd f, string list, Guid id)
        {
            ListBox lst = Ctl<ListBox>(f, list);
            // Setting SelectedValue makes the form load that record; the assertion fails if the ID
            // is not in the list's data.
            lst.SelectedValue = id;
            Assert.Equal(id, (Guid)lst.SelectedValue);
            Application.DoEvents();
            // Loading a record must not raise any dialog.
            m_Dialogs.AssertNone();
        }

        private static T Ctl<T>(frmProd f, string name)
        {
            return Ui.Field<T>(f, name);
        }

        private static string FormStateName(frmProd f, string field)
        {
            // Returns the ToString of a private field's value, here the form's state as text such
            // as NavState.
            return typeof(frmProd).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f).ToString();
        }

        private static void Call(object o, string method, params object[] args)
        {
            try
            {
                // Handlers are private instance methods, found by name through reflection.
                o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                // The handler's own exception is rethrown, so the test reports it and not the
                // reflection wrapper.
                throw e.InnerException;
            }
            Application.DoEvents();
        }

        // A line as the user leaves it in the grid (UserAddedRow: a new link key, Qty, Sort, Added;
        // then the component picked). Mono's grid keeps rows added to its bound table only when
        // they are added unbound, so the grid is bound again after, as the form does on loading.
        private static void AddLine(DataGridView grid, DataTable lines, Guid component, int qty, int sort)
        {
            grid.DataSource = null;
            DataRow r = lines.NewRow();
            // In kit and assembly line tables, ID holds the component and PI_ID holds the line's
            // own key.
            r["ID"] = component;
            r["PI_ID"] = Guid.NewGuid();
            r["Qty"] = qty;
            r["Sort"] = sort;
            r["EditState"] = 2;
            lines.Rows.Add(r);
            grid.DataSource = lines;
            Application.DoEvents();
        }

        private static bool FillAndOk(Form d, string partNum, string partDesc, string colour)
        {
            // Returns false for any other dialog, so Dialogs handles it the default way and
            // records it.
            if (!(d is frmAltProdName)) return false;
            d.Controls["txtPartNum"].Text = partNum;
            d.Controls["txtPartDesc"].Text = partDesc;
            d.Controls["txtColour"].Text = colour;
            ((Button)d.Controls["btnOK"]).PerformClick();
            return true;
        }

        // The component lines of a kit or assembly as "component:qty", in their order.
        private static string[] Lines(Guid kit)
        {
            // Ordered by Sort so the result lines up with the order the lines were entered, each
            // one as ItemID and Qty joined by a colon.
            return TestDb.Query("SELECT ItemID, Qty FROM ProdItem WHERE KitID = '" + kit + "' ORDER BY Sort").Rows.Cast<DataRow>()
                .Select(r => r["ItemID"] + ":" + r["Qty"]).ToArray();
        }

        /// <summary>
        /// Inserts one Product row with fixed sizes and the name "Test product"; plant is raw SQL
        /// text, so "NULL" stores no plant, and a null nsId or chrg likewise stores NULL, while
        /// PD_ID gets a UUID() from the database.
        /// </summary>
        private static Guid NewProduct(string code, int itemType, int? nsId = null, int? chrg = null, int busId = 1, string plant = "1")
        {
            Guid id = Guid.NewGuid();
            Sql("INSERT INTO Product (ID, BusID, PCode, PName, ItemType, PlantID, ProdType, Tariff, ProdCat1, ProdCat2, ProdCat3, " +
                "CustomsValue, OriginCountry, NoOfLabels, Length, Width, Height, Weight, NS_ID, ChargeCodeID, PD_ID) VALUES ('" +
                id + "', " + busId + ", '" + code + "', 'Test product', " + itemType + ", " + plant + ", 1, 1, 0, 0, 0, 5, 1, 1, 10, 10, 10, 2, " +
                (nsId.HasValue ? nsId.ToString() : "NULL") + ", " + (chrg.HasValue ? chrg.ToString() : "NULL") + ", UUID())");
            // The ID is made here and not by the database, so the test knows it without reading it
            // back.
            return id;
        }

        private static int ChargeCode()
        {
            string code = Code();
            Sql("INSERT INTO NSChargeCode (ChrgCode, Description) VALUES ('" + code + "', 'Test')");
            // The key is read back by the fresh code because the insert does not set NSCodeID.
            return Count("SELECT NSCodeID FROM NSChargeCode WHERE ChrgCode = '" + code + "'");
        }

        // SQL of the test's own, sent through the stand-in as a batch.
        private static void Sql(string sql)
        {
            // The connection comes from the program's DBAccess with Program.m_Key and is disposed
            // after the one statement.
            using (SqlConnection cn = new DBAccess(Program.m_Key).GetConnection())
                new SqlCommand(sql, cn).ExecuteNonQuery();
        }

        private static DataRow Row(string sql)
        {
            DataTable dt = TestDb.Query(sql);
            // Exactly one row is required, so a lookup that finds nothing or finds duplicates
            // fails here.
            Assert.Equal(1, dt.Rows.Count);
            return dt.Rows[0];
        }

        private static int Count(string sql)
        {
            // Converts the first column of that single row, so it serves any one-value query, not
            // only COUNT.
            return Convert.ToInt32(Row(sql)[0]);
        }

        /// <summary>
        /// Modal dialogs block a headless test: a timer on the test's thread (it ticks inside the
        /// dialog's own message loop) hands each dialog to OnForm, and closes any other one (a
        /// MessageBox under Mono is a modal Form) with the button named Answer, else its first
        /// button, noting its caption in Seen.
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            private readonly Timer m_Timer = new Timer();
            private readonly HashSet<Form> m_Done = new HashSet<Form>();
            public readonly List<string> Seen = new List<string>();
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Gets each new modal dialog first; returning true means it was handled, and it is
            /// then neither recorded nor clicked.
            /// </summary>
            public Func<Form, bool> OnForm = d => false;
            /// <summary>
            /// Null means the first button found is clicked.
            /// </summary>
            public string Answer = null;

            public Dialogs()
            {
                // Ticks every 100 ms.
                m_Timer.Interval = 100;
                m_Timer.Tick += Tick;
                m_Timer.Start();
            }

            private void Tick(object sender, EventArgs e)
            {
                // The matching forms are copied with ToList first, because clicking or closing a
                // dialog changes Application.OpenForms during the loop.
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible && !m_Done.Contains(x)).ToList())
                {
                    // Marked before it is handled, so a dialog still open on the next tick is not
                    // handled twice.
                    m_Done.Add(d);
                    if (OnForm(d))
                        continue;
                    Seen.Add(d.Text);
                    FieldInfo text = d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // msgbox_text is read when the dialog type has that private field, otherwise
                    // only the caption is kept; Messages becomes the failure text of AssertNone.
                    Messages.Add(d.Text + ": " + (text == null ? "" : text.GetValue(d)));
                    List<Button> buttons = AllButtons(d).ToList();
                    // Ampersands are removed so a mnemonic such as "&Yes" matches Answer "Yes";
                    // with no match, or with Answer null, the first button in depth-first order is
                    // clicked.
                    Button b = buttons.FirstOrDefault(x => Answer != null && x.Text.Replace("&", "") == Answer) ?? buttons.FirstOrDefault();
                    // A dialog without buttons is closed instead.
                    if (b != null)
                        b.PerformClick();
                    else
                        d.Close();
                }
            }

            private static IEnumerable<Button> AllButtons(Control c)
            {
                // Walks the child controls depth first, so buttons inside panels and other
                // containers are found too.
                foreach (Control x in c.Controls)
                {
                    if (x is Button)
                        yield return (Button)x;
                    foreach (Button b in AllButtons(x))
                        yield return b;
                }
            }

            public void AssertNone()
            {
                // On failure, lists every recorded caption and message, one per line.
                Assert.True(Seen.Count == 0, string.Join("\n", Messages));
            }

            public void Dispose()
            {
                // Stopped before disposal, so no tick runs after the test ends.
                m_Timer.Stop();
                m_Timer.Dispose();
            }
        }
    }
}
