/*
 * Lets the user pick a business and a carrier type, then opens picking-ticket or product-required
 * reports in frmCrystalView, and previews or creates export-to-AR batches. The constructor loads
 * the businesses for Program.EmpID, builds one radio button per row, restores earlier choices from
 * the settings properties, then fills the batch grid. m_BisID maps a button's index to its BusID,
 * and m_CurSel holds the chosen index; optMain_Click changes it, and every report and batch
 * handler reads m_BisID[m_CurSel]. The report buttons write the current choices back into the same
 * settings properties before opening a viewer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    public partial class frmReporting : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only the batch grid load is inside the try; an exception from the business list query
        /// propagates out of the constructor.
        /// </summary>
        public frmReporting()
        {
            InitializeComponent();
            // create DB Object
            m_DB = new DBAccess(Program.m_Key);
            // execute SPROC
            SqlCommand dCmd = new SqlCommand("[dbo].[GetBusRptlst]", m_DB.GetConnection());
            dCmd.CommandType = CommandType.StoredProcedure;
            dCmd.CommandTimeout = m_DB.ConnectionTimeout;
            // populate in the EmpID as the only parameter
            dCmd.Parameters.Add("@emp_id", SqlDbType.Int).Direction = ParameterDirection.Input;
            dCmd.Parameters["@emp_id"].Value = Program.EmpID;
            // create DataAdapter object
            SqlDataAdapter dAdapter = new SqlDataAdapter(dCmd);
            // create DataTable object
            DataTable dTable1 = new DataTable();
            RadioButton oOpt;
            // iaTop starts at the second button's slot, one button height plus 2 pixels below
            // optMain0; with the designer's Top 30 and Height 17 that is 49, and the next button
            // goes at 68.
            int iaTop = optMain0.Top +2 + optMain0.Height;
            int iaLeft = optMain0.Left;
            // These saved values are applied only after the business rows arrive, because the
            // saved company is an index into those rows.
            int iCo =  VelroVo.Properties.Settings.Default.FrmRptCo;
            int iRptType = VelroVo.Properties.Settings.Default.frmRptType;
            bool bTD = VelroVo.Properties.Settings.Default.frmRptOptTD;
            dAdapter.Fill(dTable1);
            if (dTable1.Rows.Count > 0)
            {
                // initialize the BisID array
                m_BisID = new int[dTable1.Rows.Count];
                // Row 0 reuses the designer's optMain0 instead of a new control, so button index
                // i, row i and m_BisID[i] always line up.
                optMain0.Text = dTable1.Rows[0]["InvName"].ToString();
                m_BisID[0] = (int)dTable1.Rows[0]["BusID"];
                // Added other labels/radio buttons to hold business address names; the panel
                // scrolls to the ones below its bottom edge.
                pnlCo.AutoScroll = true;
                for (int i = 1; i < dTable1.Rows.Count; ++i)
                {
                    // The first new button (i = 1) uses iaTop as computed above, so the step is
                    // added only from the second new button on.
                    if (i > 1) iaTop += 2 + optMain0.Height;
                    oOpt = new RadioButton();
                    // optMain_Click parses the digits after "optMain" to find the index, so this
                    // name must stay in step with i.
                    oOpt.Name = "optMain" + i.ToString();
                    // Adding to pnlCo puts the new button in the same container as optMain0, so
                    // WinForms treats them as one radio group and checking one unchecks the
                    // others.
                    pnlCo.Controls.Add(oOpt);
                    oOpt.Left = iaLeft;
                    oOpt.Top = iaTop;
                    oOpt.Text = dTable1.Rows[i]["InvName"].ToString();
                    oOpt.Click +=new EventHandler(optMain_Click);
                    oOpt.Visible = true;
                    m_BisID[i] = (int)dTable1.Rows[i]["BusID"];
                    // Restores the saved company. A saved 0, or an index past the last row, leaves
                    // m_CurSel at 0, whose button is checked after the loop.
                    if (iCo == i)
                    {
                        // Setting Checked in code raises CheckedChanged but not Click, so
                        // optMain_Click does not run for the restored company.
                        oOpt.Checked = true;
                        m_CurSel = i;
                    }
                }
                // With one row only, or a saved index that no row matched, the first business is
                // selected.
                if (m_CurSel == 0) optMain0.Checked = true;
                // The codes match what btnOk_Click and btnProdReq_Click store: 0 UPS, 1 FedEx, 2
                // LTL; any other saved value falls back to UPS.
                switch (iRptType) 
                { 
                    case 0:
                        optUSB.Checked = true;
                        break;
                    case 1:
                        optFedEx.Checked = true;
                        break;
                    case 2:
                        optLTL.Checked = true;
                        break;
                    default:
                        optUSB.Checked = true;
                        break;
                }
                // hide trade direct for businesses(site) without trade direct
                chkTradeDir.Visible = (Program.TradeDirect == 1);
                // btnOk_Click reads chkTradeDir.Checked to choose the UPS report, so the saved
                // trade-direct choice is applied only when the site has trade direct and is
                // cleared otherwise.
                if (Program.TradeDirect == 1) chkTradeDir.Checked = bTD;
                else chkTradeDir.Checked = false;
            }
            // fill in the orders to export to AR datagrid
            // one query

            // create DB Object
            try
            {
                // The batch list query takes no parameters, so the grid does not depend on the
                // chosen business.
                dCmd = new SqlCommand("[dbo].[GetTop10ExpToActBatch]", m_DB.GetConnection());
                dCmd.CommandType = CommandType.StoredProcedure;
                dCmd.CommandTimeout = m_DB.ConnectionTimeout;
                // create DataAdapter object
                dAdapter = new SqlDataAdapter(dCmd);
                // create DataTable object
                m_tblExAR = new DataTable();
                dAdapter.Fill(m_tblExAR);
                // lets namee the columns
                DataGridViewTextBoxColumn sColumn = new DataGridViewTextBoxColumn();
                sColumn.DataPropertyName = "ID";
                sColumn.HeaderText = "Batch No.";
                sColumn.Width = 80;
                sColumn.ReadOnly = true;
                dgvExAR.Columns.Add(sColumn);
                sColumn = new DataGridViewTextBoxColumn();
                sColumn.DataPropertyName = "dtmDate";
                sColumn.HeaderText = "Date Proccessed";
                sColumn.Width = 110;
                sColumn.ReadOnly = true;
                // The format shows the month abbreviation, day, year and the hour with AM/PM,
                // without minutes.
                sColumn.DefaultCellStyle.Format = "MMM-dd-yyyy h tt";
                dgvExAR.Columns.Add(sColumn); 
                dgvExAR.DataSource = m_tblExAR;
            }
            catch (Exception oEx)
            {
                // After this message the form still opens, with the business choices already built
                // and the grid left empty.
                this.Cursor = Cursors.Default;
                MessageBox.Show("Error in frmReporting  event: " + oEx.Message, "frmReporting Event Error...");
            }
        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// UPS has four reports, chosen by the trade-direct box and Program.WorldShip: neither
        /// gives UPSConnect, trade direct alone gives UPSTDirect, WorldShip alone gives WorldShip,
        /// both give WSTradeDirect. A WorldShip value other than 0 or 1 matches none of them, and
        /// the form then closes without a report.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            VelroVo.Properties.Settings.Default.FrmRptCo = m_CurSel;
            // m_CurSel is 0 or the index restored in the constructor unless a business button was
            // clicked since.
            int iBisID = m_BisID[m_CurSel];
            if (optUSB.Checked)
            {
                VelroVo.Properties.Settings.Default.frmRptType = 0;
                // The trade-direct choice is stored only under UPS because only the UPS branch
                // reads it.
                VelroVo.Properties.Settings.Default.frmRptOptTD = chkTradeDir.Checked;
                if (!chkTradeDir.Checked && Program.WorldShip == 0)
                {
                    frmCrystalView pfrmV = new frmCrystalView(frmCrystalView.ReportNames.rptPickingTicketUPSConnect, iBisID);
                    pfrmV.Show();
                }
                else if (chkTradeDir.Checked && Program.WorldShip == 0)
                {
                    frmCrystalView pfrmV = new frmCrystalView(frmCrystalView.ReportNames.rptPickingTicketUPSTDirect, iBisID);
                    pfrmV.Show();
                }
                else if (!chkTradeDir.Checked && Program.WorldShip == 1)
                {
                    frmCrystalView pfrmV = new frmCrystalView(frmCrystalView.ReportNames.rptPickingTicketWorldShip, iBisID);
                    pfrmV.Show();
                }
                else if (chkTradeDir.Checked && Program.WorldShip == 1)
                {
                    frmCrystalView pfrmV = new frmCrystalView(frmCrystalView.ReportNames.rptPickingTicketWSTradeDirect, iBisID);
                    pfrmV.Show();
                }
                // Show UPSConnectShipping Rpt
            }
            else if (optFedEx.Checked)
            {
                VelroVo.Properties.Settings.Default.frmRptType = 1;
                frmCrystalView pfrmV = new frmCrystalView(frmCrystalView.ReportNames.rptPickingTicketFedEx,iBisID);
                pfrmV.Show();
            }
            else 
            {
                VelroVo.Properties.Settings.Default.frmRptType = 2;
                frmCrystalView pfrmV = new frmCrystalView(frmCrystalView.ReportNames.rptPickingTicketLTL, iBisID);
                pfrmV.Show();
            }
            this.Cursor = Cursors.Default;
            // Show opens the viewer modelessly, so this form can close right after without closing
            // the report.
            this.Close();
        }

        /// <summary>
        /// A radio button's Click fires after it checks itself, so Checked is true here for the
        /// clicked button; the index is taken from the name, then the trade-direct box is shown or
        /// hidden from the site lookup.
        /// </summary>
        private void optMain_Click(object sender, EventArgs e)
        {
            if (sender is RadioButton)
            {
                RadioButton oDrop = sender as RadioButton;
                bool bInv = false;
                if (oDrop.Checked)
                {
                    try
                    {
                        // The selection index comes from the digits after "optMain" in the control
                        // name, so optMain12 selects m_BisID[12]. This depends on the constructor
                        // naming each button "optMain" + i.
                        m_CurSel = int.Parse(oDrop.Name.Substring("optMain".Length));
                        // create DB Object
                        SqlCommand dCmd = new SqlCommand("[dbo].[GetSiteByID]", m_DB.GetConnection());
                        dCmd.CommandType = CommandType.StoredProcedure;
                        dCmd.CommandTimeout = m_DB.ConnectionTimeout;

                        // add the input filter prarmeter
                        dCmd.Parameters.Add("@site_id", SqlDbType.Int).Value = Program.SiteID;
                        dCmd.Parameters["@site_id"].Direction = ParameterDirection.Input;
                        // create DataAdapter object
                        SqlDataAdapter dAdapter = new SqlDataAdapter(dCmd);
                        // create DataTable object
                        DataTable dTable1 = new DataTable();
                        // fill the datatable
                        dAdapter.Fill(dTable1);
                        if (dTable1.Rows.Count > 0)
                        {
                            // The column is cast to int, so a row with a null or non-integer
                            // TradeDirect goes to the catch below.
                            if ((int)dTable1.Rows[0]["TradeDirect"] == 1)
                            {
                                bInv = true;
                                chkTradeDir.Visible = true;
                            }
                            else chkTradeDir.Visible = false;
                            chkTradeDir.Enabled = bInv;
                        }
                        this.Cursor = Cursors.Default;
                    }
                    catch (Exception oEx)
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Error in optMain_Click event: " + oEx.Message, "optMain Click Event Error...");
                    }
                }
            }
        }

        /// <summary>
        /// The report type is read only when a report button is clicked, so a change of option does
        /// nothing by itself.
        /// </summary>
        private void optUSB_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void optFedEx_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void optLTL_CheckedChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Stores the same choices as btnOk_Click, but always opens the product-required report;
        /// the carrier option is only saved, not used to pick the report.
        /// </summary>
        private void btnProdReq_Click(object sender, EventArgs e)
        {
            try 
            {
                this.Cursor = Cursors.WaitCursor;
                VelroVo.Properties.Settings.Default.FrmRptCo = m_CurSel;
                int iBisID = m_BisID[m_CurSel];
                if (optUSB.Checked)
                {
                    VelroVo.Properties.Settings.Default.frmRptType = 0;
                    VelroVo.Properties.Settings.Default.frmRptOptTD = chkTradeDir.Checked;
                }
                else if (optFedEx.Checked) VelroVo.Properties.Settings.Default.frmRptType = 1;
                else VelroVo.Properties.Settings.Default.frmRptType = 2;
                frmCrystalView pfrmV = new frmCrystalView(frmCrystalView.ReportNames.rptProdRequired, iBisID);
                pfrmV.Show();
                this.Cursor = Cursors.Default;
                this.Close();
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, "Error Displaying Product Required Report...");
            } 
                
        }

        /// <summary>
        /// Asks the database how many orders of the chosen business are ready for export and, when
        /// the count is not zero, opens the viewer with TransID 0 instead of a stored batch.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // create DB Object
                SqlCommand dCmd = new SqlCommand("[dbo].[GetOrdersToExpToARCount]", m_DB.GetConnection());
                dCmd.CommandType = CommandType.StoredProcedure;
                dCmd.CommandTimeout = m_DB.ConnectionTimeout;

                // add the input filter prarmeter
                dCmd.Parameters.Add("@BusID", SqlDbType.Int).Direction = ParameterDirection.Input;
                dCmd.Parameters["@BusID"].Value = m_BisID[m_CurSel];
                // add the output variables
                dCmd.Parameters.Add("@rtn_var", SqlDbType.Int).Direction = ParameterDirection.Output;

                // execute the SPROC
                dCmd.ExecuteNonQuery();
                // The output value is compared as text, so a count of 0 gives "0" and leads to the
                // message below; a count of 5 gives "5" and opens the preview.
                string sTest = dCmd.Parameters["@rtn_var"].Value.ToString();
                // check return value
                if (sTest != "0")
                {
                    // 0 = zero is transid parameter received from the database if EQUAL TO ZERO we need to create a new transaction 
                    int pTransID = 0;
                    int vBisID = m_BisID[m_CurSel];
                    frmCrystalView pfrmV = new frmCrystalView(pTransID,vBisID);
                    pfrmV.Show();
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                    // no need to try any longer, return nothing
                    MessageBox.Show("There are no Orders to that are Ready to Preview for Processing", "Sad but true...");
                    return;
                }
            }
            catch (Exception oEx)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(oEx.Message, "Error Displaying Preview Export To AR Report...");
            } 

        }

        /// <summary>
        /// The caption carries the selected batch, for example "View 17" when the current row's
        /// batch is 17; "View ?" marks no row, which btnProcNo_Click checks before opening
        /// anything.
        /// </summary>
        private void dgvExAR_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvExAR.CurrentRow != null && dgvExAR.CurrentRow.Index != -1)
            {
                this.btnProcNo.Text = "View " + dgvExAR.CurrentRow.Cells[0].Value.ToString();
            }
            else this.btnProcNo.Text = "View ?";
        }

        private void btnProcNo_Click(object sender, EventArgs e)
        {
            // Leaves when no row is current or the caption still shows no batch, so Cells[0] below
            // is read only for a current row.
            if (this.btnProcNo.Text == "View ?" || dgvExAR.CurrentRow == null) return;
            int vBisID = m_BisID[m_CurSel];
            // Cells[0] is the Batch No. column added first in the constructor.
            int TransID = Program.ToInt(dgvExAR.CurrentRow.Cells[0].Value.ToString());
            frmCrystalView pfrmV = new frmCrystalView(TransID, vBisID);
            pfrmV.Show();
            this.Cursor = Cursors.Default;
        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // create DB Object
                SqlCommand dCmd = new SqlCommand("[dbo].[GetOrdersToExpToARCount]", m_DB.GetConnection());
                dCmd.CommandType = CommandType.StoredProcedure;
                dCmd.CommandTimeout = m_DB.ConnectionTimeout;

                // add the input filter prarmeter
                dCmd.Parameters.Add("@BusID", SqlDbType.Int).Direction = ParameterDirection.Input;
                dCmd.Parameters["@BusID"].Value = m_BisID[m_CurSel];
                // add the output variables
                dCmd.Parameters.Add("@rtn_var", SqlDbType.Int).Direction = ParameterDirection.Output;

                // execute the SPROC
                dCmd.ExecuteNonQuery();
                string sTest = dCmd.Parameters["@rtn_var"].Value.ToString();
                // check return value
                if (sTest != "0")
                {
                    // create DB Object
                    dCmd = new SqlCommand("[dbo].[InsExpToActBatchUpdateOrders]", m_DB.GetConnection());
                    dCmd.CommandType = CommandType.StoredProcedure;
                    dCmd.CommandTimeout = m_DB.ConnectionTimeout;

                    dCmd.Parameters.Add("@dtmDate", SqlDbType.DateTime).Direction = ParameterDirection.Input;
                    dCmd.Parameters["@dtmDate"].Value = DateTime.Now;
                    dCmd.Parameters.Add("@BusID", SqlDbType.Int).Direction = ParameterDirection.Input;
                    dCmd.Parameters["@BusID"].Value = m_BisID[m_CurSel];
                    dCmd.Parameters.Add("@EmpID", SqlDbType.Int).Direction = ParameterDirection.Input;
                    dCmd.Parameters["@EmpID"].Value = Program.EmpID;
                    dCmd.Parameters.Add("@rtnID", SqlDbType.Int).Direction = ParameterDirection.Output;
                    // run the command
                    dCmd.ExecuteNonQuery();
                    // get the TransID
                    int TransID = Program.ToInt(dCmd.Parameters["@rtnID"].Value.ToString());
                    // A returned ID of 0 or less leaves the grid and viewer untouched, without a
                    // message.
                    if (TransID > 0)
                    {
                        // refresh the datagrid
                        dCmd = new SqlCommand("[dbo].[GetTop10ExpToActBatch]", m_DB.GetConnection());
                        dCmd.CommandType = CommandType.StoredProcedure;
                        dCmd.CommandTimeout = m_DB.ConnectionTimeout;
                        // create DataAdapter object
                        SqlDataAdapter dAdapter = new SqlDataAdapter(dCmd);
                        // create DataTable object
                        m_tblExAR = new DataTable();
                        dAdapter.Fill(m_tblExAR);
                        dgvExAR.DataSource = m_tblExAR;
                        // Display Export To AR Data
                        int vBisID = m_BisID[m_CurSel];
                        frmCrystalView pfrmV = new frmCrystalView(TransID, vBisID);
                        pfrmV.Show();
                    }
                }
                else
                {
                    // The message names the raw BusID from m_BisID, not the business name on the
                    // radio button.
                    MessageBox.Show("There are no Orders to Process for BusID=" + m_BisID[m_CurSel].ToString(), "Sad but true...");
                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception oEx)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(oEx.Message, "Error Displaying Export To AR Report...");
            } 
        }

        /// <summary>
        /// Draws nothing, so the panel keeps its default painting.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
        
    }
}
