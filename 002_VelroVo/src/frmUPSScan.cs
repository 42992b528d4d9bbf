/*
 * Runs a scan-driven shipping station: the operator picks a business, scans an order ID
 * (optionally as business-order), and the ticked option decides whether the order is edited,
 * printed, marked, deleted, voided or exported. Exports are routed by delivery mode to a CSV or
 * XML UPS file or a FedEx CSV. Each one writes to a configured path, polls the carrier's return
 * file until its write time passes the call start, parses the tracking numbers back and stores
 * them, then stamps the order as exported. Load must run first: it fills the business list, the
 * path fields and the daily log writer that FormClosing closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Net.Mail;
using System.IO;
using System.Data.OleDb;

namespace VelroVo
{
    /// <summary>
    /// The form holds all state for one scanning session: the daily log writer, the return-file
    /// paths read at load, the header table of the order being exported, and the m_ChkState guard
    /// used by the checkbox handlers. Program supplies BusID, OrdID, the site IDs and the user
    /// values, and the methods here both read and overwrite those shared values.
    /// </summary>
    public class frmUPSScan : Form
    {
        //============Global Variables============
        String m_Key=Program.m_Key;
        /// <summary>
        /// Header row of the order currently being exported. ExpToUPSWorldShip and ExpToUPS refill
        /// it from GetOrdersHByID and read only row 0. Each replaces it with an empty table when
        /// the export finishes or fails, so no header survives into the next scan.
        /// </summary>
        DataTable m_rsH = new DataTable();        //Order Headers Record Set
        DataTable m_rsOrds = new DataTable();        
        /// <summary>
        /// Designer container released by Dispose. InitializeComponent never assigns it, so in this
        /// form it stays null and the null check in Dispose skips it.
        /// </summary>
        private IContainer components = null;
        private Label lblCompany;
        /// <summary>
        /// Business selector bound in Load to the GetBusinesslst rows. ProcessOrder uses its
        /// SelectedValue as Program.BusID, even when a business-order scan has just tried to move
        /// it.
        /// </summary>
        private ComboBox cboBus;
        private Label lblScanCode;
        /// <summary>
        /// Scan input. A scanner's trailing carriage return arrives in txtID_KeyPress and starts
        /// ProcessOrder; the box is cleared after every scan.
        /// </summary>
        private TextBox txtID;
        private Button btnExit;
        private CheckBox chkDeleteOrder;
        private CheckBox chkMarkComplete;
        private CheckBox chkMarkIncomplete;
        private CheckBox chkEditOrder;
        private Button btnScan;
        private Button bttnShowMsgBox;
        /// <summary>
        /// Status output from the exports, such as return-file status fields and raw tracking
        /// strings. It lies below the visible client area until bttnShowMsgBox enlarges the form.
        /// </summary>
        private TextBox txtMsgBox;
        /// <summary>
        /// Pre-ticked at load only when Program.m_WorldEase is 1. ExpToUPSWorldShip needs both that
        /// flag and this box to request the SC shipment option.
        /// </summary>
        private CheckBox chkWorldEase;
        /// <summary>
        /// When ticked, ExpToUPSWorldShip pauses on a message box after writing the XML file and
        /// before it starts timing the wait for the return file.
        /// </summary>
        private CheckBox chkTest;
        private CheckBox chkCommercialInv;
        private CheckBox chkPackingList;
        private CheckBox chkDeleteTracking;
        private CheckBox chkVoidShipment;
        /// <summary>
        /// Starts checked. Most ProcessOrder branches re-tick it after their action, and ticking it
        /// clears every other option through chkProcess_CheckedChanged.
        /// </summary>
        private CheckBox chkProcess;

        /// <summary>
        /// Return file the UPS exports and the void request poll and parse, chosen in Load: the XML
        /// output path when Program.WorldShip is 1, the tracking output path otherwise.
        /// ExpToUPSWorldShip and the void step read it as XML, and ExpToUPS reads it as CSV.
        /// </summary>
        String m_UPSrtnPath = "";
        /// <summary>
        /// CSV return file for FedEx. ExpToFedEx polls its write time, then GetFedExTrackingNo
        /// parses it.
        /// </summary>
        String m_FedExRtnPath = "";
        /// <summary>
        /// Log prefix from the database. Load appends the date and Log.txt to it, so a folder path
        /// must end with a separator.
        /// </summary>
        String m_UPS_Log = "";
        /// <summary>
        /// Re-entrancy guard for the checkbox handlers. While it is 1, a CheckedChanged event
        /// raised by code setting another box is ignored, so one handler's resets do not cascade
        /// through the others. ProcessOrder also raises it around one reset to keep mark incomplete
        /// ticked.
        /// </summary>
        int m_ChkState = 0;
        /// <summary>
        /// Daily log opened in Load with AutoFlush on, written by the exports and the maintenance
        /// actions, and closed in FormClosing. It stays null if Load fails before reaching the log
        /// step.
        /// </summary>
        StreamWriter swLog;
        //============Procedures============
        #region frmUPSScan() Event Procedures Passing Parameters

        public frmUPSScan()
        {
            // Only builds the controls and wires the events. All database and file setup waits for
            // the Load event.
            InitializeComponent();
        }//End frmUPSScan() Event Procedure
        //============External Functions============
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: the component container is released only on an explicit
            // Dispose, never from finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. txtID is multiline with AcceptsReturn, so Enter reaches txtID_KeyPress
        /// instead of triggering the AcceptButton (btnExit). ControlBox is off, so there is no
        /// title-bar close box. The client height of 217 leaves txtMsgBox, placed at y 220, out of
        /// view.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCompany = new System.Windows.Forms.Label();
            this.cboBus = new System.Windows.Forms.ComboBox();
            this.lblScanCode = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.chkDeleteOrder = new System.Windows.Forms.CheckBox();
            this.chkMarkComplete = new System.Windows.Forms.CheckBox();
            this.chkMarkIncomplete = new System.Windows.Forms.CheckBox();
            this.chkEditOrder = new System.Windows.Forms.CheckBox();
            this.btnScan = new System.Windows.Forms.Button();
            this.bttnShowMsgBox = new System.Windows.Forms.Button();
            this.txtMsgBox = new System.Windows.Forms.TextBox();
            this.chkWorldEase = new System.Windows.Forms.CheckBox();
            this.chkTest = new System.Windows.Forms.CheckBox();
            this.chkCommercialInv = new System.Windows.Forms.CheckBox();
            this.chkPackingList = new System.Windows.Forms.CheckBox();
            this.chkDeleteTracking = new System.Windows.Forms.CheckBox();
            this.chkVoidShipment = new System.Windows.Forms.CheckBox();
            this.chkProcess = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Location = new System.Drawing.Point(12, 4);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(54, 13);
            this.lblCompany.TabIndex = 15;
            this.lblCompany.Text = "Company:";
            // 
            // cboBus
            // 
            this.cboBus.FormattingEnabled = true;
            this.cboBus.Location = new System.Drawing.Point(12, 22);
            this.cboBus.Name = "cboBus";
            this.cboBus.Size = new System.Drawing.Size(211, 21);
            this.cboBus.TabIndex = 16;
            // 
            // lblScanCode
            // 
            this.lblScanCode.AutoSize = true;
            this.lblScanCode.Location = new System.Drawing.Point(12, 48);
            this.lblScanCode.Name = "lblScanCode";
            this.lblScanCode.Size = new System.Drawing.Size(63, 13);
            this.lblScanCode.TabIndex = 17;
            this.lblScanCode.Text = "Scan Code:";
            // 
            // txtID
            // 
            this.txtID.AcceptsReturn = true;
            this.txtID.Location = new System.Drawing.Point(12, 66);
            this.txtID.Multiline = true;
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(211, 20);
            this.txtID.TabIndex = 1;
            this.txtID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtID_KeyPress);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(148, 188);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 12;
            this.btnExit.Text = "E&xit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // chkDeleteOrder
            // 
            this.chkDeleteOrder.AutoSize = true;
            this.chkDeleteOrder.Location = new System.Drawing.Point(14, 95);
            this.chkDeleteOrder.Name = "chkDeleteOrder";
            this.chkDeleteOrder.Size = new System.Drawing.Size(86, 17);
            this.chkDeleteOrder.TabIndex = 2;
            this.chkDeleteOrder.Text = "Delete Order";
            this.chkDeleteOrder.UseVisualStyleBackColor = true;
            this.chkDeleteOrder.CheckedChanged += new System.EventHandler(this.chkDeleteOrder_CheckedChanged);
            // 
            // chkMarkComplete
            // 
            this.chkMarkComplete.AutoSize = true;
            this.chkMarkComplete.Location = new System.Drawing.Point(14, 113);
            this.chkMarkComplete.Name = "chkMarkComplete";
            this.chkMarkComplete.Size = new System.Drawing.Size(97, 17);
            this.chkMarkComplete.TabIndex = 3;
            this.chkMarkComplete.Text = "Mark Complete";
            this.chkMarkComplete.UseVisualStyleBackColor = true;
            this.chkMarkComplete.CheckedChanged += new System.EventHandler(this.chkMarkComplete_CheckedChanged);
            // 
            // chkMarkIncomplete
            // 
            this.chkMarkIncomplete.AutoSize = true;
            this.chkMarkIncomplete.Location = new System.Drawing.Point(14, 131);
            this.chkMarkIncomplete.Name = "chkMarkIncomplete";
            this.chkMarkIncomplete.Size = new System.Drawing.Size(105, 17);
            this.chkMarkIncomplete.TabIndex = 4;
            this.chkMarkIncomplete.Text = "Mark Incomplete";
            this.chkMarkIncomplete.UseVisualStyleBackColor = true;
            this.chkMarkIncomplete.CheckedChanged += new System.EventHandler(this.chkMarkIncomplete_CheckedChanged);
            // 
            // chkEditOrder
            // 
            this.chkEditOrder.AutoSize = true;
            this.chkEditOrder.Location = new System.Drawing.Point(127, 132);
            this.chkEditOrder.Name = "chkEditOrder";
            this.chkEditOrder.Size = new System.Drawing.Size(73, 17);
            this.chkEditOrder.TabIndex = 8;
            this.chkEditOrder.Text = "Edit Order";
            this.chkEditOrder.UseVisualStyleBackColor = true;
            this.chkEditOrder.CheckedChanged += new System.EventHandler(this.chkEditOrder_CheckedChanged);
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(148, 88);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(75, 23);
            this.btnScan.TabIndex = 13;
            this.btnScan.Text = "&Process";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // bttnShowMsgBox
            // 
            this.bttnShowMsgBox.Location = new System.Drawing.Point(125, 191);
            this.bttnShowMsgBox.Name = "bttnShowMsgBox";
            this.bttnShowMsgBox.Size = new System.Drawing.Size(17, 18);
            this.bttnShowMsgBox.TabIndex = 11;
            this.bttnShowMsgBox.Text = "▼";
            this.bttnShowMsgBox.UseVisualStyleBackColor = true;
            this.bttnShowMsgBox.Click += new System.EventHandler(this.bttnShowMsgBox_Click);
            // 
            // txtMsgBox
            // 
            this.txtMsgBox.AcceptsReturn = true;
            this.txtMsgBox.Location = new System.Drawing.Point(8, 220);
            this.txtMsgBox.Multiline = true;
            this.txtMsgBox.Name = "txtMsgBox";
            this.txtMsgBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMsgBox.Size = new System.Drawing.Size(211, 94);
            this.txtMsgBox.TabIndex = 18;
            // 
            // chkWorldEase
            // 
            this.chkWorldEase.AutoSize = true;
            this.chkWorldEase.Location = new System.Drawing.Point(142, 0);
            this.chkWorldEase.Name = "chkWorldEase";
            this.chkWorldEase.Size = new System.Drawing.Size(81, 17);
            this.chkWorldEase.TabIndex = 15;
            this.chkWorldEase.Tag = "";
            this.chkWorldEase.Text = "&World Ease";
            this.chkWorldEase.UseVisualStyleBackColor = true;
            // 
            // chkTest
            // 
            this.chkTest.AutoSize = true;
            this.chkTest.Location = new System.Drawing.Point(91, 1);
            this.chkTest.Name = "chkTest";
            this.chkTest.Size = new System.Drawing.Size(47, 17);
            this.chkTest.TabIndex = 14;
            this.chkTest.Tag = "";
            this.chkTest.Text = "&Test";
            this.chkTest.UseVisualStyleBackColor = true;
            // 
            // chkCommercialInv
            // 
            this.chkCommercialInv.AutoSize = true;
            this.chkCommercialInv.Location = new System.Drawing.Point(127, 150);
            this.chkCommercialInv.Name = "chkCommercialInv";
            this.chkCommercialInv.Size = new System.Drawing.Size(98, 17);
            this.chkCommercialInv.TabIndex = 9;
            this.chkCommercialInv.Text = "Commercial Inv";
            this.chkCommercialInv.UseVisualStyleBackColor = true;
            this.chkCommercialInv.CheckedChanged += new System.EventHandler(this.chkCommercialInv_CheckedChanged);
            // 
            // chkPackingList
            // 
            this.chkPackingList.AutoSize = true;
            this.chkPackingList.Location = new System.Drawing.Point(127, 168);
            this.chkPackingList.Name = "chkPackingList";
            this.chkPackingList.Size = new System.Drawing.Size(84, 17);
            this.chkPackingList.TabIndex = 10;
            this.chkPackingList.Text = "Packing List";
            this.chkPackingList.UseVisualStyleBackColor = true;
            this.chkPackingList.CheckedChanged += new System.EventHandler(this.chkPackingList_CheckedChanged);
            // 
            // chkDeleteTracking
            // 
            this.chkDeleteTracking.AutoSize = true;
            this.chkDeleteTracking.Location = new System.Drawing.Point(14, 150);
            this.chkDeleteTracking.Name = "chkDeleteTracking";
            this.chkDeleteTracking.Size = new System.Drawing.Size(102, 17);
            this.chkDeleteTracking.TabIndex = 5;
            this.chkDeleteTracking.Text = "Delete Tracking";
            this.chkDeleteTracking.UseVisualStyleBackColor = true;
            this.chkDeleteTracking.CheckedChanged += new System.EventHandler(this.chkDeleteTracking_CheckedChanged);
            // 
            // chkVoidShipment
            // 
            this.chkVoidShipment.AutoSize = true;
            this.chkVoidShipment.Location = new System.Drawing.Point(14, 169);
            this.chkVoidShipment.Name = "chkVoidShipment";
            this.chkVoidShipment.Size = new System.Drawing.Size(94, 17);
            this.chkVoidShipment.TabIndex = 6;
            this.chkVoidShipment.Text = "Void Shipment";
            this.chkVoidShipment.UseVisualStyleBackColor = true;
            this.chkVoidShipment.CheckedChanged += new System.EventHandler(this.chkVoidShipment_CheckedChanged);
            // 
            // chkProcess
            // 
            this.chkProcess.AutoSize = true;
            this.chkProcess.Checked = true;
            this.chkProcess.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkProcess.Location = new System.Drawing.Point(127, 113);
            this.chkProcess.Name = "chkProcess";
            this.chkProcess.Size = new System.Drawing.Size(98, 17);
            this.chkProcess.TabIndex = 7;
            this.chkProcess.Text = "Process Labels";
            this.chkProcess.UseVisualStyleBackColor = true;
            this.chkProcess.CheckedChanged += new System.EventHandler(this.chkProcess_CheckedChanged);
            // 
            // frmUPSScan
            // 
            this.AcceptButton = this.btnExit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(229, 217);
            this.ControlBox = false;
            this.Controls.Add(this.chkProcess);
            this.Controls.Add(this.chkVoidShipment);
            this.Controls.Add(this.chkDeleteTracking);
            this.Controls.Add(this.chkPackingList);
            this.Controls.Add(this.chkCommercialInv);
            this.Controls.Add(this.chkTest);
            this.Controls.Add(this.chkWorldEase);
            this.Controls.Add(this.txtMsgBox);
            this.Controls.Add(this.bttnShowMsgBox);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.chkEditOrder);
            this.Controls.Add(this.chkMarkIncomplete);
            this.Controls.Add(this.chkMarkComplete);
            this.Controls.Add(this.chkDeleteOrder);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.lblScanCode);
            this.Controls.Add(this.cboBus);
            this.Controls.Add(this.lblCompany);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUPSScan";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UPS Scan";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmUPSScan_FormClosing);
            this.Load += new System.EventHandler(this.frmUPSScan_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Loads everything the rest of the form depends on over one connection: the business list,
        /// four GetPathBySiteByID lookups (export file, UPS return file, FedEx return file, log
        /// prefix), and then the log writer. Any exception shows one message and skips the
        /// remaining steps, so later path fields or the log writer can stay unset.
        /// </summary>
        private void frmUPSScan_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The wait cursor covers the database round trips. Both the normal end and the
                // catch restore the default cursor.
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Only the width is fixed here; bttnShowMsgBox_Click changes just the height.
                this.Width = 235;
                VelroVo.Classes.DBAccess db = new VelroVo.Classes.DBAccess(m_Key);
                // The delays are in milliseconds: the tip stays up for 5000, appears after 1000,
                // and reappears after 500 when moving between controls.
                ToolTip tlpMagic = new System.Windows.Forms.ToolTip();
                tlpMagic.AutoPopDelay = 5000;
                tlpMagic.InitialDelay = 1000;
                tlpMagic.ReshowDelay = 500;
                tlpMagic.ShowAlways = true;

                tlpMagic.SetToolTip(this.chkWorldEase, "When selected, Shipments will go through WorldEase if value > $200");
                // Pre-ticks the box only when the program-wide flag is 1. The operator can still
                // untick it for this session.
                if (Program.m_WorldEase == 1)
                    chkWorldEase.Checked =   true;
                //Code to build a list of businesses that this program will check in procedures
                SqlDataAdapter adapter;
                SqlCommand cmd;

                // The using block disposes the connection at its end. The four path queries below
                // all reuse dbCon rather than opening their own connections.
                DataTable dt = new DataTable();
                using (SqlConnection dbCon = db.GetConnection())
                {
                    cmd = new SqlCommand();
                    cmd.Connection = dbCon;
                    //Set values for the cmd Command Object
                    cmd.CommandTimeout = db.CommandTimeout;
                    // GetBusinesslst must return BusName and BusID columns, because they are bound
                    // just below as the display and value members.
                    cmd.CommandText = "GetBusinesslst";
                    cmd.CommandType = CommandType.StoredProcedure;
                    adapter = new SqlDataAdapter(cmd);
                    adapter.Fill(dt);
                    adapter = null;

                    //Bind it to the combo box
                    cboBus.DataSource = dt;
                    // Binding happens before any selection, so SelectedValue below is matched
                    // against the BusID column.
                    cboBus.DisplayMember = "BusName";
                    cboBus.ValueMember = "BusID";
                    //Set the combo box to the currently coded business
                    cboBus.SelectedValue = Program.BusID;
                    // If the current BusID is not in the list, each single bit of it (1, 2, 4, 8,
                    // 16) is tried in turn as a business ID, and the first one that selects is
                    // kept. Example: BusID 6 is not found; 6 & 1 = 0 is tried next, then 6 & 2 = 2
                    // selects business 2 if it is listed.
                    if (cboBus.SelectedValue == null)
                    {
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
                    // Export file path, stored in Program.ExpPath. ProcessOrder passes it to the
                    // UPS exporters and the void step writes its request there.
                    cmd = new SqlCommand("[dbo].[GetPathBySiteByID]", dbCon);
                    cmd.CommandTimeout = db.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@site_id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters["@site_id"].Value = Program.m_SiteID;
                    // The path type string picks which configured path the procedure returns for
                    // this site; the same pattern repeats for each lookup below.
                    cmd.Parameters.Add("@path_type", System.Data.SqlDbType.VarChar, 50).Value = "UPS Export";
                    cmd.Parameters["@path_type"].Direction = System.Data.ParameterDirection.Input;
                    // Output parameter sized 1280 characters; its value is read after
                    // ExecuteNonQuery.
                    cmd.Parameters.Add("@rtn_path", System.Data.SqlDbType.VarChar, 1280).Direction = System.Data.ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    Program.ExpPath = cmd.Parameters["@rtn_path"].Value.ToString();

                    //Get UPS Worldship OrderOut.txt File Path
                    cmd = new SqlCommand("[dbo].[GetPathBySiteByID]", dbCon);
                    cmd.CommandTimeout = db.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@site_id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters["@site_id"].Value = Program.m_SiteID;
                    // Program.WorldShip decides which return file is watched: 1 selects the XML
                    // output, any other value the tracking output.
                    if (Program.WorldShip == 1)
                        cmd.Parameters.Add("@path_type", System.Data.SqlDbType.VarChar, 50).Value = "UPS XML Out";
                    else
                        cmd.Parameters.Add("@path_type", System.Data.SqlDbType.VarChar, 50).Value = "UPS Track Out";
                    cmd.Parameters["@path_type"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@rtn_path", System.Data.SqlDbType.VarChar, 1280).Direction = System.Data.ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    // Used by both UPS exporters and the void step, which read this one file in
                    // different formats.
                    m_UPSrtnPath = cmd.Parameters["@rtn_path"].Value.ToString();

                    //Get FedEx CSV File Path
                    cmd = new SqlCommand("[dbo].[GetPathBySiteByID]", dbCon);
                    cmd.CommandTimeout = db.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@site_id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters["@site_id"].Value = Program.m_SiteID;
                    cmd.Parameters.Add("@path_type", System.Data.SqlDbType.VarChar, 50).Value = "FedEx CSV Out";
                    cmd.Parameters["@path_type"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@rtn_path", System.Data.SqlDbType.VarChar, 1280).Direction = System.Data.ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    // Only ExpToFedEx uses this path, and it looks up its own export path at call
                    // time.
                    m_FedExRtnPath = cmd.Parameters["@rtn_path"].Value.ToString();

                    //Build Logging file
                    //Get UPS Log File Path
                    cmd = new SqlCommand("[dbo].[GetPathBySiteByID]", dbCon);
                    cmd.CommandTimeout = db.CommandTimeout;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@site_id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters["@site_id"].Value = Program.m_SiteID;
                    cmd.Parameters.Add("@path_type", System.Data.SqlDbType.VarChar, 50).Value = "UPS Log";
                    cmd.Parameters["@path_type"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@rtn_path", System.Data.SqlDbType.VarChar, 1280).Direction = System.Data.ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    // The log prefix is read last, so a failure in any earlier lookup leaves the
                    // form without a log writer.
                    m_UPS_Log = cmd.Parameters["@rtn_path"].Value.ToString();
                    // Closed before the file work below, which needs no connection; the using
                    // block still disposes it afterwards.
                    cmd.Connection.Close();
                    char chrLeft = '0';
                    // Builds one log file per day: the prefix plus a four-digit year, a two-digit
                    // month and a two-digit day, then Log.txt. For example, month 3 and day 7
                    // contribute 03 and 07.
                    String strDebugFileName = m_UPS_Log + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString().PadLeft(2, chrLeft) +
                    DateTime.Now.Day.ToString().PadLeft(2, chrLeft) + "Log.txt";
                    // An existing day file is appended to, after a blank-line separator. A new
                    // file starts without the separator.
                    if (File.Exists(strDebugFileName))
                    {
                        swLog = File.AppendText(strDebugFileName);
                        // AutoFlush writes each entry to the file as soon as it is written,
                        // instead of holding it until close.
                        swLog.AutoFlush = true;
                        swLog.Write("\r\n\r\nForm Opened " + DateTime.Now.ToString());
                    }
                    else
                    {
                        swLog = new StreamWriter(strDebugFileName);
                        swLog.AutoFlush = true;
                        swLog.Write("Form Opened " + DateTime.Now.ToString());
                    }
                    // Restores the business chosen last time only when the current selection is
                    // the first item or none. The save handler is attached only here, after the
                    // restore, so the restore does not write the setting back. When this branch is
                    // skipped, selection changes are not saved this session.
                    if (cboBus.Items.Count > 0 && cboBus.SelectedIndex < 1)
                    {
                        try
                        {
                            // An out-of-range stored index throws. The empty catch then keeps the
                            // current selection and skips attaching the save handler.
                            cboBus.SelectedIndex = VelroVo.Properties.Settings.Default.frmScan;
                            cboBus.SelectedIndexChanged += new System.EventHandler(this.cboBus_SelectedIndexChanged);
                        }
                        catch
                        {
                        }
                    }
                }
                Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = System.Windows.Forms.Cursors.Default;
                // Load errors are shown but not rethrown, so the form still opens with whatever
                // was loaded.
                MessageBox.Show(ex.Message, "Error in UPS Scan Form Load Event...");
            }
            // Runs whether Load succeeded or not, so the scan box has focus for the first scan.
            txtID.Focus();
        }//End of Form Load

        #region ExpToUPSWorldShip() function
        /// <summary>
        /// ExpToUPSWorldShip() function
        /// </summary>
        /// <param name="sFileName">File to export the WorldShip XML to</param>
        /// <param name="iOrderID">ProdOrdersKeys.prodID</param>
        /// <param name="iBusID">ProdOrders.BusID</param>
        /// <param name="bByID" >if False then run this program for all orders</param>
        /// <returns>array of three ints: 1 if successful, invoice count, result of the customs box</returns>
        internal int[] ExpToUPSWorldShip(string sFileName, int iOrderID, int iBusID, bool bByID)
        {
            // Steps in order: wait until the previous export file is gone, read the header, goods
            // and package rows, run Program.CustomBox on the package table, and build the
            // OpenShipments XML. The XML is written only if the order has no tracking rows yet.
            // After that it polls the return file, checks the answer against the order, stores one
            // tracking row per package unit and stamps the export time.
            StreamWriter twFile;
            SqlCommand cmdStoredProcedure;
            SqlDataAdapter adapter;
            SqlCommand cmd;
            DataTable dtblOrdRef;
            DataTable rsTrk = new DataTable();
            DataTable dtblItems = new DataTable();

            // Holds the operator's answer from the prompts: the leftover-file prompt and the
            // confirm-anyway prompt after an unprocessed result.
            DialogResult drDialogResult = DialogResult.None;
            String sLine = "";
            String sLine_ = "";
            int iCount = 0;
            // Never changed in this method, so the second return element is 0.
            int inv_Count = 0;
            // Result of Program.CustomBox; below 1 ends the export, otherwise it becomes the third
            // return element.
            int iBoxStat = 0;
            int iRtnStat;
            int i = 0;
            int j = 0;
            int iQty = 0;
            int iCP = 0;
            string sResult = "";
            bool bolrsPC;
            string[] strA;
            // Both times start at the call. The return file must be written later than dWaitDate
            // for the export to count as answered.
            DateTime dMaxDate = DateTime.Now;
            DateTime dWaitDate = DateTime.Now;

            // For two specific user names on one specific machine, the export goes to a local
            // per-order file named ORDER plus the order ID plus .TXT, instead of the configured
            // path.
            if ((Program.CurrentUser == "devuser1" || Program.CurrentUser == "devuser2") && Program.CurrentComputer == "devhost.example") {
                sFileName = @"C:\Deliveries\ORDER" + iOrderID.ToString() + ".TXT";
            }
            try
            {
                cmd = new SqlCommand();
                cmdStoredProcedure = new SqlCommand();
                dtblOrdRef = new DataTable();
                bolrsPC = false;

                // Those two user names also skip the leftover-file wait on any machine.
                if (Program.CurrentUser != "devuser1" && Program.CurrentUser != "devuser2")
                {
                    // A file still at the export path means the importer has not taken the
                    // previous one. The path is checked every 500 ms; on the tenth check (about
                    // 4.5 s) the operator is asked. OK calls the whole method again, which
                    // restarts the count. Cancel returns {1, 0, 0} without exporting.
                    while (File.Exists(sFileName))
                    {
                        j++;
                        if (j == 10)
                        {
                            sResult = "The file named '" + sFileName.ToString();
                            sResult += "' has not been processed yet.\r\n";
                            sResult += "Please make sure that UPS 'XML Importer' is running and started or delete the file.";
                            sResult += "\r\nDo you want to continue (select OK or Cancel)";
                            Cursor = Cursors.Default;
                            drDialogResult = MessageBox.Show(sResult, "Warning...", System.Windows.Forms.MessageBoxButtons.OKCancel);

                            if (drDialogResult == DialogResult.OK)
                            {
                                return ExpToUPSWorldShip(sFileName, iOrderID, iBusID, bByID);
                            }
                            else
                            {
                                int[] ret = { 1, inv_Count, iBoxStat };
                                return ret;
                            }
                        }
                        System.Threading.Thread.Sleep(500);
                    }
                }
                //----
                VelroVo.Classes.DBAccess db = new VelroVo.Classes.DBAccess(m_Key);
                // Each read query gets its own connection from db.GetConnection and closes it
                // after the fill. The InsTracking command keeps its connection open through the
                // per-package inserts.
                cmd.Connection = db.GetConnection();
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "GetOrdersHByID";
                cmd.Parameters.Add("@ord_num", System.Data.SqlDbType.Int).Value = iOrderID;
                cmd.Parameters["@ord_num"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = iBusID;
                cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                // Only the header query is filtered by site. The goods and package queries use
                // just the order and business IDs.
                cmd.Parameters.Add("@site_id", System.Data.SqlDbType.Int).Value = Program.SiteID;
                cmd.Parameters["@site_id"].Direction = System.Data.ParameterDirection.Input;
                adapter = new SqlDataAdapter(cmd);
                m_rsH = new DataTable();
                adapter.Fill(m_rsH);
                //Order Header Record Set
                cmd.Connection.Close();

                // No header row means nothing to export. After the message, the method returns {1,
                // 0, 0}, the same shape as a normal finish.
                if (m_rsH.Rows.Count == 0)
                {
                    Cursor = Cursors.Default;
                    sResult = "Sorry but there is no record to process.";
                    MessageBox.Show(sResult, "No Orders Found In Database...");
                    int[] ret = { 1, inv_Count, iBoxStat };
                    return ret;
                }
                //----
                cmd = new SqlCommand("GetOrdersIByID", db.GetConnection());
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@ord_num", System.Data.SqlDbType.Int).Value = iOrderID;
                cmd.Parameters["@ord_num"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@bus_id", System.Data.SqlDbType.Int).Value = iBusID;
                cmd.Parameters["@bus_id"].Direction = System.Data.ParameterDirection.Input;
                adapter = new SqlDataAdapter(cmd);
                adapter.Fill(dtblOrdRef);
                cmd.Connection.Close();
                cmd = new SqlCommand("GetOrdersPByID", db.GetConnection());
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@ord_num", System.Data.SqlDbType.Int).Value = iOrderID;
                cmd.Parameters["@ord_num"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = iBusID;
                cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                adapter = new SqlDataAdapter(cmd);
                adapter.Fill(dtblItems);
                cmd.Connection.Close();

                // Parameters are declared once and prepared here; the per-package loop later only
                // assigns values and executes. Prepare needs explicit precision and scale on the
                // decimal parameters, which are set before the call.
                cmdStoredProcedure = new SqlCommand("InsTracking", db.GetConnection());
                cmdStoredProcedure.CommandTimeout = db.CommandTimeout;
                cmdStoredProcedure.CommandType = CommandType.StoredProcedure;
                cmdStoredProcedure.Parameters.Add("@OrdItemsID", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Input;
                // Tracking numbers are limited to 25 characters by this parameter size.
                cmdStoredProcedure.Parameters.Add("@TrackingNo", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ShipVia", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ServiceType", System.Data.SqlDbType.VarChar, 20).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ShipFrom", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ThirdParty", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@PublishRate", System.Data.SqlDbType.Decimal).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters["@PublishRate"].Precision = 18;
                cmdStoredProcedure.Parameters["@PublishRate"].Scale = 4;
                cmdStoredProcedure.Parameters.Add("@AreaSurChg", System.Data.SqlDbType.Decimal).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters["@AreaSurChg"].Precision = 18;
                cmdStoredProcedure.Parameters["@AreaSurChg"].Scale = 4;
                cmdStoredProcedure.Parameters.Add("@CreateDate", System.Data.SqlDbType.DateTime).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@LastModDate", System.Data.SqlDbType.DateTime).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@LastModBy", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                // Output parameter; its returned value is not read afterwards.
                cmdStoredProcedure.Parameters.Add("@rtnID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                cmdStoredProcedure.Prepare();
                SqlCommand sqlGetTrackingNo = null;
                //This is Code to get Tracking Numbers Assigned to Orders
                sqlGetTrackingNo = new SqlCommand("GetTrackingNoByOrderID", db.GetConnection());
                sqlGetTrackingNo.CommandTimeout = db.CommandTimeout;
                sqlGetTrackingNo.CommandType = System.Data.CommandType.StoredProcedure;
                sqlGetTrackingNo.Parameters.Add("@OrderID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                sqlGetTrackingNo.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                sqlGetTrackingNo.Prepare();

                IWin32Window owner;
                owner = this;
                Cursor = Cursors.Default;
                // Program.CustomBox receives the ship-to name, the scanned ID, the header OrderID
                // and the package table by reference, with this form as owner. A result below 1
                // stops the export with a message and returns all zeros. The cursor is reset to
                // default before the call.
                iBoxStat = Program.CustomBox(m_rsH.Rows[0]["ShipToName"].ToString(), iOrderID, Program.ToInt(m_rsH.Rows[0]["OrderID"].ToString()), ref dtblItems, ref owner);
                if (iBoxStat < 1)
                {
                    MessageBox.Show("You have no Items, in this Order " + Program.OrdID.ToString() + ", for me to Process", "Sorry");
                    return new int[3];
                }
                // A ship-to country that differs from the ship-from country code marks the
                // shipment international, which adds the documentation and Goods blocks below.
                if (m_rsH.Rows[0]["ShipToCountry"].ToString() != m_rsH.Rows[0]["ShipFromCountryCode"].ToString())
                    bolrsPC =  true;
                Cursor = Cursors.WaitCursor;
                foreach (DataRow row in dtblItems.Rows)
                {
                    // Total package units across all rows; the cast expects Qty to be stored as an
                    // int. Rows with Qty 2 and 3 give NumberOfPackages 5, matching the five
                    // Package elements written later.
                    iCount = iCount + (int)row["Qty"];
                }
                //-----------INVOICE HEADER RECORD FIELDS------------------------
                sLine = "<?xml version=\"1.0\" encoding=\"windows-1252\"?>\r\n  <OpenShipments  xmlns=\"x-schema:OpenShipments.xdr\">\r\n";
                // The SC option needs all five conditions: an amount over 200 after integer
                // conversion, the program WorldEase flag 1, ship-to country ID 2, ship-from code
                // CA, and the checkbox ticked. Otherwise ShipmentOption is left empty.
                if (Program.ToInt(m_rsH.Rows[0]["Amount"].ToString()) > 200 && Program.m_WorldEase == 1 && Program.ToInt(m_rsH.Rows[0]["ShipToCountryID"].ToString()) == 2 && m_rsH.Rows[0]["ShipFromCountryCode"].ToString() == "CA" && chkWorldEase.Checked == true)
                    sLine += "    <OpenShipment ProcessStatus=\"\" ShipmentOption=\"SC\">\r\n";
                else
                    sLine +=  "    <OpenShipment ProcessStatus=\"\" ShipmentOption=\"\">\r\n";
                // ShipTo block filled from header row 0. Address3 is always written as an empty
                // element.
                sLine += "      <ShipTo>\r\n        <CustomerID />\r\n        <CompanyOrName>" + m_rsH.Rows[0]["ShipToName"].ToString() + "</CompanyOrName>\r\n" +
                "        <Attention>" + m_rsH.Rows[0]["ShipToAttention"].ToString() + "</Attention>\r\n" +
                "        <Address1>" + m_rsH.Rows[0]["ShipToAddress1"].ToString() + "</Address1>\r\n" +
                "        <Address2>" + m_rsH.Rows[0]["ShipToAddress2"].ToString() + "</Address2>\r\n        <Address3 />\r\n" +
                        "        <CountryTerritory>" + m_rsH.Rows[0]["ShipToCountry"].ToString() + "</CountryTerritory>\r\n" +
                        "        <PostalCode>" + m_rsH.Rows[0]["ShipToPostalCode"].ToString() + "</PostalCode>\r\n" +
                        "        <CityOrTown>" + m_rsH.Rows[0]["ShipToCity"].ToString() + "</CityOrTown>\r\n" +
                        "        <StateProvinceCounty>" + m_rsH.Rows[0]["ShipToProv"].ToString() + "</StateProvinceCounty>\r\n";
                // If the formatted ship-to phone is longer than 10 characters, it is used.
                // Otherwise the ship-from phone is sent in its place, so the element is never
                // built from a short or empty ship-to number.
                if (Program.FormatPhoneFMT10(m_rsH.Rows[0]["ShipToPhone"].ToString()).Length > 10)
                    sLine += "        <Telephone>" + Program.FormatPhoneFMT10(m_rsH.Rows[0]["ShipToPhone"].ToString()) + "</Telephone>\r\n";
                else
                    sLine += "        <Telephone>" + Program.FormatPhoneFMT10(m_rsH.Rows[0]["ShipFromPhone"].ToString()) + "</Telephone>\r\n";
                // The email passes through Program.FormatEmail both here and in the notification
                // block, so the two places send the same formatted address.
                sLine += "        <FaxNumber />\r\n        <EmailAddress>" + Program.FormatEmail(m_rsH.Rows[0]["ShipToEmail"].ToString()) + "</EmailAddress>\r\n" +
                "        <TaxIDNumber>" + m_rsH.Rows[0]["ShipToTaxID"].ToString() + "</TaxIDNumber>\r\n" +
                "        <ReceiverUpsAccountNumber />\r\n        <LocationID />\r\n" +
                        "        <ResidentialIndicator>" + m_rsH.Rows[0]["ResidentialIndicator"].ToString() + "</ResidentialIndicator>\r\n" +
                        "      </ShipTo>\r\n";
                //Ship From Record
                sLine += "      <ShipFrom>\r\n        <CustomerID>" + m_rsH.Rows[0]["ShipFromCustID"].ToString() + "</CustomerID>\r\n" +
                "        <CompanyOrName>" + m_rsH.Rows[0]["ShipFromName"].ToString() + "</CompanyOrName>\r\n" +
                "        <Attention>" + m_rsH.Rows[0]["ShipFromContact"].ToString() + "</Attention>\r\n" +
                "        <Address1>" + m_rsH.Rows[0]["ShipFromAddress1"].ToString() + "</Address1>\r\n" +
                "        <Address2>" + m_rsH.Rows[0]["ShipFromAddress2"].ToString() + "</Address2>\r\n        <Address3 />\r\n" +
                        "        <CountryTerritory>" + m_rsH.Rows[0]["ShipFromCountryCode"].ToString() + "</CountryTerritory>\r\n" +
                        "        <PostalCode>" + m_rsH.Rows[0]["ShipFromPCode"].ToString() + "</PostalCode>\r\n" +
                        "        <CityOrTown>" + m_rsH.Rows[0]["ShipFromCity"].ToString() + "</CityOrTown>\r\n" +
                        "        <StateProvinceCounty>" + m_rsH.Rows[0]["ShipFromProv"].ToString() + "</StateProvinceCounty>\r\n" +
                        "        <Telephone>" + Program.FormatPhoneFMT10(m_rsH.Rows[0]["ShipFromPhone"].ToString()) + "</Telephone>\r\n" +
                        "        <FaxNumber>" + m_rsH.Rows[0]["ShipFromFax"].ToString() + "</FaxNumber>\r\n" +
                        "        <TaxIDNumber>" + m_rsH.Rows[0]["ShipFromTaxID"].ToString() + "</TaxIDNumber>\r\n" +
                        "        <UpsAccountNumber />\r\n        <ResidentialIndicator />\r\n      </ShipFrom>\r\n";
                //Third Party Record
                if ((m_rsH.Rows[0]["Party3rdUpsAcctNo"].ToString() != m_rsH.Rows[0]["ShipFromAcctNo"].ToString()) && (m_rsH.Rows[0]["Party3rdUpsAcctNo"].ToString() != ""))
                {
                    // The ThirdParty block is included only when a third-party account exists and
                    // differs from the ship-from account; an empty or equal account omits it.
                    sLine += "      <ThirdParty>\r\n        <CustomerID>" + m_rsH.Rows[0]["Party3rdCustID"].ToString() + "</CustomerID>\r\n" +
                    "        <CompanyOrName>" + m_rsH.Rows[0]["Party3rdName"].ToString() + "</CompanyOrName>\r\n" +
                    "        <Attention>" + m_rsH.Rows[0]["Party3rdAttention"].ToString() + "</Attention>\r\n" +
                    "        <Address1>" + m_rsH.Rows[0]["Party3rdAddress1"].ToString() + "</Address1>\r\n" +
                    "        <Address2>" + m_rsH.Rows[0]["Party3rdAddress2"].ToString() + "</Address2>\r\n        <Address3 />\r\n" +
                            "        <CityOrTown>" + m_rsH.Rows[0]["Party3rdCity"].ToString() + "</CityOrTown>\r\n" +
                            "        <CountryTerritory>" + m_rsH.Rows[0]["Party3rdCountryCode"].ToString() + "</CountryTerritory>\r\n" +
                            "        <PostalCode>" + m_rsH.Rows[0]["Party3rdPCode"].ToString() + "</PostalCode>\r\n" +
                            "        <StateProvinceCounty>" + m_rsH.Rows[0]["Party3rdProv"].ToString() + "</StateProvinceCounty>\r\n" +
                            "        <ResidentialIndicator />\r\n        <Telephone>" + Program.FormatPhoneFMT10(m_rsH.Rows[0]["Party3rdPhone"].ToString()) + "</Telephone>\r\n" +
                            "        <FaxNumber />\r\n        <TaxIDNumber>" + m_rsH.Rows[0]["Party3rdTaxID"].ToString() + "</TaxIDNumber>\r\n" +
                            "        <UpsAccountNumber>" + m_rsH.Rows[0]["Party3rdUpsAcctNo"].ToString() + "</UpsAccountNumber>\r\n" +
                            "        <RecordOwner />\r\n      </ThirdParty>\r\n";
                }
                //Shipment Information
                sLine += "      <ShipmentInformation>\r\n        <VoidIndicator />\r\n" +
                "        <ServiceType>" + m_rsH.Rows[0]["ServiceType"].ToString() + "</ServiceType>\r\n" +
                "        <NumberOfPackages>" + iCount.ToString() + "</NumberOfPackages>\r\n" +
                "        <ShipmentActualWeight />\r\n" +
                "        <DescriptionOfGoods>" + m_rsH.Rows[0]["DescriptionOfGoods"].ToString() + "</DescriptionOfGoods>\r\n" +
                "        <GoodsNotInFreeCirculation />\r\n        <SpecialInstructionForShipment />\r\n" +
                "        <ShipperNumber>" + m_rsH.Rows[0]["ShipFromUPSAcctNo"].ToString() + "</ShipperNumber>\r\n" +
                "        <BillingOption>" + m_rsH.Rows[0]["BillingOption"].ToString() + "</BillingOption>\r\n" +
                "        <BillTransportationTo />\r\n        <BillDutyTaxTo>" + m_rsH.Rows[0]["BillDutyTaxTo"].ToString() + "</BillDutyTaxTo>\r\n" +
                "        <SplitDutyAndTax />\r\n        <SaturdayDelivery />\r\n        <SaturdayPickUp />\r\n" +
                "        <FoodItems />\r\n        <HundredWeightPricingApplied />\r\n        <USI />\r\n" +
                "        <SubProNumber />\r\n";
                //QVN Shipment Notification
                if ((m_rsH.Rows[0]["ShipToEmail"].ToString().IndexOf("@") > -1))
                {
                    // The QVN block is added only when the ship-to email contains @. It requests
                    // only the ship notice (Ship 1, Exception 0, Delivery 0) and addresses it to
                    // the bill-to name and ship-to attention.
                    sLine += "        <QVNOption>\r\n           <QVNRecipientAndNotificationTypes>\r\n" +
                    "              <CompanyOrName>" + m_rsH.Rows[0]["BillToName"].ToString() + "</CompanyOrName>\r\n" +
                            "              <ContactName>" + m_rsH.Rows[0]["ShipToAttention"].ToString() + "</ContactName>\r\n" +
                            "              <EMailAddress>" + Program.FormatEmail(m_rsH.Rows[0]["ShipToEmail"].ToString()) + "</EMailAddress>\r\n" +
                            "              <Ship>1</Ship>\r\n              <Exception>0</Exception>\r\n              <Delivery>0</Delivery>\r\n" +
                            "           </QVNRecipientAndNotificationTypes>\r\n           <ShipFromCompanyOrName>" + m_rsH.Rows[0]["ShipFromName"].ToString() + "</ShipFromCompanyOrName>\r\n" +
                            "           <FailedEMailAddress></FailedEMailAddress>\r\n           <SubjectLine>Shipment Information</SubjectLine>\r\n" +
                            "           <Memo>Thank You for your Order.</Memo>\r\n        </QVNOption>\r\n";
                }
                sLine += "      </ShipmentInformation>\r\n";
                if (bolrsPC)
                {
                    // International documentation uses fixed DDP terms and a freight charge of 0.
                    // The Goods elements come after its closing tag, one per customs line.
                    sLine += "        <InternationalDocumentation>\r\n" +
                    "             <InvoiceTermOfSale>DDP</InvoiceTermOfSale>\r\n" +
                    "             <InvoiceDeclarationStatement>DS</InvoiceDeclarationStatement>\r\n" +
                    "             <InvoiceAdditionalComments></InvoiceAdditionalComments>\r\n";
                    // Currency is taken from the header here; each Goods line below carries its
                    // own currency code from the goods row.
                    sLine += "             <InvoiceCurrencyCode>" + m_rsH.Rows[0]["Cur"].ToString() + "</InvoiceCurrencyCode>\r\n" +
                    "             <InvoiceDiscount></InvoiceDiscount>\r\n" +
                    "             <InvoiceChargesFreight>0</InvoiceChargesFreight>\r\n" +
                    "             <InvoiceChargesInsurance></InvoiceChargesInsurance>\r\n" +
                    "             <InvoiceChargesOther></InvoiceChargesOther>\r\n";
                    // A declared line total of 10 or less is sent as 10.00. For example, 4.50
                    // becomes 10.00, while 12.00 is sent as stored.
                    if (Program.ToDecimal(m_rsH.Rows[0]["InvoiceLineTotal"].ToString()) > 10)
                    {
                        sLine += "             <InvoiceLineTotal>" + m_rsH.Rows[0]["InvoiceLineTotal"].ToString() + "</InvoiceLineTotal>\r\n";
                    }
                    else
                    {
                        sLine += "             <InvoiceLineTotal>10.00</InvoiceLineTotal>\r\n";
                    }
                    sLine += "        </InternationalDocumentation>\r\n";
                    // One Goods element per row of dtblOrdRef, in query order, with part number,
                    // description, tariff code, origin, units and unit price.
                    for (i = 0; i < dtblOrdRef.Rows.Count; ++i)
                    {
                        sLine += "           <Goods>\r\n" +
                            "             <PartNumber>" + dtblOrdRef.Rows[i]["PartNumber"].ToString() + "</PartNumber>\r\n" +
                            "             <DescriptionOfGood>" + dtblOrdRef.Rows[i]["DescriptionOfGood"].ToString() + "</DescriptionOfGood>\r\n" +
                            "             <Inv-NAFTA-TariffCode>" + dtblOrdRef.Rows[i]["InvNAFTATariffCode"].ToString() + "</Inv-NAFTA-TariffCode>\r\n" +
                            "             <Inv-NAFTA-CO-CountryTerritoryOfOrigin>" + dtblOrdRef.Rows[i]["InvNAFTACOCountryTerritoryOfOrigin"].ToString() + "</Inv-NAFTA-CO-CountryTerritoryOfOrigin>\r\n" +
                            "             <InvoiceUnits>" + dtblOrdRef.Rows[i]["InvoiceUnits"].ToString() + "</InvoiceUnits>\r\n" +
                            "             <InvoiceUnitOfMeasure>" + dtblOrdRef.Rows[i]["InvoiceUnitOfMeasure"].ToString() + "</InvoiceUnitOfMeasure>\r\n" +
                            "             <Invoice-SED-UnitPrice>" + dtblOrdRef.Rows[i]["InvoiceSEDUnitPricePerUnit"].ToString() + "</Invoice-SED-UnitPrice>\r\n" +
                            "             <InvoiceCurrencyCode>" + dtblOrdRef.Rows[i]["InvoiceCurrencyCode"].ToString() + "</InvoiceCurrencyCode>\r\n" +
                            "           </Goods>\r\n";
                    }
                }
                //-----------PACKAGE RECORD FIELDS------------------------
                for (i = 0; i < dtblItems.Rows.Count; ++i)
                {
                    // One Package element per unit of quantity, each repeating the row's weight,
                    // size and references; a row with Qty 3 gives three identical packages. The
                    // tracking loop later walks the same rows in the same order, so the two must
                    // stay in step.
                    iQty = Program.ToInt(dtblItems.Rows[i]["Qty"].ToString());
                    for (iCP = 0; iCP < iQty; ++iCP)
                    {
                        sLine += "      <Package>\r\n        <PackageType>CP</PackageType>\r\n" +
                                "        <Weight>" + dtblItems.Rows[i]["Weight"] + "</Weight>\r\n" +
                                "        <TrackingNumber />\r\n" +
                                "        <LargePackageIndicator>" + dtblItems.Rows[i]["LargePackageIndicator"] + "</LargePackageIndicator>\r\n" +
                                "        <Reference1>" + dtblItems.Rows[i]["Reference1"].ToString().Trim() + "</Reference1>\r\n" +
                                "        <Reference2>" + dtblItems.Rows[i]["Reference2"].ToString().Trim() + "</Reference2>\r\n" +
                                "        <Reference3>" + dtblItems.Rows[i]["Reference3"].ToString().Trim() + "</Reference3>\r\n" +
                                "        <Reference4>" + dtblItems.Rows[i]["Reference4"].ToString().Trim() + "</Reference4>\r\n" +
                                "        <Reference5>" + dtblItems.Rows[i]["Reference5"].ToString().Trim() + "</Reference5>\r\n" +
                                "        <AdditionalHandlingOption>" + dtblItems.Rows[i]["AdditionalHandlingOption"] + "</AdditionalHandlingOption>\r\n" +
                                "        <ShipperReleaseOption />\r\n        <DangerousGoodsOption>N</DangerousGoodsOption>\r\n" +
                                "        <Length>" + dtblItems.Rows[i]["Length"] + "</Length>\r\n" +
                                "        <Width>" + dtblItems.Rows[i]["Width"] + "</Width>\r\n" +
                                "        <Height>" + dtblItems.Rows[i]["Height"] + "</Height>\r\n" +
                                "        <MerchandiseDescription />\r\n      </Package>\r\n";
                    }
                }
                sLine += "    </OpenShipment>\r\n  </OpenShipments>\r\n";
                //-----------end of PACKAGE RECORD FIELDS------------------------
                sLine_ = sLine;
                //Check to make sure that your order doesn't already have tracking number(s) attached to it
                sqlGetTrackingNo.Parameters["@OrderID"].Value = iOrderID;
                sqlGetTrackingNo.Parameters["@BusID"].Value = iBusID;
                adapter = new SqlDataAdapter(sqlGetTrackingNo);
                adapter.Fill(rsTrk);
                // Only an order with no tracking rows is written and processed. Otherwise the else
                // branch logs and reports the first existing number.
                if (rsTrk.Rows.Count == 0)
                {
                    // For a missing return file, GetLastWriteTime returns a fixed early date
                    // instead of throwing; this value is replaced after the write anyway.
                    if (File.Exists(m_UPSrtnPath))
                        dMaxDate = File.GetLastWriteTime(m_UPSrtnPath);
                    else
                        dMaxDate = DateTime.Today;
                    // Creates or overwrites the export file. The next export waits at its start
                    // while this file still exists.
                    twFile = new StreamWriter(sFileName);
                    twFile.AutoFlush = true;//AUTOFLUSH
                    twFile.Write(sLine_);
                    twFile.Close();
                    twFile = null;

                    // Log entry per export: business-order key, time, ship-to name and address,
                    // and the ship-from and third-party IDs sent.
                    swLog.Write("\r\n\r\nOrder " + iBusID.ToString() + "-" + iOrderID.ToString() + " UPS WorldShip " + DateTime.Now.ToString());
                    swLog.Write("\r\n" + m_rsH.Rows[0]["ShipToName"].ToString());
                    swLog.Write("\r\n" + m_rsH.Rows[0]["ShipToAddress1"].ToString());
                    swLog.Write("\r\n" + m_rsH.Rows[0]["ShipToCity"].ToString() + " " + m_rsH.Rows[0]["ShipToProv"].ToString() + " " + m_rsH.Rows[0]["ShipToPostalCode"].ToString() + " " + m_rsH.Rows[0]["ShipToCountry"].ToString());
                    swLog.Write("\r\nShipFromCustID " + m_rsH.Rows[0]["ShipFromCustID"].ToString() + "   Party3rdUpsAcctNo " + m_rsH.Rows[0]["Party3rdUpsAcctNo"].ToString());

                    // Test pause; it happens before dMaxDate is re-read, so the operator can
                    // inspect the written file first.
                    if (chkTest.Checked)
                        MessageBox.Show("Test Wait. This is for testing purposes only.", "Hey");
                    //Wait until the tracking no is written to the text file
                    dMaxDate = File.GetLastWriteTime(m_UPSrtnPath);
                    i = 0;
                    while (dMaxDate < dWaitDate)
                    {
                        i++;
                        dMaxDate = File.GetLastWriteTime(m_UPSrtnPath);

                        if (i > 64)
                        {
                            sResult = "||";
                            break;
                        }
                        System.Threading.Thread.Sleep(250);
                    }

                    //Standard Procedure to Read back from Worldship
                    if (File.Exists(m_UPSrtnPath))
                    {
                        // A return file strictly newer than the call start is parsed by
                        // GetUPSStatus into Status|ShipFrom|ThirdParty|Service|ID|Name|PostalCode.
                        // An equal write time counts as no answer, and the earlier sResult is
                        // split instead.
                        if (dMaxDate > dWaitDate)
                        {
                            sResult = GetUPSStatus(m_UPSrtnPath);
                            strA = sResult.Split('|');
                            // Shows fields 1 to 4: ship-from customer ID, third-party account,
                            // service type and the ID from Reference5.
                            txtMsgBox.Text += "Status      ShpFrm 3rdPrty Type\r\n" + strA[1] + "-" + strA[2] + "-" + strA[3] + "-" + strA[4];
                            txtMsgBox.Refresh();
                        }
                        else
                        {
                            strA = sResult.Split('|');
                        }
                    }
                    else
                    {
                        strA = sResult.Split('|');
                    }
                    // Field 4, the ID from the returned Reference5, is kept for the log line below
                    // only when at least five fields came back.
                    if (!(strA.GetUpperBound(0) < 4))
                        sLine_ = strA[4].Trim();
                    // Only a Processed status stores tracking. Any other status, including a void
                    // status or the timeout marker, goes to the confirm-anyway branch.
                    if (strA[0] == "Processed")
                    {
                        swLog.Write("\r\nProcessed");
                        swLog.Write("\r\nReturned OrderID-" + sLine_ + " " +
                            strA[5].Replace("&", "&amp;").Replace("'", "&apos;").Replace("\"", "&quot;") + " PostalCode-" + strA[6]);
                        swLog.Write("\r\nShipFromCustID " + strA[1] + "   Party3rdUpsAcctNo " + strA[2]);

                        // The warning fires only when both the returned third-party account and
                        // the returned ship-from customer ID differ from the order. One matching
                        // field is enough to pass.
                        if (strA[2] != m_rsH.Rows[0]["Party3rdUpsAcctNo"].ToString() && strA[1] != m_rsH.Rows[0]["ShipFromCustID"].ToString())
                            MessageBox.Show("The Program failed to do the correct '3rd Party Billing' for Order " + iOrderID + ". The account you want to '3rd Party Bill' to is " + m_rsH.Rows[0]["Party3rdUpsAcctNo"].ToString() + ".", "Warning - UPS WorldShip Processing Error...");
                        else
                            txtMsgBox.Refresh();

                        // Before comparing with ShipToName, the returned name has &, ' and "
                        // turned into XML entities; the returned postal code must match exactly.
                        // Either mismatch only warns, and the tracking numbers are still stored.
                        if (strA[5].Replace("&", "&amp;").Replace("'", "&apos;").Replace("\"", "&quot;") != m_rsH.Rows[0]["ShipToName"].ToString() || strA[6].ToString() != m_rsH.Rows[0]["ShipToPostalCode"].ToString())
                            MessageBox.Show("The Program failed to do the correct 'ShipTo Name and Postal Code' for Order " + iOrderID + ". The ShipTo Name and PostalCode you want  is " + m_rsH.Rows[0]["ShipToName"].ToString() + "-" + m_rsH.Rows[0]["ShipToPostalCode"].ToString(), "Warning - UPS WorldShip Processing Error...");
                        else
                            txtMsgBox.Refresh();


                        // GetUPSTrackingNo reads the same return file. Its string starts with a
                        // pipe and holds one |number~published~surcharge group per package, so
                        // part 0 of the split is empty. Example: |T1~10.00~0.00|T2~10.00~1.50
                        // splits into three parts, and the packages map to parts 1 and 2.
                        sResult = GetUPSTrackingNo(m_UPSrtnPath);

                        txtMsgBox.Text += sResult + "\r\n";
                        txtMsgBox.Refresh();
                        string[] strTrackingInfo;
                        strTrackingInfo = sResult.Split('|');
                        // Requires at least one tracking group. The pre-incremented iCP pairs the
                        // n-th package unit, counted row by row in Qty units, with group n, so
                        // there must be a group for every unit.
                        if (strTrackingInfo.GetUpperBound(0) > 0)
                        {
                            // Header of the tracking table written to the log; one line per stored
                            // number follows.
                            swLog.Write("\r\nTracking No        Product");
                            iCP = 0;
                            for (i = 0; i < dtblItems.Rows.Count; ++i)
                            {
                                iQty = Program.ToInt(dtblItems.Rows[i]["Qty"].ToString());
                                for (j = 0; j < iQty; ++j)
                                {
                                    string[] strChargeInfo;
                                    strChargeInfo = strTrackingInfo[++iCP].Split('~');
                                    // OrdItemsID must be a Guid in the package table. ShipVia 1 is
                                    // stored for UPS. Service, ship-from and third party come from
                                    // the returned status fields, not from the order header.
                                    cmdStoredProcedure.Parameters["@OrdItemsID"].Value = (Guid)dtblItems.Rows[i]["OrdItemsID"];
                                    cmdStoredProcedure.Parameters["@ShipVia"].Value = 1;  // UPS
                                    cmdStoredProcedure.Parameters["@ServiceType"].Value = strA[3];
                                    cmdStoredProcedure.Parameters["@ShipFrom"].Value = strA[1];
                                    cmdStoredProcedure.Parameters["@ThirdParty"].Value = strA[2];
                                    cmdStoredProcedure.Parameters["@TrackingNo"].Value = strChargeInfo[0];
                                    // The published rate and area surcharge are passed as the
                                    // returned text and converted to the decimal parameter type
                                    // when the command executes.
                                    cmdStoredProcedure.Parameters["@PublishRate"].Value = strChargeInfo[1];
                                    cmdStoredProcedure.Parameters["@AreaSurChg"].Value = strChargeInfo[2];
                                    cmdStoredProcedure.Parameters["@CreateDate"].Value = DateTime.Now;
                                    cmdStoredProcedure.Parameters["@LastModDate"].Value = DateTime.Now;
                                    cmdStoredProcedure.Parameters["@LastModBy"].Value = Program.m_EmpID;
                                    cmdStoredProcedure.Parameters["@rtnID"].Value = 0;
                                    // Each insert is tried on its own, so one failed row is
                                    // reported and the remaining units are still attempted. A
                                    // duplicate-key error is recognized by its message text and
                                    // reported as a number already linked to this order.
                                    try
                                    {
                                        cmdStoredProcedure.ExecuteNonQuery();
                                        // Logged only after a successful insert: the tracking
                                        // number and the package's Reference4.
                                        swLog.Write("\r\n" + strChargeInfo[0] + " " + dtblItems.Rows[i]["Reference4"].ToString().Trim());
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex.Message.Contains("Cannot insert duplicate key row")) {
                                            MessageBox.Show("Tracking number '" + strChargeInfo[0]+"' was already linked to OrderID " + iOrderID + ".", "Tracking Insert Error");
                                        }
                                        else
                                            MessageBox.Show(ex.Message, "Tracking Insert Error");
                                    }
                                }
                            }
                        }
                        
                        // The export stamp is set even if some inserts failed. A result of 0 from
                        // UpdateOrdersExpTimeStamp means nothing was updated or the call failed.
                        iRtnStat = UpdateOrdersExpTimeStamp(iOrderID, iBusID, System.DateTime.Now);
                        if (iRtnStat == 0)
                        {
                            Cursor = System.Windows.Forms.Cursors.Default;
                            MessageBox.Show("Updating the 'Export Time Stamp' failed for order #" + iOrderID.ToString() + ".", "UpdateOrdersExpTimeStamp");
                        }
                        else
                            swLog.Write("\r\ndtmExported " + DateTime.Now);
                    }
                    else
                    {
                        // Not processed (timeout, another status, or no readable file): the order
                        // stays unstamped unless the operator confirms. Confirming stamps it
                        // without storing any tracking rows.
                        swLog.Write("\r\nOrder The order " + iBusID.ToString() + "-" + iOrderID.ToString() + " did not process successfully by WorldShip.");
                        drDialogResult = MessageBox.Show("The order '" + iOrderID.ToString() + "' did not process successfully by WorldShip. The order is NOT marked for completion. If you want to complete it then click 'OK'.", "Warning...", System.Windows.Forms.MessageBoxButtons.OKCancel);
                        if (drDialogResult == DialogResult.OK)
                        {
                            iRtnStat = UpdateOrdersExpTimeStamp(iOrderID, iBusID, System.DateTime.Now);
                            if (iRtnStat == 0)
                            {
                                Cursor = System.Windows.Forms.Cursors.Default;
                                MessageBox.Show("Updating the 'Export Time Stamp' failed for order #" + iOrderID.ToString() + ".");
                            }
                            else
                                swLog.Write("\r\ndtmExported " + DateTime.Now);
                        }

                    }
                    // Closes the InsTracking connection and clears the per-order tables, so the
                    // next scan starts with empty data.
                    cmdStoredProcedure.Connection.Close();
                    m_rsH = new System.Data.DataTable();//Client Record Set
                    m_rsOrds = new System.Data.DataTable();//Client Record Set
                    dtblItems = null;
                }
                else
                {
                    // Existing tracking blocks the export: no file is written and nothing is
                    // stamped, but the method still returns 1 as its first element.
                    swLog.Write("\r\nOrder " + iBusID.ToString() + "-" + iOrderID.ToString() + " already has " + rsTrk.Rows.Count.ToString() + " tracking number(s) (" + rsTrk.Rows[0]["TrackingNo"] + ") attached to it and this order cannot be processed");
                    MessageBox.Show("Order " + iOrderID.ToString() + " already has " + rsTrk.Rows.Count.ToString() + " tracking number(s) (" + rsTrk.Rows[0]["TrackingNo"] + ") attached to it and this order cannot be processed", "ExpToUPSWorldShip 613");
                }

                // Normal finish, also reached after the blocked branch: {1, 0, CustomBox result}.
                int[] ret1 = { 1, inv_Count, iBoxStat };
                Cursor = Cursors.Default;
                return ret1;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                // Any exception, including a missing column or an index past the end of the status
                // or tracking arrays, lands here. The stack trace is shown and all-zero results
                // are returned.
                MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace, "Error Occured in ExpToUPSWorldShip Method Ln590...");
                m_rsH = new System.Data.DataTable();
                m_rsOrds = new System.Data.DataTable();
                int[] ret = new int[3];
                return ret;
            }
        }//End of ExpToUPSWorldShip()

            #endregion

        #region ExpToUPS() function
        /// <summary>
        /// ExpToUPS() export shipping information in file to be imported in UPS Worldship
        /// </summary>
        /// <param name="sFileName">File to export information to</param>
        /// <param name="iOrderID">ID of order to export</param>
        /// <param name="iBusID">Business id for order to export</param>
        /// <param name="bByID">if False then run this program for all orders</param>
        /// <returns></returns>
        internal int[] ExpToUPS(string sFileName, int iOrderID, int iBusID, bool bByID)
        {
            StreamWriter twFile;
            DataTable rsTrk = new DataTable();
            SqlCommand cmd;
            SqlCommand cmdStoredProcedure;
            SqlDataAdapter adapter;
            SqlCommand sqlGetTrackingNo;
            DataTable dtblOrders;
            DataTable dtblOrdRef;
            DialogResult drDialogResult = DialogResult.None;
            int iOrderCount = 0;
            // Starts as the CustomBox result and grows by one per P line; returned as the third
            // element.
            int iHdrCount = 0;
            int iCount = 0;
            int inv_Count = 0;
            int iOrders = 0;
            int i = 0;
            int j = 0;
            int iQty = 0;
            int iCP = 0;
            int iRtnStat;
            string sLine = "";
            string sLine_ = "";
            // Declared invoice total; it decides whether customs values are scaled to 200 below.
            decimal iTotal = 0;
            decimal dPrice = 0;
            decimal dInv1PriceTotal = 0;
            string sResult = "";
            string sRefrigerantReclaimationBarcode = "";
            string sOSS250 = "";
            DateTime dMaxDate = DateTime.Now;
            DateTime dWaitDate = DateTime.Now;
            String[] strResult;
            try
            {
                cmd = new SqlCommand();
                adapter = new SqlDataAdapter();
                cmdStoredProcedure = new SqlCommand();
                sqlGetTrackingNo = new SqlCommand();
                dtblOrders = new DataTable();
                dtblOrdRef = new DataTable();
                // Same redirect as the XML export: for the two specific user names on that
                // machine, the file goes to a local per-order file.
                if ((Program.CurrentUser == "devuser1" || Program.CurrentUser == "devuser2") && Program.CurrentComputer == "devhost.example")
                {
                    sFileName = @"C:\Deliveries\ORDER" + iOrderID.ToString() + ".TXT";
                }
                // The status area starts empty for this order.
                txtMsgBox.Text = "";
                txtMsgBox.Refresh();
                if (Program.CurrentUser != "devuser1" && Program.CurrentUser != "devuser2")
                {
                    // Same leftover-file wait as the XML export: ten 500 ms checks, then OK
                    // re-runs the whole method and Cancel returns {1, 0, 0}.
                    while (File.Exists(sFileName))
                    {
                        j++;
                        if (j == 10)
                        {
                            sResult = "The file named '" + sFileName.ToString();
                            sResult += "' has not been processed yet.\r\n";
                            sResult += "Please make sure that UPS 'OrderPro.exe' is running and started or delete the file.";
                            sResult += "\r\nDo you want to continue (select OK or Cancel)";
                            Cursor = Cursors.Default;
                            drDialogResult = MessageBox.Show(sResult, "Warning...", System.Windows.Forms.MessageBoxButtons.OKCancel);

                            if (drDialogResult == DialogResult.OK)
                            {
                                return ExpToUPS(sFileName, iOrderID, iBusID, bByID);
                            }
                            else
                            {
                                int[] ret = { 1, iOrderCount, iHdrCount };
                                return ret;
                            }
                        }
                        System.Threading.Thread.Sleep(500);
                    }
                }
                //----
                VelroVo.Classes.DBAccess db = new VelroVo.Classes.DBAccess(m_Key);
                // The header query is filtered by site as well as by order and business.
                cmd.Connection = db.GetConnection();
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "GetOrdersHByID";
                cmd.Parameters.Add("@ord_num", System.Data.SqlDbType.Int).Value = iOrderID;
                cmd.Parameters["@ord_num"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = iBusID;
                cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@site_id", System.Data.SqlDbType.Int).Value = Program.SiteID;
                cmd.Parameters["@site_id"].Direction = System.Data.ParameterDirection.Input;
                adapter = new SqlDataAdapter(cmd);
                m_rsH = new DataTable();
                adapter.Fill(m_rsH);
                //Order Headers Record Set
                cmd.Connection.Close();
                // No header row: a message is shown and {1, 0, 0} is returned without writing
                // anything.
                if (m_rsH.Rows.Count == 0)
                {
                    Cursor = Cursors.Default;
                    sResult = "Sorry but there is no record to process.";
                    MessageBox.Show(sResult, "No Orders Found In Database...");

                    int[] ret = { 1, iOrderCount, iHdrCount };
                    return ret;
                }
                //----
                cmd = new SqlCommand("GetOrdersIByIDConnect", db.GetConnection());
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@ord_num", System.Data.SqlDbType.Int).Value = iOrderID;
                cmd.Parameters["@ord_num"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@bus_id", System.Data.SqlDbType.Int).Value = iBusID;
                cmd.Parameters["@bus_id"].Direction = System.Data.ParameterDirection.Input;
                adapter = new SqlDataAdapter(cmd);
                adapter.Fill(dtblOrdRef);
                cmd.Connection.Close();
                cmd = new SqlCommand("GetOrdersPByID", db.GetConnection());
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@ord_num", System.Data.SqlDbType.Int).Value = iOrderID;
                cmd.Parameters["@ord_num"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = iBusID;
                cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                adapter = new SqlDataAdapter(cmd);
                adapter.Fill(dtblOrders);
                cmd.Connection.Close();
                // Same prepared insert as the XML export; each package unit reuses it with new
                // values.
                cmdStoredProcedure = new SqlCommand("InsTracking", db.GetConnection());
                cmdStoredProcedure.CommandTimeout = db.CommandTimeout;
                cmdStoredProcedure.CommandType = System.Data.CommandType.StoredProcedure;
                cmdStoredProcedure.Parameters.Add("@OrdItemsID", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@TrackingNo", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ShipVia", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ServiceType", System.Data.SqlDbType.VarChar, 20).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ShipFrom", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ThirdParty", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@PublishRate", System.Data.SqlDbType.Decimal).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters["@PublishRate"].Precision = 18;
                cmdStoredProcedure.Parameters["@PublishRate"].Scale = 4;
                cmdStoredProcedure.Parameters.Add("@AreaSurChg", System.Data.SqlDbType.Decimal).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters["@AreaSurChg"].Precision = 18;
                cmdStoredProcedure.Parameters["@AreaSurChg"].Scale = 4;
                cmdStoredProcedure.Parameters.Add("@CreateDate", System.Data.SqlDbType.DateTime).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@LastModDate", System.Data.SqlDbType.DateTime).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@LastModBy", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@rtnID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                cmdStoredProcedure.Prepare();
                //This is Code to get Tracking Numbers Assigned to Orders
                sqlGetTrackingNo = new SqlCommand("GetTrackingNoByOrderID", db.GetConnection());
                sqlGetTrackingNo.CommandTimeout = db.CommandTimeout;
                sqlGetTrackingNo.CommandType = System.Data.CommandType.StoredProcedure;
                sqlGetTrackingNo.Parameters.Add("@OrderID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                sqlGetTrackingNo.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                sqlGetTrackingNo.Prepare();
                // Declared total used by the valuation rule below. Totals of 200 or less keep the
                // stored values.
                iTotal = Program.ToDecimal(m_rsH.Rows[0]["InvoiceLineTotal"]);
                IWin32Window winOwner;
                winOwner = this;
                Cursor = Cursors.Default;
                // Same CustomBox step as the XML export. Its result seeds iHdrCount, and a result
                // below 1 returns all zeros without a message here.
                iHdrCount = Program.CustomBox(m_rsH.Rows[0]["ShipToName"].ToString(), iOrderID, Program.ToInt(m_rsH.Rows[0]["OrderID"].ToString()), ref dtblOrders, ref winOwner);
                if (iHdrCount < 1)
                {
                    return new int[3];
                }
                Cursor = Cursors.WaitCursor;
                // Total units across package rows; written as the package count of the header.
                foreach (DataRow row in dtblOrders.Rows)
                {
                    iCount = iCount + (int)row["Qty"];
                }
                //-----------INVOICE HEADER RECORD FIELDS------------------------
                sLine = "H,";
                sLine += "4,";
                sLine += "\"" + m_rsH.Rows[0]["OrderID"].ToString() + "\",";//orderid
                sLine += ",";//customerid
                // In the company name, commas become semicolons and double quotes become single
                // quotes, so the quoted field keeps its shape. An empty value is written as a bare
                // empty field.
                if (m_rsH.Rows[0]["ShipToName"].ToString().Length > 0)
                    sLine += "\"" + m_rsH.Rows[0]["ShipToName"].ToString().Replace(",", ";").Replace("\"", "'") + "\",";//company
                else
                    sLine += ",";
                sLine += "\"" + m_rsH.Rows[0]["ShipToAttention"].ToString() + "\",";//attention
                // The phone is quoted but not cleaned, unlike the name and address fields around
                // it.
                sLine += "\"" + m_rsH.Rows[0]["ShipToPhone"].ToString() + "\",";//phone
                // Address lines and city get the same double-to-single quote replacement; empty
                // ones are written without quotes.
                if (m_rsH.Rows[0]["ShipToAddress1"].ToString().Length > 0)
                    sLine += "\"" + m_rsH.Rows[0]["ShipToAddress1"].ToString().Replace('"', '\'') + "\",";//address1
                else
                    sLine += ",";
                if (m_rsH.Rows[0]["ShipToAddress2"].ToString().Length > 0)
                    sLine += "\"" + m_rsH.Rows[0]["ShipToAddress2"].ToString().Replace('"', '\'') + "\",";//address2
                else
                    sLine += ",";
                sLine += ",";//address3
                // The country and state codes are written unquoted.
                sLine += m_rsH.Rows[0]["ShipToCountry"].ToString() + ",";//country
                if (m_rsH.Rows[0]["ShipToCity"].ToString().Length > 0)
                    sLine += "\"" + m_rsH.Rows[0]["ShipToCity"].ToString().Replace('"', '\'') + "\",";//city
                else
                    sLine += ",";
                sLine += "\"" + m_rsH.Rows[0]["ShipToPostalCode"].ToString() + "\",";//postalcode
                sLine += m_rsH.Rows[0]["ShipToProv"].ToString() + ",";//state
                // The service code is zero-padded to two digits; for example, 3 becomes 03.
                sLine += string.Format("{0:00}", Program.ToInt(m_rsH.Rows[0]["ServiceType"].ToString())) + ",";//service
                sLine += "P,";//pkgtype
                sLine += iCount.ToString() + ",";//numofpkgs
                // Weights and dimensions of the first package row are written with no decimals, so
                // 12.6 becomes 13. The header describes that first package.
                sLine += string.Format("{0:0}", Program.ToDouble(dtblOrders.Rows[0]["Weight"].ToString())) + ",";//wei
                sLine += string.Format("{0:0}", Program.ToDouble(dtblOrders.Rows[0]["BillableWt"].ToString())) + ",";//wei
                sLine += string.Format("{0:0}", dtblOrders.Rows[0]["Length"]) + ",";//length
                sLine += string.Format("{0:0}", dtblOrders.Rows[0]["Width"]) + ",";//width
                sLine += string.Format("{0:0}", dtblOrders.Rows[0]["Height"]) + ",";//height
                // Ship method rule: delivery mode 2 or 4 sends PRE when the ship-from and ship-to
                // countries match and SDT when they differ; mode 3 and any other mode send PRE.
                // The country-ID-1 branch and the other branch apply the same rule.
                if (m_rsH.Rows[0]["ShipToCountryID"].ToString() == "1")
                {
                    if (Program.ToInt(m_rsH.Rows[0]["DelMode"].ToString()) == 2)
                    {
                        if (m_rsH.Rows[0]["ShipFromCountryCode"].ToString() == m_rsH.Rows[0]["ShipToCountry"].ToString())
                            sLine += "PRE,";
                        else
                            sLine += "SDT,";
                    }
                    else if (Program.ToInt(m_rsH.Rows[0]["DelMode"].ToString()) == 3)//ups ground
                        sLine += "PRE,";//shipmethod
                    else if (Program.ToInt(m_rsH.Rows[0]["DelMode"].ToString()) == 4)//ups worldship
                    {
                        if (m_rsH.Rows[0]["ShipFromCountryCode"].ToString() == m_rsH.Rows[0]["ShipToCountry"].ToString())
                            sLine += "PRE,";//shipmethod
                        else
                            sLine += "SDT,";//shipmethod
                    }
                    else
                        sLine += "PRE,";//shipmethod
                }
                else {
                    if (Program.ToInt(m_rsH.Rows[0]["DelMode"].ToString()) == 2)
                    {
                        if (m_rsH.Rows[0]["ShipFromCountryCode"].ToString() == m_rsH.Rows[0]["ShipToCountry"].ToString())
                            sLine += "PRE,";
                        else
                            sLine += "SDT,";
                    }
                    else if (Program.ToInt(m_rsH.Rows[0]["DelMode"].ToString()) == 3)//ups ground
                        sLine += "PRE,";//shipmethod
                    else if (Program.ToInt(m_rsH.Rows[0]["DelMode"].ToString()) == 4)//ups worldship
                    {
                        if (m_rsH.Rows[0]["ShipFromCountryCode"].ToString() == m_rsH.Rows[0]["ShipToCountry"].ToString())
                            sLine += "PRE,";//shipmethod
                        else
                            sLine += "SDT,";//shipmethod
                    }
                    else
                        sLine += "PRE,";//shipmethod
                }
                //--------------------- Bill Shipping Charges To -------------------
                if ((m_rsH.Rows[0]["Party3rdCustID"].ToString().Length) > 0)
                    sLine += m_rsH.Rows[0]["Party3rdCustID"].ToString() + ",";//crcode
                else
                    sLine += m_rsH.Rows[0]["ShipFromAcctNo"].ToString() + ",";//crcode
                // The billing account is the third-party customer ID if present, else the
                // ship-from account. The account and the ship-from name are written twice in a
                // row.
                sLine += "\"" + m_rsH.Rows[0]["ShipFromName"].ToString() + "\",";//crcompany
                if ((m_rsH.Rows[0]["Party3rdCustID"].ToString().Length) > 0)
                    sLine += m_rsH.Rows[0]["Party3rdCustID"].ToString() + ",";
                else
                    sLine += m_rsH.Rows[0]["ShipFromAcctNo"].ToString() + ",";
                sLine += "\"" + m_rsH.Rows[0]["ShipFromName"].ToString() + "\",";//crcompany
                // Ship-from contact fields follow: phone, address lines, country, postal code,
                // city and state.
                sLine += m_rsH.Rows[0]["ShipFromPhone"].ToString() + ",";//crphone
                sLine += "\"" + m_rsH.Rows[0]["ShipFromAddress1"].ToString() + "\",";//cradd1
                sLine += "\"" + m_rsH.Rows[0]["ShipFromAddress2"].ToString() + "\",";//cradd2
                sLine += ",";//cradd3
                sLine += m_rsH.Rows[0]["ShipFromCountryCode"].ToString() + ",";//cracountry
                sLine += m_rsH.Rows[0]["ShipFromPCode"].ToString() + ",";//crapostalcode
                sLine += "\"" + m_rsH.Rows[0]["ShipFromCity"].ToString() + "\",";//cracity
                sLine += "\"" + m_rsH.Rows[0]["ShipFromProv"].ToString() + "\",";//crasate
                // Eight empty positions in the layout.
                sLine += ",";
                sLine += ",";
                sLine += ",";
                sLine += ",";
                sLine += ",";
                sLine += ",";
                sLine += ",";
                sLine += ",";
                //---------------------
                if (string.IsNullOrEmpty(m_rsH.Rows[0]["PONumber"].ToString()))
                    sLine += "Verbal,";
                else
                {
                    // An empty PO number is written as Verbal. A database null also reads as
                    // empty, so it lands in the same case.
                    if (m_rsH.Rows[0]["PONumber"].ToString().Equals(""))
                        sLine += "Verbal,";
                    else
                        sLine += "\"" + m_rsH.Rows[0]["PONumber"].ToString() + "\",";//po
                }
                // Empty position in the layout.
                sLine += ",";//packinc
                
                // Broker code of the ship-from party.
                sLine += "\"" + m_rsH.Rows[0]["ShipFromBrokerCode"].ToString() + "\",";//brokercode
                // The contact name is cut to its first 10 characters; the full bill-to name
                // follows in the company field.
                if (m_rsH.Rows[0]["BillToName"].ToString().Length > 10)
                    sLine += "\"" + m_rsH.Rows[0]["BillToName"].ToString().Substring(0, 10) + "\",";//contactname
                else
                    sLine += "\"" + m_rsH.Rows[0]["BillToName"].ToString() + "\",";//contactname
                sLine += "\"" + m_rsH.Rows[0]["BillToName"].ToString() + "\",";//company
                // The consignee name comes from the ship-to attention, while the address fields
                // that follow come from the bill-to party.
                sLine += "\"" + m_rsH.Rows[0]["ShipToAttention"].ToString() + "\",";//consigneename
                sLine += ",";//consigneeph
                sLine += "\"" + m_rsH.Rows[0]["BillToAddress1"].ToString() + "\",";//address1
                sLine += "\"" + m_rsH.Rows[0]["BillToAddress2"].ToString() + "\",";//address2
                sLine += ",";//Address3
                sLine += "\"" + m_rsH.Rows[0]["BillToCountry"].ToString() + "\",";//ConsigneeCountryCode
                sLine += "\"" + m_rsH.Rows[0]["BillToCity"].ToString() + "\",";//City
                sLine += m_rsH.Rows[0]["BillToPostalCode"].ToString() + ",";//Postalcode
                sLine += m_rsH.Rows[0]["BillToProv"].ToString() + ",";//Provstate
                sLine += "\"" + dtblOrdRef.Rows[0]["DescriptionOfGood2"].ToString() + "\",";//PartNumbers
                sLine += ",";
                
                // Currency must be exactly three characters. Anything else, including empty, is
                // sent as USD.
                if (string.IsNullOrEmpty(dtblOrdRef.Rows[0]["InvoiceCurrencyCode"].ToString()) == false && dtblOrdRef.Rows[0]["InvoiceCurrencyCode"].ToString().Length == 3)
                    sLine += dtblOrdRef.Rows[0]["InvoiceCurrencyCode"].ToString() + ",";
                else
                    sLine += "USD,";//InvoiceCurrencyCode
                sLine += ",,";
                // Count of goods lines, including the one carried by this header.
                sLine += dtblOrdRef.Rows.Count.ToString() + ",";
                sLine += dtblOrdRef.Rows[0]["PartNumber"].ToString() + ",";
                sLine += string.Format("{0:0}", dtblOrdRef.Rows[0]["InvoiceUnits"]) + ",";
                sLine += dtblOrdRef.Rows[0]["InvoiceUnitOfMeasure"].ToString() + ",";
                if (dtblOrdRef.Rows[0]["DescriptionOfGood2"].ToString().Length > 0)
                    sLine += "\"" + dtblOrdRef.Rows[0]["DescriptionOfGood2"].ToString().Replace('"', '\'') + "\",";
                else
                    sLine += ",";
                
                sLine += ",,";
                sLine += dtblOrdRef.Rows[0]["HarmCode"].ToString() + ",";
                sLine += dtblOrdRef.Rows[0]["CountryTerritoryOrigin2"].ToString() + ",";
                // dPrice only feeds the Saturday-delivery flag below: CustomsValue when the
                // declared total is 0, otherwise the first line's SED unit price.
                if (Program.ToDecimal(m_rsH.Rows[0]["InvoiceLineTotal"]) == 0)
                    dPrice = Program.ToDecimal(dtblOrdRef.Rows[0]["CustomsValue"]);
                else
                    dPrice = Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceSEDUnitPrice"]);
                // Valuation rule: if the ship-to and bill-to countries match, or the delivery mode
                // is 3, or the declared total is at most 200, stored values are used. Otherwise
                // each line's value is multiplied by 200 divided by the declared total.
                if ((m_rsH.Rows[0]["ShipToCountryID"].ToString() == m_rsH.Rows[0]["BillToCountryID"].ToString()) || (Program.ToInt(m_rsH.Rows[0]["DelMode"].ToString()) == 3) || (iTotal <= 200))
                {
                    //---------------Process Normally
                    if (Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceSEDUnitPrice"]) == 0)
                    {
                        sOSS250 = string.Format("{0:0.00}", Program.ToDecimal(dtblOrdRef.Rows[0]["CustomsValue"].ToString()));
                        dInv1PriceTotal = Program.ToDecimal(dtblOrdRef.Rows[0]["CustomsValue"]) * Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceUnits"]);
                        sRefrigerantReclaimationBarcode = string.Format("{0:0.00}", dInv1PriceTotal);
                    }
                    else {
                        // With an SED price, that price is the line total and the unit value is
                        // the price divided by units; for example, 60 over 3 units gives 20.00 and
                        // 60.00. Empty units keep the full price as the unit value, and zero units
                        // give 0.00.
                        if (dtblOrdRef.Rows[0]["InvoiceUnits"].ToString().Length == 0)
                            sOSS250 = string.Format("{0:0.00}", Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceSEDUnitPrice"]));
                        else {
                            if (Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceUnits"]) != 0)
                                dInv1PriceTotal = Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceSEDUnitPrice"]) / Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceUnits"]);
                            else
                                dInv1PriceTotal = 0;
                            sOSS250 = string.Format("{0:0.00}", dInv1PriceTotal);
                        }
                        sRefrigerantReclaimationBarcode = string.Format("{0:0.00}", Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceSEDUnitPrice"]));
                    }
                }
                else {
                    //--------------If more than $200, process as below
                    if (Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceSEDUnitPrice"]) == 0)
                    {
                        // Scaled case without an SED price. A total of 400 and a CustomsValue of
                        // 100 give 100 / 400 × 200 = 50.00 as the line total, and 25.00 per unit
                        // with 2 units. With zero units the unit value stays empty.
                        if (iTotal != 0)
                            dInv1PriceTotal = Program.ToDecimal(dtblOrdRef.Rows[0]["CustomsValue"]) / iTotal * 200;
                        if (Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceUnits"]) != 0)
                            sOSS250 = string.Format("{0:0.00}", (dInv1PriceTotal / Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceUnits"])));
                        sRefrigerantReclaimationBarcode = string.Format("{0:0.00}", dInv1PriceTotal);

                    }
                    else {
                        // Scaled SED price. A price of 300 in a 600 total gives 100.00 as the line
                        // total; zero units make that also the unit value.
                        if (iTotal != 0)
                            dInv1PriceTotal = Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceSEDUnitPrice"]) / iTotal * 200;
                        if (Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceUnits"]) == 0)
                        {
                            sOSS250 = string.Format("{0:0.00}", dInv1PriceTotal);
                        }
                        else {
                            sOSS250 = string.Format("{0:0.00}", (dInv1PriceTotal / Program.ToDecimal(dtblOrdRef.Rows[0]["InvoiceUnits"])));
                        }
                        sRefrigerantReclaimationBarcode = string.Format("{0:0.00}", dInv1PriceTotal);
                    }
                }
                // Written as the quoted unit value followed by the quoted line total.
                sLine += "\"" + sOSS250 + "\",";
                sLine += "\"" + sRefrigerantReclaimationBarcode + "\",";
                // Customer and package references all come from the first package row.
                sLine += "\"" + dtblOrders.Rows[0]["OrdRef1"].ToString() + "\",";//CustomerReference1
                sLine += "\"" + dtblOrders.Rows[0]["OrdRef2"].ToString() + "\",";//CustomerReference2
                sLine += "\"" + dtblOrders.Rows[0]["Reference1"].ToString() + "\",";//PackageReferenceNumber1
                sLine += "\"" + dtblOrders.Rows[0]["Reference2"].ToString() + "\",";//PackageReferenceNumber2
                sLine += "\"" + dtblOrders.Rows[0]["Reference3"].ToString() + "\",";//PackageReferenceNumber3
                sLine += "\"" + dtblOrders.Rows[0]["Reference4"].ToString() + "\",";//PackageReferenceNumber4
                
                // The ship-from party is repeated unquoted for a later part of the layout, with an
                // empty address-3 position.
                sLine += m_rsH.Rows[0]["ShipFromCustID"].ToString() + ",";
                sLine += m_rsH.Rows[0]["ShipFromAcctNo"].ToString() + ",";
                sLine += m_rsH.Rows[0]["ShipFromName"].ToString() + ",";
                sLine += m_rsH.Rows[0]["ShipFromContact"].ToString() + ",";
                sLine += m_rsH.Rows[0]["ShipFromPhone"].ToString() + ",";
                sLine += m_rsH.Rows[0]["ShipFromFax"].ToString() + ",";
                sLine += m_rsH.Rows[0]["ShipFromAddress1"].ToString() + ",";
                sLine += m_rsH.Rows[0]["ShipFromAddress2"].ToString() + ",";
                sLine += ",";
                sLine += m_rsH.Rows[0]["ShipFromCountryCode"].ToString() + ",";
                sLine += m_rsH.Rows[0]["ShipFromCity"].ToString() + ",";
                sLine += m_rsH.Rows[0]["ShipFromPCode"].ToString() + ",";
                sLine += m_rsH.Rows[0]["ShipFromProv"].ToString() + ",";
                // With a ship-from email, a thank-you memo follows, naming the PO number when
                // there is one. Without an email, both positions stay empty.
                if (m_rsH.Rows[0]["ShipFromEmail"].ToString().Length > 0)
                {
                    sLine += m_rsH.Rows[0]["ShipFromEmail"].ToString() + ",";
                    if (m_rsH.Rows[0]["PONumber"].ToString().Length > 0)
                        sLine += "\"Thanks for your order # " + m_rsH.Rows[0]["PONumber"].ToString() + ". If you need our assistance call us at 800.555.0199.\",";
                    else
                        sLine += "\"Thanks for your order. If you need our assistance call us at 800.555.0199.\",";
                }
                else {
                    sLine += ",";
                    sLine += ",";
                }
                // Run of empty and fixed-zero positions in the layout, up to the IR number.
                sLine += ",,,,";
                sLine += ",";
                sLine += ",";
                sLine += "0,";
                sLine += ",";
                sLine += "0,";
                sLine += "0,";
                sLine += ",";
                // IR number from the header, quoted.
                sLine += "\"" + m_rsH.Rows[0]["IRNumber"].ToString() + "\",";
                sLine += ",";
                sLine += ",";
                sLine += ",";
                // The Saturday-delivery position gets 3 only for one specific bill-to name
                // combined with a dPrice above 400. Every other order sends 0.
                if (m_rsH.Rows[0]["BillToName"].ToString() == "Target.com" && dPrice > 400)
                    sLine += "3,";
                else
                    sLine += "0,";//saturday_delivery
                // Delivery mode 3 sets the next flag to 1; every other mode sends 0.
                if (Program.ToInt(m_rsH.Rows[0]["DelMode"].ToString()) == 3)//Ground    'UPS
                    sLine += "1,";//homedeliveryup
                else
                    sLine += "0,";
                // Client ID, then a fixed 101 duty and tax code.
                sLine += "\"" + m_rsH.Rows[0]["ClientID"].ToString() + "\",";//client_id
                sLine += "101,";//ups_ordering_duty_tax
                // The residential indicator is passed through quoted, then a fixed 0 ends the
                // header line.
                sLine += "\"" + m_rsH.Rows[0]["ResidentialIndicator"].ToString() + "\",";//residential_indicator
                sLine += "0";//'second_copy
                //-----------INVOICE DETAIL RECORD FIELDS----------------------------------------
                sLine_ = sLine + "\r\n";

                if (dtblOrdRef.Rows.Count > 1)
                {
                    for (j = 1; j <= dtblOrdRef.Rows.Count - 1; ++j)
                    {
                        sLine = "I,";
                        sLine += "4,";
                        // Unlike the header, these detail fields are written as stored, without
                        // quotes or character replacement.
                        sLine += dtblOrdRef.Rows[j]["PartNumber"].ToString() + ",";
                        sLine += dtblOrdRef.Rows[j]["InvoiceUnits"].ToString() + ",";
                        sLine += dtblOrdRef.Rows[j]["InvoiceUnitOfMeasure"].ToString() + ",";
                        sLine += dtblOrdRef.Rows[j]["DescriptionOfGood2"].ToString() + ",";
                        sLine += ",,";
                        sLine += dtblOrdRef.Rows[j]["InvNAFTATariffCode"].ToString() + ",";
                        sLine += dtblOrdRef.Rows[j]["InvNAFTACOCountryTerritoryOfOrigin"].ToString() + ",";
                        //-----------------------------------------
                        if ((Program.ToInt(m_rsH.Rows[0]["ShipToCountryID"].ToString()) == Program.ToInt(m_rsH.Rows[0]["BillToCountryID"].ToString())) || (Program.ToInt(m_rsH.Rows[0]["DelMode"].ToString()) == 3) || (iTotal <= 200))
                        {
                            //-------Process Normally, Do Not Bill Shipping charge
                            if (Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceSEDUnitPrice"]) == 0)
                            {
                                sOSS250 = string.Format("{0:0.00}", Program.ToDecimal(dtblOrdRef.Rows[j]["CustomsValue"]));
                                sRefrigerantReclaimationBarcode = string.Format("{0:0.00}", (Program.ToDecimal(dtblOrdRef.Rows[j]["CustomsValue"]) * Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceUnits"])));
                            }
                            else {
                                if (Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceUnits"]) == 0)
                                    sOSS250 = string.Format("{0:0.00}", Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceSEDUnitPrice"]));
                                else
                                    sOSS250 = string.Format("{0:0.00}", (Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceSEDUnitPrice"]) / Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceUnits"])));
                                sRefrigerantReclaimationBarcode = string.Format("{0:0.00}", Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceSEDUnitPrice"]));
                            }
                        }
                        else {
                            //-------Process as below, If more than $200, Bill Shipping charge
                            if (Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceSEDUnitPrice"]) == 0)
                            {
                                dInv1PriceTotal = Program.ToDecimal(dtblOrdRef.Rows[j]["CustomsValue"]) / iTotal * 200;
                                if (Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceUnits"]) != 0)
                                    sOSS250 = string.Format("{0:0.00}", (dInv1PriceTotal / Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceUnits"])));
                                sRefrigerantReclaimationBarcode = string.Format("{0:0.00}", dInv1PriceTotal);
                            }
                            else{
                                dInv1PriceTotal = Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceSEDUnitPrice"]) / iTotal * 200;
                                if (Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceUnits"]) == 0)
                                    sOSS250 = string.Format("{0:0.00}", dInv1PriceTotal);
                                else
                                    sOSS250 = string.Format("{0:0.00}", (dInv1PriceTotal / Program.ToDecimal(dtblOrdRef.Rows[j]["InvoiceUnits"])));
                                sRefrigerantReclaimationBarcode = string.Format("{0:0.00}", dInv1PriceTotal);
                            }
                        }
                        sLine += "\"" + sOSS250 + "\",";
                        sLine += "\"" + sRefrigerantReclaimationBarcode + "\",";
                        sLine_ = sLine_ + sLine + "\r\n";
                        iOrderCount = iOrderCount + 1;
                    }
                }

                // The header already describes one package. If the first row has Qty 1, that row
                // is fully covered and P lines start at row 1. Otherwise iOrders = -1 marks that
                // row 0 still needs Qty − 1 P lines.
                if (Program.ToInt(dtblOrders.Rows[0]["Qty"].ToString()) == 1) {
                    inv_Count = 1;
                }
                else
                {
                    //-----PACKAGE RECORD A v.43
                    iOrders = -1;
                }
                // Example: rows with Qty 3 and 2 give 2 + 2 = 4 P lines, which with the header
                // makes 5 packages, equal to iCount. Rows with Qty 1 and 2 skip row 0 and give 2 P
                // lines.
                if (dtblOrders.Rows.Count > inv_Count)
                {
                    for (j = inv_Count; j < dtblOrders.Rows.Count; ++j)
                    {
                        iQty = Program.ToInt(dtblOrders.Rows[j]["Qty"].ToString());
                        // The reduction applies only to row 0, and only when that row has more
                        // than one unit.
                        if (iOrders == -1 && j == 0 && inv_Count == 0)
                            iQty = iQty - 1;
                        //-----------PACKAGE RECORD FIELDS------------------------
                        for (iCP = 0; iCP < iQty; ++iCP)
                        {
                            sLine = "P,";
                            sLine += "4,";
                            sLine += string.Format("{0:0}", dtblOrders.Rows[j]["Weight"]) + ",";
                            sLine += string.Format("{0:0}", dtblOrders.Rows[j]["BillableWt"]) + ",";
                            sLine += string.Format("{0:0}", dtblOrders.Rows[j]["Length"]) + ",";
                            sLine += string.Format("{0:0}", dtblOrders.Rows[j]["Width"]) + ",";
                            sLine += string.Format("{0:0}", dtblOrders.Rows[j]["Height"]) + ",";
                            // Two empty positions, then the four package references quoted.
                            sLine += ",";
                            sLine += ",";
                            sLine += "\"" + dtblOrders.Rows[j]["Reference1"].ToString() + "\",";
                            sLine += "\"" + dtblOrders.Rows[j]["Reference2"].ToString() + "\",";
                            sLine += "\"" + dtblOrders.Rows[j]["Reference3"].ToString() + "\",";
                            sLine += "\"" + dtblOrders.Rows[j]["Reference4"].ToString() + "\",";
                            sLine += ",";
                            // Any nonzero package surcharge value is sent as 1.
                            if (Program.ToInt(dtblOrders.Rows[j]["PkgSurChg"].ToString()) == 0)
                                sLine += "0,";
                            else
                                sLine += "1,";
                            // Each P line adds one to the third return element.
                            sLine_ = sLine_ + sLine + "\r\n";
                            //-----------END OF PACKAGE RECORD FIELDS------------------------
                            
                            iHdrCount = iHdrCount + 1;
                        }
                    }
                }
                
                //-----------END OF INVOICE DETAIL RECORD FIELDS-----------------------
                //Check to make sure that your order doesn't already have tracking number(s) attached to it
                if (File.Exists(m_UPSrtnPath))
                    dMaxDate = File.GetLastWriteTime(m_UPSrtnPath);
                else
                    dMaxDate = DateTime.Today;
                // Existing tracking for this order and business is checked right before writing;
                // any row blocks the export.
                sqlGetTrackingNo.Parameters["@OrderID"].Value = iOrderID;
                sqlGetTrackingNo.Parameters["@BusID"].Value = iBusID;
                adapter = new SqlDataAdapter(sqlGetTrackingNo);
                adapter.Fill(rsTrk);
                if (rsTrk.Rows.Count == 0)
                {
                    // Creates or overwrites the export file; the next export waits while this file
                    // still exists.
                    twFile = new StreamWriter(sFileName);
                    twFile.AutoFlush = true;//AUTOFLUSH
                    twFile.Write(sLine_);
                    twFile.Close();
                    twFile = null;
                    j = 0;
                    // Checks the return file at most 17 times, 250 ms apart (about 4 s), for a
                    // write time later than the call start. A newer file sets Processed and shows
                    // it. A timeout leaves two pipes, which split into empty fields.
                    while (dMaxDate <dWaitDate)
                    {
                        j++;
                        if (j > 16)
                        {
                            sResult = "||";
                            break;
                        }
                        if (File.Exists(m_UPSrtnPath))
                        {
                            dMaxDate = File.GetLastWriteTime(m_UPSrtnPath);
                            if (dMaxDate >dWaitDate)
                            {
                                sResult = "Processed|";
                                txtMsgBox.Text += "Status=Processed\r\n";
                                txtMsgBox.Refresh();
                                break;
                            }
                        }
                        System.Threading.Thread.Sleep(250);
                    }
                    // Part 0 is the status; only Processed leads on to reading tracking numbers.
                    strResult = sResult.Split('|');
                    //--------------
                    if (strResult[0] == "Processed")
                    {
                        //--------------Standard Procedure to Read back from Worldship
                        sResult = GetUPSConnectTrackingNo(m_UPSrtnPath, iOrderID);
                        txtMsgBox.Text += sResult + "\r\n";
                        txtMsgBox.Refresh();
                        // The reader returns |tracking~service~rate per matching line, so part 0
                        // is empty. Package units map to parts 1, 2 and so on, in row order,
                        // exactly as the P lines were written; a missing part throws and ends in
                        // the catch.
                        string[] strTrackingInfo = sResult.Split('|');
                        iCP = 0;
                        for (i = 0; i < dtblOrders.Rows.Count; ++i)
                        {
                            iQty = Program.ToInt(dtblOrders.Rows[i]["Qty"].ToString());
                            for (j = 0; j < iQty; ++j)
                            {
                                string[] strChargeInfo = strTrackingInfo[++iCP].Split('~');
                                cmdStoredProcedure.Parameters["@OrdItemsID"].Value = (Guid)dtblOrders.Rows[i]["OrdItemsID"];
                                cmdStoredProcedure.Parameters["@ShipVia"].Value = 1;  // UPS
                                // Service comes from the return file; ship-from and third party
                                // come from the order header. This format gives no area surcharge,
                                // so 0 is stored.
                                cmdStoredProcedure.Parameters["@ServiceType"].Value = strChargeInfo[1];
                                cmdStoredProcedure.Parameters["@ShipFrom"].Value = m_rsH.Rows[0]["ShipFromAcctNo"].ToString();
                                cmdStoredProcedure.Parameters["@ThirdParty"].Value = m_rsH.Rows[0]["Party3rdCustID"].ToString();
                                cmdStoredProcedure.Parameters["@TrackingNo"].Value = strChargeInfo[0];
                                cmdStoredProcedure.Parameters["@PublishRate"].Value = strChargeInfo[2];
                                cmdStoredProcedure.Parameters["@AreaSurChg"].Value = 0;
                                cmdStoredProcedure.Parameters["@CreateDate"].Value = DateTime.Now;
                                cmdStoredProcedure.Parameters["@LastModDate"].Value = DateTime.Now;
                                cmdStoredProcedure.Parameters["@LastModBy"].Value = Program.m_EmpID;
                                cmdStoredProcedure.Parameters["@rtnID"].Value = 0;
                                try
                                {
                                    cmdStoredProcedure.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    // Insert errors are shown one at a time and the loop goes on
                                    // with the next unit.
                                    MessageBox.Show(ex.Message);
                                }
                            }
                        }

                        // The stamp is set only on the Processed path. A timeout here leaves the
                        // order unstamped without asking the operator.
                        iRtnStat = UpdateOrdersExpTimeStamp(iOrderID, iBusID, System.DateTime.Now);
                        if (iRtnStat == 0)
                        {
                            Cursor = System.Windows.Forms.Cursors.Default;
                            MessageBox.Show("Updating the 'Export Time Stamp' failed for order #" + iOrderID.ToString() + ".");
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Order " + iOrderID.ToString() + " already has " + rsTrk.Rows.Count.ToString() + " tracking number(s) (" + rsTrk.Rows[0]["TrackingNo"] + ") attached to it and this order cannot be processed", "ExpToUPSWorldShip 613");
                }
                // Reached after both branches: closes the InsTracking connection and clears the
                // shared tables.
                cmdStoredProcedure.Connection.Close();
                m_rsH = new System.Data.DataTable();//Client Record Set
                m_rsOrds = new System.Data.DataTable();//Client Record Set
                dtblOrders = null;
                dtblOrdRef = null;
                rsTrk = null;

                // {1, I-line count, CustomBox result plus P-line count}.
                int[] ret1 = { 1, iOrderCount, iHdrCount };
                Cursor = Cursors.Default;
                return ret1;
            }
            catch (Exception ex)
            {
                //----
                Cursor = Cursors.Default;
                // Any exception returns all zeros after the message.
                MessageBox.Show(ex.Message, "Error Occured in ExpToUPSByProdID Method...");
                m_rsH = new System.Data.DataTable();//Client Record Set
                m_rsOrds = new System.Data.DataTable();//Client Record Set
                int[] ret = new int[3];
                return ret;
            }
        }//End of ExpToUPS()
            #endregion

        /// <summary>
        /// Closing runs frmUPSScan_FormClosing, which writes the close line and closes the log.
        /// </summary>
        void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        ///ScriptName  :     VoidUPSshippment()
        ///Arguements  :     None
        ///SampleCall  :     VoidUPSshippment()
        ///Description :     Void UPS Shippment
        /// </summary>
        private static string VoidUPSshippment()
        {
            XmlTextWriter myXmlTextWriter = null;

            try
            {
                string sLine_;
                sLine_ = @"C:\A\Order.xml";
                myXmlTextWriter = new XmlTextWriter(sLine_, null);
                //Use indentation for readability.
                myXmlTextWriter.Formatting = Formatting.Indented;
                myXmlTextWriter.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"windows-1252\"");
                myXmlTextWriter.WriteStartElement("OpenShipments");
                myXmlTextWriter.WriteAttributeString("xmlns", null, "x-schema:OpenShipments.xdr");
                myXmlTextWriter.WriteStartElement("OpenShipment");
                myXmlTextWriter.WriteAttributeString("ProcessAction", null, "Void");
                myXmlTextWriter.WriteAttributeString("ProcessStatus", null, "");
                myXmlTextWriter.WriteStartElement("Package");
                myXmlTextWriter.WriteElementString("TrackingNumber", "1ZWA82396677241111");
                myXmlTextWriter.WriteEndElement();
                myXmlTextWriter.WriteEndElement();
                myXmlTextWriter.WriteEndElement();
                myXmlTextWriter.Flush();
                myXmlTextWriter.Close();
                return "";


            }
            catch (Exception ex)
            {
                if (myXmlTextWriter != null)
                {
                    myXmlTextWriter.Flush();
                    myXmlTextWriter.Close();
                }
                MessageBox.Show(ex.Message, "VoidUPSshippment");
                return "";
            }
        }

        private void ProcessOrder()
        {
            // Handles one scan. The input is parsed into a business and an order, and the order is
            // checked with GetOrdProcessVerifyByOrderIDBusID. The options are then tested in a
            // fixed order: edit, commercial invoice, packing list, mark complete, delete order,
            // void, delete tracking, mark incomplete and finally process. Most options end with a
            // return that clears the input and re-ticks Process. Void falls through to delete
            // tracking and mark incomplete, which its checkbox handler ticks with it.
            SqlCommand cmd;
            SqlDataAdapter adapter;
            DataTable rsOrder = new DataTable();
            string sFileName;
            int[] iOrders;
            string sResult;
            Boolean bWarning;
            string sWarning;
            Boolean bIR_Number;
            string sDateExp;
            string sLabel;
            int iTrkCnt;
            int iOrdCnt;
            int iShipVia;
            DialogResult result;
            try
            {
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                rsOrder = new DataTable();
                sFileName = "";
                iOrders = new int[3];
                sResult = "";

                bWarning = false;
                sWarning = "";
                bIR_Number = false;
                sDateExp = "";
                sLabel = "";
                iTrkCnt = 0;
                iOrdCnt = 0;
                iShipVia = 0;
                result = DialogResult.No;
                // Input of the form business-order, such as 3-1234, sets Program.BusID to 3 and
                // Program.OrdID to 1234 and moves the combo to business 3. Only the first two
                // dash-separated parts are used. A leading dash fails the greater-than-zero test
                // and is handled by the numeric check.
                if (txtID.Text.IndexOf("-") > 0)
                {
                    sFileName = txtID.Text;
                    String[] strArg;
                    strArg = sFileName.Split('-');
                    sFileName = "";
                    Program.BusID = Program.ToInt(strArg[0].ToString());
                    cboBus.SelectedValue = Program.BusID;
                    Program.OrdID = Program.ToInt(strArg[1].ToString());
                }
                else if (Program.IsNumeric(txtID.Text))
                    Program.OrdID = Program.ToInt(txtID.Text);
                else
                {
                    // Anything that is neither business-order nor numeric is rejected and cleared.
                    Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    MessageBox.Show("Sorry but '" + txtID.Text + "' is not a legitimate Order ID", "Please Try Again.");
                    txtID.Focus();
                    txtID.Text = "";
                    Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }

                // A business must be selected, since the next step takes BusID from the combo.
                if (cboBus.SelectedIndex == -1)
                {
                    Cursor = Cursors.Default;
                    MessageBox.Show("Please select a Business before preceding.", "For Which Business?");
                    txtID.Text = "";
                    return;
                }

                // Program.BusID is read back from the combo, so the business used is whatever the
                // combo holds after the scan.
                Program.BusID = (int)cboBus.SelectedValue;
                VelroVo.Classes.DBAccess db = new VelroVo.Classes.DBAccess(m_Key);
                cmd = new SqlCommand();
                cmd.Connection = db.GetConnection();
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.CommandText = "GetOrdProcessVerifyByOrderIDBusID";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@OrderID", System.Data.SqlDbType.Int).Value = Program.OrdID;
                cmd.Parameters["@OrderID"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = Program.BusID;
                cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                adapter = new SqlDataAdapter(cmd);
                adapter.Fill(rsOrder);
                // The verify row supplies what every branch uses: the order count, the tracking
                // count, the export time text (empty means not exported), one tracking number and
                // the ship-via code. Row 0 is read directly, so the procedure must return a row
                // even for an unknown order.
                iOrdCnt = System.Convert.ToInt32(rsOrder.Rows[0]["OrdCnt"]);
                iTrkCnt = System.Convert.ToInt32(rsOrder.Rows[0]["TrackingNoCnt"]);
                sDateExp = rsOrder.Rows[0]["sDateTimeExported"].ToString();
                sLabel = rsOrder.Rows[0]["TrackingNo"].ToString();
                iShipVia = System.Convert.ToInt32(rsOrder.Rows[0]["ShipVia"]);
                // An unknown order resets every option to the default Process state.
                if (iOrdCnt == 0)
                {
                    Cursor = Cursors.Default;
                    MessageBox.Show("There is no order " + txtID.Text + " to Process.", "Please Try Again. :)");
                    txtID.Text = "";
                    chkDeleteOrder.Checked = false;
                    chkMarkComplete.Checked = false;
                    chkMarkIncomplete.Checked = false;
                    chkEditOrder.Checked = false;
                    chkDeleteTracking.Checked = false;
                    chkPackingList.Checked = false;
                    chkCommercialInv.Checked = false;
                    chkVoidShipment.Checked = false;
                    chkProcess.Checked = true;
                    return;
                }
                //'Code for Editing Orders
                if (chkEditOrder.Checked)
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // The edit form is shown modeless with no arguments, and this method returns
                    // at once with Process re-ticked.
                    VelroVo.Forms.frmOrdEdit fEdit = new VelroVo.Forms.frmOrdEdit();
                    // The log line uses the raw scanned text, so a business-order scan shows the
                    // business twice.
                    swLog.Write("\r\nOrder " + Program.BusID.ToString() + "-" + txtID.Text + " Edit " + DateTime.Now.ToString());
                    fEdit.Show();
                    chkEditOrder.Checked = false;
                    chkProcess.Checked = true;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
                if (chkCommercialInv.Checked)
                {
                    // Commercial invoice and packing list both go through WordRpt with the order
                    // and business IDs as strings, a type of 1 and this window's handle, all
                    // passed by reference.
                    String[] args1 = new String[2];
                    int iType = 1;
                    int iHWND = this.Handle.ToInt32();
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    args1[0] = Program.OrdID.ToString();
                    args1[1] = Program.BusID.ToString();
                    VelroVo.Classes.WordRpt PackingList = new VelroVo.Classes.WordRpt("Commercial Invoice", ref iHWND,ref iType,ref args1);
                    chkCommercialInv.Checked = false;
                    chkProcess.Checked = true;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
                //---------
                if (chkPackingList.Checked)
                {
                    String[] args1 = new String[2];
                    int iType = 1;
                    int iHWND = this.Handle.ToInt32();
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    args1[0] = Program.OrdID.ToString();
                    args1[1] = Program.BusID.ToString();
                    VelroVo.Classes.WordRpt PackingList = new VelroVo.Classes.WordRpt("Packing List", ref iHWND, ref iType, ref args1);
                    chkPackingList.Checked = false;
                    chkProcess.Checked = true;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
                //'Code for Marking Orders Complete
                if (chkMarkComplete.Checked && sDateExp != "")
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // An already exported order cannot be marked complete again.
                    MessageBox.Show("This Order " + txtID.Text + " is Already Marked Complete i.e. It Has Been Processed.", "I really wanted to. Honest :)");
                    txtID.Text = "";
                    chkMarkComplete.Checked = false;
                    chkProcess.Checked = true;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
                // Sets the export time to now. @rtnvar comes back as the count of updated orders,
                // and 0 is reported as a failure.
                if (chkMarkComplete.Checked)
                {
                    cmd = new SqlCommand();
                    cmd.Connection = db.GetConnection();
                    cmd.CommandTimeout = db.CommandTimeout;
                    cmd.CommandText = "UpdateOrd_dtmDateExportedbyIDBusID";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add("@OrderID", System.Data.SqlDbType.Int).Value = Program.OrdID;
                    cmd.Parameters["@OrderID"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = Program.BusID;
                    cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@dtmExported", System.Data.SqlDbType.DateTime).Value = System.DateTime.Now;
                    cmd.Parameters["@dtmExported"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@rtnvar", System.Data.SqlDbType.Int).Value = 0;
                    cmd.Parameters["@rtnvar"].Direction = System.Data.ParameterDirection.InputOutput;
                    cmd.ExecuteNonQuery();
                    iOrdCnt = Program.ToInt(cmd.Parameters["@rtnvar"].Value.ToString());
                    cmd.Connection.Close();
                    if (iOrdCnt == 0) {
                        MessageBox.Show("Sorry, but Order# " + txtID.Text + " did not update!", "Order ID Did Not Update...");
                    }

                    else {
                        swLog.Write("\r\nOrder " + Program.BusID.ToString() + "-" + txtID.Text + " Marked Completed " + DateTime.Now.ToString());
                    }
                    txtID.Text = "";
                    txtID.Focus();
                    chkMarkComplete.Checked = false;
                    chkProcess.Checked = true;
                    this.Cursor = Cursors.Default;
                    return;
                }
                
                //'Code for Deleting Orders
                if (chkDeleteOrder.Checked)
                {
                    // Deleting takes one confirmation. When the order already has tracking
                    // numbers, a second confirmation follows whose text reminds the operator to
                    // void them.
                    string sMessage;
                    iOrdCnt = 0;
                    sMessage = "Do you want to delete Order# " + Program.OrdID.ToString() + "? Please confirm!";
                    result = MessageBox.Show(sMessage, "Delete What???", MessageBoxButtons.YesNo);
                    if (iTrkCnt > 0 && result == DialogResult.Yes)
                    {
                        sMessage = "Order# " + Program.OrdID.ToString() + " was shipped and has " + iTrkCnt + " Tracking Number(s).\r\nDo You still want to Delete it?\r\nIf so, click 'Yes' and make sure you void the tracking numbers associated with this order.";
                        result = MessageBox.Show(sMessage, "Be Careful", MessageBoxButtons.YesNo);
                    }
                    if (result == DialogResult.No)
                    {
                        //'Not Deleting Order and start again
                        txtID.Text = "";
                        txtID.Focus();
                        chkDeleteOrder.Checked = false;
                        chkProcess.Checked = true;
                        Cursor = System.Windows.Forms.Cursors.Default;
                        return;
                    }
                    else
                    {
                        cmd = new SqlCommand();
                        cmd.Connection = db.GetConnection();
                        cmd.CommandTimeout = db.CommandTimeout;
                        // @rtnvar returns the count of deleted orders; 0 is reported as not
                        // deleted.
                        cmd.CommandText = "DeleteOrdbyIDBusID";
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Parameters.Add("@OrderID", System.Data.SqlDbType.Int).Value = Program.OrdID;
                        cmd.Parameters["@OrderID"].Direction = System.Data.ParameterDirection.Input;
                        cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = Program.BusID;
                        cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                        cmd.Parameters.Add("@rtnvar", System.Data.SqlDbType.Int).Value = 0;
                        cmd.Parameters["@rtnvar"].Direction = System.Data.ParameterDirection.InputOutput;
                        cmd.ExecuteNonQuery();
                        iOrdCnt = Program.ToInt(cmd.Parameters["@rtnvar"].Value.ToString());
                        cmd.Connection.Close();
                        if (iOrdCnt == 0)
                        {
                            MessageBox.Show("Sorry, but Order# " + Program.BusID.ToString() + "-" + txtID.Text + " did not delete!", "Order ID Did Not Delete...");
                        }
                        else
                        {
                            swLog.Write("\r\n\r\nOrder " + Program.BusID.ToString() + "-" + txtID.Text + " Deleted " + DateTime.Now.ToString());
                            MessageBox.Show("Order# " + txtID.Text + " was successfully deleted!", "Good Job...");
                        }
                        txtID.Text = "";
                        txtID.Focus();
                        chkDeleteOrder.Checked = false;
                        chkProcess.Checked = true;
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                
                // Voiding needs the tracking number from the verify row; only that one number is
                // sent.
                if (chkVoidShipment.Checked && sLabel == "")
                {
                    this.Cursor = Cursors.WaitCursor;
                    MessageBox.Show("This Order " + txtID.Text + " can NOT be voided through this program as there is no tracking number to submit.", "Sorry :)");
                    txtID.Text = "";
                    chkVoidShipment.Checked = false;
                    chkDeleteTracking.Checked = false;
                    chkProcess.Checked = true;
                    this.Cursor = Cursors.Default;
                    return;
                }
                // Ship-via 1 is UPS, and an exported order with another carrier is refused. An
                // order with a tracking number but no export time passes none of these void checks
                // and goes on to delete tracking.
                if (chkVoidShipment.Checked && sDateExp != "" && iShipVia != 1)
                {
                    this.Cursor = Cursors.WaitCursor;
                    MessageBox.Show("This Order " + txtID.Text + " is NOT a UPS order and only UPS orders can be voided at this time.", "I really wanted to. Honest :)");
                    txtID.Text = "";
                    chkVoidShipment.Checked = false;
                    chkDeleteTracking.Checked = false;
                    chkProcess.Checked = true;
                    this.Cursor = Cursors.Default;
                    return;
                }
                // Writes a one-package Void request to the export path and waits for the return
                // file. Here dMaxDate holds the time before the request and dWait the return
                // file's write time, the reverse of the export methods.
                if (chkVoidShipment.Checked && sDateExp != "" && iShipVia == 1)
                {
                    XmlTextWriter myXmlTextWriter = null;
                    String UPSStatus="";
                    DateTime dMaxDate;
                    int j;
                    DateTime dWait;
                    try
                    {
                        j = 0;
                        dMaxDate = DateTime.Now;
                        String OutFile = Program.ExpPath;
                        dWait = DateTime.Now;
                        myXmlTextWriter = new XmlTextWriter(OutFile, null);
                        //Use indentation for readability.
                        myXmlTextWriter.Formatting = Formatting.Indented;
                        myXmlTextWriter.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"windows-1252\"");
                        myXmlTextWriter.WriteStartElement("OpenShipments");
                        myXmlTextWriter.WriteAttributeString("xmlns", null, "x-schema:OpenShipments.xdr");
                        myXmlTextWriter.WriteStartElement("OpenShipment");
                        myXmlTextWriter.WriteAttributeString("ProcessAction", null, "Void");
                        myXmlTextWriter.WriteAttributeString("ProcessStatus", null, "");
                        myXmlTextWriter.WriteStartElement("Package");
                        // The tracking number from the verify row is the only package data in the
                        // request.
                        myXmlTextWriter.WriteElementString("TrackingNumber", sLabel);
                        myXmlTextWriter.WriteEndElement();
                        myXmlTextWriter.WriteEndElement();
                        myXmlTextWriter.WriteEndElement();
                        if (File.Exists(m_UPSrtnPath))
                            dWait = File.GetLastWriteTime(m_UPSrtnPath);
                        else
                            dWait = DateTime.Today;
                        myXmlTextWriter.Flush();
                        myXmlTextWriter.Close();
                        UPSStatus = "Waiting";
                        // Polls every 250 ms until the return file's write time reaches the
                        // request time, at most 65 times (about 16 s). A timeout clears UPSStatus.
                        dWait = File.GetLastWriteTime(m_UPSrtnPath);
                        while (dWait < dMaxDate)
                        {
                            j++;
                            dWait = File.GetLastWriteTime(m_UPSrtnPath);
                            if (j > 64)
                            {
                                UPSStatus = "";
                                break;
                            }
                            System.Threading.Thread.Sleep(250);
                        }
                        if (File.Exists(m_UPSrtnPath))
                        {
                            // GetUPSStatus returns Voided or Fail To Void on their own when the
                            // OpenShipment status is one of them. Any other result, including a
                            // pipe-joined status, is reported as failed.
                            if (dWait > dMaxDate)
                            {
                                UPSStatus = GetUPSStatus(m_UPSrtnPath);
                                if (UPSStatus == "Voided")
                                {
                                    MessageBox.Show("The Order " + Program.OrdID.ToString() + " with Tracking No " + sLabel + " was successfully Voided in UPS WorldShip.", "Success");
                                    swLog.Write("\r\n\r\nOrder " + Program.BusID.ToString() + "-" + Program.OrdID.ToString() + " with Tracking No " + sLabel + " was successfully Voided in UPS WorldShip. " + DateTime.Now.ToString());
                                }
                                else
                                {
                                    MessageBox.Show("Voiding the Order " + Program.OrdID.ToString() + " with Tracking No " + sLabel + " Failed in UPS WorldShip.", "Failed");
                                    swLog.Write("\r\n\r\nVoiding the Order " + Program.BusID.ToString() + "-" + Program.OrdID.ToString() + " with Tracking No " + sLabel + " Failed in UPS WorldShip. " + DateTime.Now.ToString());
                                }
                            }
                            else
                            {
                                // No newer return file within the wait: the operator is asked
                                // whether the auto import is running.
                                MessageBox.Show("No Response from UPS Worldship Voiding the Order " + Program.OrdID.ToString() + " with Tracking No " + sLabel + ".\r\n\r\nHas UPS WorldShip-'XML Auto Import' been started?", "No Response");
                                swLog.Write("\r\n\r\nNo Response from UPS Worldship Voiding the Order " + Program.BusID.ToString() + "-" + Program.OrdID.ToString() + " with Tracking No " + sLabel + "." + DateTime.Now.ToString());
                            }
                            txtID.Text = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        if (myXmlTextWriter != null)
                        {
                            myXmlTextWriter.Flush();
                            myXmlTextWriter.Close();
                        }
                        MessageBox.Show(ex.Message, "VoidUPSshippment");
                    }
                    finally
                    {
                        // Runs on success, timeout or error: adds the label and status to the
                        // message area and clears the input. It does not return, so the
                        // delete-tracking and mark-incomplete steps ticked with void still follow.
                        txtMsgBox.Text += "Status -" + sLabel + " " + UPSStatus;
                        txtMsgBox.Refresh();
                        txtID.Text = "";
                        this.Cursor = Cursors.Default;
                    }
                }
                //'Code for Deleting Tracking Numbers
                if (chkDeleteTracking.Checked)
                {
                    string sMessage;
                    iOrdCnt = 0;
                    // With void ticked and no tracking rows, the sequence ends without a message.
                    // With void ticked and tracking present, no confirmation is asked. Otherwise
                    // the operator confirms, with singular or plural wording.
                    if (iTrkCnt == 0 && chkVoidShipment.Checked)
                    {
                        chkDeleteTracking.Checked = false;
                        result = DialogResult.No;
                    }
                    else if (iTrkCnt == 0)
                    {
                        result = DialogResult.No;
                        MessageBox.Show("There are no Tracking Numbers to delete for Order# " + Program.OrdID.ToString(), "So Sorry. I was even looking forward to this. :(");
                    }
                    else if (chkVoidShipment.Checked)
                        result = DialogResult.Yes;
                    else
                    {
                        if (iTrkCnt > 1)
                            sMessage = "Do you want to delete the " + iTrkCnt + " Tracking Numbers for Order# " + Program.OrdID.ToString() + "? Please confirm!";
                        else
                            sMessage = "Do you want to delete the 1 Tracking Number for Order# " + Program.OrdID.ToString() + "? Please confirm!";
                        if (chkVoidShipment.Checked)
                            result = DialogResult.Yes;
                        else
                            result = MessageBox.Show(sMessage, "Delete What???", MessageBoxButtons.YesNo);
                    }
                    if (result == DialogResult.No)
                    {
                        //'Not Deleting Order and start again
                        txtID.Text = "";
                        txtID.Focus();
                        chkVoidShipment.Checked = false;
                        chkDeleteTracking.Checked = false;
                        chkProcess.Checked = true;
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    cmd = new SqlCommand();
                    cmd.Connection = db.GetConnection();
                    cmd.CommandTimeout = db.CommandTimeout;
                    // Removes every tracking row of the order; @rtnvar 0 is reported as not
                    // deleted.
                    cmd.CommandText = "DeleteTrackingByOrderIDBusID";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add("@OrderID", System.Data.SqlDbType.Int).Value = Program.OrdID;
                    cmd.Parameters["@OrderID"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = Program.BusID;
                    cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@rtnvar", System.Data.SqlDbType.Int).Value = 0;
                    cmd.Parameters["@rtnvar"].Direction = System.Data.ParameterDirection.InputOutput;
                    cmd.ExecuteNonQuery();
                    iOrdCnt = Program.ToInt(cmd.Parameters["@rtnvar"].Value.ToString());
                    cmd.Connection.Close();
                    if (iOrdCnt == 0)
                    {
                        MessageBox.Show("Sorry, but Tracking Numbers for Order# " + Program.BusID.ToString() + "-" + txtID.Text + " did not delete!", "Order ID Did Not Delete...");
                    }
                    else
                    {
                        // The log line records the deletion with the raw scanned text and the
                        // time.
                        swLog.Write("\r\nOrder " + Program.BusID.ToString() + "-" + txtID.Text + "Tracking Numbers Deleted " + DateTime.Now.ToString());
                    }
                    txtID.Text = "";
                    txtID.Focus();
                    // m_ChkState is raised while unticking delete tracking, so its handler does
                    // not clear mark incomplete. iTrkCnt is reset so the incomplete check below
                    // does not refuse the order for the numbers just deleted. Without mark
                    // incomplete the sequence ends here.
                    m_ChkState = 1;
                    chkDeleteTracking.Checked = false;
                    m_ChkState = 0;
                    iTrkCnt = 0;
                    this.Cursor = Cursors.Default;
                    if (!chkMarkIncomplete.Checked)
                    {
                        chkProcess.Checked = true;
                        return;
                    }
                }
                //'Code for Marking Orders InComplete i.e. Ok to Process again
                if (chkMarkIncomplete.Checked && sDateExp == "" && !chkVoidShipment.Checked)
                {
                    this.Cursor = Cursors.Default;
                    // Outside the void sequence, an order that was never exported is not marked
                    // incomplete.
                    MessageBox.Show("This Order " + txtID.Text + " is Already Incomplete i.e. It Has Not Been Processed.", "I really wanted to. Honest :)");
                    txtID.Text = "";
                    chkMarkIncomplete.Checked = false;
                    chkProcess.Checked = true;
                    return;
                }
                // Outside the void sequence, an order still holding tracking numbers is refused.
                // Inside it, this check and the one above are skipped.
                if (chkMarkIncomplete.Checked && iTrkCnt > 0 && !chkVoidShipment.Checked)
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show("This Order " + txtID.Text + " has " + iTrkCnt + " Tracking Number(s). Please, Delete the Tracking Numbers and Void the Shipments in UPS/FedEx First, Then Try Again.", "I really wanted to. Honest :)");
                    txtID.Text = "";
                    chkMarkIncomplete.Checked = false;
                    chkProcess.Checked = true;
                    return;
                }
                // Clears the export time by sending a database null, so a later scan no longer
                // gets the already-exported prompt. @rtnvar 0 is reported as not updated.
                if (chkMarkIncomplete.Checked)
                {
                    cmd = new SqlCommand();
                    cmd.Connection = db.GetConnection();
                    cmd.CommandTimeout = db.CommandTimeout;
                    cmd.CommandText = "UpdateOrd_dtmDateExportedbyIDBusID";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add("@OrderID", System.Data.SqlDbType.Int).Value = Program.OrdID;
                    cmd.Parameters["@OrderID"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = Program.BusID;
                    cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@dtmExported", System.Data.SqlDbType.DateTime).Value = DBNull.Value;
                    cmd.Parameters["@dtmExported"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@rtnvar", System.Data.SqlDbType.Int).Value = 0;
                    cmd.Parameters["@rtnvar"].Direction = System.Data.ParameterDirection.InputOutput;
                    cmd.ExecuteNonQuery();
                    iOrdCnt = Program.ToInt(cmd.Parameters["@rtnvar"].Value.ToString());
                    cmd.Connection.Close();
                    if (iOrdCnt == 0) {
                        MessageBox.Show("Sorry, but Order# " + txtID.Text + " did not update!", "Order ID Did Not Update...");
                    }
                    else {
                        swLog.Write("\r\nOrder " + Program.BusID.ToString() + "-" + txtID.Text + " Marked In-Completed " + DateTime.Now.ToString());
                    }
                    txtID.Text = "";
                    txtID.Focus();
                    chkMarkComplete.Checked = false;
                    chkMarkIncomplete.Checked = false;
                    chkProcess.Checked = true;
                    Cursor = Cursors.Default;
                    return;
                }
                //+++++++++++++++++++++++++++++
                //'Process Orders starts here
                if (chkProcess.Checked)
                {
                    //Warning Prompt for orders that were previously been processed
                    if (sDateExp != "")
                    {
                        // Processing an already exported order needs an explicit yes.
                        string sMessage;
                        sMessage = "Sorry, but this was already exported on " + sDateExp + ". Do you want to continue anyway?";
                        Cursor = Cursors.Default;
                        result = MessageBox.Show(sMessage, "Hey You...", MessageBoxButtons.YesNo);
                        if (result == DialogResult.No)
                        {
                            txtID.Text = "";
                            return;
                        }
                        Cursor = Cursors.WaitCursor;
                    }
                    //Query SQL Server and make sure order is legit
                    rsOrder = new DataTable();
                    cmd = new SqlCommand();
                    cmd.Connection = db.GetConnection();
                    cmd.CommandTimeout = db.CommandTimeout;
                    // GetOrderForMissingDataByID returns the address and package fields checked
                    // below; no row means the order cannot be processed.
                    cmd.CommandText = "dbo.GetOrderForMissingDataByID";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = Program.OrdID;
                    cmd.Parameters["@ID"].Direction = System.Data.ParameterDirection.Input;
                    cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = Program.BusID;
                    cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                    adapter = new SqlDataAdapter(cmd);
                    adapter.Fill(rsOrder);
                    cmd.Connection.Close();
                    if (rsOrder.Rows.Count == 0)
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Sorry, there is no order by the id of " + txtID.Text, "Order ID Not Found...");
                        txtID.Text = "";
                        return;
                    }
                    else if (rsOrder.Columns["CompanyName"].Equals("Missing Parts") && System.Convert.ToInt32(rsOrder.Columns["PONumber"].ToString())>0)
                    {
                        DataTable dtblO = new DataTable();
                        cmd = new SqlCommand();
                        cmd.Connection = db.GetConnection();
                        cmd.CommandTimeout = db.CommandTimeout;
                        cmd.CommandText = "GetOrdersHByID";
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = Program.OrdID;
                        cmd.Parameters["@ID"].Direction = System.Data.ParameterDirection.Input;
                        cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = Program.BusID;
                        cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                        adapter = new SqlDataAdapter(cmd);
                        adapter.Fill(dtblO);
                        cmd.Connection.Close();
                        if (dtblO.Rows.Count == 0)
                            bIR_Number = true;
                    }
                    else if (rsOrder.Columns["CompanyName"].Equals("Missing Parts")) {
                        bIR_Number = true;
                    }
                    // Missing Parts orders are stopped here with instructions to put the original
                    // order number into the PO field.
                    if (bIR_Number)
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Sorry but this order is a \"Missing Parts\" order and has to have a legitimate \"Order No\" in the Customer PO field to select the correct 'Sold To' and 'IR Number. 'Please have someone put in a legitimate 'Order Number' into your 'Order Entry System', Export/Import, and try again., ", "Please Read Message...");
                        txtID.Text = "";
                        return;
                    }
                    //'Check to see if order has all the right stuff in order to process order cleanly
                    foreach (DataRow Rw in rsOrder.Rows)
                    {
                        if (Program.ToInt(Rw["DelMode"].ToString()) != 2 && (Program.ToInt(Rw["DelMode"].ToString()) == 3) && (Program.ToInt(Rw["DelMode"].ToString()) == 4))
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show("Sorry but this order is flagged to Ship Via '" + Rw["txtDelMode"].ToString() + "'.", "Opps...");
                            return;
                        }
                        // Each empty ship-to or ordering-party field adds a line to the warning.
                        // None of them stops processing on its own; the operator chooses at the
                        // end.
                        if (string.IsNullOrEmpty(Rw["City"].ToString()))
                        {
                            bWarning = true;
                            sWarning += "'City' is missing for ShipTo.\r\n";
                        }
                        if (string.IsNullOrEmpty(Rw["OPCity"].ToString()))
                        {
                            bWarning = true;
                            sWarning += "'City' is missing for Ordering Party.\r\n";
                        }
                        if (string.IsNullOrEmpty(Rw["St"].ToString()))
                        {
                            bWarning = true;
                            sWarning += "'State' is missing for ShipTo.\r\n";
                        }
                        if (string.IsNullOrEmpty(Rw["OPSt"].ToString()))
                        {
                            bWarning = true;
                            sWarning += "'State' is missing for Ordering Party.\r\n";
                        }
                        // The postal code is required only for country IDs 1 and 2.
                        if (string.IsNullOrEmpty(Rw["PostalCode"].ToString()) && (Program.ToInt(Rw["CountryID"].ToString()) == 1 || Program.ToInt(Rw["CountryID"].ToString()) == 2))
                        {
                            bWarning = true;
                            sWarning += "'Postal Code' is missing for ShipTo.\r\n";
                        }
                        // An empty company name also sets bIR_Number, which turns off the Missing
                        // Parts PO check further down this loop.
                        if (string.IsNullOrEmpty(Rw["CompanyName"].ToString()))
                        {
                            bWarning = true;
                            bIR_Number = true;
                            sWarning += "'Company Name' is missing.\r\n";
                        }
                        if (string.IsNullOrEmpty(Rw["ShipTo"].ToString()))
                        {
                            bWarning = true;
                            sWarning += "'Ship To' is missing.\r\n";
                        }
                        if (string.IsNullOrEmpty(Rw["Address1"].ToString()))
                        {
                            bWarning = true;
                            sWarning += "Ship To 'Address' is missing.\r\n";
                        }
                        if (string.IsNullOrEmpty(Rw["OPAddress1"].ToString()))
                        {
                            bWarning = true;
                            sWarning += "Ordering Party 'Address' is missing.\r\n";
                        }
                        // Ship-via 1 orders whose address starts with PO or P.O. followed by a
                        // space are flagged as PO boxes. The prefix test is case-sensitive.
                        if (Program.ToInt(Rw["ShipVia"].ToString()) == 1 && (Rw["Address1"].ToString().StartsWith("PO ") || Rw["Address1"].ToString().StartsWith("P.O. ")))
                        {
                            bWarning = true;
                            sWarning += "You can not Ship UPS to a PO Box.\r\n" + Rw["Address1"].ToString() + "\r\n";
                        }
                        if (!bIR_Number && Rw["CompanyName"].ToString() == "Missing Parts" && Rw["PONumber"].ToString().Length == 0)
                        {
                            bWarning = true;
                            sWarning += "Orders for 'Missing Parts' must have the original 'Order ID' in the 'Customer PO Number' Field.\r\n" + Rw["Address1"].ToString() + "\r\n";
                        }
                        // A hard stop, not a warning: DimLWH above 165 or a weight above 70 ends
                        // processing with the LTL message.
                        if ((Program.ToDecimal(Rw["DimLWH"]) > 165) || (Program.ToDecimal(Rw["Weight"]) > 70))
                        {
                            sResult = "This Package is considered Not UPS Shippable (Package Measurements > 130 or the weight is > 70lbs.\r\n)";
                            sResult += "You have to ship it LTL!";
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(sResult, "Sorry, but dems dee rules...");
                            txtID.Text = "";
                            chkProcess.Checked = true;
                            return;
                        }
                    }
                    // Yes continues processing, No opens the missing-data form for row 0 and
                    // stops, and Cancel stops.
                    if (bWarning)
                    {
                        sResult = "You have missing data!\r\n" + sWarning;
                        sResult += "\r\n\r\nDo you want to process anyway?\r\n";
                        sResult += "Select Yes     - Continue to process the order anyway.\r\n";
                        sResult += "Select No      - Don't process and bring up Missing Data Form.\r\n";
                        sResult += "Select Cancel  - Don't process this order.";
                        this.Cursor = Cursors.Default;
                        result = MessageBox.Show(sResult, "What do you want to do?", MessageBoxButtons.YesNoCancel);
                        switch (result)
                        {
                            case DialogResult.No:
                                //'Show the new Missing Data Form
                                VelroVo.Forms.frmMissingData dataform = new VelroVo.Forms.frmMissingData(
                                txtID.Text, rsOrder.Rows[0]["IRNumber"].ToString(), rsOrder.Rows[0]["Product"].ToString(),
                                rsOrder.Rows[0]["CompanyName"].ToString(), rsOrder.Rows[0]["ShipTo"].ToString(), rsOrder.Rows[0]["Address1"].ToString(),
                                rsOrder.Rows[0]["City"].ToString(), rsOrder.Rows[0]["St"].ToString(), rsOrder.Rows[0]["PostalCode"].ToString());
                                // The missing-data form is modal, and processing does not resume
                                // after it closes; the order must be scanned again.
                                dataform.ShowDialog();
                                return;
                            case DialogResult.Cancel:
                                return;
                        }
                        Cursor = Cursors.WaitCursor;
                    }
                    // The export path comes from Load. The delivery mode picks the exporter: 2 or
                    // 3 the UPS CSV export, 4 the UPS XML export, 8 FedEx (which looks up its own
                    // path), and anything else exports nothing.
                    sFileName = Program.ExpPath;
                    txtMsgBox.Text = "";
                    txtMsgBox.Refresh();
                    if (Program.ToInt(rsOrder.Rows[0]["DelMode"].ToString()) == 3 || Program.ToInt(rsOrder.Rows[0]["DelMode"].ToString()) == 2)
                    {
                        iOrders = ExpToUPS(sFileName, Program.OrdID, Program.BusID, true);
                        sResult += iOrders[0].ToString() + " Order(s) Exported.\r\n";
                        sResult += iOrders[0].ToString() + " Header  File(s).\r\n";
                        sResult += iOrders[1].ToString() + " Invoice File(s).\r\n";
                        sResult += iOrders[2].ToString() + " Product File(s).\r\n";
                    }
                    else if (Program.ToInt(rsOrder.Rows[0]["DelMode"].ToString()) == 8)
                    {
                        // FedEx is called without the export path, which ExpToFedEx reads from the
                        // database itself.
                        iOrders = ExpToFedEx(Program.OrdID, Program.BusID);
                        sResult += iOrders[0].ToString() + " Order(s) Exported.\r\n";
                        sResult += iOrders[0].ToString() + " Header  File(s).\r\n";
                        sResult += iOrders[1].ToString() + " Invoice File(s).\r\n";
                        sResult += iOrders[2].ToString() + " Product File(s).\r\n";
                    }
                    else if (Program.ToInt(rsOrder.Rows[0]["DelMode"].ToString()) == 4)
                    {
                        iOrders = ExpToUPSWorldShip(sFileName, Program.OrdID, Program.BusID, true);
                        sResult += iOrders[0].ToString() + " Order(s) Exported.\r\n";
                        sResult += iOrders[0].ToString() + " Header  File(s).\r\n";
                        sResult += iOrders[1].ToString() + " Invoice File(s).\r\n";
                        sResult += iOrders[2].ToString() + " Product File(s).\r\n";
                    }
                    else
                        iOrders = new int[3];
                }
                else
                    MessageBox.Show("Please Select an Option (e.g. Process Labels)", "Nothing to do...");
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                // Any exception in the steps above ends the scan with this message. The option
                // checkboxes keep their state.
                MessageBox.Show(ex.Message, "Error in ProcessOrder Procedure...");
            }
        }

        //Function to scan Hand Held Scanner within ScanText Box
        private void txtID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A scanner ends each code with a carriage return. Marking the key handled keeps the
            // multiline box from adding a line, and the box is cleared after every Enter whatever
            // the outcome.
            if (e.KeyChar == '\r')
            {
                this.Cursor = Cursors.WaitCursor;
                if (txtID.Text != "")
                    ProcessOrder();
                e.Handled = true;
                this.Cursor = Cursors.Default;
                txtID.Text = "";
            }
        }//End txtID_KeyPress Function

        #region ExpToFedEx() function
        /// <summary>
        /// ExpToFedEx() reads the order from the db and writes it to the FedEx export path for CSV import,
        /// then reads the tracking numbers back
        /// </summary>
        /// <param name="iOrderID"></param>
        /// <param name="iBusID"></param>
        /// <returns>first element: 1 if successful
        ///          second element: supposed to be DataCount -always 0
        ///          third element: return of CustomBox</returns>
        internal int[] ExpToFedEx(int iOrderID, int iBusID)
        {
            // Same cycle as the UPS exports with FedEx specifics: the export path is looked up
            // here, the CSV has a header row and one line per package unit, results come from
            // GetFedExTrackingNo, and tracking rows use ship-via 3. Returns {1, 0, box result},
            // all zeros for an empty box result, or {0, 0, 0} on an exception.
            DataTable rsTrk = new DataTable();
            DataTable rsOrders = new DataTable();
            DataTable rsHeader = new DataTable();
            String sFileName = "";
            VelroVo.Classes.DBAccess db;
            SqlCommand cmd;
            SqlCommand cmdStoredProcedure;
            SqlCommand sqlGetTrackingNo;
            SqlDataAdapter adapter;
            DialogResult drDialogResult = DialogResult.None;
            int i = 0;
            int j = 0;
            int iQty = 0;
            int iBoxStat = 0;
            int iRtnStat = 0;
            // Never changed here, so the second return element is always 0.
            int DataCount = 0; //0
            string sResult = "";
            string sLine_;
            string sPackage;
            string[] strArray;
            //----Tracking Numbers
            string[] strChargeInfo;
            string sTrackingNoList;
            string sQuote;
            string sService;
            int iTrackingSnipTo;
            int iRow;
            DateTime dMaxDate = DateTime.Now;
            DateTime dWaitDate = DateTime.Now;
            try
            {
                cmd = new SqlCommand();
                cmdStoredProcedure = new SqlCommand();
                sqlGetTrackingNo = new SqlCommand();
                db = new VelroVo.Classes.DBAccess(m_Key);
                //----Set where the export goes
                cmd = new SqlCommand("[dbo].[GetPathBySiteByID]", db.GetConnection());
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@site_id", System.Data.SqlDbType.Int).Value = Program.m_SiteID;
                cmd.Parameters["@site_id"].Direction = System.Data.ParameterDirection.Input;
                // The FedEx Export path type gives the file to write; the return file comes from
                // m_FedExRtnPath, set in Load.
                cmd.Parameters.Add("@path_type", System.Data.SqlDbType.VarChar, 50).Value = "FedEx Export";
                cmd.Parameters["@path_type"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@rtn_path", System.Data.SqlDbType.VarChar, 1280).Direction = System.Data.ParameterDirection.Output;
                cmd.ExecuteNonQuery();
                sFileName = cmd.Parameters["@rtn_path"].Value.ToString();
                cmd.Connection.Close();
                cmd = null;
                // Same leftover-file wait as the UPS exports. j is not reset afterwards, so checks
                // made here also count against the 120-check limit of the later wait.
                while (File.Exists(sFileName))
                {
                    j++;
                    if (j == 10)
                    {
                        sResult = "The file named '" + sFileName.ToString();
                        sResult += "' has not been processed yet.\r\n";
                        sResult += "Please make sure that FedEx application import is running and started or delete the file.";
                        sResult += "\r\nDo you want to continue (select OK or Cancel)";
                        Cursor = Cursors.Default;
                        drDialogResult = MessageBox.Show(sResult, "Warning...", System.Windows.Forms.MessageBoxButtons.OKCancel);
                        if (drDialogResult == DialogResult.OK)
                        {
                            return ExpToFedEx(iOrderID, iBusID);
                        }
                        else
                        {

                            int[] ret1 = { 1, DataCount, iBoxStat };
                            return ret1;
                        }
                    }
                    System.Threading.Thread.Sleep(500);
                }//End Exposed Wait Loop
                //----
                cmd = new SqlCommand("GetOrdersHByID", db.GetConnection());
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@ord_num", System.Data.SqlDbType.Int).Value = iOrderID;
                cmd.Parameters["@ord_num"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = iBusID;
                cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@site_id", System.Data.SqlDbType.Int).Value = Program.SiteID;
                cmd.Parameters["@site_id"].Direction = System.Data.ParameterDirection.Input;
                adapter = new SqlDataAdapter(cmd);
                // Header row 0 is read directly below, so an order with no header row ends in the
                // catch.
                adapter.Fill(rsHeader); //Order Headers Record Set
                cmd.Connection.Close();                
                cmd = new SqlCommand("GetOrdersPByID", db.GetConnection());
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@ord_num", System.Data.SqlDbType.Int).Value = iOrderID;
                cmd.Parameters["@ord_num"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = iBusID;
                cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                adapter = new SqlDataAdapter(cmd);
                adapter.Fill(rsOrders);
                cmd.Connection.Close();                
                cmdStoredProcedure = new SqlCommand("InsTracking", db.GetConnection());
                cmdStoredProcedure.CommandTimeout = db.CommandTimeout;
                cmdStoredProcedure.CommandType = System.Data.CommandType.StoredProcedure;
                cmdStoredProcedure.Parameters.Add("@OrdItemsID", System.Data.SqlDbType.UniqueIdentifier).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@TrackingNo", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ShipVia", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ServiceType", System.Data.SqlDbType.VarChar, 20).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ShipFrom", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@ThirdParty", System.Data.SqlDbType.VarChar, 25).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@PublishRate", System.Data.SqlDbType.Decimal).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters["@PublishRate"].Precision = 18;
                cmdStoredProcedure.Parameters["@PublishRate"].Scale = 4;
                cmdStoredProcedure.Parameters.Add("@AreaSurChg", System.Data.SqlDbType.Decimal).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters["@AreaSurChg"].Precision = 18;
                cmdStoredProcedure.Parameters["@AreaSurChg"].Scale = 4;
                cmdStoredProcedure.Parameters.Add("@CreateDate", System.Data.SqlDbType.DateTime).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@LastModDate", System.Data.SqlDbType.DateTime).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@LastModBy", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                cmdStoredProcedure.Parameters.Add("@rtnID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                cmdStoredProcedure.Prepare();
                //This is Code to get Tracking Numbers Assigned to Orders
                sqlGetTrackingNo = new SqlCommand("GetTrackingNoByOrderID", db.GetConnection());
                sqlGetTrackingNo.CommandTimeout = db.CommandTimeout;
                sqlGetTrackingNo.CommandType = System.Data.CommandType.StoredProcedure;
                sqlGetTrackingNo.Parameters.Add("@OrderID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                sqlGetTrackingNo.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Input;
                sqlGetTrackingNo.Prepare();

                IWin32Window owner;
                owner = this;
                Cursor = Cursors.Default;
                // Unlike the UPS exports, the wait cursor is restored before the result is tested.
                iBoxStat = Program.CustomBox(rsHeader.Rows[0]["ShipToName"].ToString(), iOrderID, Program.ToInt(rsHeader.Rows[0]["OrderID"].ToString()), ref rsOrders, ref owner);
                Cursor = Cursors.WaitCursor;
                if (iBoxStat < 1)
                {
                    return new int[3];
                }
                Cursor = Cursors.WaitCursor;
                String sAccount = rsHeader.Rows[0]["ShipFromAcctNo"].ToString();
                // The first line holds column names, and every data line must follow the same
                // 20-column order.
                sLine_ = "OrderNo, Company, Contact, Address1, Address2, City, State, Zip, Country, " +
                "Phone, Service, Bill2, BillAccount, CustRef, PO No, RecpEmail, Length, Width, Height, Weight\r\n";
                sQuote = '"'.ToString();
                // sService is the order-level part of each line. The doubled comma after OrderNo
                // leaves the Company column empty and puts the ship-to name in Contact.
                sService = iOrderID.ToString() + ",";//'OrderNo 
                sService += "," + sQuote + rsHeader.Rows[0]["ShipToName"].ToString() + sQuote + ",";
                sService += "" + sQuote + rsHeader.Rows[0]["ShipToAddress1"].ToString() + sQuote + ",";
                sService += "" + sQuote + rsHeader.Rows[0]["ShipToAddress2"].ToString() + sQuote + ",";
                sService += "" + rsHeader.Rows[0]["ShipToCity"].ToString() + ",";
                sService += "" + rsHeader.Rows[0]["ShipToProv"].ToString() + ",";
                sService += "" + rsHeader.Rows[0]["ShipToPostalCode"].ToString() + ",";
                sService += "" + rsHeader.Rows[0]["ShipToCountry"].ToString() + ",";
                sService += "" + rsHeader.Rows[0]["ShipToPhone"].ToString() + ",";
                sService += "" + rsHeader.Rows[0]["ServiceType"].ToString() + ",";
                // Bill2 is 1 with the ship-from account when there is no third-party account, and
                // 3 with the third-party account otherwise.
                if (rsHeader.Rows[0]["Party3rdUpsAcctNo"].ToString().Length == 0)
                    sService += "" + sQuote + "1" + sQuote + ",";                //'Bill2  
                else
                    sService += "" + sQuote + "3" + sQuote + ",";//'Bill2
                if (rsHeader.Rows[0]["Party3rdUpsAcctNo"].ToString().Length == 0)
                    sService += sQuote + sAccount + sQuote + ",";//'Account 
                else
                    sService += sQuote + rsHeader.Rows[0]["Party3rdUpsAcctNo"].ToString() + sQuote + ",";    //'Account  
                // CustRef is business-order, such as 3-1234.
                sService += iBusID + "-" + iOrderID + ",";//'CustRef
                // For each package row, sPackage holds the reference, recipient email, dimensions
                // and weight. The combined line is repeated once per unit, so Qty 3 writes three
                // identical lines.
                foreach (DataRow Rw in rsOrders.Rows)
                {
                    // In Reference4, double quotes become two single quotes through a temporary ~
                    // (so any ~ already there also becomes two single quotes), and commas become
                    // semicolons. In Reference5, double quotes become one single quote and commas
                    // become semicolons. Reference1 is used as stored.
                    sPackage = sQuote + Rw["Reference1"].ToString() + " " + Rw["Reference4"].ToString().Replace('"', '~').Replace("~", "''").Replace(',', ';') + " " + Rw["Reference5"].ToString().Replace('"', '\'').Replace(',', ';').ToString() + sQuote + ",";//'Reference             
                    sPackage += rsHeader.Rows[0]["ShipToEmail"].ToString() + ",";//'RecipEmail
                    sPackage += Rw["Length"].ToString() + ",";
                    sPackage += Rw["Width"].ToString() + ",";
                    sPackage += Rw["Height"].ToString() + ",";
                    sPackage += Rw["Weight"].ToString() + "\r\n";
                    int imax = Program.ToInt(Rw["Qty"].ToString());
                    for (int imaxr = 0; imaxr < imax; imaxr++)
                    {
                        sLine_ = sLine_ + sService + sPackage;
                    }
                }
                // sQuote is reused to hold the finished file text.
                sQuote = sLine_;
                sqlGetTrackingNo.Parameters["@OrderID"].Value = iOrderID;
                sqlGetTrackingNo.Parameters["@BusID"].Value = iBusID;
                adapter = new SqlDataAdapter(sqlGetTrackingNo);
                adapter.Fill(rsTrk);
                if (rsTrk.Rows.Count == 0)
                {
                    if (File.Exists(m_FedExRtnPath))
                        dMaxDate = File.GetLastWriteTime(m_FedExRtnPath);
                    else
                        dMaxDate = DateTime.Today;
                    // Creates or overwrites the export file; the next FedEx export waits while it
                    // still exists.
                    StreamWriter twFile = new StreamWriter(sFileName);
                    twFile.AutoFlush = true;
                    twFile.Write(sQuote);
                    twFile.Close();
                    twFile = null;
                    // Polls every 250 ms until the FedEx return file is newer than the call start.
                    // The limit of 120 checks (about 30 s) includes any made in the earlier loop.
                    // Only a newer file sets Processed; a timeout leaves two pipes.
                    while (dMaxDate < dWaitDate)
                    {
                        j++;
                        if (j > 120)
                        {
                            sResult = "||";
                            break;
                        }
                        if (File.Exists(m_FedExRtnPath))
                        {
                            dMaxDate = File.GetLastWriteTime(m_FedExRtnPath);
                            if (dMaxDate > dWaitDate)
                            {
                                sResult = "Processed";
                                break;
                            }
                        }
                        System.Threading.Thread.Sleep(250);
                    }
                    txtMsgBox.Text += "sUPSStatus =" + sResult + "\r\n";
                    txtMsgBox.Refresh();
                    if (sResult == "Processed")
                    {
                        // Returns |tracking~rate per matching line, or File In Use| if the file
                        // stays locked.
                        sTrackingNoList = GetFedExTrackingNo(m_FedExRtnPath, iOrderID);
                        txtMsgBox.Text += "\r\n" + sTrackingNoList;
                        txtMsgBox.Refresh();
                        // When the file stays locked, no tracking is stored, but the order is
                        // still stamped below.
                        if (sTrackingNoList != "File In Use|")
                        {
                            strArray = sTrackingNoList.Split('|');
                            // Part 0 is empty, so the last usable index is Count − 1. Units beyond
                            // the numbers found stop the inner loop for that row instead of
                            // throwing.
                            iTrackingSnipTo = strArray.Count() - 1;
                            iRow = 0;
                            for (i = 0; i < rsOrders.Rows.Count; ++i)
                            {
                                iQty = Program.ToInt(rsOrders.Rows[i]["Qty"].ToString());
                                for (j = 0; j < iQty; ++j)
                                {
                                    iRow = iRow + 1;
                                    if (iRow > iTrackingSnipTo)
                                        break;
                                    strChargeInfo = strArray[iRow].Split('~');
                                    cmdStoredProcedure.Parameters["@OrdItemsID"].Value = (Guid)rsOrders.Rows[i]["OrdItemsID"];
                                    // ShipVia 3 is stored for FedEx. Service and third-party
                                    // values come from the order header, and no area surcharge is
                                    // stored.
                                    cmdStoredProcedure.Parameters["@ShipVia"].Value = 3;  // FedEx
                                    cmdStoredProcedure.Parameters["@ServiceType"].Value = rsHeader.Rows[0]["ServiceType"].ToString();
                                    cmdStoredProcedure.Parameters["@ShipFrom"].Value = sAccount;
                                    cmdStoredProcedure.Parameters["@ThirdParty"].Value = rsHeader.Rows[0]["Party3rdUpsAcctNo"].ToString();
                                    cmdStoredProcedure.Parameters["@TrackingNo"].Value = strChargeInfo[0];
                                    cmdStoredProcedure.Parameters["@PublishRate"].Value = strChargeInfo[1];
                                    cmdStoredProcedure.Parameters["@AreaSurChg"].Value = 0;
                                    //----
                                    cmdStoredProcedure.Parameters["@CreateDate"].Value = DateTime.Now;
                                    cmdStoredProcedure.Parameters["@LastModDate"].Value = DateTime.Now;
                                    cmdStoredProcedure.Parameters["@LastModBy"].Value = Program.m_EmpID;
                                    cmdStoredProcedure.Parameters["@rtnID"].Value = 0;
                                    try
                                    {
                                      cmdStoredProcedure.ExecuteNonQuery();
                                    }
                                    catch (Exception ex)
                                    {
                                        // Insert errors are shown one at a time and the loop
                                        // continues.
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                        }//----if return is not Bad File In Use
                         //----
                        iRtnStat = UpdateOrdersExpTimeStamp(iOrderID, iBusID, System.DateTime.Now);
                        if (iRtnStat == 0)
                        {
                            Cursor = System.Windows.Forms.Cursors.Default;
                            MessageBox.Show("Updating the 'Export Time Stamp' failed for order #" + iOrderID.ToString() + ".");
                        }
                        else
                            swLog.Write("\r\ndtmExported " + DateTime.Now);
                    }
                    else
                    {
                        // Not processed within the wait: the order stays unstamped unless the
                        // operator confirms.
                        drDialogResult = MessageBox.Show("The order '" + iOrderID.ToString() + "' Did not process successfully by Worldship. The order is NOT marked for completion. If you want to complete it then click 'OK'.", "Warning...", System.Windows.Forms.MessageBoxButtons.OKCancel);
                        if (drDialogResult == DialogResult.OK)
                        {
                            iRtnStat = UpdateOrdersExpTimeStamp(iOrderID, iBusID, System.DateTime.Now);
                            if (iRtnStat == 0)
                            {
                                Cursor = System.Windows.Forms.Cursors.Default;
                                MessageBox.Show("Updating the 'Export Time Stamp' failed for order #" + iOrderID.ToString() + ".");
                            }
                            else
                                swLog.Write("\r\ndtmExported " + DateTime.Now);
                        }
                    }
                }
                else
                {
                    // Existing tracking blocks the export: no file is written and nothing is
                    // stamped.
                    MessageBox.Show("Order " + iOrderID.ToString() + " already has " + rsTrk.Rows.Count.ToString() + " tracking number(s) (" + rsTrk.Rows[0]["TrackingNo"] + ") attached to it and this order cannot be processed", "ExpToUPSWorldShip 613");
                }
                cmdStoredProcedure.Connection.Close();
                rsOrders = null;
                rsHeader = null;
                rsTrk = null;
                cmd = null;
                // Normal finish, also reached when existing tracking blocked the export.
                int[] ret2 = { 1, DataCount, iBoxStat };
                Cursor = Cursors.Default;
                return ret2;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error Occurred in ExpToFedExByOrdID Method...");
                // Unlike the UPS exports, an exception returns 0 as the first element.
                int[] ret1 = { 0, DataCount, 0 };
                return ret1;
            }
        }
        #endregion

        //----v.36 - Code moved from Individual procedures to proc which iterates thru all check boxes 
        private void chkProcess_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking or unticking Process clears every other option. The raised flag makes the
            // events fired by those resets do nothing.
            if (m_ChkState == 0)
            {
                m_ChkState = 1;
                // Uncheck all check checkboxes beside process label
                chkDeleteOrder.Checked = false;
                chkMarkComplete.Checked = false;
                chkMarkIncomplete.Checked = false;
                chkEditOrder.Checked = false;
                chkDeleteTracking.Checked = false;
                chkPackingList.Checked = false;
                chkCommercialInv.Checked = false;
                chkVoidShipment.Checked = false;
                m_ChkState = 0;
            }
        }

        private void chkDeleteOrder_CheckedChanged(object sender, EventArgs e)
        {
            // Any change to this box, ticking or unticking, clears the other options including
            // Process. Unticking it therefore leaves nothing selected, and ProcessOrder then asks
            // for an option.
            if (m_ChkState == 0)
            {
                m_ChkState = 1;
                chkMarkComplete.Checked = false;
                chkMarkIncomplete.Checked = false;
                chkEditOrder.Checked = false;
                chkDeleteTracking.Checked = false;
                chkPackingList.Checked = false;
                chkCommercialInv.Checked = false;
                chkVoidShipment.Checked = false;
                chkProcess.Checked = false;
                m_ChkState = 0;
            }
        }

        private void chkMarkComplete_CheckedChanged(object sender, EventArgs e)
        {
            // Same one-option rule for mark complete: every other box, Process included, is
            // cleared on any change.
            if (m_ChkState == 0)
            {
                m_ChkState = 1;
                chkDeleteOrder.Checked = false;
                chkMarkIncomplete.Checked = false;
                chkEditOrder.Checked = false;
                chkDeleteTracking.Checked = false;
                chkPackingList.Checked = false;
                chkCommercialInv.Checked = false;
                chkVoidShipment.Checked = false;
                chkProcess.Checked = false;
                m_ChkState = 0;
            }
        }

        private void chkMarkIncomplete_CheckedChanged(object sender, EventArgs e)
        {
            // Leaves delete tracking and void alone, so mark incomplete can stay combined with
            // them in the void sequence.
            if (m_ChkState == 0)
            {
                m_ChkState = 1;
                chkDeleteOrder.Checked = false;
                chkMarkComplete.Checked = false;
                chkEditOrder.Checked = false;
                chkPackingList.Checked = false;
                chkCommercialInv.Checked = false;
                chkProcess.Checked = false;
                m_ChkState = 0;
            }
        }

        private void chkEditOrder_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ChkState == 0)
            {
                // Same one-option rule for edit order.
                m_ChkState = 1;
                chkDeleteOrder.Checked = false;
                chkMarkComplete.Checked = false;
                chkMarkIncomplete.Checked = false;
                chkDeleteTracking.Checked = false;
                chkPackingList.Checked = false;
                chkCommercialInv.Checked = false;
                chkVoidShipment.Checked = false;
                chkProcess.Checked = false;
                m_ChkState = 0;
            }
        }

        private void chkDeleteTracking_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ChkState == 0)
            {
                // Clears mark incomplete as well. ProcessOrder raises the flag when unticking this
                // box so that mark incomplete survives.
                m_ChkState = 1;
                chkDeleteOrder.Checked = false;
                chkMarkComplete.Checked = false;
                chkMarkIncomplete.Checked = false;
                chkEditOrder.Checked = false;
                chkPackingList.Checked = false;
                chkCommercialInv.Checked = false;
                chkVoidShipment.Checked = false;
                chkProcess.Checked = false;
                m_ChkState = 0;
            }
        }

        private void chkCommercialInv_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ChkState == 0)
            {
                // Same one-option rule for the commercial invoice.
                m_ChkState = 1;
                chkDeleteOrder.Checked = false;
                chkMarkComplete.Checked = false;
                chkMarkIncomplete.Checked = false;
                chkEditOrder.Checked = false;
                chkDeleteTracking.Checked = false;
                chkPackingList.Checked = false;
                chkVoidShipment.Checked = false;
                chkProcess.Checked = false;
                m_ChkState = 0;
            }
        }

        private void chkPackingList_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ChkState == 0)
            {
                // Same one-option rule for the packing list.
                m_ChkState = 1;
                chkDeleteOrder.Checked = false;
                chkMarkComplete.Checked = false;
                chkMarkIncomplete.Checked = false;
                chkEditOrder.Checked = false;
                chkDeleteTracking.Checked = false;
                chkVoidShipment.Checked = false;
                chkCommercialInv.Checked = false;
                chkProcess.Checked = false;
                m_ChkState = 0;
            }
        }

        private void chkVoidShipment_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ChkState == 0)
            {
                // Any change to void also ticks mark incomplete and delete tracking, so one scan
                // can void the shipment, delete the stored tracking and clear the export time. The
                // packing list box is not cleared here.
                m_ChkState = 1;
                chkDeleteOrder.Checked = false;
                chkMarkComplete.Checked = false;
                chkMarkIncomplete.Checked = true;
                chkEditOrder.Checked = false;
                chkDeleteTracking.Checked = true;
                chkCommercialInv.Checked = false;
                chkProcess.Checked = false;
                m_ChkState = 0;
            }
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            // Same as a scanner Enter, for a typed code; the input is cleared afterwards.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (txtID.Text != "")
                ProcessOrder();
            this.Cursor = Cursors.Default;
            txtID.Text = "";//Reset
        }

        /// <summary>
        /// Reads the UPS XML return file forward-only. It returns Status|ShipFrom customer
        /// ID|third-party account|service type|ID|ship-to name|ship-to postal code, or just the
        /// status for Voided and Fail To Void. Fields are picked up only inside their parent
        /// sections, and reading stops at the first Reference5, so only the first package's
        /// reference is seen. Error markers keep the seven-field shape with six pipes.
        /// </summary>
        private static string GetUPSStatus(String sImpPath)
        {
            //'Code to read back Shipping information
            string Status = "";
            string Service = "";
            string Acc = "";
            string Acc3rd = "";
            string ID = "";
            string CompanyName = "";
            string PostalCode = "";
            string[] strID;
            Boolean bShipFrom = false;
            Boolean bShipTo = false;
            Boolean bThirdParty = false;
            Boolean bLoop = true;
            int iFileInUse = 0;
            int iLoopCnt = 0;
            XmlTextReader reader;
            try
            {
                // Waits up to 16 checks of 250 ms (about 4 s) for the file to be released before
                // opening it.
                while (Program.IsFileInUse(sImpPath))
                {
                    if (iFileInUse < 16) {
                        iFileInUse++;
                        System.Threading.Thread.Sleep(250);
                    }
                    else {
                        iFileInUse = 0;
                        return "File In Use||||||";
                    }
                }
                reader = new XmlTextReader(sImpPath);
                while (bLoop)
                {
                    try
                    {
                        // A read that fails because the file is locked reopens the reader and
                        // starts again from the top, using the same 16-retry budget as the wait
                        // above. Any other read error ends the loop with what was gathered so far.
                        reader.Read();
                    }
                    catch (Exception ex) {
                        if (ex.Message.StartsWith("The process cannot access the file")) {
                            if (iFileInUse < 16)
                            {
                                iFileInUse++;
                                System.Threading.Thread.Sleep(250);
                                reader = null;
                                reader = new XmlTextReader(sImpPath);
                                continue;
                            }
                            else
                                break;
                        }
                        else
                            break;
                    }
                    // On OpenShipment the first attribute is read. For a void answer that
                    // attribute is ProcessAction=Void, so the next one, the status, is read
                    // instead. Voided and Fail To Void return at once without the other fields.
                    if (reader.Name == "OpenShipment")
                    {
                        reader.MoveToNextAttribute();
                        if (reader.Value == "Void")
                            reader.MoveToNextAttribute();
                        Status = reader.Value;
                        if (Status == "Voided" || Status == "Fail To Void")
                        {
                            reader.Close();
                            return Status;
                        }
                    }
                    // More than 20 nodes in a row with no name are taken as a stuck read and
                    // return the loop marker. This is also how the loop ends when the file has no
                    // Reference5 before its end.
                    if (reader.Name == "")
                        iLoopCnt++;
                    else
                        iLoopCnt = 0;
                    if (iLoopCnt > 20)
                        return "Order.out loop||||||";
                    //Find Shipping information
                    if (reader.Name == "ShipFrom" && reader.NodeType == XmlNodeType.Element)
                        bShipFrom = true;
                    else if (reader.Name == "ShipFrom" && reader.NodeType == XmlNodeType.EndElement)
                        bShipFrom = false;
                    else if (reader.Name == "ShipTo" && reader.NodeType == XmlNodeType.Element)
                        bShipTo = true;
                    else if (reader.Name == "ShipTo" && reader.NodeType == XmlNodeType.EndElement)
                        bShipTo = false;
                    else if (reader.Name == "ThirdParty" && reader.NodeType == XmlNodeType.Element)
                        bThirdParty = true;
                    else if (reader.Name == "ThirdParty" && reader.NodeType == XmlNodeType.EndElement)
                        bThirdParty = false;
                    else if (reader.Name == "CompanyOrName" && reader.NodeType == XmlNodeType.Element && bShipTo)
                    {
                        // Read moves onto the element's text node, so Value is the element's
                        // content.
                        reader.Read();
                        CompanyName = reader.Value;
                    }
                    else if (reader.Name == "PostalCode" && reader.NodeType == XmlNodeType.Element && bShipTo)
                    {
                        reader.Read();
                        PostalCode = reader.Value;
                    }
                    else if (reader.Name == "CustomerID" && reader.NodeType == XmlNodeType.Element && bShipFrom)
                    {
                        reader.Read();
                        Acc = reader.Value;
                    }
                    else if (reader.Name == "UpsAccountNumber" && reader.NodeType == XmlNodeType.Element && bThirdParty)
                    {
                        reader.Read();
                        Acc3rd = reader.Value;
                    }
                    else if (reader.Name == "ServiceType" && reader.NodeType == XmlNodeType.Element)
                    {
                        reader.Read();
                        // The service type is read wherever it appears, not only inside a parent
                        // section.
                        Service = reader.Value;
                    }
                    else if (reader.Name == "Reference5" && reader.NodeType == XmlNodeType.Element)
                    {
                        reader.Read();
                        ID = reader.Value;
                        // Reference5 holds pipe-separated parts, and the second part is the ID. It
                        // is kept only when there are at least three parts: a|b|c gives b, while
                        // a|b gives empty.
                        strID = ID.Split('|');
                        if (!(strID.GetUpperBound(0) < 2))
                            ID = strID[1];
                        else
                            ID = "";
                        // Stops at the first Reference5, whatever fields are still unread.
                        break;
                    }
                }
                reader.Close();
            }
            catch(Exception ex){
                reader = null;
                MessageBox.Show(ex.Message, "Error In GetUPSStatus...");
            }
            // Seven fields joined with pipes; missing ones stay empty.
            return (Status + "|" + Acc + "|" + Acc3rd + "|" + Service + "|" + ID + "|" + CompanyName + "|" + PostalCode);
        }//End of GetUPSStatus()

        /// <summary>
        /// Scans the FedEx CSV for lines whose first column equals the order ID, after all double
        /// quotes are removed. For each match it appends |tracking~rate from columns 2 and 3. An
        /// empty result means no line matched. If the file stays locked for 16 checks, it returns
        /// File In Use|.
        /// </summary>
        private static string GetFedExTrackingNo(String sImpPath, int OrderID)
        {
            //----Code to read back Shipping information----
            string Status="";
            string[] strArray;
            int iFileInUse = 0;
            StreamReader Reader;
            string stringData="";


            try
            {
                while (Program.IsFileInUse(sImpPath))
                {
                    if (iFileInUse < 16) {
                        iFileInUse++;
                        System.Threading.Thread.Sleep(250);
                    }
                    else {
                        iFileInUse = 0;
                        Status = Status + "File In Use" + "|";
                        return Status;
                    }
                }
                Reader = new StreamReader(sImpPath);

                while (!Reader.EndOfStream)
                {
                    //'Read the current line
                    stringData = Reader.ReadLine();

                    //'Split on commas
                    strArray = stringData.Replace("\"", "").Split(',');
                    if (strArray[0] == OrderID.ToString())
                        Status = Status + "|" +strArray[2] + "~" + strArray[3];
                }
                Reader.Close();
            }
            catch (Exception ex)
            {
                Reader = null;
                MessageBox.Show(ex.Message, "Error In GetUPSFedExTrackingNo...");
            }
            return Status;

        }//End of GetFedExTrackingNo()

        /// <summary>
        /// Same scan on the UPS CSV return file. For each line whose first column is the order ID,
        /// it returns |tracking~service~rate from columns 1, 5 and 8, in file order.
        /// </summary>
        private static string GetUPSConnectTrackingNo(String sImpPath, int OrderID)
        {
            //----Code to read back Shipping information----
            string Status = "";
            string[] strArray;
            int iFileInUse = 0;
            StreamReader Reader;
            string stringData = "";


            try
            {
                while (Program.IsFileInUse(sImpPath))
                {
                    if (iFileInUse < 16) {
                        iFileInUse++;
                        System.Threading.Thread.Sleep(250);
                    }
                    else {
                        iFileInUse = 0;
                        Status = Status + "File In Use" + "|";
                        return Status;
                    }
                }
                Reader = new StreamReader(sImpPath);

                while (!Reader.EndOfStream)
                {
                    //'Read the current line
                    stringData = Reader.ReadLine();

                    //'Split on commas
                    strArray = stringData.Replace("\"", "").Split(',');
                    // Example: 1234,T1,a,b,c,03,d,e,9.80 adds |T1~03~9.80. ExpToUPS reads the
                    // parts in this order.
                    if (strArray[0] == OrderID.ToString())
                        Status = Status + "|" + strArray[1] + "~" + strArray[5] + "~" + strArray[8];
                }
                Reader.Close();
            }
            catch (Exception ex)
            {
                Reader = null;
                MessageBox.Show(ex.Message, "Error In GetUPSConnectTrackingNo...");
            }
            return Status;

        }//End of GetUPSConnectTrackingNo()

        /// <summary>
        ///          Inserted to deal with order numbers being reused    v.44 - 08-10-07
        /// </summary>
        /// <param name="OrderID">The unique order identifier
        /// (expected transaction id)</param>
        /// <param name="BusID"></param>
        /// <param name="dtmStamp">the timestamp for exporting data for shipping</param>
        private int UpdateOrdersExpTimeStamp(int OrderID, int BusID,System.DateTime dtmStamp)
        {
            // Returns @rtnvar, which callers read as the number of orders stamped. An error shows
            // a message and returns 0, the same value callers treat as a failed update.
            SqlCommand cmd;
            VelroVo.Classes.DBAccess db;
            int iOrd = 0;
            try
            {
                db = new VelroVo.Classes.DBAccess(m_Key);
                cmd = new SqlCommand();
                cmd.Connection = db.GetConnection();
                cmd.CommandTimeout = db.CommandTimeout;
                cmd.CommandText = "UpdateOrdersExpTimeStamp";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = OrderID;
                cmd.Parameters["@ID"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@BusID", System.Data.SqlDbType.Int).Value = BusID;
                cmd.Parameters["@BusID"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@dtmStamp", System.Data.SqlDbType.DateTime).Value = dtmStamp;
                cmd.Parameters["@dtmStamp"].Direction = System.Data.ParameterDirection.Input;
                cmd.Parameters.Add("@rtnvar", System.Data.SqlDbType.Int).Value = 0;
                cmd.Parameters["@rtnvar"].Direction = System.Data.ParameterDirection.InputOutput;
                cmd.ExecuteNonQuery();
                // The output comes back as an object and is converted through its text; a null
                // output also gives 0.
                iOrd = Program.ToInt(cmd.Parameters["@rtnvar"].Value.ToString());
                cmd.Connection.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show( ex.Message, "Error In UpdateOrdersExpTimeStamp...");
            }

            return iOrd;
        }

        private void bttnShowMsgBox_Click(object sender, EventArgs e)
        {
            // The arrow text doubles as the state: down means collapsed at height 245, up means
            // expanded at height 350 with txtMsgBox in view.
            if (bttnShowMsgBox.Text == "▼")
            {
                bttnShowMsgBox.Text = "▲";
                this.Height = 350;
            }
            else
            {
                bttnShowMsgBox.Text = "▼";
                this.Height = 245;
            }
        }

        /// <summary>
        /// Parses tracking numbers and charges from the UPS XML return file into
        /// |number~published~surcharge groups, one per package, in file order. Inside PackageRates,
        /// each TrackingNumber starts a group, and the Published values under PackageCharges and
        /// Delivery_AreaSurcharge are each appended after a ~; reading ends at the end of
        /// PackageRates. Numbers from a TrackingNumbers element seen before any PackageRates get
        /// fixed 0.00 charges.
        /// </summary>
        private static string GetUPSTrackingNo(String sImpPath)
        {
            string TrackString = "";
            string Temp = "";
            Boolean bPkgRate = false;
            Boolean bPkgRates = false;
            Boolean bTracking = false;
            Boolean bPkgCharges = false;
            Boolean bAreaCharges = false;
            Boolean bLoop = true;
            int iFileInUse = 0;
            XmlTextReader reader;
            try
            {
                //----Check to see if file is in use before trying to read it.
                while (Program.IsFileInUse(sImpPath)) 
                {
                    // Waits up to 16 checks of 250 ms for the file to be released; after that it
                    // returns the File In Use marker.
                    if (iFileInUse<16) {
                        iFileInUse++;
                        System.Threading.Thread.Sleep(250);
                    }
                    else {
                        iFileInUse = 0;
                        TrackString = TrackString + "File In Use|||";
                        return TrackString;
                    }
                }
                reader = new XmlTextReader(sImpPath);
                //----CE Added to resolve xml read error----
                while (bLoop) {
                    try
                    {
                        reader.Read();
                        bLoop = false;
                    }
                    catch (Exception ex)
                    {
                        Temp = ex.Message;
                        if (Temp.StartsWith("The process cannot access the file"))
                        {
                            if (iFileInUse < 16) {
                                iFileInUse++;
                                System.Threading.Thread.Sleep(250);
                                reader = null;
                                reader = new XmlTextReader(sImpPath);
                                continue;
                            }
                            else
                                break;
                        }
                        else
                            break;
                    }
                }
                //-------
                while (reader.Read())
                {
                    // Nodes without a name, such as text and whitespace, are skipped.
                    if (reader.Name == "")
                    {}
                    else
                    {
                        // The end of PackageRates ends parsing, so nothing after it is read.
                        if (reader.Name == "PackageRates")
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                                bPkgRates = true;
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                break;
                            }
                        }
                        else if (reader.Name == "TrackingNumbers" && bPkgRates == false)
                            bTracking = true;
                        if (bPkgRates == true)
                        {
                            if (reader.Name == "TrackingNumber")
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    // The text node holds the number. The second Read moves onto
                                    // the closing tag.
                                    reader.Read();
                                    TrackString = TrackString + "|" + reader.Value;
                                    reader.Read();
                                }
                            // Any element start other than PackageRate turns charge collection on,
                            // and any end tag other than PackageRate turns it off. Charges are
                            // therefore picked up only on element starts.
                            if (reader.Name != "PackageRate" && reader.NodeType == XmlNodeType.Element)
                                bPkgRate = true;
                            else if (reader.Name != "PackageRate" && reader.NodeType == XmlNodeType.EndElement)
                                bPkgRate = false;
                            if (bPkgRate == true)
                            {
                                // Each charge section adds its own ~ before its Published value. A
                                // surcharge section without a Published child leaves an empty
                                // field.
                                if (reader.Name == "PackageCharges" && reader.NodeType == XmlNodeType.Element)
                                {
                                    bPkgCharges = true;
                                    TrackString += "~";
                                }
                                else if (reader.Name == "PackageCharges" && reader.NodeType == XmlNodeType.EndElement)
                                    bPkgCharges = false;
                                else if (reader.Name == "Delivery_AreaSurcharge" && reader.NodeType == XmlNodeType.Element)
                                {
                                    bAreaCharges = true;
                                    TrackString += "~";
                                }
                                else if (reader.Name == "Delivery_AreaSurcharge" && reader.NodeType == XmlNodeType.EndElement)
                                    bAreaCharges = false;
                                else if (reader.Name == "Published" && reader.NodeType == XmlNodeType.Element && bPkgCharges)
                                {
                                    // Each flag is cleared after its first Published value, so
                                    // only one value per section is taken.
                                    reader.Read();
                                    TrackString = TrackString + reader.Value;
                                    bPkgCharges = false;
                                }
                                else if (reader.Name == "Published" && reader.NodeType == XmlNodeType.Element && bAreaCharges)
                                {
                                    reader.Read();
                                    TrackString = TrackString + reader.Value;
                                    bAreaCharges = false;
                                }
                            }
                        }
                        else if (bTracking == true)
                        {

                            // Fallback format when no PackageRates section was seen first: charges
                            // are written as 0.00 so every group still has three parts.
                            if (reader.Name == "TrackingNumber")
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    reader.Read();
                                    // Example: a number T1 here adds |T1~0.00~0.00.
                                    TrackString += "|" + reader.Value + "~0.00~0.00";
                                    reader.Read();
                                }
                        }
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                reader = null;
                MessageBox.Show(ex.Message, "Error In GetUPSTrackingNo...");
            }
            return TrackString;
        }//End of GetUPSTrackingNo()

        /// <summary>
        /// Stores the selected index in the frmScan setting that Load reads back. It is attached
        /// only from Load, and only when the restore there ran.
        /// </summary>
        private void cboBus_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            if (cboBus.SelectedIndex > -1)
            {
                if (VelroVo.Properties.Settings.Default.frmScan != cboBus.SelectedIndex)
                {
                    VelroVo.Properties.Settings.Default.frmScan = cboBus.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Writes the close line and closes the log. If Load never opened it, the null reference
        /// lands in the catch and a message is shown.
        /// </summary>
        private void frmUPSScan_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                swLog.Write("\r\nForm Closed " + DateTime.Now.ToString());
                swLog.Close();
                swLog = null;
            }
            catch (Exception ex)
            {
                swLog = null;
                MessageBox.Show(ex.Message, "Error In Closing frmUPSScan Form...");
            }
        }
    }
}
