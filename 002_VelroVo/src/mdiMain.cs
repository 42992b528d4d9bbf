/*
 * Hosts the application's child windows in one MDI frame and shows the current database connection
 * in the status strip. The constructor opens frmMain as the first child, then builds a DBAccess
 * from Program.m_Key to report the database, server and user. Each menu item creates a new child
 * form under this frame, except the two Connect items, which open modal dialogs. After the
 * database dialog closes, the status text is rebuilt from the saved settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelroVo.Forms;

namespace VelroVo
{
    public class mdiMain : Form
    {
        private MenuStrip menuStrip;
        private StatusStrip statMain;
        private ToolStripStatusLabel tsslInfo;
        private ToolStripMenuItem mnuConnect;
        private ToolTip toolTip;
        private ToolStripMenuItem mnuReports;
        private ToolStripMenuItem mnuPrint;
        private ToolStripMenuItem mnuImpProds;
        private ToolStripMenuItem mnuExit;
        private ToolStripMenuItem mnuWindows;
        private ToolStripMenuItem mnuOpen;
        private ToolStripMenuItem mnuUPSScan;
        private ToolStripMenuItem mnuImpOrds;
        private ToolStripMenuItem mnuImpUPSInv;
        private ToolStripMenuItem mnuImpTrackNo;
        private ToolStripMenuItem mnuDBConnect;
        private ToolStripMenuItem mnuNSConnect;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem setUpToolStripMenuItem;
        private ToolStripMenuItem shippersToolStripMenuItem;
        private ToolStripMenuItem impExpSpecsToolStripMenuItem;

        public mdiMain()
        {
            this.InitializeComponent();
            Form Main = new frmMain();
            Main.MdiParent = this;
            Main.TopLevel = false;
            Main.TopMost = false;
            Main.Show();
            //try to connect to databse on open and display info in status strip
            try
            {
                // The DBAccess constructor loads server, database and user from the saved settings
                // before it tries to open a connection, so the names shown here come from the
                // settings even if that open fails.
                Classes.DBAccess dba = new Classes.DBAccess(Program.m_Key);
                this.statMain.Items[0].Text = "Currently Connected To: " + dba.DatabaseName + " on " + dba.ServerName +  " User: " + Program.m_CurrentDomain+"\\"+Program.m_User;
                dba.CloseConnection();
                dba = null;
            }
            catch
            {
                // Replaces the status text only when building the DBAccess or the message throws.
                this.statMain.Items[0].Text = "!!! - Connection Is Invalid - !!!";
            }
        }

        /// <summary>
        /// The designer container owns the ToolTip, so disposing it here releases that ToolTip
        /// along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting mnuWindows as MdiWindowListItem makes WinForms list the open child windows under
        /// that menu. Print and Import Products are hidden, and statMain's first item is tsslInfo,
        /// which the status code writes through Items[0].
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUPSScan = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImpOrds = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImpUPSInv = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImpTrackNo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReports = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDBConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNSConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImpProds = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shippersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.statMain = new System.Windows.Forms.StatusStrip();
            this.tsslInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.impExpSpecsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.statMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpen,
            this.mnuReports,
            this.mnuConnect,
            this.mnuPrint,
            this.mnuImpProds,
            this.toolsToolStripMenuItem,
            this.mnuWindows,
            this.mnuExit});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.MdiWindowListItem = this.mnuWindows;
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(723, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "MenuStrip";
            // 
            // mnuOpen
            // 
            this.mnuOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuUPSScan,
            this.mnuImpOrds,
            this.mnuImpUPSInv,
            this.mnuImpTrackNo});
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new System.Drawing.Size(48, 20);
            this.mnuOpen.Text = "&Open";
            // 
            // mnuUPSScan
            // 
            this.mnuUPSScan.Name = "mnuUPSScan";
            this.mnuUPSScan.Size = new System.Drawing.Size(192, 22);
            this.mnuUPSScan.Text = "&UPS Scan";
            this.mnuUPSScan.Click += new System.EventHandler(this.mnuUPSScan_Click);
            // 
            // mnuImpOrds
            // 
            this.mnuImpOrds.Name = "mnuImpOrds";
            this.mnuImpOrds.Size = new System.Drawing.Size(192, 22);
            this.mnuImpOrds.Text = "&Import Orders";
            this.mnuImpOrds.Click += new System.EventHandler(this.mnuImpOrds_Click);
            // 
            // mnuImpUPSInv
            // 
            this.mnuImpUPSInv.Name = "mnuImpUPSInv";
            this.mnuImpUPSInv.Size = new System.Drawing.Size(192, 22);
            this.mnuImpUPSInv.Text = "Import UPS I&nv.";
            this.mnuImpUPSInv.Click += new System.EventHandler(this.mnuImpUPSInv_Click);
            // 
            // mnuImpTrackNo
            // 
            this.mnuImpTrackNo.Name = "mnuImpTrackNo";
            this.mnuImpTrackNo.Size = new System.Drawing.Size(192, 22);
            this.mnuImpTrackNo.Text = "Import &Tracking Num.";
            this.mnuImpTrackNo.Click += new System.EventHandler(this.mnuImpTrackNo_Click);
            // 
            // mnuReports
            // 
            this.mnuReports.Name = "mnuReports";
            this.mnuReports.Size = new System.Drawing.Size(59, 20);
            this.mnuReports.Text = "&Reports";
            this.mnuReports.Click += new System.EventHandler(this.mnuReports_Click);
            // 
            // mnuConnect
            // 
            this.mnuConnect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDBConnect,
            this.mnuNSConnect});
            this.mnuConnect.Name = "mnuConnect";
            this.mnuConnect.Size = new System.Drawing.Size(64, 20);
            this.mnuConnect.Text = "&Connect";
            // 
            // mnuDBConnect
            // 
            this.mnuDBConnect.Name = "mnuDBConnect";
            this.mnuDBConnect.Size = new System.Drawing.Size(122, 22);
            this.mnuDBConnect.Text = "Database";
            this.mnuDBConnect.Click += new System.EventHandler(this.mnuDBConnect_Click);
            // 
            // mnuNSConnect
            // 
            this.mnuNSConnect.Name = "mnuNSConnect";
            this.mnuNSConnect.Size = new System.Drawing.Size(122, 22);
            this.mnuNSConnect.Text = "Netsuite";
            this.mnuNSConnect.Click += new System.EventHandler(this.mnuNSConnect_Click);
            // 
            // mnuPrint
            // 
            this.mnuPrint.Name = "mnuPrint";
            this.mnuPrint.Size = new System.Drawing.Size(44, 20);
            this.mnuPrint.Text = "&Print";
            this.mnuPrint.Visible = false;
            // 
            // mnuImpProds
            // 
            this.mnuImpProds.Name = "mnuImpProds";
            this.mnuImpProds.Size = new System.Drawing.Size(105, 20);
            this.mnuImpProds.Text = "I&mport Products";
            this.mnuImpProds.Visible = false;
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setUpToolStripMenuItem,
            this.shippersToolStripMenuItem,
            this.impExpSpecsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // setUpToolStripMenuItem
            // 
            this.setUpToolStripMenuItem.Name = "setUpToolStripMenuItem";
            this.setUpToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.setUpToolStripMenuItem.Text = "Set &Up";
            this.setUpToolStripMenuItem.Click += new System.EventHandler(this.setUpToolStripMenuItem_Click);
            // 
            // shippersToolStripMenuItem
            // 
            this.shippersToolStripMenuItem.Name = "shippersToolStripMenuItem";
            this.shippersToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.shippersToolStripMenuItem.Text = "&Shippers";
            this.shippersToolStripMenuItem.Click += new System.EventHandler(this.shippersToolStripMenuItem_Click);
            // 
            // mnuWindows
            // 
            this.mnuWindows.Name = "mnuWindows";
            this.mnuWindows.Size = new System.Drawing.Size(68, 20);
            this.mnuWindows.Text = "&Windows";
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(37, 20);
            this.mnuExit.Text = "&Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // statMain
            // 
            this.statMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslInfo});
            this.statMain.Location = new System.Drawing.Point(0, 505);
            this.statMain.Name = "statMain";
            this.statMain.Size = new System.Drawing.Size(723, 22);
            this.statMain.TabIndex = 2;
            this.statMain.Text = "Status";
            // 
            // tsslInfo
            // 
            this.tsslInfo.BackColor = System.Drawing.Color.White;
            this.tsslInfo.Name = "tsslInfo";
            this.tsslInfo.Size = new System.Drawing.Size(39, 17);
            this.tsslInfo.Text = "Status";
            // 
            // impExpSpecsToolStripMenuItem
            // 
            this.impExpSpecsToolStripMenuItem.Name = "impExpSpecsToolStripMenuItem";
            this.impExpSpecsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.impExpSpecsToolStripMenuItem.Text = "&ImpExpSpecs";
            this.impExpSpecsToolStripMenuItem.Click += new System.EventHandler(this.impExpSpecsToolStripMenuItem_Click);
            // 
            // mdiMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(723, 527);
            this.Controls.Add(this.statMain);
            this.Controls.Add(this.menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "mdiMain";
            this.Text = "SID ";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statMain.ResumeLayout(false);
            this.statMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// The ToolTip is created against this container, which is why Dispose checks it for null
        /// before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        //menu strip
        private void mnuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void mnuConnect_Click(object sender, EventArgs e)
        {
        }


        private void mnuReports_Click(object sender, EventArgs e)
        {
            // The wait cursor covers only building and showing the report form, then reverts.
            this.Cursor = Cursors.WaitCursor;
            frmReporting reports = new frmReporting();
            reports.MdiParent = this;
            reports.Show();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Each click creates a new instance, so repeated clicks open several UPS Scan windows side
        /// by side.
        /// </summary>
        private void mnuUPSScan_Click(object sender, EventArgs e)
        {
            frmUPSScan upsScan = new frmUPSScan();
            upsScan.MdiParent = this;
            upsScan.Show();
        }

        private void mnuImpOrds_Click(object sender, EventArgs e)
        {
                frmImpOrders impOrd = new frmImpOrders();
                impOrd.MdiParent = this;
                impOrd.Show();
        }

        private void mnuImpUPSInv_Click(object sender, EventArgs e)
        {
                frmImpUPSInv upsInv = new frmImpUPSInv();
                upsInv.MdiParent = this;
                upsInv.Show();
        }

        private void mnuImpTrackNo_Click(object sender, EventArgs e)
        {
                frmImpUPSTrackingNo impUPSTrackingNo = new frmImpUPSTrackingNo();
                impUPSTrackingNo.MdiParent = this;
                impUPSTrackingNo.Show();
        }

        private void mnuDBConnect_Click(object sender, EventArgs e)
        {
                frmConBuilder con = new frmConBuilder();
                // ShowDialog blocks, so the status refresh below runs only after the connection
                // builder closes and reads whatever it saved.
                con.ShowDialog(this);
                try
                {
                    Classes.DBAccess dba = new Classes.DBAccess(Program.m_Key);
                    this.statMain.Items[0].Text = "Currently Connected To: " + dba.DatabaseName + " on " + dba.ServerName + " User: " + Program.m_CurrentDomain + "\\" + Program.m_User;
                    dba.CloseConnection();
                    dba = null;
                }
                catch
                {
                }
        }


        private void mnuNSConnect_Click(object sender, EventArgs e)
        {
                // The Netsuite dialog is modal too, but the status strip is not refreshed
                // afterwards.
                frmNSBuilder con = new frmNSBuilder();
                con.ShowDialog(this);
        }

        private void setUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmSetup frm = new frmSetup();
            frm.MdiParent = this;
            frm.Show();
        }

        private void shippersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmShipper fShip = new frmShipper();
            fShip.MdiParent = this;
            fShip.Show();
        }

        private void impExpSpecsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmImpExpSpecs fImpExp = new frmImpExpSpecs();
            fImpExp.MdiParent = this;
            fImpExp.Show();
        }
    }
}
