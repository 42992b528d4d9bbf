namespace VelroVo.Forms {

    partial class frmImpOrders {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            this.lblVersion = new System.Windows.Forms.Label();
            this.chkTradeDirect = new System.Windows.Forms.CheckBox();
            this.chkKeepDelMode = new System.Windows.Forms.CheckBox();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.txtImpStatus = new System.Windows.Forms.TextBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.chkDelExisting = new System.Windows.Forms.CheckBox();
            this.cboImpExpSpecID = new System.Windows.Forms.ComboBox();
            this.lblImpExpSpecID = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(9, 35);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(434, 14);
            this.lblVersion.TabIndex = 0;
            this.lblVersion.Text = "Version";
            // 
            // chkTradeDirect
            // 
            this.chkTradeDirect.AutoSize = true;
            this.chkTradeDirect.Checked = true;
            this.chkTradeDirect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTradeDirect.Location = new System.Drawing.Point(196, 52);
            this.chkTradeDirect.Name = "chkTradeDirect";
            this.chkTradeDirect.Size = new System.Drawing.Size(85, 17);
            this.chkTradeDirect.TabIndex = 1;
            this.chkTradeDirect.Text = "&Trade Direct";
            this.chkTradeDirect.UseVisualStyleBackColor = true;
            this.chkTradeDirect.Visible = false;
            // 
            // chkKeepDelMode
            // 
            this.chkKeepDelMode.AutoSize = true;
            this.chkKeepDelMode.Location = new System.Drawing.Point(345, 55);
            this.chkKeepDelMode.Name = "chkKeepDelMode";
            this.chkKeepDelMode.Size = new System.Drawing.Size(163, 17);
            this.chkKeepDelMode.TabIndex = 3;
            this.chkKeepDelMode.Text = "&Keep Delivery Mode Settings";
            this.chkKeepDelMode.UseVisualStyleBackColor = true;
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(10, 269);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(497, 14);
            this.pBar.TabIndex = 6;
            this.pBar.Visible = false;
            // 
            // txtImpStatus
            // 
            this.txtImpStatus.Location = new System.Drawing.Point(10, 82);
            this.txtImpStatus.Multiline = true;
            this.txtImpStatus.Name = "txtImpStatus";
            this.txtImpStatus.Size = new System.Drawing.Size(496, 157);
            this.txtImpStatus.TabIndex = 4;
            this.txtImpStatus.TabStop = false;
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(13, 290);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 7;
            this.btnImport.Text = "&Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(430, 290);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 8;
            this.btnExit.Text = "E&xit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // txtStatus
            // 
            this.txtStatus.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.txtStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtStatus.Location = new System.Drawing.Point(10, 246);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(496, 13);
            this.txtStatus.TabIndex = 5;
            // 
            // chkDelExisting
            // 
            this.chkDelExisting.AutoSize = true;
            this.chkDelExisting.Checked = true;
            this.chkDelExisting.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDelExisting.Location = new System.Drawing.Point(10, 55);
            this.chkDelExisting.Name = "chkDelExisting";
            this.chkDelExisting.Size = new System.Drawing.Size(144, 17);
            this.chkDelExisting.TabIndex = 9;
            this.chkDelExisting.Text = "&Overwrite Existing Orders";
            this.chkDelExisting.UseVisualStyleBackColor = true;
            // 
            // cboImpExpSpecID
            // 
            this.cboImpExpSpecID.FormattingEnabled = true;
            this.cboImpExpSpecID.Location = new System.Drawing.Point(179, 13);
            this.cboImpExpSpecID.Name = "cboImpExpSpecID";
            this.cboImpExpSpecID.Size = new System.Drawing.Size(325, 21);
            this.cboImpExpSpecID.TabIndex = 10;
            // 
            // lblImpExpSpecID
            // 
            this.lblImpExpSpecID.AutoSize = true;
            this.lblImpExpSpecID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImpExpSpecID.Location = new System.Drawing.Point(55, 15);
            this.lblImpExpSpecID.Name = "lblImpExpSpecID";
            this.lblImpExpSpecID.Size = new System.Drawing.Size(120, 13);
            this.lblImpExpSpecID.TabIndex = 11;
            this.lblImpExpSpecID.Text = "Import Specification";
            // 
            // frmImpOrders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(513, 342);
            this.ControlBox = false;
            this.Controls.Add(this.lblImpExpSpecID);
            this.Controls.Add(this.cboImpExpSpecID);
            this.Controls.Add(this.chkDelExisting);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.txtImpStatus);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.chkKeepDelMode);
            this.Controls.Add(this.chkTradeDirect);
            this.Controls.Add(this.lblVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImpOrders";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import Orders.CSV From NetSuite";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmImpOrders_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.CheckBox chkTradeDirect;
        private System.Windows.Forms.CheckBox chkKeepDelMode;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.TextBox txtImpStatus;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.CheckBox chkDelExisting;
        private System.Windows.Forms.ComboBox cboImpExpSpecID;
        private System.Windows.Forms.Label lblImpExpSpecID;
    }
}
