/*
 * Reads every PDF in a chosen input folder, pulls the text of each return order out of it, and
 * lists one row per returned product in lvPOrders. Each file's text is cut into order chunks at
 * "Order #", and each chunk into lines. Fixed line patterns then pick out the return number, date,
 * products, customer, PO number and address. Product codes are matched against a database list and
 * looked up through one prepared stored procedure that is reused for every product. Orders the
 * parser cannot settle go to the frmPDFFix dialog, failing orders are written as text to the error
 * folder under a name from ErrorFileName, and a file is moved to the processed folder once its
 * chunk loop finishes.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using VelroVo.Classes;

using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;

using System.Diagnostics;

namespace VelroVo.Forms
{
    public partial class frmEmailOrders : Form
    {
        /// <summary>
        /// Click handler that runs the whole import in one pass. The three folder boxes must be
        /// filled first, because each is checked and an empty choice stops the run before anything
        /// is read. Many locals below are shared by every file and order, so per-order values
        /// depend on the reset in the inner finally block, and every search loop depends on bldte
        /// being set back to false after it ends.
        /// </summary>
        private void bttnPDRRead_Click(object sender, EventArgs e)
        {
            // Single exit flag for every while loop in this method. Each loop sets it true to
            // stop, and the line after each loop sets it back to false; left true, the next search
            // would not run even once and index would stay where the previous search left it.
            bool bldte = false;
            // Set when any product of the current order needed a guessed quantity or an unknown
            // colour. One product setting it sends the whole order to the fix dialog, and while it
            // stays true the order's products are not listed.
            bool bfixRec = false;
            string sErrTxt = "";
            // sErrTxt gathers the reasons shown in the fix dialog, one line each. sErrTitl ends up
            // holding the unrecognised rows found between the PO number and the next numeric row,
            // and it goes into the dialog and into a list column.
            string sErrTitl = "";
            // Each folder gets a trailing backslash so that a file name relative to the input
            // folder can be appended directly to any of the three.
            string inputDir = "", outputDir = "", outputError = "";
            DateTime dtRetDte;

            // Order-level values, filled while one chunk is parsed and cleared in the finally
            // block after it. CtryCode and sReason are not cleared there, so every listed row
            // carries the same fixed country and reason values.
            string sRetNo = "", 
                sPONo = "",
                sCustID = "", 
                ShipToAddr = "", 
                RetAddress = "", 
                RetCity = "", 
                RetState = "", 
                RetZip = "", 
                CtryCode = "US", 
                sReason = "R", 
                RetReason = "";
            // Separator for cutting a file's text into orders; every occurrence of "Order #"
            // starts a new chunk, and any text before the first occurrence becomes a chunk of its
            // own and goes through the same parsing.
            var retNos = new string[1] { "Order #" };
            string[] rows;
            string[] coll;
            string sProdName = "", 
                sNS_ID = "", 
                sChrgCode = "", 
                sStatus = "";
            
            // pos1 is the row of dtFiles being processed. It starts at -1 so that the outer catch
            // can tell a failure during setup, when no file has been started, from a failure while
            // reading a file.
            int pos = 0, 
                index = 0, 
                colPos = 0, 
                x = 0, 
                iOrdCount = 0, 
                ordIdx = 0, 
                iProdQty = 0, 
                xx = 0, 
                pos1 = -1;
            
            // Lines are split on either break character, so both "\r\n" pairs and lone breaks end
            // a line.
            char[] indexes = {'\r', '\n'};

            string[] splitReturns;
            string splitRets = "", iCol = "", sColour = "";

            // Products of the current order, sized anew for each chunk from the number of product
            // matches or product lines found.
            SyraLioSuite.PDFProduct[] PDFProdSku;
            ListViewItem lvi;
            DataSet mData = GetMemRecset();
            DataTable prodTable;
            DataRow uRow;
            SqlDataAdapter sqlda;
            frmPDFFix frmF;
            DialogResult fResult = DialogResult.Cancel;

            txtErr.Visible = true;
            try
            {
                // The list is cleared at the start of every run, so the row numbers written into
                // its first column start again at 1.
                lvPOrders.Items.Clear();
                CtryCode = "US";
                // A folder path shorter than three characters is refused; "C:" is rejected while
                // "C:\" passes.
                if(txtPDFIn.TextLength <3)
                {
                    MessageBox.Show("Please select the PDF Folder To Process first.", "Invalid Folder Selection");
                    txtPDFIn.Focus();
                    return;
                }
                // The status box is overwritten with a new fixed marker at each stage of the run,
                // so the value left in it after an error shows the last stage that was reached.
                txtStatus.Text = "1384";
                
                if(txtPDFOut.TextLength <3)
                {
                    MessageBox.Show("Please select the PDF Processed Folder first.", "Invalid Folder Selection");
                    txtPDFOut.Focus();
                    return;
                }
                txtStatus.Text = "1391";

                if(txtPDFErrFldr.TextLength <3)
                {
                    MessageBox.Show("Please select the PDF Error Folder first.", "Invalid Folder Selection");
                    txtPDFErrFldr.Focus();
                    return;
                }
                txtStatus.Text = "1398";

                this.Cursor = Cursors.WaitCursor;
                // dtFiles is a form field and is rebuilt on each click. Its rows keep the order in
                // which files were found, and pos1 is used as a row index into it.
                dtFiles = new DataTable("Files");
                txtStatus.Text = "1402";
                DataColumn dcFile;

                // ID is an auto-increment primary key, so each new row is numbered for itself and
                // FilePath is the only value the code has to supply.
                dcFile = new DataColumn("ID", System.Type.GetType("System.Int32"));
                dcFile.Unique = true;
                dcFile.AllowDBNull = false;
                dcFile.AutoIncrement = true;
                dtFiles.Columns.Add(dcFile);
                dtFiles.PrimaryKey = new DataColumn[] { dtFiles.Columns[0] };
                txtStatus.Text = "1409";

                dcFile = new DataColumn("FilePath", System.Type.GetType("System.String"));
                dcFile.AllowDBNull = false;
                dcFile.MaxLength = 1500;
                dcFile.DefaultValue = "";
                dtFiles.Columns.Add(dcFile);
                // AcceptChanges leaves the table with no pending changes before any rows are
                // added.
                dtFiles.AcceptChanges();
                txtStatus.Text = "1416";

                // The product lookup command is prepared once and reused for every product. Before
                // each call its two inputs are set and its four outputs cleared, and the outputs
                // are read back after ExecuteNonQuery. @color is three characters wide, which fits
                // the longest colour code used here, "SLB".
                SqlCommand sqlCmd = new SqlCommand("dbo.GetPDFProdNSCodes", m_DB.GetConnection());
                sqlCmd.CommandType = CommandType.StoredProcedure;
                sqlCmd.CommandTimeout = m_DB.CommandTimeout;
                sqlCmd.Parameters.Add("@part_num", SqlDbType.VarChar, 50).Direction = System.Data.ParameterDirection.Input;
                sqlCmd.Parameters.Add("@color", SqlDbType.VarChar, 3).Direction = System.Data.ParameterDirection.Input;
                sqlCmd.Parameters.Add("@p_code", SqlDbType.VarChar, 20).Direction = System.Data.ParameterDirection.Output;
                sqlCmd.Parameters.Add("@p_name", SqlDbType.VarChar, 40).Direction = System.Data.ParameterDirection.Output;
                sqlCmd.Parameters.Add("@ns_id", SqlDbType.VarChar, 20).Direction = System.Data.ParameterDirection.Output;
                sqlCmd.Parameters.Add("@chrg_code", SqlDbType.VarChar, 20).Direction = System.Data.ParameterDirection.Output;
                sqlCmd.Prepare();
                txtStatus.Text = "1426";

                SqlCommand sqlCmd1 = new SqlCommand("[dbo].[GetDefaultByFld]");
                // The chosen folder paths are joined with a backslash here and never validated
                // further; a wrong folder shows up as an error when it is first used.
                inputDir = txtPDFIn.Text + "\\";
                outputDir = txtPDFOut.Text + "\\";
                outputError = txtPDFErrFldr.Text + "\\";
                txtPDFErr.Text = "";
                txtStatus.Text = "1433";

                try
                {                    
                    // Only PDFs directly in the input folder are taken; subfolders are ignored.
                    // The query is lazy, so the folder is enumerated while the foreach runs, and
                    // both the query and the loop sit inside this try so that access errors from
                    // either are caught below.
                    IEnumerable<h<string>> result = from file in System.IO.Directory.EnumerateFiles(inputDir, "*.pdf", System.IO.SearchOption.TopDirectoryOnly) select new h<string>(file);

                    // Add Files to Files Table
                    foreach (h<string> fname in result)
                    {
                        uRow = dtFiles.NewRow();
                        // Only the name relative to the input folder is kept, so it can be joined
                        // to the input, processed or error folder later; Replace removes every
                        // occurrence of the input path in the full name.
                        uRow["FilePath"] = fname.File.Replace(inputDir, "");
                        dtFiles.Rows.Add(uRow);
                        dtFiles.AcceptChanges();
                    }
                    txtStatus.Text = "1446";
                    // An input folder without PDFs ends the run here with a message, before any
                    // file or database work.
                    if (dtFiles.Rows.Count == 0)
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("No PDF File found in folder: " + inputDir, "File Inport Cancelled...");
                        return;
                    }
                }
                catch (UnauthorizedAccessException UAEx)
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(UAEx.Message, "Unauthorized Access Error...");
                    return;
                }
                catch (Exception ex)
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(ex.Message, "An Unexpected Error Occurred...");
                    return;
                }
                txtStatus.Text = "1466";

                // One pass per PDF. Opening the file and extracting its text happen before the
                // per-file try below, so a PDF that cannot be read reaches the outer catch, which
                // moves that file to the error folder and ends the whole run.
                foreach (DataRow dRow in dtFiles.Rows)
                {
                    // Incremented before anything can fail, so it always matches the dtFiles row
                    // of the file being read, which the outer catch relies on when it picks the
                    // file to move.
                    pos1++;
                    splitRets = "";
                    sErrTitl = "";
                    PdfReader p = new PdfReader(inputDir + dRow["FilePath"].ToString());
                    txtPDFErr.Text += "Reading File: " + dRow["FilePath"].ToString() + "\r\n";
                    Debug.Print(dRow["FilePath"].ToString());
                    txtPDFErr.Refresh();
                    // Lets the form repaint the log and status boxes between files during a long
                    // run.
                    Application.DoEvents();
                    txtStatus.Text = "iCurRow-" + pos1.ToString() + "1477";
                    // Pages are numbered from 1 to NumberOfPages, and the text of all pages is
                    // joined into one string. Any doubled break characters the Replace creates
                    // leave no empty rows, because the split into lines drops empty entries.
                    for (int page = 1; page <= p.NumberOfPages; page++)                        
                        splitRets += PdfTextExtractor.GetTextFromPage(p, page, new SimpleTextExtractionStrategy()).Replace("\n", "\r\n");
                    
                    // RemoveEmptyEntries drops the empty piece that would appear if the text began
                    // with "Order #" or held two markers back to back.
                    splitReturns = splitRets.Split(retNos, StringSplitOptions.RemoveEmptyEntries);
                    txtStatus.Text = "iCurRow-" + pos1.ToString() + "1484";
                    try
                    {
                        // x is declared outside this loop, so after the last chunk it equals
                        // splitReturns.Length; the per-file catch checks for that before indexing.
                        for (x = 0; x < splitReturns.Length; x++)
                        {
                            rows = splitReturns[x].Split(indexes, StringSplitOptions.RemoveEmptyEntries);
                            index = 0;
                            sErrTxt = "";
                            // Counts every chunk of every file, including chunks that later fail
                            // or are skipped, and shows the running total in nudOrd.
                            iOrdCount++;
                            nudOrd.Value = iOrdCount;
                            txtStatus.Text = "For-" + x.ToString() + "iCurRow-" + pos1.ToString() + "1493";
                            
                            try
                            {
                                // A line reading exactly "Return" inside the chunk selects the
                                // layout handled here; every other chunk is parsed by the else
                                // branch further down.
                                if (splitReturns[x].IndexOf("\r\nReturn\r\n") > -1) // Then go through pulling out the details from the split array
                                {                                                                        
                                    // Searches from row 0 for the first row that Program.IsDate
                                    // accepts. With no such row the index runs past the end and
                                    // the exception is caught by the per-order handler, as it is
                                    // when the date is on row 0, since rows[index - 1] is then out
                                    // of range.
                                    while (!bldte)
                                    {
                                        if (!Program.IsDate(rows[index]))
                                            index++;
                                        else
                                            bldte = true;
                                    }
                                    bldte = false;
                                    // The row just above the date is the return number, and every
                                    // row above that is product text. For rows "2 ABC123 BK",
                                    // "R1001" and a date row, index is 2, sRetNo is "R1001" and
                                    // the product text is "2 ABC123 BK ".
                                    sRetNo = rows[index - 1].ToString();
                                    dtRetDte = DateTime.Parse(rows[index]);
                                    txtStatus.Text = "For-" + x.ToString() + "iCurRow-" + pos1.ToString() + "1507";

                                    sColour = "";
                                    colPos = 0;
                                    for (colPos = 0; colPos < index - 1; colPos++)
                                    {
                                        sColour = sColour + rows[colPos] + " ";
                                    }

                                    txtStatus.Text = "For-" + x.ToString() + "iCurRow-" + pos1.ToString() + "1513";
                                    sErrTitl = "RETURN: " + sColour;
                                    // Formatting the return product string to be  digestible  
                                    // by the striping method  
                                    sColour = sColour.Replace("(", " ");
                                    sColour = sColour.Replace(")", " ");
                                    sColour = sColour.Trim().Replace("  ", " ");
                                    txtStatus.Text = "For-" + x.ToString() + "iCurRow-" + pos1.ToString() + "1518";

                                    //Striping the return product string from the Subtitution table 
                                    sqlCmd1 = new SqlCommand("[dbo].[GetPDFGardenerProdCodesList]", m_DB.GetConnection());
                                    sqlCmd1.CommandType = CommandType.StoredProcedure;
                                    sqlCmd1.CommandTimeout = m_DB.CommandTimeout;
                                    sqlda = new SqlDataAdapter(sqlCmd1);
                                    prodTable = new DataTable();
                                    sqlda.Fill(prodTable);
                                    txtStatus.Text = "For-" + x.ToString() + "iCurRow-" + pos1.ToString() + "1526";
                                    ordIdx = 0;
                                    // First pass: each code found anywhere in the product text
                                    // adds one slot. A code found twice still counts once, and
                                    // when one code is part of another, such as "AB1" inside
                                    // "AB12", both count and both get a slot.
                                    foreach (DataRow row in prodTable.Rows)
                                    {
                                        colPos = sColour.IndexOf(row[0].ToString());
                                        if (colPos != -1) // holds the location of the string obtained from the alternate part 
                                        {
                                            ordIdx++;
                                        }
                                    }
                                    txtStatus.Text = "For-" + x.ToString() + "iCurRow-" + pos1.ToString() + "1536";
                                    // The first pass only counts how many codes occur, so the
                                    // array can be given that exact size. The second pass fills
                                    // the slots in the same order, starting from -1 and
                                    // incrementing before each use.
                                    // No code found at all files the order as an error
                                    // instead of losing it.
                                    if (ordIdx == 0)
                                        throw new Exception("Product match not found in Alternate Product Name table.");
                                    PDFProdSku = new SyraLioSuite.PDFProduct[ordIdx];
                                    ordIdx = -1;
                                    // Each code is looked for in the whole product text, which
                                    // the colour search below shortens.
                                    string sProdTxt = sColour;

                                    // Second Validate product substitution
                                    foreach (DataRow row in prodTable.Rows)
                                    {
                                        // Each code starts again from the full product text, since
                                        // both branches below cut sColour down.
                                        sColour = sProdTxt;
                                        colPos = sColour.IndexOf(row[0].ToString());
                                        sErrTitl = "";
                                        if (colPos != -1) // holds the location of the string obtained from the alternate part 
                                        {
                                            ordIdx++;
                                            txtStatus.Text = "Foreach-" + row.ToString() + "iCurRow-" + pos1.ToString() + "1546";
                                            // This is the simple layout: a numeric first word and
                                            // a final word of BK, CY or WT, with no "MISC
                                            // DROPSHIP". For "2 ABC123 BK" the quantity becomes
                                            // "2", the colour "BK" and the code is the matched
                                            // database code, in this code's slot.
                                            if (Program.IsNumeric(sColour.Substring(0, sColour.IndexOf(' '))) &&
                                                (sColour.Substring(sColour.LastIndexOf(' ') + 1) == "BK" ||
                                                sColour.Substring(sColour.LastIndexOf(' ') + 1) == "CY" ||
                                                sColour.Substring(sColour.LastIndexOf(' ') + 1) == "WT") &&
                                                sColour.IndexOf("MISC DROPSHIP") < 0)
                                            {
                                                // We have a direct member
                                                sErrTitl = sColour;
                                                // ProdCode first holds the whole text so that the
                                                // quantity and colour can be cut from it, and is
                                                // then replaced with the matched code. Text with no
                                                // space makes the Substring calls in the condition
                                                // above throw, and the order goes to the error
                                                // folder.
                                                PDFProdSku[ordIdx].ProdCode = sColour;
                                                PDFProdSku[ordIdx].Qty = PDFProdSku[ordIdx].ProdCode.Substring(0, PDFProdSku[ordIdx].ProdCode.IndexOf(' '));
                                                PDFProdSku[ordIdx].Colour = PDFProdSku[ordIdx].ProdCode.Substring(PDFProdSku[ordIdx].ProdCode.LastIndexOf(' ') + 1);
                                                PDFProdSku[ordIdx].ProdCode = row[0].ToString();
                                                PDFProdSku[ordIdx].NS_ID = "";
                                                PDFProdSku[ordIdx].ChrgCode = "";
                                            }
                                            else
                                            {
                                                // Lets find it in the funny colour formats
                                                sColour = sColour.Substring(colPos);
                                                PDFProdSku[ordIdx].Qty = "";
                                                PDFProdSku[ordIdx].ProdCode = sColour.Substring(0, sColour.IndexOf(" "));
                                                sColour = sColour.Substring(sColour.IndexOf(" ") + 1);
                                                PDFProdSku[ordIdx].Colour = sColour.Substring(0, 2);
                                                PDFProdSku[ordIdx].NS_ID = "";
                                                PDFProdSku[ordIdx].ChrgCode = "";

                                                // When those two letters are not a known colour, the
                                                // markers are tried in a fixed order: " BK", " CY",
                                                // " WT", " SLB", then the words Black, Clay and
                                                // White, and the first one found wins.
                                                if (PDFProdSku[ordIdx].Colour.ToString() != "BK" && PDFProdSku[ordIdx].Colour.ToString() != "CY" && PDFProdSku[ordIdx].Colour.ToString() != "WT")
                                                {
                                                    // We need to validate the funny colour
                                                    sColour = "";
                                                    colPos = 0;
                                                    for (colPos = 0; colPos < index - 1; colPos++)
                                                    {
                                                        sColour = sColour + rows[colPos] + " ";
                                                    }
                                                    // Formatting the string checker
                                                    sColour = sColour.Replace("(", " ");
                                                    sColour = sColour.Replace(")", " ");
                                                    sColour = sColour.Trim().Replace("  ", " ");

                                                    // Check for BK
                                                    if (sColour.IndexOf(" BK") > -1)
                                                    {
                                                        //Self correcting record                                                        
                                                        PDFProdSku[ordIdx].Colour = "BK";
                                                        // For a coded colour, the word just before the
                                                        // marker is a quantity candidate. The first word is
                                                        // tried first, then that word, then the number after
                                                        // "QTY ", and only then "1" with the order flagged.
                                                        // For "ABC123 LG 3 BK" the first word is not
                                                        // numeric, the word before " BK" is "3", so Qty
                                                        // becomes "3".
                                                        colPos = sColour.IndexOf(" BK");
                                                        iCol = sColour.Substring(0, colPos);
                                                        colPos = iCol.LastIndexOf(' ') + 1;
                                                        iCol = iCol.Substring(colPos);

                                                        if (Program.IsNumeric(sColour.Substring(0, sColour.IndexOf(' '))))
                                                        {
                                                            PDFProdSku[ordIdx].Qty = sColour.Substring(0, sColour.IndexOf(' '));
                                                        }
                                                        else if (Program.IsNumeric(iCol))
                                                        {
                                                            PDFProdSku[ordIdx].Qty = iCol;
                                                        }
                                                        else if (sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) > -1)
                                                        {
                                                            // Text after "QTY " is taken, ". " becomes a space,
                                                            // and the first word is kept; "QTY 4. EACH" gives
                                                            // "4". A quantity at the very end of the text, as in
                                                            // "QTY 4", leaves no space to cut at, so Substring
                                                            // throws and the order goes to the error folder.
                                                            iCol = sColour.Substring(sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) + 4);
                                                            iCol = iCol.Replace(". ", " ");
                                                            iCol = iCol.Substring(0, iCol.IndexOf(" "));
                                                            if (Program.IsNumeric(iCol))
                                                            {
                                                                PDFProdSku[ordIdx].Qty = iCol;
                                                            }
                                                            else
                                                            {
                                                                // A quantity that cannot be read becomes "1" and the
                                                                // order is flagged, so the fix dialog shows the
                                                                // guess for the user to confirm.
                                                                PDFProdSku[ordIdx].Qty = "1";
                                                                bfixRec = true;
                                                                sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PDFProdSku[ordIdx].Qty = "1";
                                                            bfixRec = true;
                                                            sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                        }
                                                    }
                                                    else if (sColour.IndexOf(" CY") > -1)
                                                    {
                                                        // Same steps as the BK case, with " CY" as the
                                                        // marker.
                                                        PDFProdSku[ordIdx].Colour = "CY";
                                                        colPos = sColour.IndexOf(" CY");
                                                        iCol = sColour.Substring(0, colPos);
                                                        colPos = iCol.LastIndexOf(' ') + 1;
                                                        iCol = iCol.Substring(colPos);

                                                        if (Program.IsNumeric(sColour.Substring(0, sColour.IndexOf(' '))))
                                                        {
                                                            PDFProdSku[ordIdx].Qty = sColour.Substring(0, sColour.IndexOf(' '));
                                                        }
                                                        else if (Program.IsNumeric(iCol))
                                                        {
                                                            PDFProdSku[ordIdx].Qty = iCol;
                                                        }

                                                        // Check for Quantity value
                                                        else if (sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) > -1)
                                                        {
                                                            iCol = sColour.Substring(sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) + 4);
                                                            iCol = iCol.Replace(". ", " ");
                                                            iCol = iCol.Substring(0, iCol.IndexOf(" "));
                                                            if (Program.IsNumeric(iCol))
                                                            {
                                                                PDFProdSku[ordIdx].Qty = iCol;
                                                            }
                                                            else
                                                            {
                                                                PDFProdSku[ordIdx].Qty = "1";
                                                                bfixRec = true;
                                                                sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PDFProdSku[ordIdx].Qty = "1";
                                                            bfixRec = true;
                                                            sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                        }
                                                    }
                                                    else if (sColour.IndexOf(" WT") > -1)
                                                    {
                                                        //Self correcting record
                                                        PDFProdSku[ordIdx].Colour = "WT";

                                                        // Same steps as the BK case, with " WT" as the
                                                        // marker.
                                                        colPos = sColour.IndexOf(" WT");
                                                        iCol = sColour.Substring(0, colPos);
                                                        colPos = iCol.LastIndexOf(' ') + 1;
                                                        iCol = iCol.Substring(colPos);

                                                        if (Program.IsNumeric(sColour.Substring(0, sColour.IndexOf(' '))))
                                                        {
                                                            PDFProdSku[ordIdx].Qty = sColour.Substring(0, sColour.IndexOf(' '));
                                                        }
                                                        else if (Program.IsNumeric(iCol))
                                                        {
                                                            PDFProdSku[ordIdx].Qty = iCol;
                                                        }

                                                        // Check for Quantity value
                                                        else if (sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) > -1)
                                                        {
                                                            iCol = sColour.Substring(sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) + 4);
                                                            iCol = iCol.Replace(". ", " ");
                                                            iCol = iCol.Substring(0, iCol.IndexOf(" "));
                                                            if (Program.IsNumeric(iCol))
                                                            {
                                                                PDFProdSku[ordIdx].Qty = iCol;
                                                            }
                                                            else
                                                            {
                                                                PDFProdSku[ordIdx].Qty = "1";
                                                                bfixRec = true;
                                                                sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PDFProdSku[ordIdx].Qty = "1";
                                                            bfixRec = true;
                                                            sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                        }
                                                    }
                                                    else if (sColour.IndexOf(" SLB") > -1)
                                                    {
                                                        //Self correcting record
                                                        PDFProdSku[ordIdx].Colour = "SLB";

                                                        colPos = sColour.IndexOf(" SLB");
                                                        iCol = sColour.Substring(0, colPos);
                                                        colPos = iCol.LastIndexOf(' ') + 1;
                                                        iCol = iCol.Substring(colPos);

                                                        if (Program.IsNumeric(sColour.Substring(0, sColour.IndexOf(' '))))
                                                        {
                                                            PDFProdSku[ordIdx].Qty = sColour.Substring(0, sColour.IndexOf(' '));
                                                        }
                                                        else if (Program.IsNumeric(iCol))
                                                        {
                                                            PDFProdSku[ordIdx].Qty = iCol;
                                                        }

                                                        // Check for Quantity value
                                                        else if (sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) > -1)
                                                        {
                                                            iCol = sColour.Substring(sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) + 4);
                                                            iCol = iCol.Replace(". ", " ");
                                                            iCol = iCol.Substring(0, iCol.IndexOf(" "));
                                                            if (Program.IsNumeric(iCol))
                                                            {
                                                                PDFProdSku[ordIdx].Qty = iCol;
                                                            }
                                                            else
                                                            {
                                                                PDFProdSku[ordIdx].Qty = "1";
                                                                bfixRec = true;
                                                                sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PDFProdSku[ordIdx].Qty = "1";
                                                            bfixRec = true;
                                                            sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                        }
                                                    }

                                                    // Check for possible split colours
                                                    else if (sColour.IndexOf(" Black", StringComparison.OrdinalIgnoreCase) > -1)
                                                    {
                                                        // Colour words are matched case-insensitively and
                                                        // mapped to the codes. Only a "QTY " number is tried
                                                        // for the quantity here; for "ABC123 LARGE Black QTY
                                                        // 2 EA" the colour is "BK" and Qty is "2".
                                                        PDFProdSku[ordIdx].Colour = "BK";

                                                        // Check for Quantity value
                                                        if (sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) > -1)
                                                        {
                                                            iCol = sColour.Substring(sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) + 4);
                                                            iCol = iCol.Replace(". ", " ");
                                                            iCol = iCol.Substring(0, iCol.IndexOf(" "));
                                                            if (Program.IsNumeric(iCol))
                                                            {
                                                                PDFProdSku[ordIdx].Qty = iCol;
                                                            }
                                                            else
                                                            {
                                                                PDFProdSku[ordIdx].Qty = "1";
                                                                bfixRec = true;
                                                                sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PDFProdSku[ordIdx].Qty = "1";
                                                            bfixRec = true;
                                                            sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                        }
                                                    }
                                                    // Check for possible split colours
                                                    else if (sColour.IndexOf(" Clay", StringComparison.OrdinalIgnoreCase) > -1)
                                                    {
                                                        PDFProdSku[ordIdx].Colour = "CY";
                                                        // Check for Quantity value
                                                        if (sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) > -1)
                                                        {
                                                            iCol = sColour.Substring(sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) + 4);
                                                            iCol = iCol.Replace(". ", " ");
                                                            iCol = iCol.Substring(0, iCol.IndexOf(" "));
                                                            if (Program.IsNumeric(iCol))
                                                            {
                                                                PDFProdSku[ordIdx].Qty = iCol;
                                                            }
                                                            else
                                                            {
                                                                PDFProdSku[ordIdx].Qty = "1";
                                                                bfixRec = true;
                                                                sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PDFProdSku[ordIdx].Qty = "1";
                                                            bfixRec = true;
                                                            sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                        }
                                                    }
                                                    // Check for possible split colours
                                                    else if (sColour.IndexOf(" White", StringComparison.OrdinalIgnoreCase) > -1)
                                                    {
                                                        PDFProdSku[ordIdx].Colour = "WT";
                                                        // Check for Quantity value
                                                        if (sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) > -1)
                                                        {
                                                            iCol = sColour.Substring(sColour.IndexOf("QTY ", StringComparison.OrdinalIgnoreCase) + 4);
                                                            iCol = iCol.Replace(". ", " ");
                                                            iCol = iCol.Substring(0, iCol.IndexOf(" "));
                                                            if (Program.IsNumeric(iCol))
                                                            {
                                                                PDFProdSku[ordIdx].Qty = iCol;
                                                            }
                                                            else
                                                            {
                                                                PDFProdSku[ordIdx].Qty = "1";
                                                                bfixRec = true;
                                                                sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            PDFProdSku[ordIdx].Qty = "1";
                                                            bfixRec = true;
                                                            sErrTxt = sErrTxt + "Cannot determine product quantity.\r\n";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No marker matched, so the colour keeps the two
                                                        // letters cut from the text. Because the listing
                                                        // step only looks up the four known codes, such a
                                                        // product is flagged here for the user.
                                                        bfixRec = true;
                                                        sErrTxt = sErrTxt + "Cannot determine product colour.\r\n";
                                                    }
                                                }
                                                else
                                                {
                                                    // Qty was set to "" when the text was cut at the
                                                    // code, so this test always holds here: a product
                                                    // such as "ABC123 CY" always gets quantity "1" and
                                                    // sends the order to the dialog.
                                                    if (PDFProdSku[ordIdx].Qty == "")
                                                    {
                                                        PDFProdSku[ordIdx].Qty = "1";
                                                        bfixRec = true;
                                                        sErrTxt = sErrTxt + "Cannot determine product quantity. Assuming one for product count.\r\n";
                                                    }
                                                }
                                            }
                                        }
                                        txtStatus.Text = "Foreach-" + row.ToString() + "iCurRow-" + pos1.ToString() + "1781";
                                    }
                                }
                                else
                                {
                                    // This is for skipped returns and un read returns, set now
                                    // this way we can view the data in the lv controls
                                    index = 0;
                                    // index is incremented before each test, so row 0 is never
                                    // checked. The first numeric row found is the return number,
                                    // and every row above it is a product line. A chunk with no
                                    // numeric row runs past the end and goes to the error folder.
                                    while (!bldte)
                                    {
                                        index++;
                                        if (Program.IsNumeric(rows[index]))
                                        {
                                            bldte = true;
                                        }
                                    }
                                    bldte = false;
                                    txtStatus.Text = "1796";
                                    // Built the colours array
                                    PDFProdSku = new SyraLioSuite.PDFProduct[index];
                                    pos = 0;
                                    for (pos = 0; pos < index; pos++)
                                    {
                                        // Each product line is split from both ends. The first
                                        // word is the quantity, the last word the colour, and the
                                        // word before the colour the code, so "2 GARDEN PLANTER
                                        // ABC123 BK" gives Qty "2", Colour "BK" and ProdCode
                                        // "ABC123". A line with no space makes Substring throw.
                                        PDFProdSku[pos].ProdCode = rows[pos].ToString();
                                        PDFProdSku[pos].Qty = PDFProdSku[pos].ProdCode.Substring(0, PDFProdSku[pos].ProdCode.IndexOf(' '));
                                        PDFProdSku[pos].Colour = PDFProdSku[pos].ProdCode.Substring(PDFProdSku[pos].ProdCode.LastIndexOf(' ') + 1);
                                        PDFProdSku[pos].ProdCode = PDFProdSku[pos].ProdCode.Substring(0, PDFProdSku[pos].ProdCode.LastIndexOf(' '));
                                        PDFProdSku[pos].ProdCode = PDFProdSku[pos].ProdCode.Substring(PDFProdSku[pos].ProdCode.LastIndexOf(' ') + 1);
                                        PDFProdSku[pos].NS_ID = "";
                                        PDFProdSku[pos].ChrgCode = "";
                                    }

                                    txtStatus.Text = "1809";
                                    // The numeric row is kept as the return number, and the date
                                    // search then carries on from the row after it.
                                    sRetNo = rows[index];
                                    while (!bldte)
                                    {
                                        index++;
                                        if (Program.IsDate(rows[index]))
                                            bldte = true;
                                    }
                                    bldte = false;
                                    txtStatus.Text = "1859";
                                    dtRetDte = DateTime.Parse(rows[index]);
                                }

                                // colPos keeps the row two past the date, which is where parsing
                                // resumes when neither marker below is found.
                                index += 2; // Bypass the return created tagline
                                colPos = index;
                                // Looks for a row reading exactly "PO #", starting at the row
                                // after colPos. When found, index moves to the row after it; when
                                // the end is reached first, index goes back to colPos.
                                while (!bldte)
                                {
                                    index++;
                                    if (index < rows.Length && rows[index] == "PO #")
                                    {
                                        index++;
                                        bldte = true;
                                    }
                                    if (index >= rows.Length)
                                    {
                                        index = colPos;
                                        break;
                                    }
                                }
                                bldte = false;

                                // Only reached when "PO #" was not found, since a match leaves
                                // index at least two past colPos. "1 OF 1" is then tried the same
                                // way, and if that is missing too, parsing goes on from colPos.
                                if (index == colPos) // New doc setting move down the the rows
                                {
                                    while (!bldte)
                                    {
                                        index++;
                                        if (index < rows.Length && rows[index] == "1 OF 1") // We are after the 1 OF 1 line
                                        {
                                            index++;
                                            bldte = true;
                                        }
                                        if (index >= rows.Length)
                                        {
                                            index = colPos;
                                            break;
                                        }
                                    }
                                }
                                bldte = false;

                                // Start putting together the delivery part of the shiping deatils
                                colPos = 0;
                                // The first row after the marker is taken as the customer ID; the
                                // rows after it are then tested one by one in this fixed order.
                                sCustID = rows[index];
                                index++;
                                // Matched in upper case, so "Po Box" also counts. The "PO BOX"
                                // test also catches a line ending in those words, which has no
                                // space after "BOX".
                                if (rows[index].ToUpper().IndexOf("BOX ") > -1 || rows[index].ToUpper().IndexOf("PO BOX") > -1)
                                {
                                    RetAddress = rows[index];
                                    index++;
                                }
                                // A row of several words whose first and last words are both
                                // non-numeric is taken as a name and appended, so rows "C100" and
                                // "GREEN LEAF NURSERY" give sCustID "C100: GREEN LEAF NURSERY".
                                if (rows[index].IndexOf(' ') > 0 && !Program.IsNumeric(rows[index].Substring(0, rows[index].IndexOf(' '))) && !Program.IsNumeric(rows[index].Substring(rows[index].LastIndexOf(' ') + 1)))
                                {
                                    sCustID += ": " + rows[index];
                                    index++;
                                }
                                // A single-word row is taken as the address and replaces a box
                                // line found above.
                                if (rows[index].IndexOf(' ') == -1)
                                {
                                    RetAddress = rows[index];
                                    index++;
                                }
                                // A row with a space that starts with a digit selects this layout,
                                // where the PO row comes before the city line. Otherwise the row
                                // is taken as the city line, and the PO row follows it.
                                if (rows[index].IndexOf(' ') > 0 && Program.IsNumeric(rows[index].Substring(0, 1)))
                                {
                                    iCol = rows[index];
                                    // The row becomes sPONo when its first word is numeric.
                                    if (iCol.IndexOf(' ') > 0 && Program.IsNumeric(iCol.Substring(0, iCol.IndexOf(' '))))
                                        sPONo = iCol;
                                    else if (Program.IsNumeric(iCol))
                                        sPONo = iCol;
                                    else
                                    { 
                                        // Otherwise one row is skipped and the row after the next
                                        // one is tested. If its last word is not numeric, the
                                        // current row is the address and the next one the PO; if
                                        // it is numeric, the current row is the PO. A chunk too
                                        // short for this look-ahead throws and goes to the error
                                        // folder.
                                        index++;
                                        if (!Program.IsNumeric(rows[index + 1].Substring(rows[index + 1].LastIndexOf(' ') + 1)))
                                        {
                                            RetAddress = rows[index];
                                            index++;
                                            sPONo = rows[index];
                                        }
                                        else
                                        {
                                            sPONo = rows[index];
                                        }
                                    }
                                    txtStatus.Text = "1918";
                                    // The city line is split from the right: the last word is the
                                    // zip, the word before it the state, and the rest the city, so
                                    // "SPRINGFIELD IL 62701" gives "62701", "IL" and
                                    // "SPRINGFIELD". A line with fewer than two spaces makes
                                    // Substring throw.
                                    index++;
                                    ShipToAddr = rows[index];
                                    RetZip = ShipToAddr.ToString().Substring(ShipToAddr.ToString().LastIndexOf(' ') + 1);
                                    ShipToAddr = ShipToAddr.Substring(0, ShipToAddr.ToString().LastIndexOf(' '));
                                    RetState = ShipToAddr.Substring(ShipToAddr.ToString().LastIndexOf(' ') + 1);
                                    ShipToAddr = ShipToAddr.Substring(0, ShipToAddr.ToString().LastIndexOf(' '));
                                    RetCity = ShipToAddr.ToString();
                                    // RetReason is always derived from the city text through
                                    // Program.GetTitleText, in both layouts.
                                    RetReason = Program.GetTitleText(RetCity);

                                }
                                else // It seems this is a new format order post switch from old Netsuite
                                {
                                    // In this layout the current row is the city line itself,
                                    // parsed the same way, and the PO row is chosen from the rows
                                    // after it with the same rules as above.
                                    ShipToAddr = rows[index];
                                    RetZip = ShipToAddr.ToString().Substring(ShipToAddr.ToString().LastIndexOf(' ') + 1);
                                    ShipToAddr = ShipToAddr.Substring(0, ShipToAddr.ToString().LastIndexOf(' '));
                                    RetState = ShipToAddr.Substring(ShipToAddr.ToString().LastIndexOf(' ') + 1);
                                    ShipToAddr = ShipToAddr.Substring(0, ShipToAddr.ToString().LastIndexOf(' '));
                                    RetCity = ShipToAddr.ToString();
                                    RetReason = Program.GetTitleText(RetCity);

                                    index++;
                                    iCol = rows[index];
                                    if (iCol.IndexOf(' ') > 0 && Program.IsNumeric(iCol.Substring(0, iCol.IndexOf(' '))))
                                        sPONo = iCol;
                                    else if (Program.IsNumeric(iCol))
                                        sPONo = iCol;
                                    else
                                    {
                                        index++;
                                        if (!Program.IsNumeric(rows[index + 1].Substring(rows[index + 1].LastIndexOf(' ') + 1)))
                                        {
                                            RetAddress = rows[index];
                                            index++;
                                            sPONo = rows[index];
                                        }
                                        else
                                        {
                                            sPONo = rows[index];
                                        }
                                    }
                                }

                                // Rows after the PO that are not numeric are gathered into
                                // sErrTitl, space-separated and appended to whatever it already
                                // holds, until a numeric row appears. Running off the end throws
                                // and sends the order to the error folder.
                                index++;
                                // There may be variations in this area
                                if (!Program.IsNumeric(rows[index].ToString()))
                                {                                    
                                    while (!bldte)
                                    {
                                        sErrTitl = sErrTitl + rows[index].ToString() + " ";
                                        index++;
                                        if (Program.IsNumeric(rows[index].ToString()))
                                            bldte = true;
                                    }
                                    sErrTitl = sErrTitl.Trim();
                                    bldte = false;
                                }
                                txtStatus.Text = "1991";

                                // Work out the quantity setting once we know how much stock was definetly returned
                                // This is needed extra as we may have found details we cannot use
                                // and need to pass to the popup box for the user to manually assign
                                sColour = "";
                                // Only flagged orders reach the dialog; the cursor is reset first
                                // so the user is not left with a wait cursor while the dialog is
                                // open.
                                if (bfixRec)
                                {
                                    this.Cursor = Cursors.Default;
                                    try
                                    {
                                        // Only the first product is looked up here, to show its
                                        // NS_ID and ChrgCode in the dialog. Any failure of this
                                        // call is swallowed, so the dialog still opens with those
                                        // two fields empty.
                                        sqlCmd.Parameters["@part_num"].Value = PDFProdSku[0].ProdCode.ToString();
                                        sqlCmd.Parameters["@color"].Value = PDFProdSku[0].Colour.ToString();
                                        sqlCmd.Parameters["@p_code"].Value = "";
                                        sqlCmd.Parameters["@p_name"].Value = "";
                                        sqlCmd.Parameters["@ns_id"].Value = "";
                                        sqlCmd.Parameters["@chrg_code"].Value = "";

                                        sqlCmd.ExecuteNonQuery();
                                        PDFProdSku[0].NS_ID = sqlCmd.Parameters["@ns_id"].Value.ToString();
                                        PDFProdSku[0].ChrgCode = sqlCmd.Parameters["@chrg_code"].Value.ToString();
                                    }
                                    catch
                                    { }

                                    // The dialog shows the parsed fields; only its product edits
                                    // (made in the PDFProdSku array itself) come back to be used
                                    // below.
                                    frmF = new frmPDFFix(ref sRetNo, ref sCustID, ref sPONo, ref RetAddress, ref RetCity, ref RetState, ref RetZip, ref sErrTitl, ref PDFProdSku, dRow["FilePath"].ToString(), splitReturns[x].ToString(), sErrTxt);
                                    // The result decides the order's fate: Cancel stops the whole
                                    // run, Ignore writes the chunk to the error folder, and any
                                    // other result lets the products be listed.
                                    fResult = frmF.ShowDialog();
                                    if (fResult == DialogResult.Cancel)
                                    {
                                        // The log is replaced by one line and the list is cleared.
                                        // The return still runs this order's finally block, but
                                        // the current PDF is not moved and the remaining files are
                                        // not read.
                                        txtPDFErr.Text = "Import cancelled by User.\r\n";
                                        lvPOrders.Items.Clear();
                                        return;
                                    }
                                    else if (fResult == DialogResult.Ignore)
                                    {
                                        // This is required so we can remove the product from the lv, 
                                        // but it then simply writes out the product dump to an error folder for retoply  
                                        // after fixing   
                                        txtPDFErr.Text = txtPDFErr.Text + "File: " + dRow["FilePath"].ToString() + ", PO #:" + sRetNo + "\r\nReturn record skipped by user!\r\n";
                                        // The raw chunk is written to the error folder. bfixRec
                                        // stays true, so the listing step below is skipped and its
                                        // else branch clears the flag.
                                        File.WriteAllText(outputError + ErrorFileName(sRetNo), splitReturns[x]);
                                        txtPDFErr.Text = txtPDFErr.Text + "Skipped record written to: " + outputError + ErrorFileName(sRetNo) + "\r\n";
                                        this.Cursor = Cursors.WaitCursor;
                                    }
                                    else
                                    {
                                        this.Cursor = Cursors.WaitCursor;
                                        // Clearing the flag lets the edited products be listed
                                        // below.
                                        bfixRec = false;
                                    }
                                    txtStatus.Text = "1864";
                                    // The form has already closed after ShowDialog returned; Close
                                    // is called once more before moving on.
                                    frmF.Close();
                                }
                                // Now put them in the lv control                       
                                if (!bfixRec)
                                {
                                    // Every product of the order is listed, except those that fail
                                    // the database lookup below.
                                    for (xx = 0; xx < PDFProdSku.Length; xx++)
                                    {
                                        // Check if there was any issues with sub records
                                        if (PDFProdSku[xx].Colour == "BK" || PDFProdSku[xx].Colour == "CY" || PDFProdSku[xx].Colour == "WT" || PDFProdSku[xx].Colour == "SLB")
                                        {
                                            // Only the four known colour codes are looked up in
                                            // the database; any other colour goes to the else
                                            // branch with fixed values.
                                            sqlCmd.Parameters["@part_num"].Value = PDFProdSku[xx].ProdCode.ToString();
                                            sqlCmd.Parameters["@color"].Value = PDFProdSku[xx].Colour.ToString();
                                            sqlCmd.Parameters["@p_code"].Value = "";
                                            sqlCmd.Parameters["@p_name"].Value = "";
                                            sqlCmd.Parameters["@ns_id"].Value = "";
                                            sqlCmd.Parameters["@chrg_code"].Value = "";
                                            sqlCmd.ExecuteNonQuery();
                                            // The outputs map to columns as read here: @p_code
                                            // goes into sNS_ID, @p_name into sProdName, @ns_id
                                            // into sStatus and @chrg_code into sChrgCode.
                                            sNS_ID = sqlCmd.Parameters["@p_code"].Value.ToString();
                                            sProdName = sqlCmd.Parameters["@p_name"].Value.ToString();
                                            sStatus = sqlCmd.Parameters["@ns_id"].Value.ToString();
                                            sChrgCode = sqlCmd.Parameters["@chrg_code"].Value.ToString();

                                            // An empty code, status or charge code skips just this
                                            // product and writes the chunk to the error folder;
                                            // the order's other products are still listed. The
                                            // file name depends only on sRetNo, so a later failure
                                            // in the same order replaces the earlier file.
                                            if (sNS_ID.Length == 0 || sStatus.Length == 0 || sChrgCode.Length == 0)
                                            {
                                                this.Cursor = Cursors.Default;
                                                MessageBox.Show("Current File: " + dRow["FilePath"].ToString() + "\r\nThe product code of: " + PDFProdSku[xx].ProdCode + " with a colour code of: " + PDFProdSku[xx].Colour + " cannot be found in the database. Writing out to Error file.");
                                                txtPDFErr.Text += "Current File: " + dRow["FilePath"].ToString() + "\r\nThe product code of: " + PDFProdSku[xx].ProdCode + " with a colour code of: " + PDFProdSku[xx].Colour + " cannot be found in the database. Writing out to Error file.";
                                                txtPDFErr.Text = txtPDFErr.Text + "File: " + dRow["FilePath"].ToString() + ", PO #:" + sRetNo + "\r\nRecord written to Error file!\r\n";
                                                File.WriteAllText(outputError + ErrorFileName(sRetNo), "Product match not found in Alternate Product Name table.\r\n" + splitReturns[x]);
                                                txtPDFErr.Text = txtPDFErr.Text + "Skipped record written to: " + outputError + ErrorFileName(sRetNo) + "\r\n";
                                                this.Cursor = Cursors.WaitCursor;
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // Other colours get the fixed sStatus and sChrgCode
                                            // values without a lookup. sNS_ID and sProdName keep
                                            // whatever the last lookup in this order left, which
                                            // is "" when none ran.
                                            sStatus = "9999";
                                            sChrgCode = "999999";
                                        }

                                        // A non-numeric quantity is still listed but is not added
                                        // to the total. iProdQty keeps counting across all files
                                        // of the run.
                                        if (Program.IsNumeric(PDFProdSku[xx].Qty))
                                            iProdQty += int.Parse(PDFProdSku[xx].Qty);
                                        nudProd.Value = iProdQty;
                                        // The row number is the list count plus one, so rows are
                                        // numbered from 1 in the order they are added.
                                        pos = lvPOrders.Items.Count + 1;
                                        // Twenty-one columns in a fixed order, with the eighth and
                                        // last left empty; the combo box supplies both its
                                        // selected text and its selected value.
                                        coll = new[] { pos.ToString(), sCustID, sPONo, RetAddress, RetCity, RetState, RetZip, "", PDFProdSku[xx].Qty, sNS_ID, sProdName, sRetNo, CtryCode, sReason, cboPCo.SelectedText.ToString(), cboPCo.SelectedValue.ToString(), RetReason, sErrTitl, sStatus, sChrgCode, "" };
                                        lvi = new ListViewItem(coll);
                                        lvPOrders.Items.Add(lvi);
                                    }
                                }
                                else
                                    bfixRec = false;

                                Debug.Print(" " + sCustID);
                            }
                            catch (Exception ex)
                            {
                                // A failed order writes the error text, the exception message and
                                // its chunk to the error folder, and the loop then goes on to the
                                // next chunk of the same file.
                                txtPDFErr.Text = txtPDFErr.Text + "File: " + dRow["FilePath"].ToString() + ", PO #:" + sRetNo + "\r\nRecord written to Error file!\r\n";
                                File.WriteAllText(outputError + ErrorFileName(sRetNo), "Error Occured.\r\n" + ex.Message + "\r\n" + splitReturns[x]);
                                txtPDFErr.Text = txtPDFErr.Text + "Skipped record written to: " + outputError + ErrorFileName(sRetNo) + "\r\n";
                            }
                            finally
                            {
                                // Reset Vars for ne loop, also after a failed order
                                sCustID = "";
                                sPONo = "";
                                RetAddress = "";
                                RetCity = "";
                                RetZip = "";
                                RetState = "";
                                sNS_ID = "";
                                sErrTxt = "";
                                sErrTitl = "";
                                sRetNo = "";
                                sStatus = "";
                                sChrgCode = "";
                                sProdName = "";
                                // Cleared for every order, including failed ones, so a flag from
                                // one order never carries into the next.
                                bfixRec = false;
                            }
                        }
                        // The PDF is moved only after all of its chunks have been handled. The
                        // move fails if a file of that name is already in the processed folder;
                        // the per-file catch then writes an error file and the PDF stays in the
                        // input folder.
                        File.Move(inputDir + dRow["FilePath"].ToString(), outputDir + dRow["FilePath"].ToString());
                    }
                    catch (Exception ex)
                    {
                        // A failure outside the per-order handler, including the move above,
                        // writes the current chunk (the whole text once all chunks are done) to
                        // the error folder and leaves the PDF in the input folder.
                        txtPDFErr.Text = txtPDFErr.Text + "File: " + dRow["FilePath"].ToString() + ", PO #:" + sRetNo + "\r\nRecord written to Error file!\r\n";
                        File.WriteAllText(outputError + ErrorFileName(sRetNo), "Error Occured.\r\n" + ex.Message + "\r\n" + (x < splitReturns.Length ? splitReturns[x] : splitRets));
                        txtPDFErr.Text = txtPDFErr.Text + "Skipped record written to: " + outputError + ErrorFileName(sRetNo) + "\r\n";
                    }
                }
                // Reached once every file has been read, even when some orders went to the error
                // folder.
                txtPDFErr.Text += "File Data Extraction Complete.";
                // Runs the Click handler of bttnPTestData on the list that has just been filled.
                bttnPTestData.PerformClick();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {                
                // Reached by failures during setup and by a PDF that cannot be opened or read.
                // When a file was being read and is still in the input folder, the message adds
                // the stack trace and the file is moved to the error folder; the run then ends.
                this.Cursor = Cursors.Default;
                if (pos1 >= 0 && File.Exists(inputDir + dtFiles.Rows[pos1]["FilePath"].ToString()))
                {
                    MessageBox.Show(ex.Message + "\r\nMoving File:" + dtFiles.Rows[pos1]["FilePath"].ToString() + ", to error folder: " + outputError + " - \r\nStackTrace=" + ex.StackTrace.ToString(), "Error reading Email PDF Documents...");
                    File.Move(inputDir + dtFiles.Rows[pos1]["FilePath"].ToString(), outputError + dtFiles.Rows[pos1]["FilePath"].ToString());
                }
                else
                    MessageBox.Show(ex.Message, "Error reading Email PDF Documents...");
            }
        }

        /// <summary>
        /// Builds the error file name from a return number. Characters that are not allowed in file
        /// names become '_', so "12/34" gives "PO_12_34.txt".
        /// </summary>
        private static string ErrorFileName(string retNo)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            // A null or empty return number gives "PO_.txt", so every order that failed before its
            // number was read shares that one file, and each write replaces the one before.
            string name = new string((retNo ?? "").Select(c => invalid.Contains(c) ? '_' : c).ToArray());
            return "PO_" + name + ".txt";
        }
    }
}
