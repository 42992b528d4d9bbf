namespace VelroVo.Forms
{
    partial class frmConBuilder
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblServer = new System.Windows.Forms.Label();
            this.cboServer = new System.Windows.Forms.ComboBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.txtDatabase = new System.Windows.Forms.TextBox();
            this.lblLogon = new System.Windows.Forms.Label();
            this.txtLogon = new System.Windows.Forms.TextBox();
            this.lblPwd = new System.Windows.Forms.Label();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.lblConnTimeout = new System.Windows.Forms.Label();
            this.cboConnTimeout = new System.Windows.Forms.ComboBox();
            this.lblCmdTimeout = new System.Windows.Forms.Label();
            this.cboCmdTimeout = new System.Windows.Forms.ComboBox();
            this.lblPacketSize = new System.Windows.Forms.Label();
            this.cboPacketSize = new System.Windows.Forms.ComboBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(8, 5);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(100, 17);
            this.lblServer.TabIndex = 0;
            this.lblServer.Text = "&Server";
            // 
            // cboServer
            // 
            this.cboServer.Location = new System.Drawing.Point(8, 25);
            this.cboServer.Name = "cboServer";
            this.cboServer.Size = new System.Drawing.Size(276, 21);
            this.cboServer.TabIndex = 1;
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(8, 51);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(100, 17);
            this.lblDatabase.TabIndex = 2;
            this.lblDatabase.Text = "&Database";
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(8, 71);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(276, 23);
            this.txtDatabase.TabIndex = 3;
            // 
            // lblLogon
            // 
            this.lblLogon.AutoSize = true;
            this.lblLogon.Location = new System.Drawing.Point(8, 97);
            this.lblLogon.Name = "lblLogon";
            this.lblLogon.Size = new System.Drawing.Size(100, 17);
            this.lblLogon.TabIndex = 4;
            this.lblLogon.Text = "&User";
            // 
            // txtLogon
            // 
            this.txtLogon.Location = new System.Drawing.Point(8, 117);
            this.txtLogon.Name = "txtLogon";
            this.txtLogon.Size = new System.Drawing.Size(276, 23);
            this.txtLogon.TabIndex = 5;
            // 
            // lblPwd
            // 
            this.lblPwd.AutoSize = true;
            this.lblPwd.Location = new System.Drawing.Point(8, 143);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(100, 17);
            this.lblPwd.TabIndex = 6;
            this.lblPwd.Text = "&Password";
            // 
            // txtPwd
            // 
            this.txtPwd.UseSystemPasswordChar = true;
            this.txtPwd.Location = new System.Drawing.Point(8, 163);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(276, 23);
            this.txtPwd.TabIndex = 7;
            // 
            // lblConnTimeout
            // 
            this.lblConnTimeout.AutoSize = true;
            this.lblConnTimeout.Location = new System.Drawing.Point(8, 189);
            this.lblConnTimeout.Name = "lblConnTimeout";
            this.lblConnTimeout.Size = new System.Drawing.Size(130, 17);
            this.lblConnTimeout.TabIndex = 8;
            this.lblConnTimeout.Text = "Connect Timeout";
            // 
            // cboConnTimeout
            // 
            this.cboConnTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConnTimeout.Location = new System.Drawing.Point(8, 209);
            this.cboConnTimeout.Name = "cboConnTimeout";
            this.cboConnTimeout.Size = new System.Drawing.Size(90, 21);
            this.cboConnTimeout.TabIndex = 9;
            // 
            // lblCmdTimeout
            // 
            this.lblCmdTimeout.AutoSize = true;
            this.lblCmdTimeout.Location = new System.Drawing.Point(150, 189);
            this.lblCmdTimeout.Name = "lblCmdTimeout";
            this.lblCmdTimeout.Size = new System.Drawing.Size(130, 17);
            this.lblCmdTimeout.TabIndex = 10;
            this.lblCmdTimeout.Text = "Command Timeout";
            // 
            // cboCmdTimeout
            // 
            this.cboCmdTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCmdTimeout.Location = new System.Drawing.Point(150, 209);
            this.cboCmdTimeout.Name = "cboCmdTimeout";
            this.cboCmdTimeout.Size = new System.Drawing.Size(90, 21);
            this.cboCmdTimeout.TabIndex = 11;
            // 
            // lblPacketSize
            // 
            this.lblPacketSize.AutoSize = true;
            this.lblPacketSize.Location = new System.Drawing.Point(8, 235);
            this.lblPacketSize.Name = "lblPacketSize";
            this.lblPacketSize.Size = new System.Drawing.Size(130, 17);
            this.lblPacketSize.TabIndex = 12;
            this.lblPacketSize.Text = "Packet Size";
            // 
            // cboPacketSize
            // 
            this.cboPacketSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPacketSize.Location = new System.Drawing.Point(8, 255);
            this.cboPacketSize.Name = "cboPacketSize";
            this.cboPacketSize.Size = new System.Drawing.Size(132, 21);
            this.cboPacketSize.TabIndex = 13;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(8, 285);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(276, 17);
            this.lblResult.TabIndex = 14;
            this.lblResult.Text = "";
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(8, 307);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(70, 23);
            this.btnTest.TabIndex = 15;
            this.btnTest.Text = "&Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(110, 307);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 23);
            this.btnSave.TabIndex = 16;
            this.btnSave.Text = "Save and &Exit";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(206, 307);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmConBuilder
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 338);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.cboServer);
            this.Controls.Add(this.lblDatabase);
            this.Controls.Add(this.txtDatabase);
            this.Controls.Add(this.lblLogon);
            this.Controls.Add(this.txtLogon);
            this.Controls.Add(this.lblPwd);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.lblConnTimeout);
            this.Controls.Add(this.cboConnTimeout);
            this.Controls.Add(this.lblCmdTimeout);
            this.Controls.Add(this.cboCmdTimeout);
            this.Controls.Add(this.lblPacketSize);
            this.Controls.Add(this.cboPacketSize);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConBuilder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Connection Builder";
            this.Load += new System.EventHandler(this.frmConBuilder_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.ComboBox cboServer;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.TextBox txtDatabase;
        private System.Windows.Forms.Label lblLogon;
        private System.Windows.Forms.TextBox txtLogon;
        private System.Windows.Forms.Label lblPwd;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.Label lblConnTimeout;
        private System.Windows.Forms.ComboBox cboConnTimeout;
        private System.Windows.Forms.Label lblCmdTimeout;
        private System.Windows.Forms.ComboBox cboCmdTimeout;
        private System.Windows.Forms.Label lblPacketSize;
        private System.Windows.Forms.ComboBox cboPacketSize;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
