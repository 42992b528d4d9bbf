/*
 * Lets the user pick a delimited shipment file, view it in Notepad or Excel, and load its tracking
 * numbers into the database. ImportFile reads the header line to choose spec 7 or 6 and loads that
 * spec's column list through a stored procedure. It builds a typed DataTable from the spec,
 * converts each file line into a row, then for each row runs a lookup procedure and calls the
 * insert procedure only when the lookup's output is zero. The three buttons share only the path in
 * txtPathTxt and the m_DBAccess object created in the constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace VelroVo.Forms
{
    public partial class frmImpUPSTrackingNo : Form
    {

        /// <summary>
        /// Builds the database helper from the connection string in Program.m_Key; m_DBAccess is
        /// declared in the designer half of this class, and ImportFile depends on it being set
        /// here.
        /// </summary>
        public frmImpUPSTrackingNo()
        {
            string ConnectionString = Program.m_Key;
            InitializeComponent();
            m_DBAccess = new Classes.DBAccess(ConnectionString);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.Filter = "Excel (*CSV)|*.CSV|Text (*.txt)|*.txt";
                openFileDialog1.DefaultExt = "txt";
                openFileDialog1.FilterIndex = 1;
                openFileDialog1.Title = "Select file...";
                // After an earlier pick the text box holds a full file path, not a folder, and
                // that value is what gets passed as the starting location; with an empty box the
                // fixed folder is used.
                if (txtPathTxt.Text.Length > 0)
                    openFileDialog1.InitialDirectory = txtPathTxt.Text;
                else
                    openFileDialog1.InitialDirectory = "C:\\Deliveries";
                openFileDialog1.ShowReadOnly = false;
                // Only an OK result changes the path, so cancelling keeps the previous text.
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    txtPathTxt.Text = openFileDialog1.FileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Opening File...");
            }
        }

        /// <summary>
        /// Opens the chosen file in an outside program so the user can inspect it before importing;
        /// nothing is read or changed by this form.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                if (System.IO.File.Exists(txtPathTxt.Text))
                {
                    // The type is judged by the last three characters, upper-cased, so "ship.csv"
                    // and "SHIP.CSV" both count as CSV, and every other file opens in Notepad
                    // without a prompt.
                    if (txtPathTxt.Text.ToUpper().Substring(txtPathTxt.Text.ToUpper().Length - 3, 3) != "CSV")
                        System.Diagnostics.Process.Start("notepad.exe", txtPathTxt.Text);
                    else
                    {
                        DialogResult result = DialogResult.None;
                        result = MessageBox.Show("Click 'Yes' if you want Excel to open the selected file.\r\nSelect 'No' to open with Notepad\r\nSelect 'Cancel' to exit.",
                            "Please Choose One...", MessageBoxButtons.YesNoCancel);
                        // Cancel matches neither branch, so it simply does nothing.
                        if (result == DialogResult.Yes)
                            System.Diagnostics.Process.Start("EXCEL.EXE", txtPathTxt.Text);
                        else if (result == DialogResult.No)
                            System.Diagnostics.Process.Start("NOTEPAD.EXE", txtPathTxt.Text);
                    }
                }
                else
                    MessageBox.Show("Please select a file before trying to open one.", "No File Selected...");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Opening File...");
            }
        }

        /// <summary>
        /// Checks that a path was entered and exists before importing; ImportFile has its own
        /// catch, so this catch sees mainly errors from the checks themselves.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtPathTxt.Text.Length == 0)
                    MessageBox.Show("Please select a file to import before you clicking the 'Import' button.", "Invalid File Selection...");
                else
                {
                    if (!System.IO.File.Exists(txtPathTxt.Text))
                        MessageBox.Show("The file of " + txtPathTxt.Text + " is invalid. Validate the path and file and try again please.", "Invalid File Selection...");
                    else
                        ImportFile(txtPathTxt.Text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Importing File...");
            }
        }

        void ImportFile(string sImpPath)
        {

            Cursor.Current = Cursors.WaitCursor;

            SqlCommand cmdTable = new SqlCommand();
            SqlCommand cmdUPA = new SqlCommand();
            
            SqlDataAdapter myDatTable;
            SqlConnection myCon;

            DataTable dtFieldNames = new DataTable("FldNames");
            DataTable dtSaleOrderExt = new DataTable("ImportData");
            DataColumn dtsoCol;
            
            System.IO.StreamReader srReader = new System.IO.StreamReader(sImpPath);
            
            string[] sRows;
            string[] sRecord;
            
            string sReadAll = "";
            
            // Splitting on both CR and LF with RemoveEmptyEntries turns "a\r\nb\r\n" into
            // ["a","b"], which also drops blank lines and the empty piece after a trailing
            // newline.
            char[] cRows = { '\r', '\n' };
            
            int iTotRecImported = 0;
            int iLen = 0;
            int x; 
            int iSpecID= 0;

            // The file position of each column kept from the spec (SkipColumn rows are left out).
            List<int> lFilePos = new List<int>();
            // Maps a column's DataType.ToString() text to a case number for the conversion switch
            // below; any type missing from this map falls to the else branch and is stored as the
            // raw text.
            Dictionary<string, int> _dic = new Dictionary<string, int>(6);
            _dic.Add("System.String", 0);
            _dic.Add("System.Int32", 1);
            _dic.Add("System.Decimal", 2);
            _dic.Add("System.DateTime", 3);
            _dic.Add("System.Int16", 4);
            _dic.Add("System.Boolean", 5);

            try
            {
                lblStatus.Text = "Opening File: " + sImpPath + "...";
                lblStatus.Refresh();
                // The first line is treated as the header only: quotes are stripped and its first
                // field picks the spec, 7 when it is "SHIPDATE" and 6 otherwise. ReadToEnd then
                // starts after it, so the header is never imported as data.
                sReadAll = srReader.ReadLine();
                sReadAll = sReadAll.Replace("\"", "");
                sRows = sReadAll.Split(',');
                if (sRows[0].Trim() == "SHIPDATE")
                    iSpecID = 7;
                else
                    iSpecID = 6;
                sReadAll = srReader.ReadToEnd();
                srReader.Close();
                srReader = null;
                lblStatus.Text = "Finish reading : " + sImpPath + "...";
                lblStatus.Refresh();
                sReadAll = sReadAll.Replace("\"", "");
                sRows = sReadAll.Split(cRows, StringSplitOptions.RemoveEmptyEntries);

                // This connection serves only the spec lookup and is closed right after Fill; a
                // second connection is opened later for the inserts.
                myCon = m_DBAccess.GetConnection();

                cmdTable.Connection = myCon;
                cmdTable.CommandTimeout = m_DBAccess.CommandTimeout;
                cmdTable.CommandText = "GetImpExpItemsBySpecID";
                cmdTable.CommandType = CommandType.StoredProcedure;

                cmdTable.Parameters.Add("@SpecID", System.Data.SqlDbType.Int).Value = iSpecID;
                cmdTable.Parameters["@SpecID"].Direction = System.Data.ParameterDirection.Input;

                myDatTable = new SqlDataAdapter(cmdTable);
                myDatTable.Fill(dtFieldNames);

                myDatTable = null;
                myCon.Close();
                myCon = null;
                cmdTable = null;

                lblStatus.Text = "Converting File to Data Table...";
                lblStatus.Refresh();
                pBar.Value = 0;

                // PrimeID is column 0 and holds the 1-based line number as a unique key, so every
                // file field lives at column index y + 1 in the loops below.
                dtsoCol = new DataColumn("PrimeID");
                dtsoCol.AllowDBNull = false;
                dtsoCol.Unique = true;
                dtSaleOrderExt.Columns.Add(dtsoCol);
                dtSaleOrderExt.PrimaryKey = new DataColumn[] { dtSaleOrderExt.Columns[0] };
                
                // Each spec row whose SkipColumn text is exactly "False" becomes a column, and its
                // row index x is recorded as the field position in the file. The spec's row order
                // must therefore match the file's field order. For example, if rows 1 and 3 are
                // skipped, lFilePos becomes [0, 2, 4, ...].
                for (x = 0; x <= dtFieldNames.Rows.Count - 1; x++)
                {
                    if (dtFieldNames.Rows[x]["SkipColumn"].ToString() == Boolean.FalseString)
                    {
                        dtsoCol = new System.Data.DataColumn(dtFieldNames.Rows[x]["FieldName"].ToString());
                        dtsoCol.DataType = Program.ConvertToColumnType(Program.ToInt(dtFieldNames.Rows[x]["DataType"].ToString()));
                        // Only spec columns with data type code 22 get a MaxLength taken from
                        // Width; the string branch below truncates values to that length.
                        if (dtFieldNames.Rows[x]["DataType"].ToString() == "22")
                            dtsoCol.MaxLength = Program.ToInt(dtFieldNames.Rows[x]["Width"].ToString());
                        dtsoCol.AllowDBNull = true;
                        dtSaleOrderExt.Columns.Add(dtsoCol);
                        lFilePos.Add(x);
                    }
                }

                dtSaleOrderExt.AcceptChanges();
                dtsoCol = null;

                for (x = 0; x < sRows.Length; x++)
                {
                    // Quotes were already removed, so the line is split on every comma. ConvertAll
                    // then keeps only the spec positions: with lFilePos [0, 2, 4], the fields
                    // f0..f4 become [f0, f2, f4], so sRecord[y] lines up with column y + 1. A line
                    // with fewer fields than the highest position throws, and the catch ends the
                    // import before any insert.
                    sRecord = sRows[x].Split(',');
                    sRecord = lFilePos.ConvertAll(p => sRecord[p]).ToArray();
                    // The new row is added with only PrimeID set. Because rows are appended in
                    // order, Rows[x] is this same row in the loop that follows.
                    dtSaleOrderExt.Rows.Add(new object[] { x + 1 });
                    for (int y = 0; y < dtSaleOrderExt.Columns.Count - 1; y++)
                    {
                        // iLen is reused here to hold the switch case number taken from the map.
                        if (_dic.TryGetValue(dtSaleOrderExt.Columns[y + 1].DataType.ToString(), out iLen))
                        {
                           
                           switch (iLen)
                           {
                               case 0: // System.String
                                   // A string longer than the column's MaxLength is cut down. For
                                   // example, with a width of 5, "1Z12345" is stored as "1Z123".
                                   if (sRecord[y].ToString().Length > dtSaleOrderExt.Columns[y + 1].MaxLength)
                                       dtSaleOrderExt.Rows[x][y + 1] = sRecord[y].ToString().Substring(0, dtSaleOrderExt.Columns[y + 1].MaxLength);
                                   else
                                       dtSaleOrderExt.Rows[x][y + 1] = sRecord[y].ToString();
                                   break;
                               case 1: // System.Int32
                                   // The numeric cases assign a value only when the text passes
                                   // Program.IsNumeric; otherwise the cell stays DBNull, which
                                   // AllowDBNull permits.
                                   if (Program.IsNumeric(sRecord[y]))
                                       dtSaleOrderExt.Rows[x][y + 1] = Convert.ToInt32(sRecord[y].ToString());
                                   break;
                               case 2: // System.Decimal
                                   if (Program.IsNumeric(sRecord[y]))
                                       dtSaleOrderExt.Rows[x][y + 1] = Program.ToDecimal(sRecord[y]);
                                   break;
                               case 3: // System.DateTime
                                   // Dates and booleans are converted without a check, so text
                                   // that does not parse throws and ends the whole import in the
                                   // catch below.
                                   dtSaleOrderExt.Rows[x][y + 1] = Convert.ToDateTime(sRecord[y]);
                                   break;
                               case 4: // System.Int16
                                   if (Program.IsNumeric(sRecord[y].ToString()))
                                       dtSaleOrderExt.Rows[x][y + 1] = Convert.ToInt16(sRecord[y]);
                                   break;
                               case 5: // System.Boolean
                                   dtSaleOrderExt.Rows[x][y + 1] = Convert.ToBoolean(sRecord[y]);
                                   break;
                           }
                        }
                        else
                            dtSaleOrderExt.Rows[x][y + 1] = sRecord[y].ToString();                        
                    }
                }

                dtSaleOrderExt.AcceptChanges();


                // The bar's maximum is the row count, but its value is set to the number of
                // inserts, so it moves only when a row is actually inserted.
                pBar.Maximum = dtSaleOrderExt.Rows.Count;
                pBar.Value = 0;
                pBar.Visible = true;

                lblStatus.Text = "Importing Recordset";

                myCon = m_DBAccess.GetConnection();
                cmdUPA = new System.Data.SqlClient.SqlCommand();
                cmdUPA.Connection = myCon;
                cmdUPA.CommandTimeout = m_DBAccess.CommandTimeout;
                cmdUPA.CommandText = "InsUPSTrackingNo";
                cmdUPA.CommandType = CommandType.StoredProcedure;

                // The VarChar parameters carry explicit sizes, which SqlCommand.Prepare needs for
                // variable-length types. The parameters are defined once and refilled for each
                // row.
                cmdUPA.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                cmdUPA.Parameters.Add("@OrdID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                cmdUPA.Parameters.Add("@ProdCode", System.Data.SqlDbType.VarChar, 40).Direction = System.Data.ParameterDirection.Input;
                cmdUPA.Parameters.Add("@LeadTrackingNo", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdUPA.Parameters.Add("@TrackingNo", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdUPA.Parameters.Add("@LastModBy", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                cmdUPA.Parameters.Add("@LastModDate", System.Data.SqlDbType.DateTime).Direction = System.Data.ParameterDirection.Input;
                cmdUPA.Parameters.Add("@rtnID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                cmdUPA.Prepare();

                // The lookup command gets its own connection from a separate GetConnection call,
                // and that connection is closed through sqlCmd.Connection at the end.
                SqlCommand sqlCmd = new System.Data.SqlClient.SqlCommand();
                sqlCmd.Connection = m_DBAccess.GetConnection();
                sqlCmd.CommandTimeout = m_DBAccess.CommandTimeout;
                sqlCmd.CommandText = "GetUPSTrackingNoByTrackingNo";
                sqlCmd.CommandType = CommandType.StoredProcedure;

                sqlCmd.Parameters.Add("@TrackingNo", System.Data.SqlDbType.VarChar, 40).Direction = System.Data.ParameterDirection.Input;
                sqlCmd.Parameters.Add("@rtnVar", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                sqlCmd.Prepare();
                
                // Each row is looked up by its tracking number and inserted only when the lookup
                // leaves @rtnVar at zero. Spec 6 reads the Package/ShipmentInformation columns and
                // uses BusID 2; spec 7 reads TRACK_NO, LEAD_TRACK_NO and Invoice_NO and uses BusID
                // 64. The column names must match the FieldName values from the spec.
                for (x = 0; x < dtSaleOrderExt.Rows.Count; x++)
                {
                    if (iSpecID == 6)
                    {
                        sqlCmd.Parameters["@TrackingNo"].Value = dtSaleOrderExt.Rows[x]["PackageTrackingNumber"].ToString();
                        // @rtnVar is reset before every call so a value from the previous row
                        // cannot carry over.
                        sqlCmd.Parameters["@rtnVar"].Value = 0;
                        sqlCmd.ExecuteNonQuery();
                        if (Program.ToInt(sqlCmd.Parameters["@rtnVar"].Value.ToString()) == 0)
                        {
                            // For spec 6, a row that passes the lookup is still inserted only when
                            // its void indicator is exactly "N"; any other value, including an
                            // empty cell, is left out of the count.
                            if (dtSaleOrderExt.Rows[x]["ShipmentInformationVoidIndicator"].ToString() == "N")
                            {
                                cmdUPA.Parameters["@BusID"].Value = 2;
                                // The cell object is passed as it is, so a DBNull left by a failed
                                // numeric conversion goes to the procedure unchanged.
                                cmdUPA.Parameters["@OrdID"].Value = dtSaleOrderExt.Rows[x]["PackageReference3"];
                                cmdUPA.Parameters["@ProdCode"].Value = dtSaleOrderExt.Rows[x]["PackageReference4"].ToString();
                                cmdUPA.Parameters["@LeadTrackingNo"].Value = dtSaleOrderExt.Rows[x]["ShipmentInformationLeadTrackingNumber"].ToString();
                                cmdUPA.Parameters["@TrackingNo"].Value = dtSaleOrderExt.Rows[x]["PackageTrackingNumber"].ToString();
                                cmdUPA.Parameters["@LastModBy"].Value = Program.EmpID;
                                cmdUPA.Parameters["@LastModDate"].Value = DateTime.Now;
                                cmdUPA.Parameters["@rtnID"].Value = 0;
                                cmdUPA.ExecuteNonQuery();
                                iTotRecImported++;
                            }
                        }
                    }
                    else if (iSpecID == 7)
                    {
                        sqlCmd.Parameters["@TrackingNo"].Value = dtSaleOrderExt.Rows[x]["TRACK_NO"].ToString();
                        sqlCmd.Parameters["@rtnVar"].Value = 0;
                        sqlCmd.ExecuteNonQuery();
                        if (Program.ToInt(sqlCmd.Parameters["@rtnVar"].Value.ToString()) == 0)
                        {
                            cmdUPA.Parameters["@BusID"].Value = 64;
                            // Invoice_NO is used as the order ID only when it is numeric;
                            // otherwise the parameter value is set to null.
                            if (Program.IsNumeric(dtSaleOrderExt.Rows[x]["Invoice_NO"]))
                                cmdUPA.Parameters["@OrdID"].Value = dtSaleOrderExt.Rows[x]["Invoice_NO"];
                            else
                                cmdUPA.Parameters["@OrdID"].Value = null;
                            cmdUPA.Parameters["@ProdCode"].Value = null;
                            cmdUPA.Parameters["@LeadTrackingNo"].Value = dtSaleOrderExt.Rows[x]["LEAD_TRACK_NO"].ToString(); 
                            cmdUPA.Parameters["@TrackingNo"].Value = dtSaleOrderExt.Rows[x]["TRACK_NO"].ToString();
                            cmdUPA.Parameters["@LastModBy"].Value = Program.EmpID;
                            cmdUPA.Parameters["@LastModDate"].Value = DateTime.Now;
                            cmdUPA.Parameters["@rtnID"].Value = 0;
                            cmdUPA.ExecuteNonQuery();
                            iTotRecImported++;
                        }
                    }
                    // This is updated on every pass, including rows that were skipped, so the bar
                    // reflects inserts only.
                    pBar.Value = iTotRecImported;
                }

                myCon.Close();
                cmdUPA.Connection.Close();
                sqlCmd.Connection.Close();
                pBar.Visible = false;
                // The second number counts every data row, skipped ones included. For example, 120
                // lines with 20 matched by the lookup report "Finished Importing 100 of 120
                // records."
                lblStatus.Text = "Finished Importing " + iTotRecImported.ToString() + " of " + dtSaleOrderExt.Rows.Count.ToString() + " records.";
                lblStatus.Refresh();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any failure during reading, conversion or the database calls ends here. There is
                // no transaction, so rows inserted before the failure stay in the database.
                pBar.Visible = false;
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, "Error Importing File...");
            }
        }
    }
}
