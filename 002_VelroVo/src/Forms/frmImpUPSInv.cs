/*
 * Reads a comma-separated invoice file and inserts each line into the database. ImportFile skips
 * the first line, strips double quotes and splits the rest into lines and fields. It asks
 * GetImpExpItemsBySpecID for the field layout, and each layout row not marked as skipped becomes a
 * typed column of an in-memory DataTable. Each table row is then sent to InsUPSInvoice, while a
 * progress bar and status label track the work. btnSet_Click fills in the path, and
 * btnImport_Click checks that the file exists before it calls ImportFile; errors in either are
 * shown in a message box.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelroVo.Forms
{
    /// <summary>
    /// Imports a UPS invoice file (CSV, a title line then one line per invoice charge), as
    /// frmImpUPSTrackingNo imports tracking numbers: the layout comes from the import spec
    /// m_SpecID and each line is stored with InsUPSInvoice.
    /// </summary>
    public partial class frmImpUPSInv : Form
    {
        private const int m_SpecID = 12;

        public frmImpUPSInv()
        {
            InitializeComponent();
            // Supplies the connections and the command timeout used by both stored procedure calls
            // in ImportFile.
            m_DBAccess = new Classes.DBAccess(Program.m_Key);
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
                openFileDialog1.DefaultExt = "csv";
                openFileDialog1.FilterIndex = 1;
                openFileDialog1.Title = "Select file...";
                // A path chosen earlier is reused as the dialog's starting point.
                if (txtPathTxt.Text.Length > 0)
                    openFileDialog1.InitialDirectory = txtPathTxt.Text;
                else
                    openFileDialog1.InitialDirectory = "C:\\Deliveries";
                openFileDialog1.ShowReadOnly = false;
                // Only an OK result replaces the path; Cancel leaves the text box unchanged.
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    txtPathTxt.Text = openFileDialog1.FileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Opening File...");
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty path or a missing file each show a message, and nothing is imported.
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
            // The wait cursor is put back to Default on both the success path and the catch path.
            Cursor.Current = Cursors.WaitCursor;

            SqlCommand cmdTable = new SqlCommand();
            SqlCommand cmdInv;
            SqlConnection myCon;
            DataTable dtFieldNames = new DataTable("FldNames");
            DataTable dtInvoice = new DataTable("ImportData");
            DataColumn dtCol;
            // For each table column after PrimeID (table index y+1), holds the layout row index x,
            // which is also that value's comma-separated position in a file line.
            List<int> lFilePos = new List<int>();
            string[] sRows;
            string[] sRecord;
            string sReadAll = "";
            char[] cRows = { '\r', '\n' };
            int iTotRecImported = 0;
            int x;

            try
            {
                lblStatus.Text = "Opening File: " + sImpPath + "...";
                lblStatus.Refresh();
                // The first line holds the column titles; the rest are the invoice lines.
                using (System.IO.StreamReader srReader = new System.IO.StreamReader(sImpPath))
                {
                    // Throws away the title line. If the file has only that line, sReadAll is
                    // empty, no rows are built, and the status ends as "0 of 0".
                    srReader.ReadLine();
                    sReadAll = srReader.ReadToEnd();
                }
                sReadAll = sReadAll.Replace("\"", "");
                // Splitting on both '\r' and '\n' with RemoveEmptyEntries handles CRLF and LF line
                // endings and drops blank lines.
                sRows = sReadAll.Split(cRows, StringSplitOptions.RemoveEmptyEntries);

                myCon = m_DBAccess.GetConnection();
                cmdTable.Connection = myCon;
                cmdTable.CommandTimeout = m_DBAccess.CommandTimeout;
                cmdTable.CommandText = "GetImpExpItemsBySpecID";
                cmdTable.CommandType = CommandType.StoredProcedure;
                cmdTable.Parameters.Add("@SpecID", SqlDbType.Int).Value = m_SpecID;
                // Each layout row supplies FieldName, DataType, Width and SkipColumn, and its row
                // position is taken as the field's position in the file.
                new SqlDataAdapter(cmdTable).Fill(dtFieldNames);
                myCon.Close();

                lblStatus.Text = "Converting File to Data Table...";
                lblStatus.Refresh();

                // Holds a 1-based line number as the unique key, so two identical file lines still
                // become two rows.
                dtCol = new DataColumn("PrimeID");
                dtCol.AllowDBNull = false;
                dtCol.Unique = true;
                dtInvoice.Columns.Add(dtCol);
                dtInvoice.PrimaryKey = new DataColumn[] { dtInvoice.Columns[0] };

                for (x = 0; x < dtFieldNames.Rows.Count; x++)
                {
                    // A field is kept only when SkipColumn's text equals "False" exactly; any
                    // other value, including DBNull, skips it.
                    if (dtFieldNames.Rows[x]["SkipColumn"].ToString() == Boolean.FalseString)
                    {
                        dtCol = new DataColumn(dtFieldNames.Rows[x]["FieldName"].ToString());
                        dtCol.DataType = Program.ConvertToColumnType(Program.ToInt(dtFieldNames.Rows[x]["DataType"].ToString()));
                        // Only type code "22" takes MaxLength from Width; other columns keep the
                        // DataColumn default.
                        if (dtFieldNames.Rows[x]["DataType"].ToString() == "22")
                            dtCol.MaxLength = Program.ToInt(dtFieldNames.Rows[x]["Width"].ToString());
                        dtCol.AllowDBNull = true;
                        dtInvoice.Columns.Add(dtCol);
                        lFilePos.Add(x);
                    }
                }

                for (x = 0; x < sRows.Length; x++)
                {
                    sRecord = sRows[x].Split(',');
                    // The row starts with only PrimeID (x + 1) set; its other cells stay null
                    // until the inner loop fills them.
                    DataRow dr = dtInvoice.Rows.Add(new object[] { x + 1 });
                    for (int y = 0; y < lFilePos.Count; y++)
                    {
                        // A line with fewer fields than lFilePos needs throws an index exception,
                        // which the outer catch reports, ending the whole import.
                        string sValue = sRecord[lFilePos[y]].Trim();
                        DataColumn col = dtInvoice.Columns[y + 1];
                        if (sValue.Length == 0)
                            dr[y + 1] = DBNull.Value;
                        else if (col.DataType == typeof(String))
                            dr[y + 1] = sValue.Length > col.MaxLength ? sValue.Substring(0, col.MaxLength) : sValue;
                        else if (col.DataType == typeof(DateTime))
                            dr[y + 1] = Convert.ToDateTime(sValue);
                        else if (col.DataType == typeof(Boolean))
                            dr[y + 1] = Convert.ToBoolean(sValue);
                        else if (Program.IsNumeric(sValue.TrimStart('$')))
                            dr[y + 1] = Convert.ChangeType(Program.ToDecimal(sValue.TrimStart('$')), col.DataType);
                    }
                }
                dtInvoice.AcceptChanges();

                // The maximum equals the row count, and each successful insert advances the bar by
                // one.
                pBar.Maximum = dtInvoice.Rows.Count;
                pBar.Value = 0;
                pBar.Visible = true;
                lblStatus.Text = "Importing Recordset";

                myCon = m_DBAccess.GetConnection();
                cmdInv = new SqlCommand();
                cmdInv.Connection = myCon;
                cmdInv.CommandTimeout = m_DBAccess.CommandTimeout;
                cmdInv.CommandText = "InsUPSInvoice";
                cmdInv.CommandType = CommandType.StoredProcedure;
                cmdInv.Parameters.Add("@InvoiceNo", SqlDbType.VarChar, 20);
                cmdInv.Parameters.Add("@InvoiceDate", SqlDbType.DateTime);
                cmdInv.Parameters.Add("@AccountNo", SqlDbType.VarChar, 10);
                cmdInv.Parameters.Add("@TrackingNo", SqlDbType.VarChar, 25);
                cmdInv.Parameters.Add("@Reference", SqlDbType.VarChar, 40);
                cmdInv.Parameters.Add("@ChargeDesc", SqlDbType.VarChar, 50);
                cmdInv.Parameters.Add("@BilledWt", SqlDbType.Decimal).Precision = 18;
                cmdInv.Parameters["@BilledWt"].Scale = 2;
                cmdInv.Parameters.Add("@NetAmt", SqlDbType.Decimal).Precision = 18;
                cmdInv.Parameters["@NetAmt"].Scale = 2;
                cmdInv.Parameters.Add("@LastModBy", SqlDbType.Int);
                cmdInv.Parameters.Add("@LastModDate", SqlDbType.DateTime);
                cmdInv.Parameters.Add("@rtnID", SqlDbType.Int).Direction = ParameterDirection.Output;

                // Rows are inserted one call at a time. If one fails, the loop stops and the rows
                // already sent stay in the database.
                for (x = 0; x < dtInvoice.Rows.Count; x++)
                {
                    // Each name must exist as a table column; a missing one throws
                    // ArgumentException, which the outer catch shows.
                    cmdInv.Parameters["@InvoiceNo"].Value = dtInvoice.Rows[x]["InvoiceNumber"];
                    cmdInv.Parameters["@InvoiceDate"].Value = dtInvoice.Rows[x]["InvoiceDate"];
                    cmdInv.Parameters["@AccountNo"].Value = dtInvoice.Rows[x]["AccountNumber"];
                    cmdInv.Parameters["@TrackingNo"].Value = dtInvoice.Rows[x]["TrackingNumber"];
                    cmdInv.Parameters["@Reference"].Value = dtInvoice.Rows[x]["Reference1"];
                    cmdInv.Parameters["@ChargeDesc"].Value = dtInvoice.Rows[x]["ChargeDescription"];
                    cmdInv.Parameters["@BilledWt"].Value = dtInvoice.Rows[x]["BilledWeight"];
                    cmdInv.Parameters["@NetAmt"].Value = dtInvoice.Rows[x]["NetAmount"];
                    // Every row is stamped with the current employee and the local clock at the
                    // moment of its own insert.
                    cmdInv.Parameters["@LastModBy"].Value = Program.EmpID;
                    cmdInv.Parameters["@LastModDate"].Value = DateTime.Now;
                    cmdInv.Parameters["@rtnID"].Value = 0;
                    cmdInv.ExecuteNonQuery();
                    iTotRecImported++;
                    pBar.Value = iTotRecImported;
                }

                myCon.Close();
                pBar.Visible = false;
                // On success every row has been inserted, so the two counts match, e.g. "Finished
                // Importing 40 of 40 records."
                lblStatus.Text = "Finished Importing " + iTotRecImported.ToString() + " of " + dtInvoice.Rows.Count.ToString() + " records.";
                lblStatus.Refresh();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Hides the bar and restores the cursor before showing the error, so the form is
                // usable again.
                pBar.Visible = false;
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, "Error Importing File...");
            }
        }
    }
}
