/*
 * Imports an order file into the database through a form. Load fills the import-specification
 * combo and creates the DBAccess object that every query uses, and the Import button runs
 * impRawData. impRawData looks up the file path for the site, ImpOrders parses the file into a
 * DataTable shaped by the chosen spec, and SplitTable moves rows without a separate ordering party
 * into a second table. NormalizeUPSData or NormalizeUPSData16 then turns both tables into two
 * DataSets of addresses, customers, orders and items keyed by in-memory integers, and
 * InsertNormalizedData writes them through the stored procedures built in GetCommands, swapping
 * those integers for the Guids the procedures return. The steps share m_DBAccess, static Program
 * fields such as BusID (which ImpOrders and NormalizeUPSData overwrite), and the form's status
 * boxes and progress bar, where each step reports.
 */
#region Using Directives
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using VelroVo.Classes;
#endregion

namespace VelroVo.Forms {
    // frmImpOrders - Imp/Exp Wizard 'Import Orders' Form
    public partial class frmImpOrders : Form {

        public frmImpOrders() {
            InitializeComponent();
        }

        #region frmImpOrders Properties/Members/Constructor Region
        /// <summary>
        /// Copied from Program.m_Key when the form object is created, and the only value handed to
        /// the DBAccess constructor in Load, so a later change to Program.m_Key does not reach this
        /// form.
        /// </summary>
        internal string m_Key = Program.m_Key;
        /// <summary>
        /// Set only in frmImpOrders_Load. Every method below takes its connections and timeouts
        /// from it, so none of them can run before Load has got past the DBAccess constructor; if
        /// that constructor fails, each later call fails into its own catch block.
        /// </summary>
        private DBAccess m_DBAccess;
        #endregion

        #region frmImpOrders Event Region
        /// <summary>
        /// Runs once when the form is shown and prepares everything Import needs: the spec list, a
        /// default spec, the version label and the hidden Trade Direct box. A failure shows one
        /// message box and leaves the form open with whatever was already set.
        /// </summary>
        private void frmImpOrders_Load(object sender, EventArgs e) {
            try {

                DataTable dt = new DataTable();
                m_DBAccess = new DBAccess(m_Key);

                // The procedure is called without parameters and must return SpecName and SpecID
                // columns, because the combo binds to those names below.
                SqlCommand cmd = new SqlCommand("[dbo].[GetImpExpListBySpecID]", m_DBAccess.GetConnection());
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = m_DBAccess.ConnectionTimeout;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);

                // DisplayMember and ValueMember are set before DataSource, so the combo binds
                // straight to the named columns. SelectedValue then yields the SpecID of the
                // chosen row, which impRawData, SplitTable and ImpOrders all cast to int, so
                // SpecID has to come back as an int column.
                cboImpExpSpecID.DisplayMember = "SpecName";
                cboImpExpSpecID.ValueMember = "SpecID";
                cboImpExpSpecID.DataSource = dt;

                // Business 4 preselects spec 11 and every other business spec 2. These are the
                // same two ids that pick NormalizeUPSData16 over NormalizeUPSData in impRawData
                // and that ImpOrders parses with, so this default decides the expected file layout
                // unless the user picks another entry. Program.BusID here is the value set before
                // the form opened; ImpOrders may change it later from the file header, but the
                // default spec is not chosen again.
                if (Program.BusID == 4)
                    cboImpExpSpecID.SelectedValue = 11;
                else
                    cboImpExpSpecID.SelectedValue = 2;

                lblVersion.Text = "Version: " + Application.ProductVersion.ToString();

                // chkTradeDirect is hidden in the designer, so the user never sees or changes it
                // and this mirror of Program.m_TradeDirect is its only source; btnImport_Click
                // reads it and passes it to impRawData.
                if (Program.m_TradeDirect == 1)
                    chkTradeDirect.Checked = true;
                else
                    chkTradeDirect.Checked = false;

                TopMost = true;
                Cursor = Cursors.Default;
            }
            catch (Exception ex) {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error In Import Orders frmImpOrders Load...");
            }
        }

        /// <summary>
        /// The designer turns the control box off, so this button is the form's only way to close.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e) { Close(); }
        #endregion

