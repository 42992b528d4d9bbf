/*
 * Prepares the product form when it loads. It opens a DBAccess with the program key. It fills
 * every lookup combo box from stored procedures and builds the columns of the kit, item, assembly,
 * alternate-name and price grids by hand. Last, it loads the four code lists that decide whether
 * each side starts in NavState or AddState. Order matters: the business combo is filled and a
 * value chosen first, because its SelectedValue becomes the @bus_id of every product-list query
 * that follows. The four Set...State calls at the end run only after all lists are bound.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    public partial class frmProd
    {
        #region Form Functions
        /// <summary>
        /// Runs once as the form's Load handler and only builds state; it saves nothing. Every
        /// lookup follows the same pattern: build a stored-procedure command, set the members, bind
        /// a fresh DataTable, then clear the selection. No step is inside a try block, so an
        /// exception from any query ends the handler there, and the controls after that point stay
        /// unbound.
        /// </summary>
        private void frmProd_Load(object sender, EventArgs e)
        {

            // The key read from Program.m_Key is the only input DBAccess gets here, and m_DB must
            // exist before the first query.
            string sKey = Program.m_Key;

            // Every SqlCommand below takes its connection from m_DB.GetConnection() and its
            // timeout from m_DB.ConnectionTimeout, so all queries share this one DBAccess.
            m_DB = new DBAccess(sKey);

            // dt, da and cmd are reused for every lookup. dt is replaced with a new DataTable
            // before each Fill that feeds a different control, so no two controls end up bound to
            // the same table.
            DataTable dt = new DataTable();
            SqlDataAdapter da;
            SqlCommand cmd;

            // Secondary ID columns that will help with operations
            DataColumn dc = new DataColumn("ItemID", Type.GetType("System.Guid"));
            // dc is rebuilt before each Add because a DataColumn can belong to only one DataTable;
            // adding the same instance to a second table throws.
            m_dtDelKitProds.Columns.Add(dc);
            dc = new DataColumn("ItemID", Type.GetType("System.Guid"));
            m_dtDelItemProds.Columns.Add(dc);
            dc = new DataColumn("ItemID", Type.GetType("System.Guid"));
            m_dtDelAssemProds.Columns.Add(dc);

            // The business list is loaded before any other list because its selected value feeds
            // @bus_id in the product-code and grid-list queries further down.
            cmd = new SqlCommand("[dbo].[GetBusinesslst]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            cmd.Prepare();
            da = new SqlDataAdapter(cmd);
            da.Fill(dt);

            // The members are set before DataSource so that the list shows BusName text and
            // carries BusID values as soon as it binds.
            cboBus.DisplayMember = "BusName";
            cboBus.ValueMember = "BusID";
            cboBus.DataSource = dt;
            // Tries the exact Program.BusID first. If no row has that BusID, SelectedValue reads
            // back null and the nested fallbacks run.
            cboBus.SelectedValue = Program.BusID;
            if (cboBus.SelectedValue == null)
            {
                // Falls back to single bits of Program.BusID, in the order 1, 2, 4, 8, 16, and
                // keeps the first one that matches a BusID. Example with BusID 6: 6 is not a row;
                // 6 & 1 gives 0 and is tried next; 6 & 2 gives 2, which is kept if a row has BusID
                // 2. A clear bit yields 0, so a row with BusID 0 would be chosen at that step. If
                // nothing matches, no business is selected.
                cboBus.SelectedValue = (Program.BusID & 1);
                if (cboBus.SelectedValue == null)
                {
                    cboBus.SelectedValue = (Program.BusID & 2);
                    if (cboBus.SelectedValue == null)
                    {
                        cboBus.SelectedValue = (Program.BusID & 4);
                        if (cboBus.SelectedValue == null)
                        {
                            cboBus.SelectedValue = (Program.BusID & 8);
                            if (cboBus.SelectedValue == null)
                                cboBus.SelectedValue = (Program.BusID & 16);
                        }
                    }
                }
            }

            // Plant list. Unlike the other lookups it starts on its first row instead of blank.
            cmd = new SqlCommand("[dbo].[GetPlantlst]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            cmd.Prepare();

            da = new SqlDataAdapter(cmd);
            dt = new DataTable();
            da.Fill(dt);
            // The connection is closed once this lookup is read. Later Fill calls reopen a closed
            // connection themselves and close it again afterwards.
            cmd.Connection.Close();

            cboPlant.DisplayMember = "Name";
            cboPlant.ValueMember = "ID";
            cboPlant.DataSource = dt;
            // Index 0 is set only when rows exist, because setting SelectedIndex 0 on an empty
            // combo box throws.
            if (dt.Rows.Count > 0)
                cboPlant.SelectedIndex = 0;

            // ProdType combobox
            cmd = new SqlCommand("[dbo].[GetProductTypeLst]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            cmd.Prepare();
            da = new SqlDataAdapter(cmd);
            dt = new DataTable();
            // One GetProductTypeLst command serves three combos. The adapter re-runs it on each
            // Fill, so cboProdType, cboKPType and cboIProdType each get their own table holding
            // the same rows. Binding one table to several combos on a form would give them a
            // shared position, and choosing in one would move the others.
            da.Fill(dt);

            cboProdType.DisplayMember = "Type";
            cboProdType.ValueMember = "ID";
            cboProdType.DataSource = dt;
            // Binding selects the first row by default. Setting -1 afterwards leaves the combo
            // blank until a record or the user sets it, and every lookup combo below does the
            // same.
            cboProdType.SelectedIndex = -1;

            dt = new DataTable();
            // Second run of the same procedure, for the kit-side product type combo.
            da.Fill(dt);
            cmd.Connection.Close();

            cboKPType.DisplayMember = "Type";
            cboKPType.ValueMember = "ID";
            cboKPType.DataSource = dt;
            cboKPType.SelectedIndex = -1;

            dt = new DataTable();
            // Third run, for the item-side product type combo.
            da.Fill(dt);
            cmd.Connection.Close();

            cboIProdType.DisplayMember = "Type";
            cboIProdType.ValueMember = "ID";
            cboIProdType.DataSource = dt;
            cboIProdType.SelectedIndex = -1;

            // Tariff Code combobox

            cmd = new SqlCommand("[dbo].[GetTariffLst]", m_DB.GetConnection());
            // The tariff list feeds three combos from one command, each with its own table, as
            // with the product types above.
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            cmd.Prepare();
            da = new SqlDataAdapter(cmd);

            dt = new DataTable();
            // First copy, for cboTariff.
            da.Fill(dt);

            cboTariff.DisplayMember = "Name";
            cboTariff.ValueMember = "ID";
            cboTariff.DataSource = dt;
            cboTariff.SelectedIndex = -1;

            dt = new DataTable();
            // Second copy, for cboKTariff; the third below is for cboITariff.
            da.Fill(dt);
            cmd.Connection.Close();

            cboKTariff.DisplayMember = "Name";
            cboKTariff.ValueMember = "ID";
            cboKTariff.DataSource = dt;
            cboKTariff.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);
            cmd.Connection.Close();

            cboITariff.DisplayMember = "Name";
            cboITariff.ValueMember = "ID";
            cboITariff.DataSource = dt;
            cboITariff.SelectedIndex = -1;

            // Country of Origin combobox

            cmd = new SqlCommand("[dbo].[GetCountrylst]", m_DB.GetConnection());
            // Country of origin follows the same pattern. The EN column supplies the displayed
            // name and ID the stored value.
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            cmd.Prepare();
            da = new SqlDataAdapter(cmd);

            dt = new DataTable();
            // First copy, for cboCtryOfOrigin; the next two go to cboKCtryOrig and cboICtryOrig.
            da.Fill(dt);

            cboCtryOfOrigin.DisplayMember = "EN";
            cboCtryOfOrigin.ValueMember = "ID";
            cboCtryOfOrigin.DataSource = dt;
            cboCtryOfOrigin.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);
            cmd.Connection.Close();

            cboKCtryOrig.DisplayMember = "EN";
            cboKCtryOrig.ValueMember = "ID";
            cboKCtryOrig.DataSource = dt;
            cboKCtryOrig.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);
            cmd.Connection.Close();

            cboICtryOrig.DisplayMember = "EN";
            cboICtryOrig.ValueMember = "ID";
            cboICtryOrig.DataSource = dt;
            cboICtryOrig.SelectedIndex = -1;

            // Product Category

            cmd = new SqlCommand("[dbo].[GetProdCatLst]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            // @cat_level selects which category level the procedure returns. The adapter holds a
            // reference to cmd, so changing this parameter's value later changes what each
            // following Fill returns without building a new command.
            cmd.Parameters.Add("@cat_level", SqlDbType.Int).Value = 1;
            cmd.Parameters["@cat_level"].Direction = ParameterDirection.Input;
            cmd.Prepare();
            da = new SqlDataAdapter(cmd);
            dt = new DataTable();
            // Level 1 rows are filled four times, for cboCat1, cboKCat1, cboICat1 and cboACat1,
            // each getting its own table.
            da.Fill(dt);

            cboCat1.DisplayMember = "Category";
            cboCat1.ValueMember = "ID";
            cboCat1.DataSource = dt;
            cboCat1.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);

            cboKCat1.DisplayMember = "Category";
            cboKCat1.ValueMember = "ID";
            cboKCat1.DataSource = dt;
            cboKCat1.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);

            cboICat1.DisplayMember = "Category";
            cboICat1.ValueMember = "ID";
            cboICat1.DataSource = dt;
            cboICat1.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);

            cboACat1.DisplayMember = "Category";
            cboACat1.ValueMember = "ID";
            cboACat1.DataSource = dt;
            cboACat1.SelectedIndex = -1;

            // The switch to level 2 must come after cboACat1's Fill; moving it earlier would give
            // that combo level 2 rows.
            cmd.Parameters["@cat_level"].Value = 2;

            dt = new DataTable();
            // Level 2 rows go to cboCat2, cboKCat2, cboICat2 and cboACat2, in that order.
            da.Fill(dt);

            cboCat2.DisplayMember = "Category";
            cboCat2.ValueMember = "ID";
            cboCat2.DataSource = dt;
            cboCat2.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);

            cboKCat2.DisplayMember = "Category";
            cboKCat2.ValueMember = "ID";
            cboKCat2.DataSource = dt;
            cboKCat2.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);

            cboICat2.DisplayMember = "Category";
            cboICat2.ValueMember = "ID";
            cboICat2.DataSource = dt;
            cboICat2.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);

            cboACat2.DisplayMember = "Category";
            cboACat2.ValueMember = "ID";
            cboACat2.DataSource = dt;
            cboACat2.SelectedIndex = -1;

            // Level 3 rows for the four Cat3 combos. As before, the value changes only after the
            // last level 2 Fill.
            cmd.Parameters["@cat_level"].Value = 3;

            dt = new DataTable();
            da.Fill(dt);

            cboCat3.DisplayMember = "Category";
            cboCat3.ValueMember = "ID";
            cboCat3.DataSource = dt;
            cboCat3.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);
            cmd.Connection.Close();

            cboKCat3.DisplayMember = "Category";
            cboKCat3.ValueMember = "ID";
            cboKCat3.DataSource = dt;
            cboKCat3.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);
            cmd.Connection.Close();

            cboICat3.DisplayMember = "Category";
            cboICat3.ValueMember = "ID";
            cboICat3.DataSource = dt;
            cboICat3.SelectedIndex = -1;

            dt = new DataTable();
            da.Fill(dt);
            cmd.Connection.Close();


            cboACat3.DisplayMember = "Category";
            cboACat3.ValueMember = "ID";
            cboACat3.DataSource = dt;
            cboACat3.SelectedIndex = -1;

            // The charge-code list fills three combos from one command, each with its own table,
            // like the lookups above.
            cmd = new SqlCommand("GetNSChrgCodeLst", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            da = new SqlDataAdapter(cmd);

            dt = new DataTable();
            da.Fill(dt);

            // DisplayCode is shown and NSCodeID is stored as the value.
            cboNSChrgCode.DisplayMember = "DisplayCode";
            cboNSChrgCode.ValueMember = "NSCodeID";
            cboNSChrgCode.DataSource = dt;
            cboNSChrgCode.SelectedIndex = -1;
            // The handler is attached only after DataSource is set and the selection is cleared to
            // -1. Binding and that reset therefore do not raise it during load, and only later
            // selection changes do.
            cboNSChrgCode.SelectedIndexChanged += cboNSChrgCode_SelectedIndexChanged;

            dt = new DataTable();
            da.Fill(dt);

            cboKNSChrgCode.DisplayMember = "DisplayCode";
            cboKNSChrgCode.ValueMember = "NSCodeID";
            cboKNSChrgCode.DataSource = dt;
            cboKNSChrgCode.SelectedIndex = -1;
            // Same late attachment for the kit-side charge-code combo.
            cboKNSChrgCode.SelectedIndexChanged += cboKNSChrgCode_SelectedIndexChanged;

            dt = new DataTable();
            da.Fill(dt);

            cboINSChrgCode.DisplayMember = "DisplayCode";
            cboINSChrgCode.ValueMember = "NSCodeID";
            cboINSChrgCode.DataSource = dt;
            cboINSChrgCode.SelectedIndex = -1;
            // Same late attachment for the item-side charge-code combo.
            cboINSChrgCode.SelectedIndexChanged += cboINSChrgCode_SelectedIndexChanged;

            // Initial prodlist for the product, item and assembly grids

            cmd = new SqlCommand("[dbo].[GetNonKitProdList]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            // @bus_id is read from cboBus.SelectedValue, which the fallback steps above have
            // already settled. This query must stay after that code.
            cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
            cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
            da = new SqlDataAdapter(cmd);
            // One query fills three separate tables, m_dtGridProdLst, m_dtIGridProdLst and
            // m_dtAGridProdLst. Each grid combo column gets its own list source instead of sharing
            // one.
            da.Fill(m_dtGridProdLst);
            da.Fill(m_dtIGridProdLst);
            da.Fill(m_dtAGridProdLst);

            // load kits details to dvg
            cmd = new SqlCommand("[dbo].[GetProdKitList]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            // The kits shown in dgvProdKits are those returned for m_ProdGuid as it stands when
            // the form loads.
            cmd.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Value = m_ProdGuid;
            cmd.Parameters["@prod_id"].Direction = ParameterDirection.Input;
            da = new SqlDataAdapter(cmd);
            da.Fill(m_dtProdKits);

            // Both toolbar buttons start hidden during load.
            tsbMakeKit.Visible = false;
            tsbITurnIntoProd.Visible = false;

            // AutoGenerateColumns is turned off before DataSource is set, so only the columns
            // added by hand appear. Their DataPropertyName values tie them to m_dtProdKits
            // columns.
            dgvProdKits.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn tb = new DataGridViewTextBoxColumn();
            // The ID column is hidden and read-only, yet it keeps each row's kit ID reachable from
            // the grid.
            tb.DataPropertyName = "ID";
            tb.HeaderText = "ID";
            tb.Visible = false;
            tb.ReadOnly = true;
            dgvProdKits.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PCode";
            tb.HeaderText = "Product Code";
            tb.Width = 170;
            tb.ReadOnly = true;
            dgvProdKits.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PName";
            tb.HeaderText = "Product Name";
            tb.Width = 380;
            tb.ReadOnly = true;
            dgvProdKits.Columns.Add(tb);

            // The button column has no DataPropertyName, so it holds no data.
            // UseColumnTextForButtonValue makes every row's button read "Go To...", and the column
            // can be found by its Name "GoTo".
            DataGridViewButtonColumn bc = new DataGridViewButtonColumn();
            bc.Name = "GoTo";
            bc.HeaderText = "Go To";
            bc.Text = "Go To...";
            bc.ToolTipText = "Navigate to Kits screen with Kit Code selected.";
            bc.Width = 70;
            bc.UseColumnTextForButtonValue = true;
            dgvProdKits.Columns.Add(bc);

            // DataSource is set after all columns exist, so the bound columns attach to the
            // hand-made ones by DataPropertyName.
            dgvProdKits.DataSource = m_dtProdKits;

            // A separate command and adapter fill m_dtKGridProdLst, the list source for the kit
            // grid's combo columns, using the same @bus_id.
            cmd = new SqlCommand("[dbo].[GetNonKitProdList]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
            cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;

            da = new SqlDataAdapter(cmd);
            da.Fill(m_dtKGridProdLst);

            dgvKit.AutoGenerateColumns = false;
            // The first two columns are both combo boxes bound to the row's ID and drawing from
            // m_dtKGridProdLst. One displays PCode and the other PName, so picking a product in
            // either writes the same ID. An ID that is missing from m_dtKGridProdLst cannot be
            // shown by these cells and raises the grid's DataError event. Frozen keeps the code
            // column in view when the grid scrolls sideways.
            DataGridViewComboBoxColumn cbc = new DataGridViewComboBoxColumn();
            cbc.DataPropertyName = "ID";
            cbc.HeaderText = "Product Code";
            cbc.Name = "ID";
            cbc.Width = 150;
            cbc.Frozen = true;
            cbc.DisplayMember = "PCode";
            cbc.ValueMember = "ID";
            cbc.DataSource = m_dtKGridProdLst;
            dgvKit.Columns.Add(cbc);

            cbc = new DataGridViewComboBoxColumn();
            cbc.DataPropertyName = "ID";
            cbc.Name = "PName";
            cbc.HeaderText = "Product Name";
            cbc.DisplayMember = "PName";
            cbc.ValueMember = "ID";
            cbc.Width = 230;
            cbc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cbc.DataSource = m_dtKGridProdLst;
            dgvKit.Columns.Add(cbc);

            // PI_ID is bound but hidden, so each row carries its own ID alongside the chosen
            // product ID.
            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PI_ID";
            tb.Name = "PI_ID";
            tb.HeaderText = "ProdItem ID";
            tb.Visible = false;
            dgvKit.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Qty";
            tb.Name = "Qty";
            tb.HeaderText = "Qty";
            tb.Width = 50;
            dgvKit.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Sort";
            tb.Name = "Sort";
            tb.HeaderText = "Sort";
            tb.Width = 50;
            dgvKit.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Length";
            tb.Name = "Length";
            tb.HeaderText = "Length";
            tb.Width = 50;
            tb.ReadOnly = true;
            // The format "#0" shows the read-only dimension values as whole numbers, so 12.6 is
            // shown as 13. The bound value keeps its decimals.
            tb.DefaultCellStyle.Format = "#0";
            dgvKit.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Width";
            tb.Name = "Width";
            tb.HeaderText = "Width";
            tb.Width = 50;
            tb.ReadOnly = true;
            tb.DefaultCellStyle.Format = "#0";
            dgvKit.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Height";
            tb.Name = "Height";
            tb.HeaderText = "Height";
            tb.Width = 50;
            tb.ReadOnly = true;
            tb.DefaultCellStyle.Format = "#0";
            dgvKit.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Weight";
            tb.Name = "Weight";
            tb.HeaderText = "Weight";
            tb.Width = 50;
            tb.ReadOnly = true;
            tb.DefaultCellStyle.Format = "#0";
            dgvKit.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            // PD_ID is a hidden bound column, like PI_ID.
            tb.DataPropertyName = "PD_ID";
            tb.Name = "PD_ID";
            tb.HeaderText = "ProdDim ID";
            tb.Visible = false;
            dgvKit.Columns.Add(tb);

            // The Edit and Remove button columns are unbound. Each button shows its column text,
            // and the columns are named "Edit" and "Del".
            bc = new DataGridViewButtonColumn();
            bc.Name = "Edit";
            bc.Text = "Edit";
            bc.Width = 50;
            bc.UseColumnTextForButtonValue = true;
            dgvKit.Columns.Add(bc);

            bc = new DataGridViewButtonColumn();
            bc.Name = "Del";
            bc.Text = "Remove";
            bc.Width = 50;
            bc.UseColumnTextForButtonValue = true;
            dgvKit.Columns.Add(bc);

            tb = new DataGridViewTextBoxColumn();
            // EditState is bound but hidden, so a value per row travels with the data without
            // being displayed.
            tb.DataPropertyName = "EditState";
            tb.Name = "EditState";
            tb.HeaderText = "Edit State";
            tb.Visible = false;
            dgvKit.Columns.Add(tb);

            // In this grid the combo columns bind to ProdID, not ID. ID holds the row's own key
            // (header PI_ID), and ProdID holds the product chosen from m_dtIGridProdLst.
            dgvItmProds.AutoGenerateColumns = false;

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "ID";
            tb.Name = "ID";
            tb.HeaderText = "PI_ID";
            tb.Visible = false;
            // The hidden columns are narrowed to their minimum width.
            tb.Width = tb.MinimumWidth;
            tb.ReadOnly = true;
            dgvItmProds.Columns.Add(tb);

            cbc = new DataGridViewComboBoxColumn();
            cbc.DataPropertyName = "ProdID";
            cbc.HeaderText = "Product Code";
            cbc.Name = "ProdID";
            cbc.Width = 150;
            cbc.DisplayMember = "PCode";
            cbc.ValueMember = "ID";
            cbc.DataSource = m_dtIGridProdLst;
            dgvItmProds.Columns.Add(cbc);

            cbc = new DataGridViewComboBoxColumn();
            cbc.DataPropertyName = "ProdID";
            cbc.Name = "PName";
            cbc.HeaderText = "Product Name";
            cbc.ValueMember = "ID";
            cbc.DisplayMember = "PName";
            cbc.Width = 230;
            cbc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cbc.DataSource = m_dtIGridProdLst;
            dgvItmProds.Columns.Add(cbc);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Qty";
            tb.Name = "Qty";
            tb.HeaderText = "Qty";
            tb.Width = 50;
            dgvItmProds.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Sort";
            tb.Name = "Sort";
            tb.HeaderText = "Sort";
            tb.Width = tb.MinimumWidth;
            // Sort exists here too, but unlike the kit and assembly grids it is hidden.
            tb.Visible = false;
            dgvItmProds.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "EditState";
            tb.Name = "EditState";
            tb.HeaderText = "Edit State";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvItmProds.Columns.Add(tb);          
            
            // The assembly grid repeats the kit grid's layout but draws products from
            // m_dtAGridProdLst and has a Remove button with no Edit button.
            dgvAsemItm.AutoGenerateColumns = false;
            cbc = new DataGridViewComboBoxColumn();
            cbc.DataPropertyName = "ID";
            cbc.HeaderText = "Product Code";
            cbc.Name = "ID";
            cbc.Width = 150;
            cbc.Frozen = true;
            cbc.DisplayMember = "PCode";
            cbc.ValueMember = "ID";
            // m_dtAGridProdLst was filled by the first GetNonKitProdList adapter.
            cbc.DataSource = m_dtAGridProdLst;
            dgvAsemItm.Columns.Add(cbc);

            cbc = new DataGridViewComboBoxColumn();
            cbc.DataPropertyName = "ID";
            cbc.Name = "PName";
            cbc.HeaderText = "Product Name";
            cbc.DisplayMember = "PName";
            cbc.ValueMember = "ID";
            cbc.Width = 230;
            cbc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cbc.DataSource = m_dtAGridProdLst;
            dgvAsemItm.Columns.Add(cbc);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PI_ID";
            tb.Name = "PI_ID";
            tb.HeaderText = "ProdItem ID";
            tb.Visible = false;
            dgvAsemItm.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Qty";
            tb.Name = "Qty";
            tb.HeaderText = "Qty";
            tb.Width = 50;
            dgvAsemItm.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Sort";
            tb.Name = "Sort";
            tb.HeaderText = "Sort";
            tb.Width = 50;
            dgvAsemItm.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Length";
            tb.Name = "Length";
            tb.HeaderText = "Length";
            tb.Width = 50;
            tb.ReadOnly = true;
            tb.DefaultCellStyle.Format = "#0";
            dgvAsemItm.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Width";
            tb.Name = "Width";
            tb.HeaderText = "Width";
            tb.Width = 50;
            tb.ReadOnly = true;
            tb.DefaultCellStyle.Format = "#0";
            dgvAsemItm.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Height";
            tb.Name = "Height";
            tb.HeaderText = "Height";
            tb.Width = 50;
            tb.ReadOnly = true;
            tb.DefaultCellStyle.Format = "#0";
            dgvAsemItm.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Weight";
            tb.Name = "Weight";
            tb.HeaderText = "Weight";
            tb.Width = 50;
            tb.ReadOnly = true;
            tb.DefaultCellStyle.Format = "#0";
            dgvAsemItm.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PD_ID";
            tb.Name = "PD_ID";
            tb.HeaderText = "ProdDim ID";
            tb.Visible = false;
            dgvAsemItm.Columns.Add(tb);

            bc = new DataGridViewButtonColumn();
            bc.Name = "Del";
            bc.Text = "Remove";
            bc.Width = 50;
            bc.UseColumnTextForButtonValue = true;
            // Only the Remove button is added to this grid.
            dgvAsemItm.Columns.Add(bc);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "EditState";
            tb.Name = "EditState";
            tb.HeaderText = "Edit State";
            tb.Visible = false;
            dgvAsemItm.Columns.Add(tb);

            // Both alternate-name grids get the same six columns, added in alternating pairs. Each
            // pair needs two column objects because a DataGridViewColumn can belong to only one
            // grid.
            dgvAltPName.AutoGenerateColumns = false;
            dgvAltKName.AutoGenerateColumns = false;

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "ID";
            tb.Name = "ID";
            tb.HeaderText = "ID";
            tb.Visible = false;
            dgvAltPName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "ID";
            tb.Name = "ID";
            tb.HeaderText = "ID";
            tb.Visible = false;
            dgvAltKName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PartNum";
            tb.Name = "PartNum";
            tb.HeaderText = "Part No";
            tb.Width = 60;
            // PartNum is editable and 60 wide.
            dgvAltPName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PartNum";
            tb.Name = "PartNum";
            tb.HeaderText = "Part No";
            tb.Width = 60;
            dgvAltKName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PartDesc";
            tb.Name = "PartDesc";
            tb.HeaderText = "Part Desc.";
            tb.Width = 115;
            dgvAltPName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PartDesc";
            tb.Name = "PartDesc";
            tb.HeaderText = "Part Desc.";
            tb.Width = 115;
            dgvAltKName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Colour";
            tb.Name = "Colour";
            // The colour column is kept at width 28 with the short header "Col".
            tb.HeaderText = "Col";
            tb.Width = 28;
            dgvAltPName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Colour";
            tb.Name = "Colour";
            tb.HeaderText = "Col";
            tb.Width = 28;
            dgvAltKName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            // NS_ID and ChrgCode are bound but hidden in both alternate-name grids.
            tb.DataPropertyName = "NS_ID";
            tb.Name = "NS_ID";
            tb.HeaderText = "NS_ID";
            tb.Visible = false;
            dgvAltPName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "NS_ID";
            tb.Name = "NS_ID";
            tb.HeaderText = "NS_ID";
            tb.Visible = false;
            dgvAltKName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "ChrgCode";
            tb.Name = "ChrgCode";
            tb.HeaderText = "ChrgCode";
            tb.Visible = false;
            dgvAltPName.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "ChrgCode";
            tb.Name = "ChrgCode";
            tb.HeaderText = "ChrgCode";
            tb.Visible = false;
            dgvAltKName.Columns.Add(tb);

            dgvProdPrice.AutoGenerateColumns = false;

            // All four price grids share one layout. The id columns stay hidden at their least width,
            // so only Description, Price, RetailPrice and Margin are shown.
            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PriceListID";
            tb.Name = "PriceListID";
            tb.HeaderText = "PriceListID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvProdPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Description";
            tb.Name = "Description";
            tb.HeaderText = "Description";
            tb.Visible = true;
            tb.Width = 150;
            dgvProdPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PriceID";
            tb.Name = "PriceID";
            tb.HeaderText = "PriceID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvProdPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "ItemID";
            tb.Name = "ItemID";
            tb.HeaderText = "ItemID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvProdPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Price";
            tb.Name = "Price";
            tb.HeaderText = "Price";
            tb.Visible = true;
            tb.Width = 70;
            dgvProdPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "RetailPrice";
            tb.Name = "RetailPrice";
            tb.HeaderText = "RetailPrice";
            tb.Visible = true;
            tb.Width = 70;
            dgvProdPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Margin";
            tb.Name = "Margin";
            tb.HeaderText = "Margin";
            tb.Visible = true;
            tb.Width = 70;
            dgvProdPrice.Columns.Add(tb);

            // dgvKitPrice repeats the dgvProdPrice layout column for column, with new column
            // objects of its own.
            dgvKitPrice.AutoGenerateColumns = false;

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PriceListID";
            tb.Name = "PriceListID";
            tb.HeaderText = "PriceListID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvKitPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Description";
            tb.Name = "Description";
            tb.HeaderText = "Description";
            tb.Visible = true;
            tb.Width = 150;
            dgvKitPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PriceID";
            tb.Name = "PriceID";
            tb.HeaderText = "PriceID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvKitPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "ItemID";
            tb.Name = "ItemID";
            tb.HeaderText = "ItemID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvKitPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Price";
            tb.Name = "Price";
            tb.HeaderText = "Price";
            tb.Visible = true;
            tb.Width = 70;
            dgvKitPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "RetailPrice";
            tb.Name = "RetailPrice";
            tb.HeaderText = "RetailPrice";
            tb.Visible = true;
            tb.Width = 70;
            dgvKitPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Margin";
            tb.Name = "Margin";
            tb.HeaderText = "Margin";
            tb.Visible = true;
            tb.Width = 70;
            dgvKitPrice.Columns.Add(tb);

            // Same price layout again, for dgvItmPrice.
            dgvItmPrice.AutoGenerateColumns = false;

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PriceListID";
            tb.Name = "PriceListID";
            tb.HeaderText = "PriceListID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvItmPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Description";
            tb.Name = "Description";
            tb.HeaderText = "Description";
            tb.Visible = true;
            tb.Width = 150;
            dgvItmPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PriceID";
            tb.Name = "PriceID";
            tb.HeaderText = "PriceID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvItmPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "ItemID";
            tb.Name = "ItemID";
            tb.HeaderText = "ItemID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvItmPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Price";
            tb.Name = "Price";
            tb.HeaderText = "Price";
            tb.Visible = true;
            tb.Width = 70;
            dgvItmPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "RetailPrice";
            tb.Name = "RetailPrice";
            tb.HeaderText = "RetailPrice";
            tb.Visible = true;
            tb.Width = 70;
            dgvItmPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Margin";
            tb.Name = "Margin";
            tb.HeaderText = "Margin";
            tb.Visible = true;
            tb.Width = 70;
            dgvItmPrice.Columns.Add(tb);

            // Same price layout again, for dgvAssemPrice.
            dgvAssemPrice.AutoGenerateColumns = false;

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PriceListID";
            tb.Name = "PriceListID";
            tb.HeaderText = "PriceListID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvAssemPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Description";
            tb.Name = "Description";
            tb.HeaderText = "Description";
            tb.Visible = true;
            tb.Width = 150;
            dgvAssemPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "PriceID";
            tb.Name = "PriceID";
            tb.HeaderText = "PriceID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvAssemPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "ItemID";
            tb.Name = "ItemID";
            tb.HeaderText = "ItemID";
            tb.Width = tb.MinimumWidth;
            tb.Visible = false;
            dgvAssemPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Price";
            tb.Name = "Price";
            tb.HeaderText = "Price";
            tb.Visible = true;
            tb.Width = 70;
            dgvAssemPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "RetailPrice";
            tb.Name = "RetailPrice";
            tb.HeaderText = "RetailPrice";
            tb.Visible = true;
            tb.Width = 70;
            dgvAssemPrice.Columns.Add(tb);

            tb = new DataGridViewTextBoxColumn();
            tb.DataPropertyName = "Margin";
            tb.Name = "Margin";
            tb.HeaderText = "Margin";
            tb.Visible = true;
            tb.Width = 70;
            dgvAssemPrice.Columns.Add(tb);

            // All four state fields start in NavState. Below, each is switched to AddState only
            // when its code list comes back empty.
            m_State = FormState.NavState;
            m_IState = FormState.NavState;
            m_KState = FormState.NavState;
            m_AState = FormState.NavState;
            // Initial prod code list

            cmd = new SqlCommand("[dbo].[GetProdCodeLst]", m_DB.GetConnection());
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DB.ConnectionTimeout;
            cmd.Parameters.Add("@bus_id", SqlDbType.Int).Value = cboBus.SelectedValue;
            cmd.Parameters["@bus_id"].Direction = ParameterDirection.Input;
            // @item_type is added as an input parameter, and the same command is re-run with 2, 1,
            // 4 and 8. Those values fill m_dtProdLst, m_dtItemLst, m_dtKitLst and m_dtAssemblyLst
            // in turn.
            cmd.Parameters.Add("@item_type", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmd.Parameters["@item_type"].Value = 2;
            cmd.Prepare();
            da = new SqlDataAdapter(cmd);
            // @bus_id here is again the business chosen at the top of the handler.
            da.Fill(m_dtProdLst);

            lstProdCodes.DisplayMember = "PCode";
            lstProdCodes.ValueMember = "ID";
            lstProdCodes.DataSource = m_dtProdLst;

            // With no product codes there is nothing to navigate, so the product side starts in
            // AddState. Example: an empty result sets m_State to AddState, and SetState receives
            // AddState below.
            if (m_dtProdLst.Rows.Count == 0)
                m_State = FormState.AddState;

            // The item list reuses the same adapter, now with @item_type 1.
            cmd.Parameters["@item_type"].Value = 1;
            da.Fill(m_dtItemLst);

            lstItemCodes.DisplayMember = "PCode";
            lstItemCodes.ValueMember = "ID";
            lstItemCodes.DataSource = m_dtItemLst;

            // The item side starts in AddState only when m_dtItemLst is empty.
            if (m_dtItemLst.Rows.Count == 0)
                m_IState = FormState.AddState;

            // @item_type 4 fills the kit code list.
            cmd.Parameters["@item_type"].Value = 4;
            da.Fill(m_dtKitLst);
            cmd.Connection.Close();

            lstKitCodes.DisplayMember = "PCode";
            lstKitCodes.ValueMember = "ID";
            lstKitCodes.DataSource = m_dtKitLst;

            // The kit side starts in AddState only when m_dtKitLst is empty.
            if (m_dtKitLst.Rows.Count == 0)
                m_KState = FormState.AddState;

            // @item_type 8 fills the assembly list. Fill reopens the connection closed just above
            // and closes it again, so this step still reads data.
            cmd.Parameters["@item_type"].Value = 8;
            da.Fill(m_dtAssemblyLst);
            cmd.Connection.Close();

            lstAssemblyCode.DisplayMember = "PCode";
            lstAssemblyCode.ValueMember = "ID";
            lstAssemblyCode.DataSource = m_dtAssemblyLst;

            // The assembly side starts in AddState only when m_dtAssemblyLst is empty.
            if (m_dtAssemblyLst.Rows.Count == 0)
                m_AState = FormState.AddState;

            // The states are applied only after every list and grid is bound. Each call receives
            // the NavState or AddState value decided above for its side.
            SetState(m_State);
            SetIState(m_IState);
            SetKState(m_KState);
            SetAState(m_AState);
        }
        #endregion
    }
}
