/*
 * Builds a Word report from a named definition stored in the database and leaves it open on
 * screen. The constructor first reads the definition, which gives the data procedure, the template
 * file, the number of sub-reports and the rows per page. It then binds the caller's values to that
 * procedure's parameters and runs it. It opens the template in Word, appends one more copy of the
 * template for each extra page, and fills form fields from the first result set. It then writes
 * each sub-report result set into the tables named by the template's SubReport fields.
 * `CreateDataTable` turns one result set of an open reader into an all-string table for that step.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace VelroVo.Classes
{
    /// <summary>
    /// All work happens in the constructor, so creating an instance runs the whole report; any
    /// error is shown to the user in a message box rather than thrown.
    /// </summary>
    class WordRpt
    {
        /// <summary>
        /// Word instance the report is built in; it may be a copy of Word the user already had
        /// open.
        /// </summary>
        private Word.Application m_Word;
        private Word.Document oDoc;
        private DBAccess m_DB = null;
        /// <summary>
        /// Folder named Resources beside the executable; template names with no backslash are
        /// looked up here.
        /// </summary>
        private String m_RptPath = "";

        public WordRpt(String sRptName, ref int hWnd, ref int iPageNo, ref String[] oParamValues)
        {
            DataTable m_Table = new DataTable();
            DataTable tParm = new DataTable();
            DataTable[] tSubs = null;
            System.Data.SqlClient.SqlCommand m_Cmd = null;
            System.Data.SqlClient.SqlDataAdapter m_rsRead = null;
            System.Data.SqlClient.SqlDataReader oRead = null;
            Word.Table oSubTbl, oFormulaTbl;

            String m_SProc = "", m_DocFile = "", m_ParamName = "";
            // J is reused: first as the index into `oParamValues`, then as the sub-report result
            // set index, then as the SubReport field counter.
            Int32 iSubRptCount = 0, iSubNesting = 0, I = 0, J = 0, K = 0, iTblCount = 0, iCount = 0, iFirstTblDataPerPage = 0, M = 0, N = 0, O = 0;
            Int32[] iIdx;

            try
            {
                m_RptPath = Application.ExecutablePath;
                m_RptPath = m_RptPath.Substring(0, m_RptPath.LastIndexOf("\\") + 1) + "Resources\\";

                m_DB = new DBAccess(VelroVo.Program.m_Key);
                m_Cmd = new System.Data.SqlClient.SqlCommand("[dbo].[GetWordRptParams]", m_DB.GetConnection());
                m_Cmd.CommandTimeout = m_DB.CommandTimeout;
                m_Cmd.CommandType = System.Data.CommandType.StoredProcedure;
                m_Cmd.Parameters.Add("@rpt_name", SqlDbType.VarChar, 50).Direction = ParameterDirection.Input;
                m_Cmd.Parameters["@rpt_name"].Value = sRptName;
                // The reader returns two result sets: one definition row, then one row per
                // parameter of the data procedure.
                oRead = m_Cmd.ExecuteReader();
                if (oRead.Read())
                {
                    m_SProc = oRead["SProc"].ToString();
                    m_DocFile = oRead["DocFile"].ToString();
                    iSubRptCount = (int)oRead["SubRptCount"];
                    iSubNesting = (int)oRead["SubNesting"];
                    // Holds one template table index per SubReport form field. It is sized by
                    // SubNesting, not by SubRptCount.
                    iIdx = new Int32[iSubNesting];

                    m_Cmd = new System.Data.SqlClient.SqlCommand(m_SProc, m_DB.GetConnection());
                    m_Cmd.CommandTimeout = m_DB.CommandTimeout;
                    m_Cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    oRead.NextResult();
                    J = 0;
                    while (oRead.Read())
                    {
                        m_ParamName = oRead["ParamName"].ToString();
                        // @page_no is filled from `iPageNo` and does not use up an entry of
                        // `oParamValues`, so J is not advanced here.
                        if (m_ParamName == "@page_no")
                        {
                            m_Cmd.Parameters.Add("@page_no", SqlDbType.Int).Direction = ParameterDirection.Input;
                            m_Cmd.Parameters["@page_no"].Value = iPageNo;
                        }
                        else
                        {
                            // Each value arrives as a string and is converted to the declared SQL
                            // type. A DataTypeID matching none of the cases adds no parameter, but
                            // J still moves on.
                            switch ((int)oRead["DataTypeID"])
                            {
                                case (int)NEADB.SQLDatatypes._varchar: m_Cmd.Parameters.Add(m_ParamName, SqlDbType.VarChar, (int)oRead["LengthOf"]).Direction = ParameterDirection.Input;
                                    m_Cmd.Parameters[m_ParamName].Value = oParamValues[J].ToString();
                                    break;
                                case (int)NEADB.SQLDatatypes._int: m_Cmd.Parameters.Add(m_ParamName, SqlDbType.Int).Direction = ParameterDirection.Input;
                                    m_Cmd.Parameters[m_ParamName].Value = oParamValues[J].ToString().ToInt();
                                    break;
                                case (int)NEADB.SQLDatatypes._uniquiedentifier: m_Cmd.Parameters.Add(m_ParamName, SqlDbType.UniqueIdentifier).Direction = ParameterDirection.Input;
                                    m_Cmd.Parameters[m_ParamName].Value = Guid.Parse(oParamValues[J].ToString());
                                    break;
                                case (int)NEADB.SQLDatatypes._decDec18_2: m_Cmd.Parameters.Add(m_ParamName, SqlDbType.Decimal).Direction = ParameterDirection.Input;
                                    m_Cmd.Parameters[m_ParamName].Precision = 18;
                                    m_Cmd.Parameters[m_ParamName].Scale = 2;
                                    m_Cmd.Parameters[m_ParamName].Value = oParamValues[J].ToString().ToDecimal();
                                    break;
                                case (int)NEADB.SQLDatatypes._decDec18_4: m_Cmd.Parameters.Add(m_ParamName, SqlDbType.Decimal).Direction = ParameterDirection.Input;
                                    m_Cmd.Parameters[m_ParamName].Precision = 18;
                                    m_Cmd.Parameters[m_ParamName].Scale = 4;
                                    m_Cmd.Parameters[m_ParamName].Value = oParamValues[J].ToString().ToDecimal();
                                    break;
                                case (int)NEADB.SQLDatatypes._decDec18_5: m_Cmd.Parameters.Add(m_ParamName, SqlDbType.Decimal).Direction = ParameterDirection.Input;
                                    m_Cmd.Parameters[m_ParamName].Precision = 18;
                                    m_Cmd.Parameters[m_ParamName].Scale = 5;
                                    m_Cmd.Parameters[m_ParamName].Value = oParamValues[J].ToString().ToDecimal();
                                    break;
                                case (int)NEADB.SQLDatatypes._decDec18_6: m_Cmd.Parameters.Add(m_ParamName, SqlDbType.Decimal).Direction = ParameterDirection.Input;
                                    m_Cmd.Parameters[m_ParamName].Precision = 18;
                                    m_Cmd.Parameters[m_ParamName].Scale = 6;
                                    m_Cmd.Parameters[m_ParamName].Value = oParamValues[J].ToString().ToDecimal();
                                    break;
                                case (int)NEADB.SQLDatatypes._Bit: m_Cmd.Parameters.Add(m_ParamName, SqlDbType.Bit).Direction = ParameterDirection.Input;
                                    m_Cmd.Parameters[m_ParamName].Value = Convert.ToBoolean(oParamValues[J].ToString());
                                    break;
                                case (int)NEADB.SQLDatatypes._DateTime: m_Cmd.Parameters.Add(m_ParamName, SqlDbType.DateTime).Direction = ParameterDirection.Input;
                                    m_Cmd.Parameters[m_ParamName].Value = DateTime.Parse(oParamValues[J].ToString());
                                    break;
                            }
                            J++;
                        }
                    }
                    oRead.Close();

                    // Fill loads only the procedure's first result set, whose first row feeds the
                    // plain form fields.
                    m_rsRead = new System.Data.SqlClient.SqlDataAdapter(m_Cmd);
                    m_rsRead.Fill(m_Table);
                    m_rsRead = null;

                    if (m_Table.Rows.Count == 0)
                    {
                        MessageBox.Show("No records were returned for currently selected report.", "Report Cancelled...");
                        return;
                    }
                    // The procedure is run a second time through a reader, because the sub-report
                    // data sits in the result sets after the first one.
                    if (iSubRptCount > 0)
                    {
                        tSubs = new DataTable[iSubRptCount];

                        oRead = m_Cmd.ExecuteReader();
                        J = 0;
                        // Moves onto the first result set, which was already loaded by Fill and is
                        // skipped here.
                        oRead.Read();
                        while (oRead.NextResult())
                        {
                            // `CreateDataTable` takes the current row first, so the reader must
                            // already be on a row when it is called.
                            oRead.Read();
                            tSubs[J] = this.CreateDataTable(ref oRead);
                            J++;
                        }
                        oRead.Close();
                        tParm = tSubs[0];
                        // The number of template copies comes from the first sub-report's rows
                        // divided by SubNesting, rounded up, with a minimum of 1. For example, 25
                        // rows with SubNesting 10 give 25 / 10 = 2, plus 1 for the remainder, so 3
                        // copies. 20 rows give exactly 2, and 10 rows are not more than 10, so 1.
                        if (tParm.Rows.Count > iSubNesting)
                            if (tParm.Rows.Count % iSubNesting > 0)
                                iFirstTblDataPerPage = (tParm.Rows.Count / iSubNesting) + 1;
                            else
                                iFirstTblDataPerPage = tParm.Rows.Count / iSubNesting;
                        else
                            iFirstTblDataPerPage = 1;
                    }

                    /*Setup for form to be used when space of document exceeded.*/
                    /*Create the document where Sub-Report[n] is the key to the naming convention*/
                    try
                    {
                        // Reuses a running Word if there is one. Otherwise a new instance is
                        // created.
                        m_Word = (Word.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Word.Application");
                    }
                    catch
                    {
                        m_Word = new Word.Application();
                    }
                    // A bare file name is taken as relative to the Resources folder; a name
                    // containing a backslash is used as given.
                    if (m_DocFile.IndexOf('\\') == -1)
                        m_DocFile = m_RptPath + m_DocFile;
                    try
                    {
                        this.oDoc = m_Word.Documents.Add(m_DocFile);
                    }
                    catch (System.Exception e)
                    {
                        // Before rethrowing, Word is made visible so the user can see it; the
                        // outer catch then shows the message.
                        if (e.Message != "")
                        {
                            m_Word.Visible = true;
                            throw;
                        }
                    }
                    // Table count of one template copy. Table n in copy c is then at index n + c *
                    // iTblCount.
                    iTblCount = oDoc.Tables.Count;

                    // Each pass appends a page break and another full copy of the template at the
                    // end of the document. Together with the first copy, this gives
                    // `iFirstTblDataPerPage` copies.
                    for (I = 1; I < iFirstTblDataPerPage; I++)
                    {
                        object unit;
                        object extend;
                        unit = Word.WdUnits.wdStory;
                        extend = Word.WdMovementType.wdMove;
                        m_Word.Selection.EndKey(ref unit, ref extend);
                        object oPageBreak = Word.WdBreakType.wdPageBreak;
                        m_Word.Selection.InsertBreak(ref oPageBreak);
                        object range = "";
                        object confirmConversion = false;
                        object link = false;
                        object attachment = false;
                        m_Word.Selection.InsertFile(m_DocFile, ref range, ref confirmConversion, ref link, ref attachment);
                    }

                    J = -1;
                    // This loop runs over the fields of every copy. Any error on one field, such
                    // as a field name with no matching column, is swallowed and the loop goes on
                    // to the next field.
                    foreach (Word.FormField oField in m_Word.ActiveDocument.FormFields)
                    {
                        try
                        {
                            if (oField.Name.IndexOf("SubReport") == -1 && oField.Name.Length > 0)
                            {
                                if (oField.Name != "Page")
                                {
                                    // A plain field takes the value of the column with the same
                                    // name from the first data row.
                                    oField.Range.Text = m_Table.Rows[0][oField.Name].ToString();
                                }
                                else
                                {
                                    // Each copy's Page field gets the next number in turn.
                                    oField.Result = "Page # " + iPageNo.ToString();
                                    iPageNo = iPageNo + 1;
                                }
                            }
                            else
                                if (oField.Name.IndexOf("SubReport") > -1)
                                {
                                    // SubReport fields are taken in document order. Only the first
                                    // `iIdx.Length` are recorded, and those come from the first
                                    // copy.
                                    J++;
                                    if (J < iIdx.Length) /*Should always be true*/
                                        iIdx[J] = (oField.Name.Substring(9)).ToInt();
                                }
                        }
                        catch
                        {
                        }
                    }
                    for (I = 0; I < iSubRptCount; I++)
                    {
                        tParm = tSubs[I];
                        iCount = 0;

                        if (tParm.Rows.Count > 0)
                        {
                            tParm = tSubs[I];
                            oSubTbl = oDoc.Tables[iIdx[I]];
                            K = 0;
                            // Formula cells always go into table 2 of the current copy, whatever
                            // table holds the sub-report data.
                            oFormulaTbl = oDoc.Tables[2];
                            for (M = 0; M < iFirstTblDataPerPage; M++)
                            {
                                // Page M starts at data row M * SubNesting.
                                for (N = M * iSubNesting; N < tParm.Rows.Count; N++)
                                {
                                    for (O = 0; O < tParm.Columns.Count; O++)
                                    {
                                        if (tParm.Columns[O].ColumnName != "Formula")
                                        {
                                            // Data row N goes to table row N + 2 - M * SubNesting,
                                            // so each copy starts at row 2. For example, with
                                            // SubNesting 10 and M = 1, rows 10 to 19 land in rows
                                            // 2 to 11.
                                            oSubTbl.Cell((N + 2) - (M * iSubNesting), O + 1).Range.Text = tParm.Rows[N][O].ToString();
                                        }
                                        else
                                        {
                                            // m_DocFile is reused to hold the formula text. This
                                            // is safe because the template has already been opened
                                            // and inserted. [Row] is replaced with the row the
                                            // formula goes to in this page's table.
                                            m_DocFile = tParm.Rows[N][O].ToString().Replace("[Row]", ((N + 2) - (M * iSubNesting)).ToString());
                                            oFormulaTbl.Cell((N + 2) - (M * iSubNesting), O + 1).Formula(m_DocFile);
                                        }
                                    }
                                    K++;
                                    // When a copy's table is full, the code switches to the same
                                    // tables in the next copy and breaks out to the next page. On
                                    // the last page there is no next copy, so no switch is made.
                                    if (K == iSubNesting)
                                    {
                                        K = 0;
                                        iCount++;
                                        if (iCount != iFirstTblDataPerPage)
                                        {
                                            oSubTbl = oDoc.Tables[iIdx[I] + (iCount * iTblCount)];
                                            oFormulaTbl = oDoc.Tables[2 + (iCount * iTblCount)];
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Formulas placed with Cell.Formula are expression fields. They are refreshed
                    // here, after all cells are written, so their results match the filled data.
                    foreach (Word.Field oFld in oDoc.Fields)
                    {
                        if (oFld.Type.ToString() == "wdFieldExpression")
                        {
                            oFld.Update();
                        }
                    }
                    m_Word.Visible = true;
                    oDoc.Activate();
                    object unitTopLeft = Word.WdUnits.wdStory;
                    object extendTopLeft = Word.WdMovementType.wdMove;
                    // Leaves the cursor at the start of the finished document.
                    m_Word.Selection.HomeKey(ref unitTopLeft, ref extendTopLeft);
                }
                else
                    MessageBox.Show("No entry in the database to define the report procedures to execute. " +
                        "Check the ReportSProc and ReportParam database table entries.", "Report Creation Aborted...");
            }
            catch (System.Exception ex)
            {
                // `m_Word` may still be null if the failure came before Word was reached; the
                // empty catch covers that case.
                try
                {
                    m_Word.Visible = true;
                }
                catch { }
                MessageBox.Show(ex.Message, "Error Detected Trying Print Report...");
            }
        }
        
        /// <summary>
        /// Copies the current result set of `oRead` into a table whose columns all hold strings,
        /// using the column names the reader reports.
        /// </summary>
        private DataTable CreateDataTable(ref System.Data.SqlClient.SqlDataReader oRead)
        {
            DataTable oTbl = new DataTable();
            DataColumn oCol = null;
            DataRow oRow = null;

            for (int I = 0; I < oRead.FieldCount; I++)
            {
                oCol = new DataColumn(oRead.GetName(I), System.Type.GetType("System.String"));
                oTbl.Columns.Add(oCol);
            }
            // The do-while adds the row the reader is already on before calling Read. It stops at
            // the end of this result set, leaving the caller's NextResult to move to the next set.
            do
            {
                oRow = oTbl.NewRow();
                for (int I = 0; I < oRead.FieldCount; I++)
                {
                    oRow[I] = oRead[I].ToString();
                }
                oTbl.Rows.Add(oRow);
            }
            while (oRead.Read());
            return oTbl;
        }
    }
}