        #region frmImpOrders Method Region
        /// <summary>
        /// Runs the import pipeline in a fixed order: path lookup, file check, ImpOrders,
        /// SplitTable, one normalizer, then InsertNormalizedData; each step needs the table or
        /// DataSets built by the step before. It returns pBar.Value, which InsertNormalizedData
        /// sets to the count of orders written, so when 12 of 15 orders are written it returns 12.
        /// Early exits return 0, and any exception shows a message box and returns lRetVal, which
        /// is still 0 at that point.
        /// </summary>
        private int impRawData(bool bTradeDirect, bool bDelExisting) {
            SqlCommand sqlStoredProc = new SqlCommand();
            SqlCommand cmd = new SqlCommand();
            DataTable dt = new DataTable();
            DataTable dtRaw = new DataTable();
            DataTable dtRawOP = new DataTable();
            DataTable dtFailedOr;
            DataSet dsOrders = new DataSet();
            DataSet dsOrdersOP;
            DataColumn col = new DataColumn();
            bool bErr = false;
            int lRetVal = 0;
            string sImpPath = "";
            Guid quid = new Guid("00000000-0000-0000-0000-000000000000");

            try {
                // Value is reset before the bar is shown, so a bar left from an earlier run starts
                // empty; InsertNormalizedData later sets its Maximum and moves it once per order
                // written.
                pBar.Value = 0;
                pBar.Visible = true;

                // The file location is stored per site: the procedure gets Program.m_SiteID and a
                // fixed path type and returns the whole path through the 1280-character output
                // @rtn_path.
                sqlStoredProc = new SqlCommand("GetPathBySiteByID", m_DBAccess.GetConnection());
                sqlStoredProc.CommandTimeout = m_DBAccess.CommandTimeout;
                sqlStoredProc.CommandType = CommandType.StoredProcedure;

                sqlStoredProc.Parameters.Add("@site_id", SqlDbType.Int).Direction = ParameterDirection.Input;
                sqlStoredProc.Parameters["@site_id"].Value = Program.m_SiteID;

                sqlStoredProc.Parameters.Add("@path_type", SqlDbType.VarChar, 50).Value = "UPS Import";
                sqlStoredProc.Parameters["@path_type"].Direction = ParameterDirection.Input;

                sqlStoredProc.Parameters.Add("@rtn_path", SqlDbType.VarChar, 1280).Direction = ParameterDirection.Output;

                sqlStoredProc.ExecuteNonQuery();
                // A NULL output becomes an empty string through DBNull.ToString and then fails the
                // File.Exists test below.
                sImpPath = sqlStoredProc.Parameters["@rtn_path"].Value.ToString();
                // This connection is closed here; each later step asks m_DBAccess.GetConnection
                // for its own.
                sqlStoredProc.Connection.Close();
                sqlStoredProc = null;

                // A missing file ends the import with 0 before anything is read or written.
                if (!File.Exists(sImpPath)) {
                    Cursor = Cursors.Default;
                    MessageBox.Show("The File '" + sImpPath + "' does not exist.", "Invalid File Specified...");
                    return 0;
                }

                //Get data frm file in to memory (Table/Array)
                dtRaw = ImpOrders(sImpPath, "ImportOrders");

                // An empty table means the file had no data lines, or the user cancelled the
                // file-in-use prompt in ImpOrders. If ImpOrders failed it returns null, and
                // reading Rows here throws into the catch below, so the user sees a second message
                // box.
                if (dtRaw.Rows.Count == 0) return 0;

                //Process "Ordering Party" into second DataTable.
                dtRawOP = SplitTable(ref dtRaw);
                // SplitTable moves rows out of dtRaw into dtRawOP, so both tables are tested and
                // the import goes on if either holds rows. Example: a file of 8 rows whose
                // ordering-party fields are all blank leaves dtRaw with 0 rows and dtRawOP with 8,
                // and the import continues.
                if ((dtRaw == null || dtRaw.Rows.Count == 0) && (dtRawOP == null || dtRawOP.Rows.Count == 0)) {
                    return 0;
                }

                //Normalize data into DataTable.
                if ((int)cboImpExpSpecID.SelectedValue == 11)
                    dsOrders = (NormalizeUPSData16(ref dtRaw, ref dtRawOP, out dsOrdersOP, out dtFailedOr));
                else
                    dsOrders = (NormalizeUPSData(ref dtRaw, ref dtRawOP, out dsOrdersOP, out dtFailedOr));

                // Spec 11 is normalized by NormalizeUPSData16 and any other spec by
                // NormalizeUPSData; each reads columns by name from the table ImpOrders built with
                // that same spec. Both normalizers fill dsOrdersOP through out, so the OP set is
                // tested too. Every Ord row must reference a Customer row, so two empty Customer
                // tables mean nothing can be written. The thrown message reaches the user through
                // the catch below.
                if (dsOrders.Tables["Customer"].Rows.Count == 0 && dsOrdersOP.Tables["Customer"].Rows.Count == 0) {
                    throw (new Exception("No data rows in memory from File.\r\nAborting Import."));
                }

                // Persist normalized DataSet to SQL database.
                if (!InsertNormalizedData(bDelExisting, ref dsOrders, ref dsOrdersOP, ref pBar, ref txtImpStatus, ref txtStatus, ref dtFailedOr)) {
                    // InsertNormalizedData returns false only when its outer try fails; single
                    // failed rows are logged to txtImpStatus and do not make it false. On false
                    // this assignment replaces the log text, including any row messages written
                    // before the failure.
                    txtImpStatus.Text = "Could not insert normalized data from file.\r\n";
                }

                // pBar.Value is the last order count InsertNormalizedData wrote into the bar, or 0
                // from the reset above when no order was written.
                lRetVal = Program.ToInt(pBar.Value.ToString());
                sqlStoredProc = null;
                return (lRetVal);
            }
            catch (Exception e) {
                sqlStoredProc = null;
                Cursor = Cursors.Default;
                MessageBox.Show(e.Message, "Error In impRawData Method...");
                return (lRetVal);
            }
        }
        /// <summary>
        /// Builds an empty table with the same columns ImpOrders builds. It then moves into it
        /// every raw row whose ordering-party Address1 and postal code equal the ship-to ones, or
        /// whose ordering-party Address1 and postal code are both blank. The returned table holds
        /// those rows, and dtRaw keeps only rows with a separate ordering party. Values are copied
        /// by position, so both tables must come from specs with the same column order; ImpOrders
        /// and this method both take the spec chosen in the combo box.
        /// </summary>
        private DataTable SplitTable(ref DataTable dtRaw) {

            SqlCommand cmdSpec = new SqlCommand();
            DataTable dt = new DataTable();
            DataTable specTable = new DataTable();
            DataColumn col = new DataColumn();

            try {
                //Get the specification for the data file...
                cmdSpec.CommandText = "GetImpExpItemsBySpecID";
                cmdSpec.CommandTimeout = m_DBAccess.CommandTimeout;
                cmdSpec.CommandType = CommandType.StoredProcedure;
                cmdSpec.Connection = m_DBAccess.GetConnection();

                // The spec id comes from the combo, as in ImpOrders, so the column list built
                // below matches the one dtRaw was built with and the copy by position lines up.
                cmdSpec.Parameters.Add("@SpecID", SqlDbType.Int).Value = (int)cboImpExpSpecID.SelectedValue;
                cmdSpec.Parameters["@SpecID"].Direction = ParameterDirection.Input;
                SqlDataAdapter da = new SqlDataAdapter(cmdSpec);
                da.Fill(specTable);
                cmdSpec.Connection.Close();

                // PrimeID is column 0 and the primary key here, as in ImpOrders. The copy below
                // carries each row's PrimeID across, and since the source rows come from one keyed
                // table, the key in dt cannot clash.
                col.ColumnName = "PrimeID";
                col.AllowDBNull = false;
                col.Unique = true;
                dt.Columns.Add(col);
                dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };

                for (int i = 0; i < specTable.Rows.Count; i++) {
                    // Only spec rows whose column 6 reads "False" become columns, named from
                    // column 4 and typed from the code in column 3; for code 22, column 8 also
                    // sets MaxLength. ImpOrders runs the same test, so both tables get the same
                    // columns in the same order.
                    if (specTable.Rows[i].ItemArray[6].ToString() == "False") {
                        col = new DataColumn(specTable.Rows[i].ItemArray[4].ToString());
                        col.DataType = Program.ConvertToColumnType(Program.ToInt(specTable.Rows[i][3].ToString()));

                        if (specTable.Rows[i][3].ToString() == "22")
                            col.MaxLength = Program.ToInt(specTable.Rows[i][8].ToString());
                        
                        col.AllowDBNull = true;
                        dt.Columns.Add(col);
                    }
                }

                dt.AcceptChanges();
                col = null;

                // ImpOrders stores empty values of code-22 fields as "", which the second half of
                // the filter matches. DataTable string comparisons ignore case by default, so "12
                // main st" equals "12 Main St" here. Example: a ship-to and an ordering party both
                // at "12 Main St" with the same postal code move the row; an ordering party on
                // another street keeps it in dtRaw.
                DataRow[] dr = dtRaw.Select("((Address1 = OPAddress1 AND PCode = OPPCode) or (OPAddress1='' AND OPPCode=''))");

                for (int i = 0; i < dr.Length; i++) {
                    DataRow drOld = (DataRow)dr[i];
                    DataRow drNew = dt.NewRow();
                    for (int j = 0; j < drOld.ItemArray.Length; j++) {
                        // Values go by column position, so a change to either column list must
                        // keep both in the same order.
                        drNew[j] = drOld[j];
                    }
                    // Select returned a separate array, so taking the row out of dtRaw while
                    // walking that array does not upset the loop; Remove drops the row from the
                    // collection at once.
                    dtRaw.Rows.Remove(drOld);
                    dtRaw.AcceptChanges();
                    dt.Rows.Add(drNew);
                }

                dt.AcceptChanges();
                return (dt);
            }
            catch (Exception e) {
                // On failure the rows already moved stay in dt and out of dtRaw, and the partly
                // filled dt is returned, so impRawData goes on with the split as far as it got.
                Cursor = Cursors.Default;
                MessageBox.Show(e.Message, "Error In SplitTable Method...");
                return (dt);
            }
        }
        /// <summary>
        /// Parses the import file into a DataTable named TableName. The spec supplies the columns,
        /// the first file line names the business, lines up to the one containing "ADDRESS" are
        /// skipped, and each later line becomes a row until a short or comma-led line ends the
        /// data. It returns the filled table, an empty table with columns when the user cancels the
        /// file-in-use prompt, or null after any exception. It may also overwrite Program.BusID
        /// from the header before the normalizers run.
        /// </summary>
        private DataTable ImpOrders(string sImpPath, string TableName) {

            StreamReader sr;
            SqlDataAdapter da;
            DataRow dr;
            DataTable dt = new System.Data.DataTable(TableName);
            DataTable specTable = new DataTable();
            DataColumn col = new DataColumn();
            SqlCommand cmdSpec = new SqlCommand();
            DialogResult returnButton = DialogResult.None;

            #region Local Variables
            String[] aHdrRow;
            String[] allLines;
            String sChunk = "";
            String sTempChunk = "";
            char[] CRLF = { '\r', '\n' };
            int i, j;
            #endregion

            try {
                //Get the specification for the data file...
                cmdSpec.CommandText = "GetImpExpItemsBySpecID";
                cmdSpec.CommandTimeout = m_DBAccess.CommandTimeout;
                cmdSpec.CommandType = CommandType.StoredProcedure;
                cmdSpec.Connection = m_DBAccess.GetConnection();

                // The spec is the one chosen in the combo box, as in SplitTable and impRawData, so
                // the file is parsed with the layout the normalizer expects.
                if ((int)cboImpExpSpecID.SelectedValue == 11)
                    cmdSpec.Parameters.Add("@SpecID", SqlDbType.Int).Value = 11;
                else
                    cmdSpec.Parameters.Add("@SpecID", SqlDbType.Int).Value = 2;

                cmdSpec.Parameters["@SpecID"].Direction = ParameterDirection.Input;
                da = new SqlDataAdapter(cmdSpec);
                da.Fill(specTable);
                cmdSpec.Connection.Close();

                // Column 0 is the synthetic PrimeID key, so spec field k lands in column k+1 in
                // the row loop below.
                col.ColumnName = "PrimeID";
                col.AllowDBNull = false;
                col.Unique = true;
                dt.Columns.Add(col);
                dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };

                // Same column rules as SplitTable: spec rows whose column 6 reads "False" become
                // columns, named from column 4, typed from the code in column 3, with MaxLength
                // from column 8 for code 22.
                for (i = 0; i < specTable.Rows.Count; i++) {
                    if (specTable.Rows[i].ItemArray[6].ToString() == "False") {
                        col = new DataColumn(specTable.Rows[i].ItemArray[4].ToString());
                        col.DataType = Program.ConvertToColumnType(Program.ToInt(specTable.Rows[i][3].ToString()));

                        if (specTable.Rows[i][3].ToString() == "22")
                            col.MaxLength = Program.ToInt(specTable.Rows[i][8].ToString());

                        col.AllowDBNull = true;
                        dt.Columns.Add(col);
                    }
                }

                dt.AcceptChanges();
                col = null;

                // Refresh repaints the status box at once: the import runs inside the click
                // handler on the UI thread, and the form would not repaint before the handler
                // returns.
                txtStatus.Text = "Opening file: " + sImpPath;
                txtStatus.Refresh();
                // The prompt repeats until Program.IsFileInUse reports the file free or the user
                // picks Cancel. Cancel returns the empty table with columns, which impRawData
                // treats as no data and answers with 0.
                while (Program.IsFileInUse(sImpPath)) {
                    returnButton = MessageBox.Show("'" + sImpPath + "' is open somewhere and is not available to import right now. Please close the file and hit 'OK' To try again or 'Cancel' to abort this import", "Import Order Error - File is in Use.", MessageBoxButtons.OKCancel);
                    if (returnButton == System.Windows.Forms.DialogResult.Cancel) {
                        txtStatus.Text = "Import Cancelled due to File In Use";
                        txtStatus.Refresh();
                        return dt;
                    }
                }

                sr = new StreamReader(sImpPath);
                sChunk = sr.ReadLine();
                // The first line is split on plain commas and only its first cell is used, as the
                // business name.
                aHdrRow = (sChunk.Split(','));

                // Get the current business based on the text name in the first column of the header row
                string sSite = aHdrRow[0].ToString();
                // The business is looked up by that name and its id comes back through the
                // input-output @rtnVar.
                SqlCommand cmd2 = new SqlCommand();
                cmd2.CommandText = "GetBusIDByBusName";
                cmd2.CommandTimeout = m_DBAccess.CommandTimeout;
                cmd2.CommandType = CommandType.StoredProcedure;
                cmd2.Connection = m_DBAccess.GetConnection();

                cmd2.Parameters.Add("@BusName", SqlDbType.VarChar, 50).Value = sSite;
                cmd2.Parameters["@BusName"].Direction = ParameterDirection.Input;
                cmd2.Parameters.Add("@rtnVar", SqlDbType.Int).Direction = ParameterDirection.InputOutput;
                cmd2.ExecuteNonQuery();

                // A non-zero id replaces Program.BusID, which NormalizeUPSData16 passes to product
                // checks and stores on new rows, while NormalizeUPSData overwrites it from each
                // row; 0 keeps the current business. The combo's spec was chosen before this, so
                // the parsing spec does not follow a changed business.
                if ((int)cmd2.Parameters["@rtnVar"].Value != 0)
                    Program.BusID = (int)cmd2.Parameters["@rtnVar"].Value;

                cmd2.Connection.Close();

                // Lines are skipped until one contains "ADDRESS" in any case, taken as the column
                // header row. The first line is tested too, so a first line that already holds the
                // word skips nothing. If no line contains it, ReadLine returns null and the call
                // on it throws into the catch below.
                while (sChunk.ToUpper().Contains("ADDRESS") == false) {
                    sChunk = sr.ReadLine();
                }

                // Everything after the header row is read at once and the reader is closed, so the
                // file is released before parsing.
                sChunk = sr.ReadToEnd();
                sr.Close();

                // Splitting on both CR and LF with RemoveEmptyEntries gives one entry per line for
                // either line ending and drops blank lines, so a blank line in the file cannot end
                // the data; only the length and comma tests below do.
                allLines = sChunk.Split(CRLF, StringSplitOptions.RemoveEmptyEntries);

                // i is one less than the number of spec rows. It serves as both the number of
                // fields asked of Program.ITLSplit and the bound of the field loop, so fields 0 to
                // Count-2 are filled. Example: 40 spec rows give 39 fields, written to columns 1
                // to 39.
                i = specTable.Rows.Count - 1;
                for (j = 0; j < allLines.Length; j++) {
                    // A line shorter than 100 characters ends the parse, not just that line, so
                    // data lines must be at least 100 characters long; any lines after a short one
                    // are ignored.
                    if (allLines[j].Length < 100) break;
                    // A line with no comma after its first character, or one that starts with a
                    // comma, also ends the parse, through the else branch.
                    if (allLines[j].LastIndexOf(',') > 0 && allLines[j].Substring(0, 1) != ",") {
                        sTempChunk = allLines[j].ToString();
                        string[] sarOrd = Program.ITLSplit(sTempChunk, i);
                        // PrimeID is j+1, the 1-based index among the lines after the header, so
                        // the third data line gets 3; the other columns start empty and are set
                        // below.
                        dr = dt.Rows.Add(new Object[] { j + 1 });
                        dr.BeginEdit();
                        for (int k = 0; k < i; k++) {
                            // The conversion is chosen by the code in spec column 3 of row k; a
                            // code with no case here leaves the field null.
                            switch (specTable.Rows[k].ItemArray[3].ToString()) {
                                case "22":
                                    // Empty text becomes "" rather than null, which SplitTable's
                                    // filter relies on; longer text is cut to the spec's Width.
                                    // Example: Width 10 and "Springfield Heights" store
                                    // "Springfiel".
                                    if (String.IsNullOrEmpty(sarOrd[k].ToString()))
                                        dr[k + 1] = "";
                                    else if (sarOrd[k].ToString().Length > Program.ToInt(specTable.Rows[k]["Width"].ToString()))
                                        dr[k + 1] = sarOrd[k].ToString().Substring(0, Program.ToInt(specTable.Rows[k]["Width"].ToString()));
                                    else if (sarOrd[k].ToString().Length > 0)
                                        dr[k + 1] = sarOrd[k].ToString();
                                    break;

                                // One leading "$" is removed before Program.ToDecimal, so "$12.50"
                                // is read as 12.50; empty values become DBNull.
                                case "5": // decimal
                                    if (String.IsNullOrEmpty(sarOrd[k].ToString()))
                                        dr[k + 1] = DBNull.Value;
                                    else if (sarOrd[k].Length > 0) {
                                        if (sarOrd[k].ToString().StartsWith("$"))
                                            sarOrd[k] = sarOrd[k].ToString().Substring(1);
                                        dr[k + 1] = Program.ToDecimal(sarOrd[k]);
                                    }
                                    break;

                                // Codes 8 and 16 both go through Program.ToInt; empty values
                                // become DBNull.
                                case "8":
                                    if (String.IsNullOrEmpty(sarOrd[k].ToString()))
                                        dr[k + 1] = DBNull.Value;
                                    else
                                        dr[k + 1] = Program.ToInt(sarOrd[k].ToString());
                                    break;

                                // Convert.ToDateTime parses with the current culture; a value it
                                // cannot read throws, which ends the whole parse in the catch
                                // below with null.
                                case "4":
                                    if (String.IsNullOrEmpty(sarOrd[k].ToString()))
                                        dr[k + 1] = DBNull.Value;
                                    else
                                        dr[k + 1] = Convert.ToDateTime(sarOrd[k].ToString());
                                    break;

                                // Same handling as code 5: one leading "$" is stripped, then
                                // Program.ToDecimal converts the rest.
                                case "6":
                                    if (String.IsNullOrEmpty(sarOrd[k].ToString()))
                                        dr[k + 1] = DBNull.Value;
                                    else {
                                        if (sarOrd[k].ToString().StartsWith("$"))
                                            sarOrd[k] = sarOrd[k].ToString().Substring(1);
                                        dr[k + 1] = Program.ToDecimal(sarOrd[k].ToString());
                                    }
                                    break;

                                case "16":
                                    if (String.IsNullOrEmpty(sarOrd[k].ToString()))
                                        dr[k + 1] = DBNull.Value;
                                    else
                                        dr[k + 1] = Program.ToInt(sarOrd[k].ToString());
                                    break;

                                // Convert.ToBoolean accepts only "True" or "False", in any case
                                // and with surrounding spaces; other text such as "Yes" throws and
                                // ends the parse.
                                case "2":
                                    if (String.IsNullOrEmpty(sarOrd[k].ToString()))
                                        dr[k + 1] = DBNull.Value;
                                    else if (sarOrd[k].Length > 0)
                                        dr[k + 1] = Convert.ToBoolean(sarOrd[k].ToString());
                                    break;

                            }
                        }
                        // EndEdit commits the field values together and AcceptChanges marks the
                        // row unchanged, so the table reaches the later steps with no pending
                        // changes.
                        dr.EndEdit();
                        dr.AcceptChanges();
                    }
                    else {
                        // Blank line, must be end of data...
                        break;
                    }
                }
                dt.AcceptChanges();
                // The status shows Program.BusID as it stands after the header lookup.
                txtStatus.Text = "Converted '" + sImpPath + "' File to Recordset; BusID is " + Program.BusID + ".";
                txtStatus.Refresh();
                return dt;
            }
            catch (Exception e) {
                Cursor = Cursors.Default;
                // After this message box impRawData receives null, and its own catch shows
                // another.
                MessageBox.Show(e.Message, "Error In ImpOrders Method...");
                return null;
            }
        }

        /// <summary>
        /// Resolves a country for one order's address into a two-letter code (returned) and a
        /// numeric id (lCountry). The normalizers treat lCountry 0 as a failed order, which happens
        /// only for an unknown country text or an exception. After choosing, it cross-checks the
        /// province and postal code against the database and only appends warnings to txtImpStatus;
        /// these never change the result. Example: country "Canada" gives "CA" and 1, with a
        /// warning if the province belongs elsewhere.
        /// </summary>
        private string GetCountry(int lngID, string txtCountry, string txtProv, string txtPCode, out int lCountry) {

            SqlDataAdapter da;
            SqlCommand dbCommand = new SqlCommand();
            DataTable dt = new DataTable();
            DataTable dt1 = new DataTable();
            string sRtnVal = "";

            try {
                // The whole country and province list is loaded on every call and filtered in
                // memory: column 0 is read as the numeric id, column 2 as the returned code, and
                // the filters use the Prov and Code2 columns.
                dbCommand.CommandText = "GetCountryProvList";
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandTimeout = m_DBAccess.CommandTimeout;
                dbCommand.Connection = m_DBAccess.GetConnection();

                da = new SqlDataAdapter(dbCommand);
                da.Fill(dt);
                dbCommand.Connection.Close();

                // Only these exact texts, after trimming, take the fixed answers. "ca" falls
                // through to the Code2 lookup, where DataTable's case-insensitive comparison finds
                // "CA" and the trimmed input "ca" is returned.
                if (txtCountry.Trim() == "CA" || txtCountry.Trim() == "Canada") {
                    sRtnVal = "CA";
                    lCountry = 1;
                }
                else if (txtCountry.Trim() == "US" || txtCountry.Trim() == "United States") {
                    sRtnVal = "US";
                    lCountry = 2;
                }
                else if (txtProv.Length > 0 && txtCountry.Length == 0) {
                    DataRow[] drows = dt.Select("Prov='" + txtProv.Trim() + "'");
                    // An unknown province falls back to "US" and 2 rather than failing.
                    if (drows.GetLength(0) == 0) {
                        sRtnVal = "US";
                        lCountry = 2;
                    }
                    else {
                        sRtnVal = drows[0][2].ToString();
                        // The cast needs column 0 to hold an Int32; any other type throws into the
                        // catch, which returns "" and 0.
                        lCountry = (int)drows[0][0];
                    }
                }
                else if (txtCountry.Length > 0) {
                    DataRow[] drows = dt.Select("Code2='" + txtCountry.Trim() + "'");
                    if (drows.GetLength(0) > 0) {
                        sRtnVal = txtCountry.Trim();
                        lCountry = Program.ToInt(drows[0][0].ToString());
                    }
                    else {
                        // The message box pauses the import for each order with an unknown
                        // country; "" and 0 tell the caller to record the order as failed.
                        Cursor = Cursors.Default;
                        MessageBox.Show("Cannot find " + txtCountry + " in the database!", "Country Not Found...");
                        lCountry = 0;
                        return ("");
                    }
                }
                else {
                    // No country and no province also default to "US" and 2.
                    sRtnVal = "US";
                    lCountry = 2;
                }

                // The cross-check starts by looking up the country that owns the province.
                dbCommand = new SqlCommand("GetCountryByProv");
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandTimeout = m_DBAccess.CommandTimeout;
                dbCommand.Connection = m_DBAccess.GetConnection();

                dbCommand.Parameters.Add("@Prov", SqlDbType.VarChar, 20).Value = txtProv.Trim();
                dbCommand.Parameters["@Prov"].Direction = ParameterDirection.Input;
                da = new SqlDataAdapter(dbCommand);
                da.Fill(dt1);
                dbCommand.Connection.Close();

                // If the province gives nothing, the postal code is tried, filling the same dt1.
                if (dt1.Rows.Count == 0) {
                    dbCommand = new SqlCommand("GetCountryCityProvByPostalCodeCountry");
                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbCommand.CommandTimeout = m_DBAccess.CommandTimeout;
                    dbCommand.Connection = m_DBAccess.GetConnection();

                    dbCommand.Parameters.Add("@PostalCode", SqlDbType.VarChar, 20).Value = txtPCode.Trim();
                    dbCommand.Parameters["@PostalCode"].Direction = ParameterDirection.Input;
                    da = new SqlDataAdapter(dbCommand);
                    da.Fill(dt1);
                    dbCommand.Connection.Close();
                }

                // Neither lookup matched, so a warning is added, starting a new line only when the
                // box already holds text; the result stays as chosen above.
                if (dt1.Rows.Count == 0) {
                    if (txtImpStatus.Text.Length == 0) {
                        txtImpStatus.Text = "Order " + lngID + " has a State/Prov of '" + txtProv + "' which has no match for a Country";
                        txtImpStatus.Refresh();
                    }
                    else {
                        txtImpStatus.Text = txtImpStatus.Text + "\r\nOrder " + lngID + " has a State/Prov of '" + txtProv + "' which has no match for a Country!";
                        txtImpStatus.Refresh();
                    }
                }
                else {
                    // The first column of the first match is compared as text with lCountry.
                    // Example: lCountry 2 and a row holding 1 add an "inconsistent" warning and
                    // still return "US".
                    if (dt1.Rows[0][0].ToString() != lCountry.ToString()) {
                        if (txtImpStatus.Text.Length == 0) {
                            txtImpStatus.Text = "Order " + lngID + " has an inconsistent Shipping Address i.e. Country/State don't match";
                            txtImpStatus.Refresh();
                        }
                        else {
                            txtImpStatus.Text = txtImpStatus.Text + "\r\nOrder " + lngID + " has an inconsistent Shipping Address i.e. Country/State don't match";
                            txtImpStatus.Refresh();
                        }
                    }
                }

                // A last lookup by postal code runs and is filtered to the chosen country id; the
                // return value was already fixed above.
                dbCommand = new SqlCommand("GetCountryByPCode");
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandTimeout = m_DBAccess.CommandTimeout;
                dbCommand.Connection = m_DBAccess.GetConnection();

                dbCommand.Parameters.Add("@PCode", SqlDbType.VarChar, 20).Value = txtPCode.Trim();
                dbCommand.Parameters["@PCode"].Direction = ParameterDirection.Input;
                dt1 = new DataTable();
                da = new SqlDataAdapter(dbCommand);
                da.Fill(dt1);
                dbCommand.Connection.Close();

                DataRow[] drows2 = dt1.Select("DestCountry=" + lCountry);

                return (sRtnVal);
            }
            catch (Exception e) {
                // On any exception the caller gets "" and 0, so the order is recorded as failed.
                Cursor = Cursors.Default;
                MessageBox.Show(e.Message, "Error In GetCountry Method...");
                lCountry = 0;
                return (""); ;
            }
        }

        /// <summary>
        /// Entry point of an import run: it checks that a spec is selected, shows a wait cursor and
        /// hands the check-box states to impRawData, which does all the work on the UI thread, so
        /// the form does not respond until it returns.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e) {

            // Both status boxes are cleared first, so messages from an earlier run do not mix with
            // this one; the later steps append to txtImpStatus.
            txtImpStatus.Text = "";
            txtImpStatus.Refresh();

            txtStatus.Text = "";
            txtStatus.Refresh();

            try {
                // Without a selection the dropdown is opened for the user and nothing runs.
                if (cboImpExpSpecID.SelectedIndex == -1) {
                    txtStatus.Text = "Please select a Business first.";
                    cboImpExpSpecID.DroppedDown = true;
                    System.Windows.Forms.Cursor.Current = Cursors.Arrow;
                    return;
                }

                Cursor = Cursors.WaitCursor;
                txtImpStatus.Text = "";
                txtStatus.Text = "Starting Import Process";
                txtStatus.Refresh();

                bool bTradeDirect = chkTradeDirect.Checked;

                // The two booleans are read once here; InsertNormalizedData still reads
                // chkDelExisting itself for each order, which gives the same value as long as the
                // box is not changed during the run.
                int lTotalRows = impRawData(bTradeDirect, chkDelExisting.Checked);

                Cursor = Cursors.Default;
            }
            catch (Exception ex) {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error In impRawData Method...");
            }
        }

        /// <summary>
        /// Returns the product rows a product code has under one delivery mode and country id, or
        /// null after a message box on failure. The normalizers call it with (3, 1) for
        /// destinations whose code starts with "CA" and (4, 2) otherwise, and read ProdID as a Guid
        /// and PkgSurChg from the first row; GetUPSDirectUS reads BillableWt, Weight, Qty and
        /// PkgSurChg from every row. A null return makes those callers throw on Rows, which their
        /// own catch blocks handle.
        /// </summary>
        private DataTable GetProductInfoByDelModeCountryID(string PCode, int DelMode, int CountryID) {
            DataTable dt = new DataTable();
            try {
                SqlDataAdapter da;
                SqlCommand cmd = new SqlCommand("GetProductInfoByDelModeCountryID");
                cmd.CommandTimeout = m_DBAccess.CommandTimeout;
                cmd.Connection = m_DBAccess.GetConnection();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@PCode", SqlDbType.VarChar, 20).Value = PCode;
                cmd.Parameters["@PCode"].Direction = ParameterDirection.Input;
                cmd.Parameters.Add("@DelMode", SqlDbType.Int).Value = DelMode;
                cmd.Parameters["@DelMode"].Direction = ParameterDirection.Input;
                cmd.Parameters.Add("@Country", SqlDbType.Int).Value = CountryID;
                cmd.Parameters["@Country"].Direction = ParameterDirection.Input;
                da = new SqlDataAdapter(cmd);
                da.Fill(dt);
                cmd.Connection.Close();
                return (dt);
            }
            catch (Exception ex) {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error In GetProductInfoByDelModeCountryID Method...");
                return (null);
            }
        }

        /// <summary>
        /// Same parameters and error handling as GetProductInfoByDelModeCountryID, calling its own
        /// procedure.
        /// </summary>
        private DataTable GetProductInfoSumByDelModeCountryID(string PCode, int DelMode, int CountryID) {
            DataTable dt = new DataTable();
            try {
                SqlDataAdapter da;
                SqlCommand cmd = new SqlCommand("GetProductInfoSumByDelModeCountryID");
                cmd.CommandTimeout = m_DBAccess.CommandTimeout;
                cmd.Connection = m_DBAccess.GetConnection();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@PCode", SqlDbType.VarChar, 20).Value = PCode;
                cmd.Parameters["@PCode"].Direction = ParameterDirection.Input;
                cmd.Parameters.Add("@DelMode", SqlDbType.Int).Value = DelMode;
                cmd.Parameters["@DelMode"].Direction = ParameterDirection.Input;
                cmd.Parameters.Add("@Country", SqlDbType.Int).Value = CountryID;
                cmd.Parameters["@Country"].Direction = ParameterDirection.Input;
                da = new SqlDataAdapter(cmd);
                da.Fill(dt);
                cmd.Connection.Close();
                return (dt);
            }
            catch (Exception ex) {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error In GetProductInfoSumByDelModeCountryID Method...");
                return (null);
            }
        }

        /// <summary>
        /// Adds up a rate for every product row under delivery mode 4 and country 2. Each row calls
        /// the rate procedure once with the destination PCode, the larger of its billable and
        /// actual weight, NoOfPkgs times its Qty as the package count, its PkgSurChg as handling
        /// and the Resident flag, then adds Qty times the returned rate. Example: a row with Qty 2
        /// and a returned rate of 10.50 adds 21.00. No product rows give 0, and any exception shows
        /// a message box and gives 0.
        /// </summary>
        private decimal GetUPSDirectUS(string PCode, int Wt, int NoOfPkgs, bool Resident, string ProductCode) {
            decimal rtnVal = 0;
            try {
                DataTable dt = new DataTable();
                dt = GetProductInfoByDelModeCountryID(ProductCode, 4, 2);
                if (dt.Rows.Count > 0) {
                    SqlCommand cmd = new SqlCommand("GetUPSDirectUS");
                    cmd.CommandTimeout = m_DBAccess.CommandTimeout;
                    cmd.Connection = m_DBAccess.GetConnection();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@PCode", SqlDbType.VarChar, 20).Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@Wt", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@NoOfPkgs", SqlDbType.Int).Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@Resident", SqlDbType.Bit).Direction = ParameterDirection.Input;
                    cmd.Parameters.Add("@Handling", SqlDbType.Int).Direction = ParameterDirection.Input;
                    // @rtnVal is input-output with precision 18 and scale 2, so rates come back
                    // with two decimal places; it is reset to 0 before each call so a rate from
                    // the previous row cannot carry over.
                    cmd.Parameters.Add("@rtnVal", SqlDbType.Decimal).Direction = ParameterDirection.InputOutput;
                    cmd.Parameters["@rtnVal"].Precision = 18;
                    cmd.Parameters["@rtnVal"].Scale = 2;
                    foreach (DataRow dr in dt.Rows) {
                        cmd.Parameters["@PCode"].Value = PCode.ToString();
                        // The weights are compared as decimals but sent as ints through
                        // Program.ToInt on their text.
                        if (Program.ToDecimal(dr["BillableWt"]) > Program.ToDecimal(dr["Weight"])) {
                            cmd.Parameters["@Wt"].Value = Program.ToInt(dr["BillableWt"].ToString());
                        }
                        else {
                            cmd.Parameters["@Wt"].Value = Program.ToInt(dr["Weight"].ToString());
                        }
                        cmd.Parameters["@NoOfPkgs"].Value = NoOfPkgs * Program.ToInt(dr["Qty"].ToString());
                        cmd.Parameters["@Resident"].Value = Resident;
                        cmd.Parameters["@Handling"].Value = Program.ToInt(dr["PkgSurChg"].ToString());
                        cmd.Parameters["@rtnVal"].Value = 0;
                        cmd.ExecuteNonQuery();
                        rtnVal += (Program.ToDecimal(dr["Qty"]) * Program.ToDecimal(cmd.Parameters["@rtnVal"].Value));
                    }
                    cmd.Connection.Close();
                }
                return (rtnVal);
            }
            catch (Exception ex) {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error In GetUPSDirectUS Method...");
                return (new decimal(0));
            }
        }
        private decimal GetUPSConnectCA_US(string PCode, int Wt) {
            try {
                decimal rtnVal = 0;

                SqlCommand cmd = new SqlCommand("GetUPSDirectUS");
                cmd.CommandTimeout = m_DBAccess.CommandTimeout;
                cmd.Connection = m_DBAccess.GetConnection();
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@PCode", SqlDbType.VarChar, 20).Value = PCode;
                cmd.Parameters["@PCode"].Direction = ParameterDirection.Input;

                cmd.Parameters.Add("@Wt", SqlDbType.Int).Value = Wt;
                cmd.Parameters["@Wt"].Direction = ParameterDirection.Input;

                cmd.Parameters.Add("@rtnVal", SqlDbType.Decimal).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();

                rtnVal = Program.ToDecimal(cmd.Parameters["@rtnVal"].Value);
                cmd.Connection.Close();

                return (rtnVal);
            }
            catch (Exception ex) {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error In GetUPSConnectCA_US Method...");
                return (new decimal(0));
            }
        }

        #endregion
        #region Methods - NormalizeData(TableName, TableNameOP) to NormalizeData(TableName, OtherClient)
        /// <summary>
        /// Builds an empty Orders DataSet with four tables, Address, Customer, Ord and OrdItems,
        /// linked by four relations; each normalizer calls it twice, once for the ship-to set and
        /// once for the OP set. The relations add foreign-key constraints, so rows must be added
        /// parent first: an Address row before any Customer row pointing at its AddID, Customer
        /// rows before an Ord row naming them, and an Ord row before its items. The text column
        /// limits match the parameter sizes in GetCommands. On failure it shows a message box and
        /// returns null.
        /// </summary>
        internal DataSet GetOrdersDataSet() {
            DataSet pDS = new DataSet("Orders");

            DataTable dtAdrs = new System.Data.DataTable("Address");
            DataTable dtCust = new System.Data.DataTable("Customer");
            DataTable dtOrd = new System.Data.DataTable("Ord");
            DataTable dtOrdI = new System.Data.DataTable("OrdItems");

            try {
                #region Table: 'dtAdrs - Address'
                // AddID is the in-memory address key the normalizers number from 1 in each
                // DataSet; it never goes to the database, where InsAddress hands out its own ids.
                DataColumn col = new System.Data.DataColumn("AddID", System.Type.GetType("System.Int32"));
                col.Unique = true;
                col.AllowDBNull = false;
                dtAdrs.Columns.Add(col);
                dtAdrs.PrimaryKey = new DataColumn[] { dtAdrs.Columns[0] };

                // AddBit holds 1, 6 or 7 as set by the normalizers and is sent as @add_bit.
                col = new System.Data.DataColumn("AddBit", System.Type.GetType("System.Int32"));
                col.AllowDBNull = false;
                col.DefaultValue = 0;
                dtAdrs.Columns.Add(col);

                // NormalizeUPSData sets this from the row's text; NormalizeUPSData16 always stores
                // true.
                col = new DataColumn("Residential", System.Type.GetType("System.Boolean"));
                col.DefaultValue = true;
                dtAdrs.Columns.Add(col);

                // Values over 80 characters are refused by the column; the normalizers copy
                // Address1 without cutting it, so longer text throws into their row catch.
                col = new System.Data.DataColumn("Address1", System.Type.GetType("System.String"));
                col.AllowDBNull = false;
                col.DefaultValue = "";
                col.MaxLength = 80;
                dtAdrs.Columns.Add(col);

                col = new System.Data.DataColumn("Address2", System.Type.GetType("System.String"));
                col.AllowDBNull = false;
                col.DefaultValue = "";
                col.MaxLength = 80;
                dtAdrs.Columns.Add(col);

                col = new System.Data.DataColumn("City", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.MaxLength = 50;
                dtAdrs.Columns.Add(col);

                col = new System.Data.DataColumn("Prov", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.MaxLength = 50;
                dtAdrs.Columns.Add(col);

                col = new System.Data.DataColumn("PostalCode", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.Unique = false;
                col.MaxLength = 50;
                dtAdrs.Columns.Add(col);

                col = new System.Data.DataColumn("Country", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                dtAdrs.Columns.Add(col);

                col = new System.Data.DataColumn("Phone", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.DefaultValue = "";
                col.MaxLength = 30;
                dtAdrs.Columns.Add(col);

                col = new System.Data.DataColumn("Fax", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.DefaultValue = "";
                col.MaxLength = 30;
                dtAdrs.Columns.Add(col);

                col = new System.Data.DataColumn("Email", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.DefaultValue = "";
                col.MaxLength = 255;
                dtAdrs.Columns.Add(col);

                col = new System.Data.DataColumn("Notes", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.DefaultValue = "";
                col.MaxLength = 255;
                dtAdrs.Columns.Add(col);

                dtAdrs.AcceptChanges();
                pDS.Tables.Add(dtAdrs);
                #endregion

                #region Table: 'dtCust - Customer'
                // ID is the in-memory customer key; ordering-party and ship-to customers share
                // this table and this numbering.
                col = new DataColumn("ID", System.Type.GetType("System.Int32"));
                col.Unique = true;
                col.AllowDBNull = false;
                dtCust.Columns.Add(col);
                dtCust.PrimaryKey = new DataColumn[] { dtCust.Columns[0] };

                col = new DataColumn("BusID", System.Type.GetType("System.Int32"));
                col.AllowDBNull = false;
                col.DefaultValue = 1;
                dtCust.Columns.Add(col);

                col = new System.Data.DataColumn("CustName", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.DefaultValue = "";
                col.MaxLength = 80;
                dtCust.Columns.Add(col);

                col = new DataColumn("AddID", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                dtCust.Columns.Add(col);

                // AddressBit 6 or 7 marks an ordering party and 1 a separate ship-to;
                // InsertNormalizedData picks its path by these values.
                col = new DataColumn("AddressBit", System.Type.GetType("System.Int32"));
                col.AllowDBNull = false;
                col.DefaultValue = 0;
                dtCust.Columns.Add(col);

                // OrderPartyID on a Customer row is not covered by a relation: a party holds its
                // own ID, a ship-to its party's ID, and InsertNormalizedData selects on it.
                col = new System.Data.DataColumn("OrderPartyID", System.Type.GetType("System.Int32"));
                col.AllowDBNull = false;
                col.DefaultValue = 0;
                dtCust.Columns.Add(col);

                col = new DataColumn("ShipNotes", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.DefaultValue = "";
                col.MaxLength = 1000;
                dtCust.Columns.Add(col);

                col = new DataColumn("Notes", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.DefaultValue = "";
                col.MaxLength = 2000;
                dtCust.Columns.Add(col);

                col = new DataColumn("Cur", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.DefaultValue = "";
                col.MaxLength = 3;
                dtCust.Columns.Add(col);

                col = new DataColumn("IRNumber", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.DefaultValue = "";
                col.MaxLength = 20;
                dtCust.Columns.Add(col);

                dtCust.AcceptChanges();
                pDS.Tables.Add(dtCust);

                // This relation makes Customer.AddID a foreign key, so adding a Customer row whose
                // AddID is not yet in Address throws; it also lets InsertNormalizedData read
                // drowadrs[0] without a missing-row check.
                DataRelation DR = new DataRelation("relCustAddress", dtAdrs.Columns["AddID"], dtCust.Columns["AddID"]);
                pDS.Relations.Add(DR);
                #endregion

                #region Table: 'dtOrd - "Ord"'
                col = new DataColumn("ID", System.Type.GetType("System.Int32"));
                col.Unique = true;
                col.AllowDBNull = false;
                dtOrd.Columns.Add(col);
                dtOrd.PrimaryKey = new DataColumn[] { dtOrd.Columns[0] };

                // OrderID is the order number from the file, used for the duplicate lookup and
                // sent as @ord_id; ID is the in-memory key the items point to.
                col = new DataColumn("OrderID", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                dtOrd.Columns.Add(col);

                col = new DataColumn("BusID", System.Type.GetType("System.Int32"));
                col.AllowDBNull = false;
                col.DefaultValue = 1;
                dtOrd.Columns.Add(col);

                col = new DataColumn("AddID", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                col.DefaultValue = 0;
                dtOrd.Columns.Add(col);

                col = new DataColumn("ShipVia", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                dtOrd.Columns.Add(col);

                col = new DataColumn("DelMode", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                dtOrd.Columns.Add(col);

                col = new DataColumn("Express", System.Type.GetType("System.Boolean"));
                col.AllowDBNull = false;
                col.DefaultValue = false;
                dtOrd.Columns.Add(col);

                // ServiceLevel stays null when no carrier branch sets it.
                col = new DataColumn("ServiceLevel", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                dtOrd.Columns.Add(col);

                col = new DataColumn("OrderPartyID", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                dtOrd.Columns.Add(col);

                col = new DataColumn("ShipToID", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                dtOrd.Columns.Add(col);

                col = new DataColumn("PONumber", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.MaxLength = 25;
                col.DefaultValue = "";
                dtOrd.Columns.Add(col);

                col = new DataColumn("Amount", System.Type.GetType("System.Decimal"));
                col.AllowDBNull = false;
                col.DefaultValue = 0;
                dtOrd.Columns.Add(col);

                col = new DataColumn("Cur", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.MaxLength = 3;
                col.DefaultValue = "";
                dtOrd.Columns.Add(col);

                col = new DataColumn("ShipNotes", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.MaxLength = 512;
                col.DefaultValue = "";
                dtOrd.Columns.Add(col);

                col = new DataColumn("Email", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.MaxLength = 50;
                col.DefaultValue = "";
                dtOrd.Columns.Add(col);

                col = new DataColumn("Attention", System.Type.GetType("System.String"));
                col.AllowDBNull = true;
                col.MaxLength = 50;
                col.DefaultValue = "";
                dtOrd.Columns.Add(col);

                // DefaultValue is evaluated once, when this table is built, so a row left to the
                // default would carry that build time; the normalizers set OrderDate on each row
                // themselves.
                col = new DataColumn("OrderDate", System.Type.GetType("System.DateTime"));
                col.AllowDBNull = false;
                col.DefaultValue = System.DateTime.Now;
                dtOrd.Columns.Add(col);

                col = new DataColumn("ShipDate", System.Type.GetType("System.DateTime"));
                col.AllowDBNull = true;
                dtOrd.Columns.Add(col);

                // Not nullable and limited to 20 characters; the normalizers copy the file value
                // without cutting it.
                col = new DataColumn("CarrierAcctNo", System.Type.GetType("System.String"));
                col.AllowDBNull = false;
                col.MaxLength = 20;
                col.DefaultValue = "";
                dtOrd.Columns.Add(col);

                col = new DataColumn("ServiceType", System.Type.GetType("System.String"));
                col.AllowDBNull = false;
                col.MaxLength = 50;
                col.DefaultValue = "";
                dtOrd.Columns.Add(col);

                dtOrd.AcceptChanges();
                pDS.Tables.Add(dtOrd);

                // For Sold To Party if no Ordering Party is present
                DataRelation DR1 = new DataRelation("relOrd_to_Cust_OrdPartyID_To_ID", dtCust.Columns["ID"], dtOrd.Columns["OrderPartyID"]);
                pDS.Relations.Add(DR1);

                // For the typical case of Ordering Party is not it's own Ship To Party
                DataRelation DR2 = new DataRelation("relOrd_to_Cust_ShipToID_To_ID", dtCust.Columns["ID"], dtOrd.Columns["ShipToID"]);
                // Both relations point at Customer.ID, so Customer rows must exist for both
                // OrderPartyID and ShipToID before an Ord row is added.
                pDS.Relations.Add(DR2);

                #endregion

                #region Table: 'dtOrdI - "OrdItems"'
                // ID is unique across the items of every order in one DataSet; the normalizers
                // take Max(ID) + 1.
                col = new DataColumn("ID", System.Type.GetType("System.Int32"));
                col.Unique = true;
                col.AllowDBNull = false;
                dtOrdI.Columns.Add(col);
                dtOrdI.PrimaryKey = new DataColumn[] { dtOrdI.Columns[0] };

                col = new DataColumn("OrderID", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                dtOrdI.Columns.Add(col);

                col = new DataColumn("Quantity", System.Type.GetType("System.Int32"));
                col.AllowDBNull = false;
                col.DefaultValue = 1;
                dtOrdI.Columns.Add(col);

                // ProdID is the Guid from the product lookup, and the normalizers' item dedupe
                // filters on it.
                col = new DataColumn("ProdID", System.Type.GetType("System.Guid"));
                col.AllowDBNull = true;
                dtOrdI.Columns.Add(col);

                col = new DataColumn("Amount", System.Type.GetType("System.Decimal"));
                col.AllowDBNull = false;
                col.DefaultValue = 0;
                dtOrdI.Columns.Add(col);

                col = new DataColumn("Notes", System.Type.GetType("System.String"));
                col.AllowDBNull = false;
                col.MaxLength = 50;
                col.DefaultValue = "";
                dtOrdI.Columns.Add(col);

                col = new DataColumn("PkgSurChg", System.Type.GetType("System.Int32"));
                col.AllowDBNull = true;
                dtOrdI.Columns.Add(col);

                // Sort is the item's position within its order, counted from 1 by the normalizers.
                col = new DataColumn("Sort", System.Type.GetType("System.Int32"));
                col.AllowDBNull = false;
                col.DefaultValue = 1;
                dtOrdI.Columns.Add(col);

                dtOrdI.AcceptChanges();
                pDS.Tables.Add(dtOrdI);
                #endregion

                // This relation's constraint cascades deletes from Ord to OrdItems, which the
                // normalizers use to drop a failed order's items by deleting only its Ord row.
                DataRelation DR3 = new DataRelation("relOrd_to_OrdItems_OrdID_To_ID", dtOrd.Columns["ID"], dtOrdI.Columns["OrderID"]);
                pDS.Relations.Add(DR3);
                pDS.AcceptChanges();
            }
            catch (Exception ex) {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error In InsOrder Method...");
                return (null);
            }

            return (pDS);
        }

        /// <summary>
        /// Turns the parsed rows into two DataSets: the return value built from dtRaw (rows with a
        /// separate ordering party) and dsOP from dtRawOP, while dtFailed lists each failed order
        /// and counts its raw rows. Each raw row is one order line: it is validated (product, both
        /// countries), then its ship-to address, ordering-party address, ordering-party customer,
        /// ship-to customer, order and item are found or created in that order, which the relation
        /// constraints need. Rows with the same OrderID collapse into one Ord row with several
        /// items. A failure removes the order from the DataSet and marks it failed, so its later
        /// rows are only counted.
        /// </summary>
        private DataSet NormalizeUPSData(ref DataTable dtRaw, ref DataTable dtRawOP, out DataSet dsOP, out DataTable dtFailed) {

            Guid quid = new Guid("00000000-0000-0000-0000-000000000000");
            Guid missing = new Guid("00000000-0000-0000-0000-000000000000");

            DataSet DS = new DataSet("Orders");
            dsOP = new DataSet("OrdersOP");

            txtStatus.Text = "Parsing data into memory...";
            txtStatus.Refresh();

            // dtFailed is keyed by OrderID; ProdCount counts the order's raw rows, including those
            // skipped after the failure, and InsertNormalizedData adds these counts to its totals.
            // It is shared by both passes.
            dtFailed = new DataTable("FailedOrders");
            DataColumn col = new DataColumn("OrderID", System.Type.GetType("System.Int32"));
            col.Unique = true;
            col.AllowDBNull = false;
            dtFailed.Columns.Add(col);
            dtFailed.PrimaryKey = new DataColumn[] { dtFailed.Columns[0] };

            col = new DataColumn("ProdCount", System.Type.GetType("System.Int32"));
            col.AllowDBNull = false;
            col.DefaultValue = 1;
            dtFailed.Columns.Add(col);

            dtFailed.AcceptChanges();

            // Both sets get the same empty schema, replacing the DataSets created above.
            DS = GetOrdersDataSet();
            dsOP = GetOrdersDataSet();

            DataTable dtAdrs = DS.Tables["Address"];
            DataTable dtCust = DS.Tables["Customer"];
            DataTable dtOrd = DS.Tables["Ord"];
            DataTable dtOrdI = DS.Tables["OrdItems"];
            DataTable dtRow = new DataTable();
            DataTable dtRows = new DataTable();

            int lOrderID = 0;
            int lDupOrderID = 0;
            int lAddID;
            int lCustID;
            int lOrdID;
            int lCountry = 0;
            int lOPCountry = 0;

            Guid gBase = new Guid("00000000-0000-0000-0000-000000000000");
            string sCountry = "";
            string sOPCountry = "";
            string sProdID = "";

            SqlCommand cmd = new SqlCommand("GetExchange");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DBAccess.CommandTimeout;
            cmd.Connection = m_DBAccess.GetConnection();

            // Pass 0 writes into DS from dtRaw; pass 1 switches the four table variables to dsOP
            // and reads dtRawOP, so in-memory ids start again at 1 in dsOP and an order failed in
            // pass 0 is also skipped in pass 1.
            for (int i = 0; i < 2; i++) {

                if (i == 0) {
                    dtRows = dtRaw;
                }
                else {
                    dtRows = dtRawOP;
                    dtAdrs = dsOP.Tables["Address"];
                    dtCust = dsOP.Tables["Customer"];
                    dtOrd = dsOP.Tables["Ord"];
                    dtOrdI = dsOP.Tables["OrdItems"];
                }

                foreach (DataRow dr in dtRows.Rows) {
                    DataRow dummyVar;
                    DataRow drFailed;
                    DataRow[] drow;

                    try {
                        // The file's order number; the same value on several rows means several
                        // lines of one order.
                        lOrderID = Program.ToInt(dr["ID"].ToString());

                        // An order already marked failed skips this row and only counts it.
                        // Example: order 1005 has three rows and the first fails its product
                        // check; the next two raise ProdCount to 3.
                        drow = dtFailed.Select("OrderID = " + lOrderID.ToString());
                        if (drow.Length > 0) {
                            drow[0]["ProdCount"] = (int)drow[0]["ProdCount"] + 1;
                            dtFailed.AcceptChanges();
                            continue;
                        }

                        // Validate ProductID
                        Program.BusID = Program.ToInt(dr["BusID"].ToString());

                        // Program.BusID has just been set from this row and is static: the product
                        // check and the Customer and Ord rows created below use it, and it keeps
                        // this value after the import.
                        sProdID = dr["ProdID"].ToString();

                        // A new command is built for each row, and its connection is closed again
                        // right after the call.
                        cmd = new SqlCommand();
                        cmd.Connection = m_DBAccess.GetConnection();
                        cmd.CommandTimeout = m_DBAccess.CommandTimeout;
                        cmd.CommandText = "VerifyProductByPCodeBusID";
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add("@PCode", SqlDbType.VarChar, 20).Value = sProdID;
                        cmd.Parameters["@PCode"].Direction = ParameterDirection.Input;
                        cmd.Parameters.Add("@BusID", SqlDbType.Int).Value = Program.BusID;
                        cmd.Parameters["@BusID"].Direction = ParameterDirection.Input;
                        cmd.Parameters.Add("@ID", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Output;

                        cmd.ExecuteNonQuery();
                        // A NULL output cannot be cast to Guid and throws into the row catch,
                        // which also marks the order failed.
                        quid = (Guid)cmd.Parameters["@ID"].Value;

                        cmd.Connection.Close();

                        // Verify product code exists before importing it
                        if (quid == missing) {
                            // An ID equal to missing means the code is unknown for this business;
                            // the order is marked failed before anything was added for this row.
                            txtImpStatus.Text += "\r\nOrder " + lOrderID + " did not import. Product " + dr["ProdID"].ToString() + " is not in the database\r\n";
                            drFailed = dtFailed.NewRow();
                            drFailed["OrderID"] = lOrderID;
                            drFailed["ProdCount"] = 1;
                            dtFailed.Rows.Add(drFailed);
                            dtFailed.AcceptChanges();
                            continue;
                        }

                        // Country Code validation
                        sCountry = GetCountry(lOrderID, dr["Country"].ToString(), Program.GetStateCode(dr["Prov"].ToString()), dr["PCode"].ToString(), out lCountry);
                        // The ship-to country uses the row's Country, its Prov passed through
                        // Program.GetStateCode, and its PCode; 0 means GetCountry could not
                        // resolve the country.
                        if (lCountry == 0) {
                            txtImpStatus.Text = txtImpStatus.Text + "Invalid 'Shipping To', Country specified for order # " + lOrderID + "!";
                            drFailed = dtFailed.NewRow();
                            drFailed["OrderID"] = lOrderID;
                            drFailed["ProdCount"] = 1;
                            dtFailed.Rows.Add(drFailed);
                            dtFailed.AcceptChanges();
                            continue;
                        }

                        // The ordering party is resolved from its own OP columns and fails the
                        // order the same way.
                        sOPCountry = GetCountry(lOrderID, dr["OPCountry"].ToString(), Program.GetStateCode(dr["OPProv"].ToString()), dr["OPPCode"].ToString(), out lOPCountry);
                        if (lOPCountry == 0) {
                            txtImpStatus.Text = txtImpStatus.Text + "Invalid 'Ordering Party', Country specified for order # " + lOrderID + "!\r\n";
                            drFailed = dtFailed.NewRow();
                            drFailed["OrderID"] = lOrderID;
                            drFailed["ProdCount"] = 1;
                            dtFailed.Rows.Add(drFailed);
                            dtFailed.AcceptChanges();
                            continue;
                        }

                        // The address is found by Address1, with apostrophes doubled for the
                        // filter literal, and by the postal code formatted for lCountry, which is
                        // the same formatting stored below. The comparison ignores case, so one
                        // address written in two cases is stored once.
                        drow = dtAdrs.Select("Address1='" + dr["Address1"].ToString().Replace("'", "''") + "' AND PostalCode='" + Program.FormatPostCodeDB(dr["PCode"].ToString(), lCountry) + "'");
                        if (drow.Length == 0) {
                            // Address rows are never removed here, so Rows.Count + 1 is one past
                            // the highest AddID. Example: three addresses hold AddIDs 1 to 3, so
                            // the new one gets 4.
                            lAddID = dtAdrs.Rows.Count + 1;
                            dummyVar = dtAdrs.NewRow();
                            dummyVar["AddID"] = lAddID;
                            // AddBit 1 marks a ship-to address whose ordering party is elsewhere,
                            // 7 one the ordering party shares. The test compares the formatted
                            // postal codes and the Address1 texts exactly, so case counts here
                            // although the Select above ignores it.
                            if (Program.FormatPostCodeDB(dr["PCode"].ToString(), lCountry) != Program.FormatPostCodeDB(dr["OPPCode"].ToString(), lOPCountry) ||
                                dr["Address1"].ToString().Replace("'", "''") != dr["OPAddress1"].ToString().Replace("'", "''")) {
                                dummyVar["AddBit"] = 1;
                            }
                            else {

                                dummyVar["AddBit"] = 7;

                            }

                            // Only the text "residential", in any case, marks the address
                            // residential; any other value, blank included, gives false.
                            if (dr["Residential"].ToString().ToLower() == "residential")
                                dummyVar["Residential"] = true;
                            else
                                dummyVar["Residential"] = false;
                            dummyVar["Address1"] = dr["Address1"].ToString();
                            dummyVar["Address2"] = dr["Address2"].ToString();
                            dummyVar["City"] = dr["City"].ToString();

                            dummyVar["Prov"] = Program.GetStateCode(dr["Prov"].ToString());
                            dummyVar["PostalCode"] = Program.FormatPostCodeDB(dr["PCode"].ToString(), lCountry);
                            dummyVar["Country"] = lCountry;
                            dummyVar["Phone"] = dr["Phone"].ToString();
                            dummyVar["Fax"] = "";
                            dummyVar["Email"] = dr["Email"].ToString();
                            // The address Notes take the row's ShipNotes.
                            dummyVar["Notes"] = dr["ShipNotes"].ToString();
                            dtAdrs.Rows.Add(dummyVar);
                            dtAdrs.AcceptChanges();

                        }
                        else {
                            lAddID = (int)drow[0]["AddID"];
                        }

                        // lCustID holds the ordering-party address id until the Customer step
                        // below. An ordering party whose address equals the ship-to's finds the
                        // row stored above.
                        drow = dtAdrs.Select("Address1='" + dr["OPAddress1"].ToString().Replace("'", "''") + "' AND PostalCode='" + Program.FormatPostCodeDB(dr["OPPCode"].ToString(), lOPCountry) + "'");
                        if (drow.Length == 0) {
                            if (Program.FormatPostCodeDB(dr["PCode"].ToString(), lCountry) != Program.FormatPostCodeDB(dr["OPPCode"].ToString(), lOPCountry) ||
                                dr["Address1"].ToString().Replace("'", "''") != dr["OPAddress1"].ToString().Replace("'", "''")) {
                                // A separate ordering-party address gets the next AddID, AddBit 6
                                // and Residential false, built from the OP columns but with the
                                // row's Phone, Email and ShipNotes.
                                lCustID = dtAdrs.Rows.Count + 1;
                                dummyVar = dtAdrs.NewRow();
                                dummyVar["AddID"] = lCustID;
                                dummyVar["AddBit"] = 6;
                                dummyVar["Residential"] = false;
                                dummyVar["Address1"] = dr["OPAddress1"].ToString();
                                dummyVar["Address2"] = dr["OPAddress2"].ToString();
                                dummyVar["City"] = dr["OPCity"].ToString();

                                dummyVar["Prov"] = Program.GetStateCode(dr["OPProv"].ToString());
                                dummyVar["PostalCode"] = Program.FormatPostCodeDB(dr["OPPCode"].ToString(), lOPCountry);
                                dummyVar["Country"] = lOPCountry;
                                dummyVar["Phone"] = dr["Phone"].ToString();
                                dummyVar["Fax"] = "";
                                dummyVar["Email"] = dr["Email"].ToString();
                                dummyVar["Notes"] = dr["ShipNotes"].ToString();
                                dtAdrs.Rows.Add(dummyVar);
                                dtAdrs.AcceptChanges();

                            }
                            else {
                                lCustID = lAddID;
                            }
                        }
                        else
                            lCustID = (int)drow[0]["AddID"];

                        // Customers are found by name and address. Apostrophes in CompanyName
                        // become double quotes, both in the filter and in the stored name, so the
                        // filter literal never holds a quote that would end it;
                        // InsertNormalizedData turns double quotes back into apostrophes. Example:
                        // O'Neil is kept as O"Neil and written as O'Neil.
                        if (dr["CompanyName"].ToString().IndexOf("'") > -1)
                            drow = dtCust.Select("CustName='" + dr["CompanyName"].ToString().Replace((char)39, (char)34) + "' And AddID=" + lCustID.ToString());
                        else
                            drow = dtCust.Select("CustName='" + dr["CompanyName"].ToString() + "' And AddID=" + lCustID.ToString());

                        if (drow.Length == 0) {
                            // lOrdID holds the ordering-party Customer ID, which becomes the
                            // order's OrderPartyID; Customer rows are never removed, so Rows.Count
                            // + 1 is a new ID.
                            lOrdID = dtCust.Rows.Count + 1;
                            dummyVar = dtCust.NewRow();
                            dummyVar["ID"] = lOrdID;
                            dummyVar["BusID"] = Program.BusID;

                            if (dr["CompanyName"].ToString().IndexOf("'") > -1) {
                                dummyVar["CustName"] = dr["CompanyName"].ToString().Replace((char)39, (char)34);
                            }
                            else {
                                dummyVar["CustName"] = dr["CompanyName"].ToString();
                            }
                            dummyVar["AddID"] = lCustID;

                            // AddressBit 6 means the party ships elsewhere and 7 that it ships to
                            // its own address; InsertNormalizedData picks its path by these two
                            // values.
                            if (
                                Program.FormatPostCodeDB(dr["PCode"].ToString(), lCountry) != Program.FormatPostCodeDB(dr["OPPCode"].ToString(), lOPCountry) ||
                                dr["Address1"].ToString().Replace("'", "''") != dr["OPAddress1"].ToString().Replace("'", "''")
                            )
                                dummyVar["AddressBit"] = 6;
                            else
                                dummyVar["AddressBit"] = 7;

                            // A party's OrderPartyID is its own ID; InsertNormalizedData looks for
                            // ship-tos through this column, so the party row is found there too.
                            dummyVar["OrderPartyID"] = lOrdID;
                            dummyVar["ShipNotes"] = dr["ShipNotes"].ToString();
                            dummyVar["Notes"] = "";
                            // "Yes" in BaseCurrency gives CAD, anything else USD.
                            if (dr["BaseCurrency"].ToString() == "Yes")
                                dummyVar["Cur"] = "CAD";
                            else
                                dummyVar["Cur"] = "USD";

                            dtCust.Rows.Add(dummyVar);
                            dtCust.AcceptChanges();

                        }
                        else {
                            lOrdID = (int)drow[0]["ID"];

                        }

                        // A separate ship-to customer exists only when the addresses differ. It is
                        // keyed by name, ship-to address and ordering party, so the same recipient
                        // under two parties gives two rows.
                        if (Program.FormatPostCodeDB(dr["PCode"].ToString(), lCountry) != Program.FormatPostCodeDB(dr["OPPCode"].ToString(), lOPCountry) ||
                            dr["Address1"].ToString().Replace("'", "''") != dr["OPAddress1"].ToString().Replace("'", "''")) {

                            if (dr["ShipTo"].ToString().IndexOf("'") > -1) {

                                drow = dtCust.Select("CustName='" + dr["ShipTo"].ToString().Replace((char)39, (char)34) + "' AND AddID=" + lAddID.ToString() + " AND OrderPartyID=" + lOrdID.ToString());

                            }
                            else {

                                drow = dtCust.Select("CustName='" + dr["ShipTo"].ToString() + "' And AddID=" + lAddID.ToString() + " AND OrderPartyID=" + lOrdID.ToString());

                            }

                            if (drow.Length == 0) {
                                // From here on lCustID holds the ship-to Customer ID, no longer an
                                // address id, and the order's ShipToID is taken from it.
                                lCustID = dtCust.Rows.Count + 1;
                                dummyVar = dtCust.NewRow();
                                dummyVar["ID"] = lCustID;
                                dummyVar["BusID"] = Program.BusID;

                                if (dr["ShipTo"].ToString().IndexOf("'") > -1) {
                                    dummyVar["CustName"] = dr["ShipTo"].ToString().Replace((char)39, (char)34);
                                }
                                else {
                                    dummyVar["CustName"] = dr["ShipTo"].ToString();
                                }

                                dummyVar["AddID"] = lAddID;
                                // AddressBit 1 keeps the ship-to out of InsertNormalizedData's
                                // party list; it is reached through its OrderPartyID instead.
                                dummyVar["AddressBit"] = 1;

                                dummyVar["OrderPartyID"] = lOrdID;

                                dummyVar["ShipNotes"] = dr["ShipNotes"].ToString();
                                dummyVar["Notes"] = "";
                                if (dr["BaseCurrency"].ToString() == "Yes")
                                    dummyVar["Cur"] = "CAD";
                                else
                                    dummyVar["Cur"] = "USD";
                                // IRNumber is set only on ship-to rows; party rows keep the ""
                                // default.
                                dummyVar["IRNumber"] = dr["IRNumber"].ToString();

                                dtCust.Rows.Add(dummyVar);
                                dtCust.AcceptChanges();

                            }
                            else
                                lCustID = (int)drow[0]["ID"];
                        }
                        else
                            lCustID = lOrdID;


                        // Orders are keyed by the file's order number, so later rows of the same
                        // order reuse the Ord row, and its header fields come from the first row
                        // only.
                        drow = dtOrd.Select("OrderID=" + lOrderID.ToString());
                        if (drow.Length == 0) {
                            // lDupOrderID is the in-memory Ord.ID that the items reference: one more
                            // than the highest ID, since a failed order's row is removed again.
                            lDupOrderID = Program.ToInt(dtOrd.Compute("Max(ID)", "").ToString()) + 1;
                            dummyVar = dtOrd.NewRow();
                            dummyVar["ID"] = lDupOrderID;
                            dummyVar["OrderID"] = lOrderID;
                            dummyVar["BusID"] = Program.BusID;

                            // An empty ShipVia gets fixed defaults; ServiceType is a string
                            // column, so 68 is stored as "68".
                            if (dr["ShipVia"].ToString().Length == 0) {

                                dummyVar["ShipVia"] = 1;
                                dummyVar["DelMode"] = 2;
                                dummyVar["ServiceLevel"] = 68;
                                dummyVar["ServiceType"] = 68;
                                dummyVar["Express"] = false;
                            }
                            else {
                                // The first carrier test is a case-sensitive substring match; the
                                // service code is then chosen by the ship-from and destination
                                // settings.
                                if (dr["ShipVia"].ToString().IndexOf("UPS") > -1) {
                                    dummyVar["ShipVia"] = 1;
                                    // This block handles m_WorldShip 1 with ship-from and
                                    // destination both country 2. The service codes are tested in
                                    // this order and the first substring found wins, so "1DA" is
                                    // taken before "1DM". Codes with a leading space, such as "
                                    // ES", match only after a space, so a ShipVia ending in " ES"
                                    // matches. The GND fallback also sets ServiceLevel 3; the
                                    // other codes leave ServiceLevel null.
                                    if (Program.m_WorldShip == 1 && Program.m_ShipFromCountry == 2 && lCountry == 2) {
                                        if (dr["ShipVia"].ToString().IndexOf("1DA") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "1DA";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("1DM") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "1DM";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("1DP") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "1DP";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("2DA") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "2DA";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("2DM") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "2DM";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("3DS") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "3DS";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" ES") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "ES";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" SV") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "SV";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" EX") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "EX";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" ND") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "ND";
                                        }
                                        else {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "GND";
                                            dummyVar["ServiceLevel"] = 3;
                                        }
                                    }
                                    // This is a separate if, not an else-if. It handles
                                    // destinations other than country 2 from ship-from 2, with ST
                                    // as the fallback, and whenever its test is false the else
                                    // branch below runs, including for rows the block above
                                    // already handled.
                                    if (Program.m_WorldShip == 1 && Program.m_ShipFromCountry == 2 && Program.m_ShipFromCountry != lCountry) {
                                        if (dr["ShipVia"].ToString().IndexOf("1DA") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "1DA";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("1DM") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "1DM";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("1DP") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "1DP";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("2DA") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "2DA";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("2DM") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "2DM";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("3DS") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "3DS";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" ES") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "ES";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" SV") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "SV";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" EX") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "EX";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" ND") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "ND";
                                        }
                                        else {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "ST";
                                            dummyVar["ServiceLevel"] = 3;
                                        }
                                    }
                                    else { // WorldShip NotActive for originating country = Canada.
                                        // With m_WorldShip 1, ship-from 2 and m_TradeDirect 1, the
                                        // row is dropped: no Ord row, no item and no dtFailed
                                        // entry, and later rows of the same order go through the
                                        // same tests. Such orders are left out of
                                        // InsertNormalizedData's totals.
                                        if (Program.m_WorldShip == 1 && Program.m_ShipFromCountry == 2 && Program.m_TradeDirect == 1) {
                                            continue;
                                        }
                                        else if (Program.m_WorldShip == 1 && Program.m_ShipFromCountry == 1 && Program.m_TradeDirect == 0) {
                                            if (dr["ShipVia"].ToString().IndexOf(" ES") > -1) {
                                                dummyVar["DelMode"] = 4;
                                                dummyVar["ServiceType"] = "ES";
                                            }
                                            else if (dr["ShipVia"].ToString().IndexOf(" 1DP") > -1) {
                                                dummyVar["DelMode"] = 4;
                                                dummyVar["ServiceType"] = "1DP";
                                            }
                                            else if (dr["ShipVia"].ToString().IndexOf(" EX") > -1) {
                                                dummyVar["DelMode"] = 4;
                                                dummyVar["ServiceType"] = "EX";
                                            }
                                            else {
                                                dummyVar["DelMode"] = 4;
                                                dummyVar["ServiceType"] = "ST";
                                            }
                                        }
                                        else if (Program.m_WorldShip == 0 && Program.m_ShipFromCountry == 1 && Program.m_TradeDirect == 1 && Program.m_ShipFromCountry.ToString() != lCountry.ToString()) {
                                            // Without the m_WorldShip setting, ship-from 1 sending
                                            // to another country under m_TradeDirect 1 gets
                                            // DelMode 3 and service 3.
                                            dummyVar["DelMode"] = 3;
                                            dummyVar["ServiceLevel"] = 3;
                                            dummyVar["ServiceType"] = "3";
                                        }
                                        else if (Program.m_WorldShip == 0 && Program.m_ShipFromCountry == 1 && Program.m_ShipFromCountry.ToString() == lCountry.ToString()) {
                                            // Same-country shipments from country 1 get DelMode 2,
                                            // with service 14 or 66 when ShipVia contains
                                            // "Express" (case-sensitive) and 20 otherwise.
                                            // Settings that match none of these branches, such as
                                            // m_WorldShip 0 with ship-from 2, leave DelMode and
                                            // ServiceLevel null and ServiceType "".
                                            dummyVar["DelMode"] = 2;
                                            if (dr["ShipVia"].ToString().IndexOf("Express") > -1)
                                                if (lCountry == 1) {
                                                    dummyVar["ServiceLevel"] = 14;
                                                    dummyVar["ServiceType"] = "14";
                                                }
                                                else {
                                                    dummyVar["ServiceLevel"] = 66;
                                                    dummyVar["ServiceType"] = "66";
                                                }
                                            else {
                                                dummyVar["ServiceLevel"] = 20;
                                                dummyVar["ServiceType"] = "20";
                                            }
                                        }
                                    }
                                }
                                else if (dr["ShipVia"].ToString().ToUpper().IndexOf("FEDEX") > -1) {

                                    // The second carrier test is case-insensitive and sets DelMode
                                    // 8 and ShipVia 3. The service keyword is tested in order on
                                    // the upper-cased text, so "OVERNIGHT" wins over "2DAY" and
                                    // the home-delivery phrase is checked before "GROUND". Ground
                                    // and no keyword both give "92", and ServiceLevel stays null
                                    // here.
                                    dummyVar["DelMode"] = 8;
                                    dummyVar["ShipVia"] = 3;

                                    if (dr["ShipVia"].ToString().ToUpper().IndexOf("OVERNIGHT") > -1)
                                        dummyVar["ServiceType"] = "OVERNIGHT";
                                    else if (dr["ShipVia"].ToString().ToUpper().IndexOf("2DAY") > -1)
                                        dummyVar["ServiceType"] = "2DAY";
                                    else if (dr["ShipVia"].ToString().ToUpper().IndexOf("3DAY") > -1)
                                        dummyVar["ServiceType"] = "3DAY";
                                    else if (dr["ShipVia"].ToString().ToUpper().IndexOf("FEDEX HOME DELIVERY") > -1)
                                        dummyVar["ServiceType"] = "FEDEX HOME DELIVERY";
                                    else if (dr["ShipVia"].ToString().ToUpper().IndexOf("GROUND") > -1)
                                        dummyVar["ServiceType"] = "92";
                                    else
                                        dummyVar["ServiceType"] = "92";

                                }
                                else {
                                    // Other carriers are matched exactly and case-sensitively:
                                    // "LTL" and "OTHER" get their own settings, and anything else,
                                    // "ltl" included, falls to the default.
                                    switch (dr["ShipVia"].ToString()) {
                                        case "LTL":
                                            dummyVar["ShipVia"] = 2;
                                            dummyVar["DelMode"] = 128;
                                            dummyVar["ServiceLevel"] = 0;
                                            dummyVar["ServiceType"] = "0";
                                            break;
                                        case "OTHER":
                                            dummyVar["ShipVia"] = 5;
                                            dummyVar["DelMode"] = 256;
                                            dummyVar["ServiceLevel"] = 0;
                                            dummyVar["ServiceType"] = "0";
                                            break;
                                        default:
                                            dummyVar["ShipVia"] = 5;
                                            dummyVar["DelMode"] = 1048;
                                            dummyVar["ServiceLevel"] = 0;
                                            dummyVar["ServiceType"] = "0";
                                            break;
                                    }
                                }
                            }

                            // OrderPartyID and ShipToID must name Customer rows that exist, or the
                            // Add below throws through the relation constraints.
                            dummyVar["OrderPartyID"] = lOrdID;
                            dummyVar["ShipToID"] = lCustID;
                            // Texts are cut one short of the column's MaxLength (24 of 25, 511 of
                            // 512, 49 of 50). Example: a 30-character PO number keeps its first 24
                            // characters.
                            if (dr["PONumber"].ToString().Length > 24)
                                dummyVar["PONumber"] = dr["PONumber"].ToString().Substring(0, 24);
                            else
                                dummyVar["PONumber"] = dr["PONumber"].ToString();

                            dummyVar["Amount"] = Program.ToDecimal(dr["Amount"].ToString());

                            // Same currency rule as the Customer rows: "Yes" gives CAD, otherwise
                            // USD.
                            if (dr["BaseCurrency"].ToString() != "Yes")
                                dummyVar["Cur"] = "USD";
                            else
                                dummyVar["Cur"] = "CAD";

                            if (dr["ShipNotes"].ToString().Length > 511)
                                dummyVar["ShipNotes"] = dr["ShipNotes"].ToString().Substring(0, 511);
                            else
                                dummyVar["ShipNotes"] = dr["ShipNotes"].ToString();

                            if (dr["Email"].ToString().Length > 49)
                                dummyVar["Email"] = dr["Email"].ToString().Substring(0, 49);
                            else
                                dummyVar["Email"] = dr["Email"].ToString();

                            if (dr["Attention"].ToString().Length > 49)
                                dummyVar["Attention"] = dr["Attention"].ToString().Substring(0, 49);
                            else
                                dummyVar["Attention"] = dr["Attention"].ToString();

                            // A ship date that Program.IsDate accepts becomes both the ship date
                            // and the order date; otherwise both take the current time.
                            if (Program.IsDate(dr["ShipDate"])) {
                                dummyVar["ShipDate"] = Convert.ToDateTime(dr["ShipDate"].ToString());
                                dummyVar["OrderDate"] = dummyVar["ShipDate"];
                            }
                            else {
                                dummyVar["ShipDate"] = System.DateTime.Now;
                                dummyVar["OrderDate"] = System.DateTime.Now;
                            }
                            // The source column is named CarrerAcctNo in the spec. The value is
                            // not cut, so text over the column's 20 characters raises an exception
                            // that the row catch turns into a failed order.
                            dummyVar["CarrierAcctNo"] = dr["CarrerAcctNo"].ToString();

                            // Adding checks the key and the relation constraints; AcceptChanges
                            // keeps the table without pending changes.
                            dtOrd.Rows.Add(dummyVar);
                            dtOrd.AcceptChanges();

                        }
                        else {
                            // A later row of the same order reuses the existing in-memory ID, so
                            // its item attaches to that order.
                            lDupOrderID = (int)drow[0]["ID"];

                        }

                        // The product lookup follows the destination: a code starting with "CA"
                        // uses delivery mode 3 and country 1, anything else mode 4 and country 2.
                        // Example: sCountry "US" asks for mode 4, country 2.
                        if (sCountry.Substring(0, 2).ToUpper() == "CA") {
                            dtRow = GetProductInfoByDelModeCountryID((dr["ProdID"].ToString()), 3, 1);
                        }
                        else {
                            dtRow = GetProductInfoByDelModeCountryID((dr["ProdID"].ToString()), 4, 2);
                        }

                        // An item is looked up by order and product Guid; when the lookup returned
                        // no product, Guid.Empty goes into the filter and the new-item branch
                        // below records the failure.
                        drow = dtOrdI.Select("OrderID=" + lDupOrderID.ToString() + " And ProdID='" + (dtRow.Rows.Count > 0 ? dtRow.Rows[0]["ProdID"].ToString() : Guid.Empty.ToString()) + "'");
                        if (drow.Length == 0) {
                            dummyVar = dtOrdI.NewRow();

                            // Item IDs run across all orders of the DataSet, while Sort below
                            // counts within the order.
                            dummyVar["ID"] = Program.ToInt(dtOrdI.Compute("Max(ID)", "").ToString()) + 1;
                            dummyVar["OrderID"] = lDupOrderID;
                            dummyVar["Quantity"] = Program.ToInt(dr["Quantity"].ToString());

                            if (dtRow.Rows.Count > 0) {
                                dummyVar["ProdID"] = (Guid)dtRow.Rows[0]["ProdID"];
                            }
                            else {
                                // The order is marked failed with ProdCount 1; the check at the
                                // top of the loop ensures it was not yet in dtFailed, and its
                                // later rows will only be counted.
                                txtImpStatus.Text += "The database is missing a Product with the Product Code of: " + dr["ProdID"].ToString() + "\r\n";
                                drFailed = dtFailed.NewRow();
                                drFailed["OrderID"] = lOrderID;
                                drFailed["ProdCount"] = 1;
                                dtFailed.Rows.Add(drFailed);
                                dtFailed.AcceptChanges();
                                // The failed order's row and its items (cascaded) leave the DataSet.
                                foreach (DataRow drOrd in dtOrd.Select("OrderID=" + lOrderID.ToString())) drOrd.Delete();
                                dtOrd.AcceptChanges(); dtOrdI.AcceptChanges();
                                continue;
                            }

                            // Each item's Amount is the raw row's Amount, the same column used for
                            // the order's Amount.
                            dummyVar["Amount"] = Program.ToDecimal(dr["Amount"]);

                            dummyVar["Notes"] = "PCode: " + dr["ProdID"].ToString();

                            // PkgSurChg comes from the first product row and is later sent as
                            // @pkg_sur_chg.
                            dummyVar["PkgSurChg"] = Program.ToInt(dtRow.Rows[0]["PkgSurChg"].ToString());

                            // The order's items are counted before the new one is added, so the
                            // first item gets Sort 1 and the second Sort 2.
                            drow = dtOrdI.Select("OrderID=" + lDupOrderID.ToString());
                            dummyVar["Sort"] = drow.Length + 1;

                            dtOrdI.Rows.Add(dummyVar);
                            dtOrdI.AcceptChanges();
                        }
                        else {
                            // A repeated product in one order adds its quantity to the existing
                            // item; Amount, Notes and Sort stay from the first row. Example: rows
                            // with quantities 2 and 3 give one item of 5.
                            drow[0]["Quantity"] = Program.ToInt(drow[0]["Quantity"].ToString()) + Program.ToInt(dr["Quantity"].ToString());
                            drow[0].AcceptChanges();

                            dtOrdI.AcceptChanges();
                        }

                    }
                    catch (Exception ex) {
                        // A message box is shown for every failing row and blocks the import until
                        // it is dismissed. The order's row and items leave the DataSet, and it is
                        // then recorded once in dtFailed, or its ProdCount is raised.
                        Cursor = Cursors.Default;
                        MessageBox.Show(ex.Message, "Error In NormalizeUPSData Method...");
                        foreach (DataRow drOrd in dtOrd.Select("OrderID=" + lOrderID.ToString())) drOrd.Delete();
                        dtOrd.AcceptChanges(); dtOrdI.AcceptChanges();

                        // If an earlier step of this row already recorded the order, only its
                        // count rises; otherwise the error text goes to the log and the order is
                        // recorded once.
                        drow = dtFailed.Select("OrderID = " + lOrderID.ToString());
                        if (drow.Length > 0) {
                            drow[0]["ProdCount"] = (int)drow[0]["ProdCount"] + 1;
                            dtFailed.AcceptChanges();
                            continue;
                        }
                        else {
                            txtImpStatus.Text += "Error for Order # " + lOrderID + "!\r\n" + ex.Message + "\r\n";
                            drFailed = dtFailed.NewRow();
                            drFailed["OrderID"] = lOrderID;
                            drFailed["ProdCount"] = 1;
                            dtFailed.Rows.Add(drFailed);
                            dtFailed.AcceptChanges();
                        }

                    }

                }
            }

            // Both DataSets go back without pending changes, and dtFailed is handed back through
            // out.
            DS.AcceptChanges();
            dsOP.AcceptChanges();

            return DS;
        }

        /// <summary>
        /// Builds the same two DataSets and dtFailed as NormalizeUPSData, for spec 11, with a
        /// simpler layout: the customer name comes from the Name column, no ordering-party columns
        /// are read, and the ship-to is always the customer itself. Program.BusID is not read from
        /// each row, so the business found by ImpOrders' header lookup applies to every product
        /// check. Addresses always get AddBit 7, Residential true and empty Notes, currency is
        /// always USD, and the second carrier test sets Express and numeric service codes. The
        /// order, item, failure and dedupe steps work as in NormalizeUPSData.
        /// </summary>
        private DataSet NormalizeUPSData16(ref DataTable dtRaw, ref DataTable dtRawOP, out DataSet dsOP, out DataTable dtFailed) {

            Guid quid = new Guid("00000000-0000-0000-0000-000000000000");
            Guid missing = new Guid("00000000-0000-0000-0000-000000000000");

            DataSet DS = new DataSet("Orders");
            dsOP = new DataSet("OrdersOP");

            txtStatus.Text = "Parsing data into memory...";
            txtStatus.Refresh();

            dtFailed = new DataTable("FailedOrders");
            DataColumn col = new DataColumn("OrderID", System.Type.GetType("System.Int32"));
            col.Unique = true;
            col.AllowDBNull = false;
            dtFailed.Columns.Add(col);
            dtFailed.PrimaryKey = new DataColumn[] { dtFailed.Columns[0] };

            col = new DataColumn("ProdCount", System.Type.GetType("System.Int32"));
            col.AllowDBNull = false;
            col.DefaultValue = 1;
            dtFailed.Columns.Add(col);

            dtFailed.AcceptChanges();

            DS = GetOrdersDataSet();
            dsOP = GetOrdersDataSet();

            DataTable dtAdrs = DS.Tables["Address"];
            DataTable dtCust = DS.Tables["Customer"];
            DataTable dtOrd = DS.Tables["Ord"];
            DataTable dtOrdI = DS.Tables["OrdItems"];
            DataTable dtRow = new DataTable();
            DataTable dtRows = new DataTable();

            int lOrderID = 0;
            int lDupOrderID = 0;
            int lAddID;
            int lCustID;
            int lOrdID;
            int lCountry = 0;
            int lOPCountry = 0;

            Guid gBase = new Guid("00000000-0000-0000-0000-000000000000");
            string sCountry = "";
            string sOPCountry = "";
            string sProdID = "";

            SqlCommand cmd = new SqlCommand("GetExchange");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = m_DBAccess.CommandTimeout;
            cmd.Connection = m_DBAccess.GetConnection();

            for (int i = 0; i < 2; i++) {

                if (i == 0) {
                    dtRows = dtRaw;
                }
                else {
                    dtRows = dtRawOP;
                    dtAdrs = dsOP.Tables["Address"];
                    dtCust = dsOP.Tables["Customer"];
                    dtOrd = dsOP.Tables["Ord"];
                    dtOrdI = dsOP.Tables["OrdItems"];
                }

                foreach (DataRow dr in dtRows.Rows) {
                    DataRow dummyVar;
                    DataRow drFailed;
                    DataRow[] drow;

                    try {
                        // Same counting rule as NormalizeUPSData: a failed order's later rows only
                        // raise ProdCount.
                        lOrderID = Program.ToInt(dr["ID"].ToString());

                        drow = dtFailed.Select("OrderID = " + lOrderID.ToString());
                        if (drow.Length > 0) {
                            drow[0]["ProdCount"] = (int)drow[0]["ProdCount"] + 1;
                            dtFailed.AcceptChanges();
                            continue;
                        }

                        // Validate ProductID
                        sProdID = dr["ProdID"].ToString();
                        
                        // Program.BusID is not taken from the row here; it holds what ImpOrders'
                        // header lookup or earlier code left.
                        cmd = new SqlCommand();
                        cmd.Connection = m_DBAccess.GetConnection();
                        cmd.CommandTimeout = m_DBAccess.CommandTimeout;
                        cmd.CommandText = "VerifyProductByPCodeBusID";
                        cmd.CommandType = CommandType.StoredProcedure;

                        cmd.Parameters.Add("@PCode", SqlDbType.VarChar, 20).Value = sProdID;
                        cmd.Parameters["@PCode"].Direction = ParameterDirection.Input;
                        cmd.Parameters.Add("@BusID", SqlDbType.Int).Value = Program.BusID;
                        cmd.Parameters["@BusID"].Direction = ParameterDirection.Input;
                        cmd.Parameters.Add("@ID", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Output;

                        cmd.ExecuteNonQuery();
                        quid = (Guid)cmd.Parameters["@ID"].Value;
                        cmd.Connection.Close();

                        // Verify product code exists before importing it
                        if (quid == missing) {
                            txtImpStatus.Text += "\r\nOrder " + lOrderID + " did not import. Product " + dr["ProdID"].ToString() + " is not in the database\r\n";
                            drFailed = dtFailed.NewRow();
                            drFailed["OrderID"] = lOrderID;
                            drFailed["ProdCount"] = 1;
                            dtFailed.Rows.Add(drFailed);
                            dtFailed.AcceptChanges();
                            continue;
                        }

                        // No country text is passed, so GetCountry resolves from the province
                        // after Program.GetStateCode, and falls back to "US" and 2 when the
                        // province is empty or unknown.
                        sCountry = GetCountry(lOrderID, "", Program.GetStateCode(dr["Prov"].ToString()), dr["PCode"].ToString(), out lCountry);
                        if (lCountry == 0) {
                            txtImpStatus.Text = txtImpStatus.Text + "Invalid 'Shipping To', Country specified for order # " + lOrderID + "!";
                            drFailed = dtFailed.NewRow();
                            drFailed["OrderID"] = lOrderID;
                            drFailed["ProdCount"] = 1;
                            dtFailed.Rows.Add(drFailed);
                            dtFailed.AcceptChanges();
                            continue;
                        }

                        // The arguments are the same as in the call above, so the ordering-party
                        // check repeats the ship-to check with identical input.
                        sOPCountry = GetCountry(lOrderID, "", Program.GetStateCode(dr["Prov"].ToString()), dr["PCode"].ToString(), out lOPCountry);
                        if (lOPCountry == 0) {
                            txtImpStatus.Text = txtImpStatus.Text + "Invalid 'Ordering Party', Country specified for order # " + lOrderID + "!\r\n";
                            drFailed = dtFailed.NewRow();
                            drFailed["OrderID"] = lOrderID;
                            drFailed["ProdCount"] = 1;
                            dtFailed.Rows.Add(drFailed);
                            dtFailed.AcceptChanges();
                            continue;
                        }

                        // Same address lookup as in NormalizeUPSData: Address1 with apostrophes
                        // doubled and the postal code formatted for the country.
                        drow = dtAdrs.Select("Address1='" + dr["Address1"].ToString().Replace("'", "''") + "' AND PostalCode='" + Program.FormatPostCodeDB(dr["PCode"].ToString(), lCountry) + "'");
                        if (drow.Length == 0) {
                            lAddID = dtAdrs.Rows.Count + 1;
                            dummyVar = dtAdrs.NewRow();
                            dummyVar["AddID"] = lAddID;
                            // Every address is stored as shared with the ordering party.
                            dummyVar["AddBit"] = 7; //AddressBit
                            dummyVar["Residential"] = true;
                            dummyVar["Address1"] = dr["Address1"].ToString();
                            dummyVar["Address2"] = dr["Address2"].ToString();
                            dummyVar["City"] = dr["City"].ToString();

                            // Prov and PCode are trimmed before they are formatted for storage.
                            dummyVar["Prov"] = Program.GetStateCode(dr["Prov"].ToString().Trim());
                            dummyVar["PostalCode"] = Program.FormatPostCodeDB(dr["PCode"].ToString().Trim(), lCountry);
                            dummyVar["Country"] = lCountry;
                            dummyVar["Phone"] = dr["Phone"].ToString();
                            dummyVar["Fax"] = "";
                            dummyVar["Email"] = dr["Email"].ToString();
                            dummyVar["Notes"] = "";
                            dtAdrs.Rows.Add(dummyVar);
                            dtAdrs.AcceptChanges();

                        }
                        else {
                            lAddID = (int)drow[0]["AddID"];
                        }

                        // This repeats the lookup with lOPCountry; when lOPCountry equals lCountry
                        // it finds the row found or added above, so lCustID equals lAddID in both
                        // branches.
                        drow = dtAdrs.Select("Address1='" + dr["Address1"].ToString().Replace("'", "''") + "' AND PostalCode='" + Program.FormatPostCodeDB(dr["PCode"].ToString(), lOPCountry) + "'");
                        if (drow.Length == 0) {
                            lCustID = lAddID;
                        }
                        else
                            lCustID = (int)drow[0]["AddID"];

                        // Customers are keyed by the Name column and the address, with apostrophes
                        // turned into double quotes as in NormalizeUPSData.
                        if (dr["Name"].ToString().IndexOf("'") > -1)
                            drow = dtCust.Select("CustName='" + dr["Name"].ToString().Replace((char)39, (char)34) + "' And AddID=" + lCustID.ToString());
                        else
                            drow = dtCust.Select("CustName='" + dr["Name"].ToString() + "' And AddID=" + lCustID.ToString());

                        if (drow.Length == 0) {
                            lOrdID = dtCust.Rows.Count + 1;
                            dummyVar = dtCust.NewRow();
                            dummyVar["ID"] = lOrdID;
                            dummyVar["BusID"] = Program.BusID;

                            if (dr["Name"].ToString().IndexOf("'") > -1) {
                                dummyVar["CustName"] = dr["Name"].ToString().Replace((char)39, (char)34);
                            }
                            else {
                                dummyVar["CustName"] = dr["Name"].ToString();
                            }
                            dummyVar["AddID"] = lCustID;

                            // Both sides of each comparison read the same row, so with equal
                            // country ids the customer gets AddressBit 7 and InsertNormalizedData
                            // ships its orders to its own address.
                            if (
                                Program.FormatPostCodeDB(dr["PCode"].ToString(), lCountry) != Program.FormatPostCodeDB(dr["PCode"].ToString(), lOPCountry) ||
                                dr["Address1"].ToString().Replace("'", "''") != dr["Address1"].ToString().Replace("'", "''")
                            )
                                dummyVar["AddressBit"] = 6;
                            else
                                dummyVar["AddressBit"] = 7;

                            dummyVar["OrderPartyID"] = lOrdID;
                            dummyVar["ShipNotes"] = dr["ShipNotes"].ToString();
                            dummyVar["Notes"] = "";
                            // Currency is fixed to USD; the row's BaseCurrency is not read.
                            dummyVar["Cur"] = "USD";

                            dtCust.Rows.Add(dummyVar);
                            dtCust.AcceptChanges();

                        }
                        else {
                            lOrdID = (int)drow[0]["ID"];

                        }

                        // The ship-to is always the customer itself, so ShipToID equals
                        // OrderPartyID on every order.
                        lCustID = lOrdID;


                        drow = dtOrd.Select("OrderID=" + lOrderID.ToString());
                        if (drow.Length == 0) {
                            // Same in-memory order numbering as NormalizeUPSData: Max(ID) + 1.
                            lDupOrderID = Program.ToInt(dtOrd.Compute("Max(ID)", "").ToString()) + 1;
                            dummyVar = dtOrd.NewRow();
                            dummyVar["ID"] = lDupOrderID;
                            dummyVar["OrderID"] = lOrderID;
                            dummyVar["BusID"] = Program.BusID;

                            if (dr["ShipVia"].ToString().Length == 0) {

                                dummyVar["ShipVia"] = 1;
                                dummyVar["DelMode"] = 2;
                                dummyVar["ServiceLevel"] = 68;
                                dummyVar["ServiceType"] = 68;
                                dummyVar["Express"] = false;
                            }
                            else {
                                // Same first-carrier mapping as NormalizeUPSData for destination
                                // country 2.
                                if (dr["ShipVia"].ToString().IndexOf("UPS") > -1) {
                                    dummyVar["ShipVia"] = 1;
                                    if (Program.m_WorldShip == 1 && Program.m_ShipFromCountry == 2 && lCountry == 2) {
                                        if (dr["ShipVia"].ToString().IndexOf("1DA") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "1DA";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("1DM") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "1DM";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("1DP") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "1DP";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("2DA") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "2DA";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("2DM") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "2DM";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf("3DS") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "3DS";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" ES") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "ES";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" SV") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "SV";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" EX") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "EX";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" ND") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "ND";
                                        }
                                        else {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "GND";
                                            dummyVar["ServiceLevel"] = 3;
                                        }
                                    }
                                    // For other destinations from ship-from 2, only ES, SV, EX and
                                    // ND are recognised, with ST and ServiceLevel 3 as the
                                    // fallback. As in NormalizeUPSData this is a separate if, so
                                    // its else also runs for rows the block above handled.
                                    if (Program.m_WorldShip == 1 && Program.m_ShipFromCountry == 2 && Program.m_ShipFromCountry != lCountry) {
                                        if (dr["ShipVia"].ToString().IndexOf(" ES") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "ES";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" SV") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "SV";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" EX") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "EX";
                                        }
                                        else if (dr["ShipVia"].ToString().IndexOf(" ND") > -1) {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "ND";
                                        }
                                        else {
                                            dummyVar["DelMode"] = 4;
                                            dummyVar["ServiceType"] = "ST";
                                            dummyVar["ServiceLevel"] = 3;
                                        }
                                    }
                                    else { // WorldShip NotActive for originating country = Canada.
                                        // Same drop as in NormalizeUPSData: the row leaves no Ord
                                        // row, no item and no dtFailed entry.
                                        if (Program.m_WorldShip == 1 && Program.m_ShipFromCountry == 2 && Program.m_TradeDirect == 1) {
                                            continue;
                                        }
                                        else if (Program.m_WorldShip == 1 && Program.m_ShipFromCountry == 1 && Program.m_TradeDirect == 0) {
                                            // With ship-from 1 and m_TradeDirect 0, ES, SV and EX
                                            // are recognised and everything else becomes ST.
                                            if (dr["ShipVia"].ToString().IndexOf(" ES") > -1) {
                                                dummyVar["DelMode"] = 4;
                                                dummyVar["ServiceType"] = "ES";
                                            }
                                            else if (dr["ShipVia"].ToString().IndexOf(" SV") > -1) {
                                                dummyVar["DelMode"] = 4;
                                                dummyVar["ServiceType"] = "SV";
                                            }
                                            else if (dr["ShipVia"].ToString().IndexOf(" EX") > -1) {
                                                dummyVar["DelMode"] = 4;
                                                dummyVar["ServiceType"] = "EX";
                                            }
                                            else {
                                                dummyVar["DelMode"] = 4;
                                                dummyVar["ServiceType"] = "ST";
                                            }
                                        }
                                        else if (Program.m_WorldShip == 0 && Program.m_ShipFromCountry == 1 && Program.m_TradeDirect == 1 && Program.m_ShipFromCountry.ToString() != lCountry.ToString()) {
                                            dummyVar["DelMode"] = 3;
                                            dummyVar["ServiceLevel"] = 3;
                                            dummyVar["ServiceType"] = "3";
                                        }
                                        else if (Program.m_WorldShip == 0 && Program.m_ShipFromCountry == 1 && Program.m_ShipFromCountry.ToString() == lCountry.ToString()) {
                                            dummyVar["DelMode"] = 2;
                                            if (dr["ShipVia"].ToString().IndexOf("Express") > -1)
                                                if (lCountry == 1) {
                                                    dummyVar["ServiceLevel"] = 14;
                                                    dummyVar["ServiceType"] = "14";
                                                }
                                                else {
                                                    dummyVar["ServiceLevel"] = 66;
                                                    dummyVar["ServiceType"] = "66";
                                                }
                                            else {
                                                dummyVar["ServiceLevel"] = 20;
                                                dummyVar["ServiceType"] = "20";
                                            }
                                        }
                                    }
                                }
                                else if (dr["ShipVia"].ToString().ToUpper().IndexOf("FEDEX") > -1) {

                                    // This second carrier sets Express true with service 1 when
                                    // the upper-cased text contains "EXPRESS", else Express false
                                    // with service 92; both ServiceLevel and ServiceType are set.
                                    if (dr["ShipVia"].ToString().ToUpper().IndexOf("EXPRESS") > -1) {
                                        dummyVar["Express"] = true;
                                        dummyVar["ServiceLevel"] = 1;
                                        dummyVar["ServiceType"] = "1";
                                    }
                                    else {
                                        dummyVar["Express"] = false;
                                        dummyVar["ServiceLevel"] = 92;
                                        dummyVar["ServiceType"] = "92";
                                    }

                                    dummyVar["DelMode"] = 8;
                                    dummyVar["ShipVia"] = 3;
                                }
                                else {
                                    switch (dr["ShipVia"].ToString()) {
                                        case "LTL":
                                            dummyVar["ShipVia"] = 2;
                                            dummyVar["DelMode"] = 128;
                                            dummyVar["ServiceLevel"] = 0;
                                            dummyVar["ServiceType"] = "0";
                                            break;
                                        case "OTHER":
                                            dummyVar["ShipVia"] = 5;
                                            dummyVar["DelMode"] = 256;
                                            dummyVar["ServiceLevel"] = 0;
                                            dummyVar["ServiceType"] = "0";
                                            break;
                                        default:
                                            dummyVar["ShipVia"] = 5;
                                            dummyVar["DelMode"] = 1048;
                                            dummyVar["ServiceLevel"] = 0;
                                            dummyVar["ServiceType"] = "0";
                                            break;
                                    }
                                }
                            }

                            dummyVar["OrderPartyID"] = lOrdID;
                            dummyVar["ShipToID"] = lCustID;
                            if (dr["PONumber"].ToString().Length > 24)
                                dummyVar["PONumber"] = dr["PONumber"].ToString().Substring(0, 24);
                            else
                                dummyVar["PONumber"] = dr["PONumber"].ToString();

                            dummyVar["Amount"] = Program.ToDecimal(dr["Amount"].ToString());

                            dummyVar["Cur"] = "USD";

                            if (dr["ShipNotes"].ToString().Length > 511)
                                dummyVar["ShipNotes"] = dr["ShipNotes"].ToString().Substring(0, 511);
                            else
                                dummyVar["ShipNotes"] = dr["ShipNotes"].ToString();

                            if (dr["Email"].ToString().Length > 49)
                                dummyVar["Email"] = dr["Email"].ToString().Substring(0, 49);
                            else
                                dummyVar["Email"] = dr["Email"].ToString();

                            if (dr["Attention"].ToString().Length > 49)
                                dummyVar["Attention"] = dr["Attention"].ToString().Substring(0, 49);
                            else
                                dummyVar["Attention"] = dr["Attention"].ToString();

                            if (Program.IsDate(dr["ShipDate"])) {
                                dummyVar["ShipDate"] = Convert.ToDateTime(dr["ShipDate"].ToString());
                                dummyVar["OrderDate"] = dummyVar["ShipDate"];
                            }
                            else {
                                dummyVar["ShipDate"] = System.DateTime.Now;
                                dummyVar["OrderDate"] = System.DateTime.Now;
                            }
                            dummyVar["CarrierAcctNo"] = dr["CarrerAcctNo"].ToString();

                            dtOrd.Rows.Add(dummyVar);
                            dtOrd.AcceptChanges();

                        }
                        else {
                            lDupOrderID = (int)drow[0]["ID"];

                        }

                        // Same destination-based product lookup as in NormalizeUPSData.
                        if (sCountry.Substring(0, 2).ToUpper() == "CA") {
                            dtRow = GetProductInfoByDelModeCountryID((dr["ProdID"].ToString()), 3, 1);
                        }
                        else {
                            dtRow = GetProductInfoByDelModeCountryID((dr["ProdID"].ToString()), 4, 2);
                        }

                        drow = dtOrdI.Select("OrderID=" + lDupOrderID.ToString() + " And ProdID='" + (dtRow.Rows.Count > 0 ? dtRow.Rows[0]["ProdID"].ToString() : Guid.Empty.ToString()) + "'");
                        if (drow.Length == 0) {
                            dummyVar = dtOrdI.NewRow();

                            dummyVar["ID"] = Program.ToInt(dtOrdI.Compute("Max(ID)", "").ToString()) + 1;
                            dummyVar["OrderID"] = lDupOrderID;
                            dummyVar["Quantity"] = Program.ToInt(dr["Quantity"].ToString());

                            if (dtRow.Rows.Count > 0) {
                                dummyVar["ProdID"] = (Guid)dtRow.Rows[0]["ProdID"];
                            }
                            else {
                                // Same failure path as in NormalizeUPSData: the order is recorded
                                // with ProdCount 1, its Ord row is deleted, and the cascade
                                // removes its items.
                                txtImpStatus.Text += "The database is missing a Product with the Product Code of: " + dr["ProdID"].ToString() + "\r\n";
                                drFailed = dtFailed.NewRow();
                                drFailed["OrderID"] = lOrderID;
                                drFailed["ProdCount"] = 1;
                                dtFailed.Rows.Add(drFailed);
                                dtFailed.AcceptChanges();
                                // The failed order's row and its items (cascaded) leave the DataSet.
                                foreach (DataRow drOrd in dtOrd.Select("OrderID=" + lOrderID.ToString())) drOrd.Delete();
                                dtOrd.AcceptChanges(); dtOrdI.AcceptChanges();
                                continue;
                            }

                            dummyVar["Amount"] = Program.ToDecimal(dr["Amount"]);

                            dummyVar["Notes"] = "PCode: " + dr["ProdID"].ToString();

                            dummyVar["PkgSurChg"] = Program.ToInt(dtRow.Rows[0]["PkgSurChg"].ToString());

                            drow = dtOrdI.Select("OrderID=" + lDupOrderID.ToString());
                            dummyVar["Sort"] = drow.Length + 1;

                            dtOrdI.Rows.Add(dummyVar);
                            dtOrdI.AcceptChanges();
                        }
                        else {
                            drow[0]["Quantity"] = Program.ToInt(drow[0]["Quantity"].ToString()) + Program.ToInt(dr["Quantity"].ToString());
                            drow[0].AcceptChanges();

                            dtOrdI.AcceptChanges();
                        }

                    }
                    catch (Exception ex) {
                        // Same row catch as in NormalizeUPSData: message box, order removed, then
                        // the order recorded or its count raised.
                        Cursor = Cursors.Default;
                        MessageBox.Show(ex.Message, "Error In NormalizeUPSData Method...");
                        foreach (DataRow drOrd in dtOrd.Select("OrderID=" + lOrderID.ToString())) drOrd.Delete();
                        dtOrd.AcceptChanges(); dtOrdI.AcceptChanges();

                        drow = dtFailed.Select("OrderID = " + lOrderID.ToString());
                        if (drow.Length > 0) {
                            drow[0]["ProdCount"] = (int)drow[0]["ProdCount"] + 1;
                            dtFailed.AcceptChanges();
                            continue;
                        }
                        else {
                            txtImpStatus.Text += "Error for Order # " + lOrderID + "!\r\n" + ex.Message + "\r\n";
                            drFailed = dtFailed.NewRow();
                            drFailed["OrderID"] = lOrderID;
                            drFailed["ProdCount"] = 1;
                            dtFailed.Rows.Add(drFailed);
                            dtFailed.AcceptChanges();
                        }

                    }

                }
            }

            DS.AcceptChanges();
            dsOP.AcceptChanges();

            return DS;
        }

        private void GetCommands(out SqlCommand cmdAdrs, out SqlCommand cmdCust, out SqlCommand cmdOrd, out SqlCommand cmdOrdI) {
            cmdAdrs = new SqlCommand("[dbo].[InsAddress]", m_DBAccess.GetConnection());
            cmdAdrs.CommandTimeout = m_DBAccess.CommandTimeout;
            cmdAdrs.CommandType = CommandType.StoredProcedure;

            // The text sizes match the Address column limits in GetOrdersDataSet: 80, 80, 50, 50,
            // 50, 30, 30 and 255.
            cmdAdrs.Parameters.Add("@add_bit", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@is_resid", SqlDbType.Bit).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@adrs1", SqlDbType.VarChar, 80).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@adrs2", SqlDbType.VarChar, 80).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@city", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@prov", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@country", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@postal_code", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@phone", SqlDbType.VarChar, 30).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@fax", SqlDbType.VarChar, 30).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@e_mail", SqlDbType.VarChar, 255).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@verified", SqlDbType.Bit).Direction = ParameterDirection.Input;
            cmdAdrs.Parameters.Add("@last_mod_by", SqlDbType.Int).Direction = ParameterDirection.Input;
            // Two outputs: the int @add_id, where 0 counts as failure in InsertNormalizedData, and
            // the Guid @id that is passed on to the next inserts.
            cmdAdrs.Parameters.Add("@add_id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmdAdrs.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Output;
            cmdAdrs.Prepare();

            cmdCust = new SqlCommand("[dbo].[InsCustomer]", m_DBAccess.GetConnection());
            cmdCust.CommandTimeout = m_DBAccess.CommandTimeout;
            cmdCust.CommandType = CommandType.StoredProcedure;

            cmdCust.Parameters.Add("@bus_id", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdCust.Parameters.Add("@cust_name", SqlDbType.VarChar, 80).Direction = ParameterDirection.Input;
            // Unlike InsAddress's int @add_id output, this @add_id is a uniqueidentifier and
            // receives the address's @id.
            cmdCust.Parameters.Add("@add_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
            cmdCust.Parameters.Add("@add_bit", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdCust.Parameters.Add("@cust_bit", SqlDbType.Int).Direction = ParameterDirection.Input;
            // DBNull for an ordering party, the party's Customer Guid for a ship-to.
            cmdCust.Parameters.Add("@ord_party_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
            cmdCust.Parameters.Add("@ship_notes", SqlDbType.VarChar, 1000).Direction = ParameterDirection.Input;

            // The sizes match the Customer columns: ShipNotes 1000, Notes 2000, Cur 3 and IRNumber
            // 20.
            cmdCust.Parameters.Add("@notes", SqlDbType.VarChar, 2000).Direction = ParameterDirection.Input;
            cmdCust.Parameters.Add("@cur", SqlDbType.VarChar, 3).Direction = ParameterDirection.Input;
            cmdCust.Parameters.Add("@ir_num", SqlDbType.VarChar, 20).Direction = ParameterDirection.Input;
            cmdCust.Parameters.Add("@last_mod_by", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdCust.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Output;
            cmdCust.Prepare();

            cmdOrd = new SqlCommand("[dbo].[InsOrd]", m_DBAccess.GetConnection());
            cmdOrd.CommandTimeout = m_DBAccess.CommandTimeout;
            cmdOrd.CommandType = CommandType.StoredProcedure;

            // Read after each call; InsertNormalizedData treats the text "1" as a refused order.
            cmdOrd.Parameters.Add("RETURN_VALUE", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
            // The file's order number (Ord.OrderID), not the in-memory ID.
            cmdOrd.Parameters.Add("@ord_id", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@bus_id", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@add_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@ship_via", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@del_mode", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@express", SqlDbType.Bit).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@service_lvl", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@ord_party_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@ship_to_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;

            // The sizes match the Ord columns: PONumber 25, ShipNotes 512, Email 50 and Attention
            // 50, and below CarrierAcctNo 20 and ServiceType 50.
            cmdOrd.Parameters.Add("@po_number", SqlDbType.VarChar, 25).Direction = ParameterDirection.Input;
            // Amounts are sent as decimal(18,4).
            cmdOrd.Parameters.Add("@amt", SqlDbType.Decimal).Direction = ParameterDirection.Input;
            cmdOrd.Parameters["@amt"].Precision = 18;
            cmdOrd.Parameters["@amt"].Scale = 4;
            cmdOrd.Parameters.Add("@cur", SqlDbType.VarChar, 3).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@ship_notes", SqlDbType.VarChar, 512).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@email", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@attn", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@ord_date", SqlDbType.DateTime).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@ship_date", SqlDbType.DateTime).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@carrier_acct_no", SqlDbType.VarChar, 20).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@service_type", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            cmdOrd.Parameters.Add("@last_mod_by", SqlDbType.Int).Direction = ParameterDirection.Input;
            // Receives the state of the Overwrite Existing Orders box.
            cmdOrd.Parameters.Add("@del_existing", SqlDbType.Bit).Direction = ParameterDirection.Input;

            cmdOrd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Output;
            cmdOrd.Prepare();

            cmdOrdI = new SqlCommand("[dbo].[InsOrdItem]", m_DBAccess.GetConnection());
            cmdOrdI.CommandTimeout = m_DBAccess.CommandTimeout;
            cmdOrdI.CommandType = CommandType.StoredProcedure;

            // The Guid from InsOrd's @id output.
            cmdOrdI.Parameters.Add("@ord_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
            cmdOrdI.Parameters.Add("@qty", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdOrdI.Parameters.Add("@prod_id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
            cmdOrdI.Parameters.Add("@amt", SqlDbType.Decimal).Direction = ParameterDirection.Input;
            cmdOrdI.Parameters["@amt"].Precision = 18;
            cmdOrdI.Parameters["@amt"].Scale = 4;
            // Item Notes hold "PCode: " plus the product code, within the 50 characters of the
            // OrdItems Notes column.
            cmdOrdI.Parameters.Add("@notes", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
            cmdOrdI.Parameters.Add("@pkg_sur_chg", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdOrdI.Parameters.Add("@sort", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdOrdI.Parameters.Add("@last_mod_by", SqlDbType.Int).Direction = ParameterDirection.Input;
            cmdOrdI.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Output;
            cmdOrdI.Prepare();
        }

        /// <summary>
        /// Writes both normalized DataSets through the prepared commands. For each ordering party
        /// it inserts the address, then the customer, then either its separate ship-tos (address,
        /// customer, orders) or the orders it ships to itself; each order is followed by its items.
        /// In-memory integer IDs only find related rows, while every database link uses the Guids
        /// returned by the previous insert. A failed insert is logged to txtImpStatus and skips
        /// only what depends on it. The ref parameters share names with the form's controls, and
        /// impRawData passes those same controls.
        /// </summary>
        private Boolean InsertNormalizedData(bool bDelExisting, ref DataSet dsST, ref DataSet dsOP, ref ProgressBar pBar, ref TextBox txtImpStatus, ref TextBox txtStatus, ref DataTable dtFail) {

            SqlCommand cmdAdrs, cmdCust, cmdOrd, cmdOrdI;
            Guid quid = new Guid("00000000-0000-0000-0000-000000000000");
            Guid custid = new Guid("00000000-0000-0000-0000-000000000000");
            Guid opid = new Guid("00000000-0000-0000-0000-000000000000");
            Guid addrid = new Guid("00000000-0000-0000-0000-000000000000");
            Guid shptoid = new Guid("00000000-0000-0000-0000-000000000000");
            Guid ordid = new Guid("00000000-0000-0000-0000-000000000000");

            int custcntr = 0;
            int opcntr = 0;
            int oldopcntr = 0;
            int ordcntr = 0;
            int oldordcntr = 0;
            int ordicntr = 0;
            int oldaddrcntr = 0;

            // The totals count the orders in both sets plus failed orders, and the items plus each
            // failed order's ProdCount. Example: 10 and 5 orders with 2 failed give 17, so the
            // bar's Maximum is 17 and the bar does not fill when orders failed.
            int workingcnt = dsST.Tables["Ord"].Rows.Count + dsOP.Tables["Ord"].Rows.Count + dtFail.Rows.Count;
            pBar.Maximum = workingcnt;
            int wciicnt = dsST.Tables["OrdItems"].Rows.Count + dsOP.Tables["OrdItems"].Rows.Count;
            foreach (DataRow dr in dtFail.Rows) {
                wciicnt += (int)dr["ProdCount"];
            }
            txtStatus.Text = "Importing " + workingcnt + " Orders";
            txtStatus.Refresh();

            DataSet dsTemp;
            DataRow[] drowcust, drowshipto, drowadrs, dsrowsOrd, dsrowsOrdI;

            try {
                // The commands are built inside the try, so a failure here reaches the catch and
                // returns false.
                GetCommands(out cmdAdrs, out cmdCust, out cmdOrd, out cmdOrdI);

                // The two sets have separate in-memory ID spaces, so every Select below runs on
                // dsTemp.
                for (int i = 0; i < 2; i++) { // Process 'Sold To' (dsST) and 'Order Party' (dsOP) DataSets

                    if (i == 0)
                        dsTemp = dsST;
                    else
                        dsTemp = dsOP;

                    // The normalizers write AddressBit 1, 6 or 7, so this takes the ordering
                    // parties (6 and 7) and leaves ship-to rows (1) to be reached through their
                    // party below.
                    drowcust = dsTemp.Tables["Customer"].Select("AddressBit In (4, 5, 6, 7)");
                    for (int j = 0; j < drowcust.Length; j++) { // Move by each row in Customer Table

                        // opcntr is the party's in-memory ID, used to find its ship-tos and its
                        // orders.
                        opcntr = Program.ToInt(drowcust[j]["ID"].ToString()); // OrderPartyID

                        // relCustAddress guarantees a matching Address row, so index 0 is read
                        // without a check.
                        drowadrs = dsTemp.Tables["Address"].Select("AddID=" + drowcust[j]["AddID"].ToString()); // AddID

                        // Process into 'Ordering Party' Address table SPROC
                        cmdAdrs.Parameters["@add_bit"].Value = Program.ToInt(drowadrs[0]["AddBit"].ToString());
                        cmdAdrs.Parameters["@is_resid"].Value = (bool)drowadrs[0]["Residential"];
                        cmdAdrs.Parameters["@adrs1"].Value = drowadrs[0]["Address1"].ToString();
                        cmdAdrs.Parameters["@adrs2"].Value = drowadrs[0]["Address2"].ToString();
                        cmdAdrs.Parameters["@city"].Value = drowadrs[0]["City"].ToString();

                        cmdAdrs.Parameters["@prov"].Value = drowadrs[0]["Prov"].ToString();
                        cmdAdrs.Parameters["@country"].Value = Program.ToInt(drowadrs[0]["Country"].ToString());
                        cmdAdrs.Parameters["@postal_code"].Value = drowadrs[0]["PostalCode"].ToString();
                        cmdAdrs.Parameters["@phone"].Value = drowadrs[0]["Phone"].ToString();
                        cmdAdrs.Parameters["@fax"].Value = "";
                        cmdAdrs.Parameters["@e_mail"].Value = drowadrs[0]["Email"].ToString();
                        cmdAdrs.Parameters["@verified"].Value = false;

                        cmdAdrs.Parameters["@last_mod_by"].Value = Program.EmpID;

                        // Both outputs are reset before every call, so each call starts from the
                        // same values.
                        cmdAdrs.Parameters["@add_id"].Value = 0;
                        cmdAdrs.Parameters["@id"].Value = quid;
                        try {
                            cmdAdrs.ExecuteNonQuery();
                            opid = (Guid)cmdAdrs.Parameters["@id"].Value;
                            oldopcntr = Program.ToInt(cmdAdrs.Parameters["@add_id"].Value.ToString());
                        }
                        catch {
                            // A failed address skips the whole party, its ship-tos and all its
                            // orders; none of them count as written.
                            txtImpStatus.Text += "The Ordering Party address insert failed for the name of: " + drowcust[j]["CustName"].ToString() + ".\r\n";
                            continue;
                        }

                        // An @add_id of 0 after the call also counts as a failed address.
                        if (oldopcntr == 0) {
                            txtImpStatus.Text += "The Ordering Party address insert failed for the name of: " + drowcust[j]["CustName"].ToString() + ".\r\n";
                            continue;
                        }

                        // Process into 'Ordering Party' Customer table SPROC
                        cmdCust.Parameters["@bus_id"].Value = Program.ToInt(drowcust[j]["BusID"].ToString());
                        // Double quotes go back to apostrophes, reversing the swap in the
                        // normalizers, so O"Neil is written as O'Neil.
                        cmdCust.Parameters["@cust_name"].Value = drowcust[j]["CustName"].ToString().Replace('"', '\'');
                        cmdCust.Parameters["@add_id"].Value = opid;
                        cmdCust.Parameters["@add_bit"].Value = Program.ToInt(drowcust[j]["AddressBit"].ToString());
                        cmdCust.Parameters["@cust_bit"].Value = 0;
                        // An ordering party has no party above it.
                        cmdCust.Parameters["@ord_party_id"].Value = DBNull.Value;
                        cmdCust.Parameters["@ship_notes"].Value = drowcust[j]["ShipNotes"].ToString();
                        cmdCust.Parameters["@notes"].Value = drowcust[j]["Notes"].ToString();
                        cmdCust.Parameters["@cur"].Value = drowcust[j]["Cur"].ToString();
                        cmdCust.Parameters["@ir_num"].Value = drowcust[j]["IRNumber"].ToString();
                        cmdCust.Parameters["@last_mod_by"].Value = Program.EmpID;
                        cmdCust.Parameters["@id"].Value = quid;

                        try {
                            cmdCust.ExecuteNonQuery();
                            custid = (Guid)cmdCust.Parameters["@id"].Value;
                        }
                        catch {
                            txtImpStatus.Text += "The Ordering Party insert into Customer table failed for the name of: " + drowcust[j]["CustName"].ToString() + ".\r\n";
                            continue;
                        }

                        // An @id still equal to quid means no customer was created; quid never
                        // changes in this method.
                        if (custid == quid) {
                            txtImpStatus.Text += "The Ordering Party insert into Customer table failed for the name of: " + drowcust[j]["CustName"].ToString() + ".\r\n";
                            continue;
                        }


                        // Any bit other than 7 or 5 takes the separate ship-to path, which for
                        // normalized data means AddressBit 6.
                        if (drowcust[j]["AddressBit"].ToString() != "7" && drowcust[j]["AddressBit"].ToString() != "5") {

                            // The party row itself also carries this OrderPartyID, so it is among
                            // the rows found here, alongside its ship-tos.
                            drowshipto = dsTemp.Tables["Customer"].Select("OrderPartyID=" + opcntr.ToString()); // Ordering Party ID

                            for (int k = 0; k < drowshipto.Length; k++) {

                                drowadrs = dsTemp.Tables["Address"].Select("AddID=" + drowshipto[k]["AddID"].ToString()); // AddID

                                // Process into 'Ship To' Address table SPROC
                                cmdAdrs.Parameters["@add_bit"].Value = Program.ToInt(drowadrs[0]["AddBit"].ToString());
                                cmdAdrs.Parameters["@is_resid"].Value = (bool)drowadrs[0]["Residential"];
                                cmdAdrs.Parameters["@adrs1"].Value = drowadrs[0]["Address1"].ToString();
                                cmdAdrs.Parameters["@adrs2"].Value = drowadrs[0]["Address2"].ToString();
                                cmdAdrs.Parameters["@city"].Value = drowadrs[0]["City"].ToString();

                                cmdAdrs.Parameters["@prov"].Value = drowadrs[0]["Prov"].ToString();
                                cmdAdrs.Parameters["@country"].Value = Program.ToInt(drowadrs[0]["Country"].ToString());
                                cmdAdrs.Parameters["@postal_code"].Value = drowadrs[0]["PostalCode"].ToString();
                                cmdAdrs.Parameters["@phone"].Value = drowadrs[0]["Phone"].ToString();
                                cmdAdrs.Parameters["@fax"].Value = "";
                                cmdAdrs.Parameters["@e_mail"].Value = drowadrs[0]["Email"].ToString();
                                cmdAdrs.Parameters["@verified"].Value = false;

                                cmdAdrs.Parameters["@last_mod_by"].Value = Program.EmpID;

                                cmdAdrs.Parameters["@add_id"].Value = 0;
                                cmdAdrs.Parameters["@id"].Value = quid;
                                try {
                                    cmdAdrs.ExecuteNonQuery();
                                    addrid = (Guid)cmdAdrs.Parameters["@id"].Value;
                                    oldaddrcntr = Program.ToInt(cmdAdrs.Parameters["@add_id"].Value.ToString());
                                }
                                catch {
                                    txtImpStatus.Text += "The Ship To address insert failed for the name of: " + drowshipto[k]["CustName"].ToString() + ".\r\n";
                                    continue;
                                }

                                if (oldaddrcntr == 0) {
                                    txtImpStatus.Text += "The Ship To address insert failed for the name of: " + drowshipto[k]["CustName"].ToString() + ".\r\n";
                                    continue;
                                }

                                // custcntr is the ship-to's in-memory ID, used with opcntr to find
                                // its orders.
                                custcntr = Program.ToInt(drowshipto[k]["ID"].ToString());

                                // Process into 'Ship To' Customer table SPROC

                                cmdCust.Parameters["@bus_id"].Value = Program.ToInt(drowshipto[k]["BusID"].ToString());
                                cmdCust.Parameters["@cust_name"].Value = drowshipto[k]["CustName"].ToString().Replace('"', '\'');
                                cmdCust.Parameters["@add_id"].Value = addrid;
                                cmdCust.Parameters["@add_bit"].Value = Program.ToInt(drowshipto[k]["AddressBit"].ToString());
                                cmdCust.Parameters["@cust_bit"].Value = 0;
                                // Links the ship-to to its party's database Guid.
                                cmdCust.Parameters["@ord_party_id"].Value = custid;
                                cmdCust.Parameters["@ship_notes"].Value = drowshipto[k]["ShipNotes"].ToString();
                                cmdCust.Parameters["@notes"].Value = drowshipto[k]["Notes"].ToString();
                                cmdCust.Parameters["@cur"].Value = drowshipto[k]["Cur"].ToString();
                                cmdCust.Parameters["@ir_num"].Value = drowshipto[k]["IRNumber"].ToString();
                                cmdCust.Parameters["@last_mod_by"].Value = Program.EmpID;
                                cmdCust.Parameters["@id"].Value = quid;

                                try {
                                    cmdCust.ExecuteNonQuery();
                                    shptoid = (Guid)cmdCust.Parameters["@id"].Value;
                                }
                                catch {
                                    txtImpStatus.Text += "The Ship To insert into Customer table failed for the name of: " + drowshipto[k]["CustName"].ToString() + ".\r\n";
                                    continue;
                                }

                                if (shptoid == quid) {
                                    txtImpStatus.Text += "The Ship To insert into Customer table failed for the name of: " + drowshipto[k]["CustName"].ToString() + ".\r\n";
                                    continue;
                                }

                                // Orders are found by the party's and the ship-to's in-memory IDs,
                                // matching the OrderPartyID and ShipToID the normalizers set.
                                dsrowsOrd = dsTemp.Tables["Ord"].Select("OrderPartyID=" + opcntr.ToString() + " And ShipToID=" + custcntr.ToString()); // Ordering Party ID, ShipToID
                                for (int l = 0; l < dsrowsOrd.Length; l++) {

                                    oldordcntr = Program.ToInt(dsrowsOrd[l]["ID"].ToString());

                                    // Process into 'Ord' Table SPROC
                                    cmdOrd.Parameters["@ord_id"].Value = Program.ToInt(dsrowsOrd[l]["OrderID"].ToString());
                                    cmdOrd.Parameters["@bus_id"].Value = Program.ToInt(dsrowsOrd[l]["BusID"].ToString());
                                    // The order's address is the ship-to address just inserted.
                                    cmdOrd.Parameters["@add_id"].Value = addrid;
                                    cmdOrd.Parameters["@ship_via"].Value = Program.ToInt(dsrowsOrd[l]["ShipVia"].ToString());
                                    cmdOrd.Parameters["@del_mode"].Value = Program.ToInt(dsrowsOrd[l]["DelMode"].ToString());
                                    cmdOrd.Parameters["@express"].Value = (bool)dsrowsOrd[l]["Express"];
                                    cmdOrd.Parameters["@service_lvl"].Value = Program.ToInt(dsrowsOrd[l]["ServiceLevel"].ToString());
                                    cmdOrd.Parameters["@ord_party_id"].Value = custid;
                                    cmdOrd.Parameters["@ship_to_id"].Value = shptoid;
                                    cmdOrd.Parameters["@po_number"].Value = dsrowsOrd[l]["PONumber"].ToString();
                                    cmdOrd.Parameters["@amt"].Value = Program.ToDecimal(dsrowsOrd[l]["Amount"].ToString());
                                    cmdOrd.Parameters["@cur"].Value = dsrowsOrd[l]["Cur"].ToString();
                                    cmdOrd.Parameters["@ship_notes"].Value = dsrowsOrd[l]["ShipNotes"].ToString();
                                    cmdOrd.Parameters["@email"].Value = dsrowsOrd[l]["Email"].ToString();
                                    cmdOrd.Parameters["@attn"].Value = dsrowsOrd[l]["Attention"].ToString();
                                    cmdOrd.Parameters["@ord_date"].Value = Convert.ToDateTime(dsrowsOrd[l]["OrderDate"].ToString());
                                    cmdOrd.Parameters["@ship_date"].Value = Convert.ToDateTime(dsrowsOrd[l]["ShipDate"].ToString());
                                    cmdOrd.Parameters["@carrier_acct_no"].Value = dsrowsOrd[l]["CarrierAcctNo"].ToString();
                                    cmdOrd.Parameters["@service_type"].Value = dsrowsOrd[l]["ServiceType"].ToString();
                                    cmdOrd.Parameters["@last_mod_by"].Value = Program.EmpID;
                                    // Reads the check box directly instead of the bDelExisting
                                    // parameter; both come from the same box.
                                    cmdOrd.Parameters["@del_existing"].Value = chkDelExisting.Checked;
                                    cmdOrd.Parameters["@id"].Value = quid;

                                    try {
                                        cmdOrd.ExecuteNonQuery();
                                        // A return value of 1 means the order was refused; it is
                                        // logged and its items are skipped.
                                        if (cmdOrd.Parameters["RETURN_VALUE"].Value.ToString() == "1") {
                                            txtImpStatus.Text += "The order for Ship To customer: " + drowshipto[k]["CustName"].ToString() + ", with the order number of: " + dsrowsOrd[l]["OrderID"].ToString() + ", could not be added to the orders table.\r\n";
                                            continue;
                                        }
                                        ordid = (Guid)cmdOrd.Parameters["@id"].Value;
                                        ordcntr++;
                                        // ordcntr counts written orders and drives the bar, and
                                        // impRawData returns the bar's last Value. Example: after
                                        // the third order written the bar shows 3.
                                        pBar.Value = ordcntr;
                                    }
                                    catch {
                                        txtImpStatus.Text += "The order for Ship To customer: " + drowshipto[k]["CustName"].ToString() + ", with the order number of: " + dsrowsOrd[l]["OrderID"].ToString() + ", could not be added to the orders table.\r\n";
                                        continue;
                                    }

                                    // Items are found by the order's in-memory ID and written
                                    // under its new database Guid.
                                    dsrowsOrdI = dsTemp.Tables["OrdItems"].Select("OrderID=" + oldordcntr.ToString()); // Order ID
                                    for (int m = 0; m < dsrowsOrdI.Length; m++) {

                                        // Process into 'OrdItems' Table SPROC
                                        cmdOrdI.Parameters["@ord_id"].Value = ordid;
                                        cmdOrdI.Parameters["@qty"].Value = Program.ToInt(dsrowsOrdI[m]["Quantity"].ToString());
                                        cmdOrdI.Parameters["@prod_id"].Value = (Guid)dsrowsOrdI[m]["ProdID"];
                                        cmdOrdI.Parameters["@amt"].Value = Program.ToDecimal(dsrowsOrdI[m]["Amount"]);
                                        cmdOrdI.Parameters["@notes"].Value = dsrowsOrdI[m]["Notes"].ToString();
                                        cmdOrdI.Parameters["@pkg_sur_chg"].Value = Program.ToInt(dsrowsOrdI[m]["PkgSurChg"].ToString());
                                        cmdOrdI.Parameters["@sort"].Value = Program.ToInt(dsrowsOrdI[m]["Sort"].ToString());
                                        cmdOrdI.Parameters["@last_mod_by"].Value = Program.EmpID;
                                        cmdOrdI.Parameters["@id"].Value = quid;

                                        try {
                                            cmdOrdI.ExecuteNonQuery();
                                            ordicntr++;
                                        }
                                        catch {
                                            // A failed item is logged and the loop goes on; the
                                            // order itself stays written.
                                            txtImpStatus.Text += "The order item for Ship To customer: " + drowshipto[k]["CustName"].ToString() + ", with the order number of: " + dsrowsOrd[l]["OrderID"].ToString() + " with the DB Product ID of: " + dsrowsOrdI[m]["ProdID"].ToString() + ", could not be added to the orders table.\r\n";
                                        }
                                    }
                                }
                            }

                        }
                        else {
                            // For AddressBit 7 (or 5) the party ships to itself, so its own Guids
                            // take the place of the ship-to's.
                            shptoid = custid;
                            addrid = opid;


                            // Orders that ship to the party carry its ID in both OrderPartyID and
                            // ShipToID.
                            dsrowsOrd = dsTemp.Tables["Ord"].Select("OrderPartyID=" + opcntr.ToString() + " And ShipToID=" + opcntr.ToString()); // Ordering Party ID
                            for (int l = 0; l < dsrowsOrd.Length; l++) {

                                oldordcntr = Program.ToInt(dsrowsOrd[l]["ID"].ToString());


                                // Process into 'Ord' Table SPROC
                                cmdOrd.Parameters["@ord_id"].Value = Program.ToInt(dsrowsOrd[l]["OrderID"].ToString());
                                cmdOrd.Parameters["@bus_id"].Value = Program.ToInt(dsrowsOrd[l]["BusID"].ToString());
                                cmdOrd.Parameters["@add_id"].Value = addrid;
                                cmdOrd.Parameters["@ship_via"].Value = Program.ToInt(dsrowsOrd[l]["ShipVia"].ToString());
                                cmdOrd.Parameters["@del_mode"].Value = Program.ToInt(dsrowsOrd[l]["DelMode"].ToString());
                                cmdOrd.Parameters["@express"].Value = (bool)dsrowsOrd[l]["Express"];
                                cmdOrd.Parameters["@service_lvl"].Value = Program.ToInt(dsrowsOrd[l]["ServiceLevel"].ToString());
                                cmdOrd.Parameters["@ord_party_id"].Value = custid;
                                cmdOrd.Parameters["@ship_to_id"].Value = shptoid;
                                cmdOrd.Parameters["@po_number"].Value = dsrowsOrd[l]["PONumber"].ToString();
                                cmdOrd.Parameters["@amt"].Value = Program.ToDecimal(dsrowsOrd[l]["Amount"].ToString());
                                cmdOrd.Parameters["@cur"].Value = dsrowsOrd[l]["Cur"].ToString();
                                cmdOrd.Parameters["@ship_notes"].Value = dsrowsOrd[l]["ShipNotes"].ToString();
                                cmdOrd.Parameters["@email"].Value = dsrowsOrd[l]["Email"].ToString();
                                cmdOrd.Parameters["@attn"].Value = dsrowsOrd[l]["Attention"].ToString();
                                cmdOrd.Parameters["@ord_date"].Value = Convert.ToDateTime(dsrowsOrd[l]["OrderDate"].ToString());
                                cmdOrd.Parameters["@ship_date"].Value = Convert.ToDateTime(dsrowsOrd[l]["ShipDate"].ToString());
                                cmdOrd.Parameters["@carrier_acct_no"].Value = dsrowsOrd[l]["CarrierAcctNo"].ToString();
                                cmdOrd.Parameters["@service_type"].Value = dsrowsOrd[l]["ServiceType"].ToString();
                                cmdOrd.Parameters["@last_mod_by"].Value = Program.EmpID;
                                cmdOrd.Parameters["@del_existing"].Value = chkDelExisting.Checked;
                                cmdOrd.Parameters["@id"].Value = quid;

                                try {
                                    cmdOrd.ExecuteNonQuery();
                                    if (cmdOrd.Parameters["RETURN_VALUE"].Value.ToString() == "1") {
                                        txtImpStatus.Text += "The order for customer with the order number of: " + dsrowsOrd[l]["OrderID"].ToString() + ", could not be added to the orders table.\r\n";
                                        continue;
                                    }
                                    ordid = (Guid)cmdOrd.Parameters["@id"].Value;
                                    ordcntr++;
                                    pBar.Value = ordcntr;
                                }
                                catch {
                                    txtImpStatus.Text += "The order for customer with the order number of: " + dsrowsOrd[l]["OrderID"].ToString() + ", could not be added to the orders table.\r\n";
                                    continue;
                                }


                                dsrowsOrdI = dsTemp.Tables["OrdItems"].Select("OrderID=" + oldordcntr.ToString()); // Order ID
                                for (int m = 0; m < dsrowsOrdI.Length; m++) {

                                    // Process into 'OrdItems' Table SPROC
                                    cmdOrdI.Parameters["@ord_id"].Value = ordid;
                                    cmdOrdI.Parameters["@qty"].Value = Program.ToInt(dsrowsOrdI[m]["Quantity"].ToString());
                                    cmdOrdI.Parameters["@prod_id"].Value = (Guid)dsrowsOrdI[m]["ProdID"];
                                    cmdOrdI.Parameters["@amt"].Value = Program.ToDecimal(dsrowsOrdI[m]["Amount"]);
                                    cmdOrdI.Parameters["@notes"].Value = dsrowsOrdI[m]["Notes"].ToString();
                                    cmdOrdI.Parameters["@pkg_sur_chg"].Value = Program.ToInt(dsrowsOrdI[m]["PkgSurChg"].ToString());
                                    cmdOrdI.Parameters["@sort"].Value = Program.ToInt(dsrowsOrdI[m]["Sort"].ToString());
                                    cmdOrdI.Parameters["@last_mod_by"].Value = Program.EmpID;
                                    cmdOrdI.Parameters["@id"].Value = quid;

                                    try {
                                        cmdOrdI.ExecuteNonQuery();
                                        ordicntr++;
                                    }
                                    catch {
                                        txtImpStatus.Text += "The order item for customer with the order number of: " + dsrowsOrd[l]["OrderID"].ToString() + " with the DB Product ID of: " + dsrowsOrdI[m]["ProdID"].ToString() + ", could not be added to the orders table.\r\n";
                                    }
                                }
                            }
                        }
                    }
                }

                // Example: "Imported 14 of 17 Orders with 30 of 32 Total Line Items."; the totals
                // include failed orders and their raw rows.
                txtStatus.Text = "Imported " + ordcntr.ToString() + " of " + workingcnt.ToString() + " Orders with " + ordicntr.ToString() + " of " + wciicnt.ToString() + " Total Line Items.";
                txtStatus.Refresh();

                // true means the loops ran through, not that every row was written; the log box
                // lists what was skipped.
                return true;
            }
            catch (Exception ex) {
                // An exception outside the per-insert catches stops the whole write, and rows
                // already written stay in the database.
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error In InsertNormalizeData Method...");
                return false;
            }
        }
        #endregion
    }

}
