namespace VelroVo.Forms
{
    partial class frmSetup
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
            this.lblConsignor = new System.Windows.Forms.Label();
            this.cboConsignor = new System.Windows.Forms.ComboBox();
            this.lblShipper = new System.Windows.Forms.Label();
            this.cboShipper = new System.Windows.Forms.ComboBox();
            this.lblShipTerminal = new System.Windows.Forms.Label();
            this.cboShipTerminal = new System.Windows.Forms.ComboBox();
            this.lblBroker = new System.Windows.Forms.Label();
            this.cboBroker = new System.Windows.Forms.ComboBox();
            this.lblCountry = new System.Windows.Forms.Label();
            this.cboCountry = new System.Windows.Forms.ComboBox();
            this.lblPortOfArrival = new System.Windows.Forms.Label();
            this.cboPortOfArrival = new System.Windows.Forms.ComboBox();
            this.lblPortOfOrigin = new System.Windows.Forms.Label();
            this.txtPortOfOrigin = new System.Windows.Forms.TextBox();
            this.lblNetSuiteShipVia = new System.Windows.Forms.Label();
            this.txtNetSuiteShipVia = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblConsignor
            // 
            this.lblConsignor.AutoSize = true;
            this.lblConsignor.Location = new System.Drawing.Point(12, 15);
            this.lblConsignor.Name = "lblConsignor";
            this.lblConsignor.Size = new System.Drawing.Size(120, 17);
            this.lblConsignor.TabIndex = 0;
            this.lblConsignor.Text = "Consignor";
            // 
            // cboConsignor
            // 
            this.cboConsignor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConsignor.Location = new System.Drawing.Point(140, 12);
            this.cboConsignor.Name = "cboConsignor";
            this.cboConsignor.Size = new System.Drawing.Size(300, 21);
            this.cboConsignor.TabIndex = 1;
            // 
            // lblShipper
            // 
            this.lblShipper.AutoSize = true;
            this.lblShipper.Location = new System.Drawing.Point(12, 43);
            this.lblShipper.Name = "lblShipper";
            this.lblShipper.Size = new System.Drawing.Size(120, 17);
            this.lblShipper.TabIndex = 2;
            this.lblShipper.Text = "Shipper";
            // 
            // cboShipper
            // 
            this.cboShipper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboShipper.Location = new System.Drawing.Point(140, 40);
            this.cboShipper.Name = "cboShipper";
            this.cboShipper.Size = new System.Drawing.Size(300, 21);
            this.cboShipper.TabIndex = 3;
            // 
            // lblShipTerminal
            // 
            this.lblShipTerminal.AutoSize = true;
            this.lblShipTerminal.Location = new System.Drawing.Point(12, 71);
            this.lblShipTerminal.Name = "lblShipTerminal";
            this.lblShipTerminal.Size = new System.Drawing.Size(120, 17);
            this.lblShipTerminal.TabIndex = 4;
            this.lblShipTerminal.Text = "Ship Terminal";
            // 
            // cboShipTerminal
            // 
            this.cboShipTerminal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboShipTerminal.Location = new System.Drawing.Point(140, 68);
            this.cboShipTerminal.Name = "cboShipTerminal";
            this.cboShipTerminal.Size = new System.Drawing.Size(300, 21);
            this.cboShipTerminal.TabIndex = 5;
            // 
            // lblBroker
            // 
            this.lblBroker.AutoSize = true;
            this.lblBroker.Location = new System.Drawing.Point(12, 99);
            this.lblBroker.Name = "lblBroker";
            this.lblBroker.Size = new System.Drawing.Size(120, 17);
            this.lblBroker.TabIndex = 6;
            this.lblBroker.Text = "Broker";
            // 
            // cboBroker
            // 
            this.cboBroker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBroker.Location = new System.Drawing.Point(140, 96);
            this.cboBroker.Name = "cboBroker";
            this.cboBroker.Size = new System.Drawing.Size(300, 21);
            this.cboBroker.TabIndex = 7;
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new System.Drawing.Point(12, 127);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(120, 17);
            this.lblCountry.TabIndex = 8;
            this.lblCountry.Text = "Country";
            // 
            // cboCountry
            // 
            this.cboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCountry.Location = new System.Drawing.Point(140, 124);
            this.cboCountry.Name = "cboCountry";
            this.cboCountry.Size = new System.Drawing.Size(300, 21);
            this.cboCountry.TabIndex = 9;
            // 
            // lblPortOfArrival
            // 
            this.lblPortOfArrival.AutoSize = true;
            this.lblPortOfArrival.Location = new System.Drawing.Point(12, 155);
            this.lblPortOfArrival.Name = "lblPortOfArrival";
            this.lblPortOfArrival.Size = new System.Drawing.Size(120, 17);
            this.lblPortOfArrival.TabIndex = 10;
            this.lblPortOfArrival.Text = "Port Of Arrival";
            // 
            // cboPortOfArrival
            // 
            this.cboPortOfArrival.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPortOfArrival.Location = new System.Drawing.Point(140, 152);
            this.cboPortOfArrival.Name = "cboPortOfArrival";
            this.cboPortOfArrival.Size = new System.Drawing.Size(300, 21);
            this.cboPortOfArrival.TabIndex = 11;
            // 
            // lblPortOfOrigin
            // 
            this.lblPortOfOrigin.AutoSize = true;
            this.lblPortOfOrigin.Location = new System.Drawing.Point(12, 183);
            this.lblPortOfOrigin.Name = "lblPortOfOrigin";
            this.lblPortOfOrigin.Size = new System.Drawing.Size(120, 17);
            this.lblPortOfOrigin.TabIndex = 12;
            this.lblPortOfOrigin.Text = "Port Of Origin";
            // 
            // txtPortOfOrigin
            // 
            this.txtPortOfOrigin.Location = new System.Drawing.Point(140, 180);
            this.txtPortOfOrigin.Name = "txtPortOfOrigin";
            this.txtPortOfOrigin.Size = new System.Drawing.Size(300, 21);
            this.txtPortOfOrigin.TabIndex = 13;
            // 
            // lblNetSuiteShipVia
            // 
            this.lblNetSuiteShipVia.AutoSize = true;
            this.lblNetSuiteShipVia.Location = new System.Drawing.Point(12, 211);
            this.lblNetSuiteShipVia.Name = "lblNetSuiteShipVia";
            this.lblNetSuiteShipVia.Size = new System.Drawing.Size(120, 17);
            this.lblNetSuiteShipVia.TabIndex = 14;
            this.lblNetSuiteShipVia.Text = "NetSuite Ship Via";
            // 
            // txtNetSuiteShipVia
            // 
            this.txtNetSuiteShipVia.Location = new System.Drawing.Point(140, 208);
            this.txtNetSuiteShipVia.Name = "txtNetSuiteShipVia";
            this.txtNetSuiteShipVia.Size = new System.Drawing.Size(300, 21);
            this.txtNetSuiteShipVia.TabIndex = 15;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 240);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(200, 17);
            this.lblStatus.TabIndex = 16;
            this.lblStatus.Text = "";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(280, 236);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 17;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(365, 236);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 18;
            this.btnExit.Text = "E&xit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 271);
            this.Controls.Add(this.lblConsignor);
            this.Controls.Add(this.cboConsignor);
            this.Controls.Add(this.lblShipper);
            this.Controls.Add(this.cboShipper);
            this.Controls.Add(this.lblShipTerminal);
            this.Controls.Add(this.cboShipTerminal);
            this.Controls.Add(this.lblBroker);
            this.Controls.Add(this.cboBroker);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.cboCountry);
            this.Controls.Add(this.lblPortOfArrival);
            this.Controls.Add(this.cboPortOfArrival);
            this.Controls.Add(this.lblPortOfOrigin);
            this.Controls.Add(this.txtPortOfOrigin);
            this.Controls.Add(this.lblNetSuiteShipVia);
            this.Controls.Add(this.txtNetSuiteShipVia);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnExit);
            this.Name = "frmSetup";
            this.Text = "Set Up";
            this.Load += new System.EventHandler(this.frmSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblConsignor;
        private System.Windows.Forms.ComboBox cboConsignor;
        private System.Windows.Forms.Label lblShipper;
        private System.Windows.Forms.ComboBox cboShipper;
        private System.Windows.Forms.Label lblShipTerminal;
        private System.Windows.Forms.ComboBox cboShipTerminal;
        private System.Windows.Forms.Label lblBroker;
        private System.Windows.Forms.ComboBox cboBroker;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.ComboBox cboCountry;
        private System.Windows.Forms.Label lblPortOfArrival;
        private System.Windows.Forms.ComboBox cboPortOfArrival;
        private System.Windows.Forms.Label lblPortOfOrigin;
        private System.Windows.Forms.TextBox txtPortOfOrigin;
        private System.Windows.Forms.Label lblNetSuiteShipVia;
        private System.Windows.Forms.TextBox txtNetSuiteShipVia;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnExit;
    }
}
