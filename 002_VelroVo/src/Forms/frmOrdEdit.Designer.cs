namespace VelroVo.Forms
{
    partial class frmOrdEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblShipToName = new System.Windows.Forms.Label();
            this.txtShipToName = new System.Windows.Forms.TextBox();
            this.lblShipToAttention = new System.Windows.Forms.Label();
            this.txtShipToAttention = new System.Windows.Forms.TextBox();
            this.lblShipToAddress1 = new System.Windows.Forms.Label();
            this.txtShipToAddress1 = new System.Windows.Forms.TextBox();
            this.lblShipToAddress2 = new System.Windows.Forms.Label();
            this.txtShipToAddress2 = new System.Windows.Forms.TextBox();
            this.lblShipToCity = new System.Windows.Forms.Label();
            this.txtShipToCity = new System.Windows.Forms.TextBox();
            this.lblShipToProv = new System.Windows.Forms.Label();
            this.txtShipToProv = new System.Windows.Forms.TextBox();
            this.lblShipToPostalCode = new System.Windows.Forms.Label();
            this.txtShipToPostalCode = new System.Windows.Forms.TextBox();
            this.lblShipToPhone = new System.Windows.Forms.Label();
            this.txtShipToPhone = new System.Windows.Forms.TextBox();
            this.lblShipToEmail = new System.Windows.Forms.Label();
            this.txtShipToEmail = new System.Windows.Forms.TextBox();
            this.lblPONumber = new System.Windows.Forms.Label();
            this.txtPONumber = new System.Windows.Forms.TextBox();
            this.lblServiceType = new System.Windows.Forms.Label();
            this.txtServiceType = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblShipToName
            // 
            this.lblShipToName.AutoSize = true;
            this.lblShipToName.Location = new System.Drawing.Point(12, 15);
            this.lblShipToName.Name = "lblShipToName";
            this.lblShipToName.Size = new System.Drawing.Size(100, 13);
            this.lblShipToName.TabIndex = 0;
            this.lblShipToName.Text = "Ship To:";
            // 
            // txtShipToName
            // 
            this.txtShipToName.Location = new System.Drawing.Point(120, 12);
            this.txtShipToName.Name = "txtShipToName";
            this.txtShipToName.Size = new System.Drawing.Size(240, 20);
            this.txtShipToName.TabIndex = 1;
            // 
            // lblShipToAttention
            // 
            this.lblShipToAttention.AutoSize = true;
            this.lblShipToAttention.Location = new System.Drawing.Point(12, 41);
            this.lblShipToAttention.Name = "lblShipToAttention";
            this.lblShipToAttention.Size = new System.Drawing.Size(100, 13);
            this.lblShipToAttention.TabIndex = 2;
            this.lblShipToAttention.Text = "Attention:";
            // 
            // txtShipToAttention
            // 
            this.txtShipToAttention.Location = new System.Drawing.Point(120, 38);
            this.txtShipToAttention.Name = "txtShipToAttention";
            this.txtShipToAttention.Size = new System.Drawing.Size(240, 20);
            this.txtShipToAttention.TabIndex = 3;
            // 
            // lblShipToAddress1
            // 
            this.lblShipToAddress1.AutoSize = true;
            this.lblShipToAddress1.Location = new System.Drawing.Point(12, 67);
            this.lblShipToAddress1.Name = "lblShipToAddress1";
            this.lblShipToAddress1.Size = new System.Drawing.Size(100, 13);
            this.lblShipToAddress1.TabIndex = 4;
            this.lblShipToAddress1.Text = "Address 1:";
            // 
            // txtShipToAddress1
            // 
            this.txtShipToAddress1.Location = new System.Drawing.Point(120, 64);
            this.txtShipToAddress1.Name = "txtShipToAddress1";
            this.txtShipToAddress1.Size = new System.Drawing.Size(240, 20);
            this.txtShipToAddress1.TabIndex = 5;
            // 
            // lblShipToAddress2
            // 
            this.lblShipToAddress2.AutoSize = true;
            this.lblShipToAddress2.Location = new System.Drawing.Point(12, 93);
            this.lblShipToAddress2.Name = "lblShipToAddress2";
            this.lblShipToAddress2.Size = new System.Drawing.Size(100, 13);
            this.lblShipToAddress2.TabIndex = 6;
            this.lblShipToAddress2.Text = "Address 2:";
            // 
            // txtShipToAddress2
            // 
            this.txtShipToAddress2.Location = new System.Drawing.Point(120, 90);
            this.txtShipToAddress2.Name = "txtShipToAddress2";
            this.txtShipToAddress2.Size = new System.Drawing.Size(240, 20);
            this.txtShipToAddress2.TabIndex = 7;
            // 
            // lblShipToCity
            // 
            this.lblShipToCity.AutoSize = true;
            this.lblShipToCity.Location = new System.Drawing.Point(12, 119);
            this.lblShipToCity.Name = "lblShipToCity";
            this.lblShipToCity.Size = new System.Drawing.Size(100, 13);
            this.lblShipToCity.TabIndex = 8;
            this.lblShipToCity.Text = "City:";
            // 
            // txtShipToCity
            // 
            this.txtShipToCity.Location = new System.Drawing.Point(120, 116);
            this.txtShipToCity.Name = "txtShipToCity";
            this.txtShipToCity.Size = new System.Drawing.Size(240, 20);
            this.txtShipToCity.TabIndex = 9;
            // 
            // lblShipToProv
            // 
            this.lblShipToProv.AutoSize = true;
            this.lblShipToProv.Location = new System.Drawing.Point(12, 145);
            this.lblShipToProv.Name = "lblShipToProv";
            this.lblShipToProv.Size = new System.Drawing.Size(100, 13);
            this.lblShipToProv.TabIndex = 10;
            this.lblShipToProv.Text = "State/Prov:";
            // 
            // txtShipToProv
            // 
            this.txtShipToProv.Location = new System.Drawing.Point(120, 142);
            this.txtShipToProv.Name = "txtShipToProv";
            this.txtShipToProv.Size = new System.Drawing.Size(240, 20);
            this.txtShipToProv.TabIndex = 11;
            // 
            // lblShipToPostalCode
            // 
            this.lblShipToPostalCode.AutoSize = true;
            this.lblShipToPostalCode.Location = new System.Drawing.Point(12, 171);
            this.lblShipToPostalCode.Name = "lblShipToPostalCode";
            this.lblShipToPostalCode.Size = new System.Drawing.Size(100, 13);
            this.lblShipToPostalCode.TabIndex = 12;
            this.lblShipToPostalCode.Text = "Postal Code:";
            // 
            // txtShipToPostalCode
            // 
            this.txtShipToPostalCode.Location = new System.Drawing.Point(120, 168);
            this.txtShipToPostalCode.Name = "txtShipToPostalCode";
            this.txtShipToPostalCode.Size = new System.Drawing.Size(240, 20);
            this.txtShipToPostalCode.TabIndex = 13;
            // 
            // lblShipToPhone
            // 
            this.lblShipToPhone.AutoSize = true;
            this.lblShipToPhone.Location = new System.Drawing.Point(12, 197);
            this.lblShipToPhone.Name = "lblShipToPhone";
            this.lblShipToPhone.Size = new System.Drawing.Size(100, 13);
            this.lblShipToPhone.TabIndex = 14;
            this.lblShipToPhone.Text = "Phone:";
            // 
            // txtShipToPhone
            // 
            this.txtShipToPhone.Location = new System.Drawing.Point(120, 194);
            this.txtShipToPhone.Name = "txtShipToPhone";
            this.txtShipToPhone.Size = new System.Drawing.Size(240, 20);
            this.txtShipToPhone.TabIndex = 15;
            // 
            // lblShipToEmail
            // 
            this.lblShipToEmail.AutoSize = true;
            this.lblShipToEmail.Location = new System.Drawing.Point(12, 223);
            this.lblShipToEmail.Name = "lblShipToEmail";
            this.lblShipToEmail.Size = new System.Drawing.Size(100, 13);
            this.lblShipToEmail.TabIndex = 16;
            this.lblShipToEmail.Text = "E-mail:";
            // 
            // txtShipToEmail
            // 
            this.txtShipToEmail.Location = new System.Drawing.Point(120, 220);
            this.txtShipToEmail.Name = "txtShipToEmail";
            this.txtShipToEmail.Size = new System.Drawing.Size(240, 20);
            this.txtShipToEmail.TabIndex = 17;
            // 
            // lblPONumber
            // 
            this.lblPONumber.AutoSize = true;
            this.lblPONumber.Location = new System.Drawing.Point(12, 249);
            this.lblPONumber.Name = "lblPONumber";
            this.lblPONumber.Size = new System.Drawing.Size(100, 13);
            this.lblPONumber.TabIndex = 18;
            this.lblPONumber.Text = "PO Number:";
            // 
            // txtPONumber
            // 
            this.txtPONumber.Location = new System.Drawing.Point(120, 246);
            this.txtPONumber.Name = "txtPONumber";
            this.txtPONumber.Size = new System.Drawing.Size(240, 20);
            this.txtPONumber.TabIndex = 19;
            // 
            // lblServiceType
            // 
            this.lblServiceType.AutoSize = true;
            this.lblServiceType.Location = new System.Drawing.Point(12, 275);
            this.lblServiceType.Name = "lblServiceType";
            this.lblServiceType.Size = new System.Drawing.Size(100, 13);
            this.lblServiceType.TabIndex = 20;
            this.lblServiceType.Text = "Service Type:";
            // 
            // txtServiceType
            // 
            this.txtServiceType.Location = new System.Drawing.Point(120, 272);
            this.txtServiceType.Name = "txtServiceType";
            this.txtServiceType.Size = new System.Drawing.Size(240, 20);
            this.txtServiceType.TabIndex = 21;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(210, 306);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 22;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(291, 306);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 23;
            this.btnExit.Text = "E&xit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmOrdEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 338);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtServiceType);
            this.Controls.Add(this.lblServiceType);
            this.Controls.Add(this.txtPONumber);
            this.Controls.Add(this.lblPONumber);
            this.Controls.Add(this.txtShipToEmail);
            this.Controls.Add(this.lblShipToEmail);
            this.Controls.Add(this.txtShipToPhone);
            this.Controls.Add(this.lblShipToPhone);
            this.Controls.Add(this.txtShipToPostalCode);
            this.Controls.Add(this.lblShipToPostalCode);
            this.Controls.Add(this.txtShipToProv);
            this.Controls.Add(this.lblShipToProv);
            this.Controls.Add(this.txtShipToCity);
            this.Controls.Add(this.lblShipToCity);
            this.Controls.Add(this.txtShipToAddress2);
            this.Controls.Add(this.lblShipToAddress2);
            this.Controls.Add(this.txtShipToAddress1);
            this.Controls.Add(this.lblShipToAddress1);
            this.Controls.Add(this.txtShipToAttention);
            this.Controls.Add(this.lblShipToAttention);
            this.Controls.Add(this.txtShipToName);
            this.Controls.Add(this.lblShipToName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOrdEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Order";
            this.Load += new System.EventHandler(this.frmOrdEdit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblShipToName;
        private System.Windows.Forms.TextBox txtShipToName;
        private System.Windows.Forms.Label lblShipToAttention;
        private System.Windows.Forms.TextBox txtShipToAttention;
        private System.Windows.Forms.Label lblShipToAddress1;
        private System.Windows.Forms.TextBox txtShipToAddress1;
        private System.Windows.Forms.Label lblShipToAddress2;
        private System.Windows.Forms.TextBox txtShipToAddress2;
        private System.Windows.Forms.Label lblShipToCity;
        private System.Windows.Forms.TextBox txtShipToCity;
        private System.Windows.Forms.Label lblShipToProv;
        private System.Windows.Forms.TextBox txtShipToProv;
        private System.Windows.Forms.Label lblShipToPostalCode;
        private System.Windows.Forms.TextBox txtShipToPostalCode;
        private System.Windows.Forms.Label lblShipToPhone;
        private System.Windows.Forms.TextBox txtShipToPhone;
        private System.Windows.Forms.Label lblShipToEmail;
        private System.Windows.Forms.TextBox txtShipToEmail;
        private System.Windows.Forms.Label lblPONumber;
        private System.Windows.Forms.TextBox txtPONumber;
        private System.Windows.Forms.Label lblServiceType;
        private System.Windows.Forms.TextBox txtServiceType;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnExit;
    }
}
