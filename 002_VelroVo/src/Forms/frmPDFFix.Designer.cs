namespace VelroVo.Forms
{
    partial class frmPDFFix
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.lblOrderNo = new System.Windows.Forms.Label();
            this.txtOrderNo = new System.Windows.Forms.TextBox();
            this.lblCustName = new System.Windows.Forms.Label();
            this.txtCustName = new System.Windows.Forms.TextBox();
            this.lblAddress1 = new System.Windows.Forms.Label();
            this.txtAddress1 = new System.Windows.Forms.TextBox();
            this.lblAddress2 = new System.Windows.Forms.Label();
            this.txtAddress2 = new System.Windows.Forms.TextBox();
            this.lblCity = new System.Windows.Forms.Label();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.lblState = new System.Windows.Forms.Label();
            this.txtState = new System.Windows.Forms.TextBox();
            this.lblZip = new System.Windows.Forms.Label();
            this.txtZip = new System.Windows.Forms.TextBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.lblProducts = new System.Windows.Forms.Label();
            this.dgvProducts = new System.Windows.Forms.DataGridView();
            this.colProdCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colColour = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNS_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colChrgCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblErrors = new System.Windows.Forms.Label();
            this.txtErrors = new System.Windows.Forms.TextBox();
            this.lblOrderText = new System.Windows.Forms.Label();
            this.txtOrderText = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnIgnore = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProducts)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.Name = "lblFile";
            this.lblFile.Text = "File";
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(8, 8);
            this.Controls.Add(this.lblFile);
            // 
            // txtFile
            // 
            this.txtFile.Name = "txtFile";
            this.txtFile.Location = new System.Drawing.Point(8, 24);
            this.txtFile.Size = new System.Drawing.Size(560, 20);
            this.txtFile.ReadOnly = true;
            this.Controls.Add(this.txtFile);
            // 
            // lblOrderNo
            // 
            this.lblOrderNo.Name = "lblOrderNo";
            this.lblOrderNo.Text = "Order #";
            this.lblOrderNo.AutoSize = true;
            this.lblOrderNo.Location = new System.Drawing.Point(8, 50);
            this.Controls.Add(this.lblOrderNo);
            // 
            // txtOrderNo
            // 
            this.txtOrderNo.Name = "txtOrderNo";
            this.txtOrderNo.Location = new System.Drawing.Point(8, 66);
            this.txtOrderNo.Size = new System.Drawing.Size(130, 20);
            this.txtOrderNo.ReadOnly = true;
            this.Controls.Add(this.txtOrderNo);
            // 
            // lblCustName
            // 
            this.lblCustName.Name = "lblCustName";
            this.lblCustName.Text = "Name";
            this.lblCustName.AutoSize = true;
            this.lblCustName.Location = new System.Drawing.Point(146, 50);
            this.Controls.Add(this.lblCustName);
            // 
            // txtCustName
            // 
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.Location = new System.Drawing.Point(146, 66);
            this.txtCustName.Size = new System.Drawing.Size(270, 20);
            this.txtCustName.ReadOnly = true;
            this.Controls.Add(this.txtCustName);
            // 
            // lblAddress1
            // 
            this.lblAddress1.Name = "lblAddress1";
            this.lblAddress1.Text = "Address1";
            this.lblAddress1.AutoSize = true;
            this.lblAddress1.Location = new System.Drawing.Point(424, 50);
            this.Controls.Add(this.lblAddress1);
            // 
            // txtAddress1
            // 
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Location = new System.Drawing.Point(424, 66);
            this.txtAddress1.Size = new System.Drawing.Size(250, 20);
            this.txtAddress1.ReadOnly = true;
            this.Controls.Add(this.txtAddress1);
            // 
            // lblAddress2
            // 
            this.lblAddress2.Name = "lblAddress2";
            this.lblAddress2.Text = "Address2";
            this.lblAddress2.AutoSize = true;
            this.lblAddress2.Location = new System.Drawing.Point(682, 50);
            this.Controls.Add(this.lblAddress2);
            // 
            // txtAddress2
            // 
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Location = new System.Drawing.Point(682, 66);
            this.txtAddress2.Size = new System.Drawing.Size(190, 20);
            this.txtAddress2.ReadOnly = true;
            this.Controls.Add(this.txtAddress2);
            // 
            // lblCity
            // 
            this.lblCity.Name = "lblCity";
            this.lblCity.Text = "City";
            this.lblCity.AutoSize = true;
            this.lblCity.Location = new System.Drawing.Point(8, 92);
            this.Controls.Add(this.lblCity);
            // 
            // txtCity
            // 
            this.txtCity.Name = "txtCity";
            this.txtCity.Location = new System.Drawing.Point(8, 108);
            this.txtCity.Size = new System.Drawing.Size(200, 20);
            this.txtCity.ReadOnly = true;
            this.Controls.Add(this.txtCity);
            // 
            // lblState
            // 
            this.lblState.Name = "lblState";
            this.lblState.Text = "State";
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(216, 92);
            this.Controls.Add(this.lblState);
            // 
            // txtState
            // 
            this.txtState.Name = "txtState";
            this.txtState.Location = new System.Drawing.Point(216, 108);
            this.txtState.Size = new System.Drawing.Size(60, 20);
            this.txtState.ReadOnly = true;
            this.Controls.Add(this.txtState);
            // 
            // lblZip
            // 
            this.lblZip.Name = "lblZip";
            this.lblZip.Text = "Zip";
            this.lblZip.AutoSize = true;
            this.lblZip.Location = new System.Drawing.Point(284, 92);
            this.Controls.Add(this.lblZip);
            // 
            // txtZip
            // 
            this.txtZip.Name = "txtZip";
            this.txtZip.Location = new System.Drawing.Point(284, 108);
            this.txtZip.Size = new System.Drawing.Size(90, 20);
            this.txtZip.ReadOnly = true;
            this.Controls.Add(this.txtZip);
            // 
            // lblNotes
            // 
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Text = "Notes";
            this.lblNotes.AutoSize = true;
            this.lblNotes.Location = new System.Drawing.Point(382, 92);
            this.Controls.Add(this.lblNotes);
            // 
            // txtNotes
            // 
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Location = new System.Drawing.Point(382, 108);
            this.txtNotes.Size = new System.Drawing.Size(490, 20);
            this.txtNotes.ReadOnly = true;
            this.Controls.Add(this.txtNotes);
            // 
            // lblProducts
            // 
            this.lblProducts.Name = "lblProducts";
            this.lblProducts.Text = "Products";
            this.lblProducts.AutoSize = true;
            this.lblProducts.Location = new System.Drawing.Point(8, 134);
            this.Controls.Add(this.lblProducts);
            this.colProdCode.HeaderText = "Product code";
            this.colProdCode.Name = "colProdCode";
            this.colProdCode.Width = 120;
            this.colColour.HeaderText = "Colour";
            this.colColour.Name = "colColour";
            this.colColour.Width = 70;
            this.colQty.HeaderText = "Qty";
            this.colQty.Name = "colQty";
            this.colQty.Width = 60;
            this.colNS_ID.HeaderText = "NS ID";
            this.colNS_ID.Name = "colNS_ID";
            this.colNS_ID.Width = 80;
            this.colChrgCode.HeaderText = "Charge code";
            this.colChrgCode.Name = "colChrgCode";
            this.colChrgCode.Width = 90;
            this.colNS_ID.ReadOnly = true;
            this.colChrgCode.ReadOnly = true;
            // 
            // dgvProducts
            // 
            this.dgvProducts.Name = "dgvProducts";
            this.dgvProducts.AllowUserToAddRows = false;
            this.dgvProducts.AllowUserToDeleteRows = false;
            this.dgvProducts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colProdCode,
            this.colColour,
            this.colQty,
            this.colNS_ID,
            this.colChrgCode});
            this.dgvProducts.Location = new System.Drawing.Point(8, 150);
            this.dgvProducts.Size = new System.Drawing.Size(470, 160);
            this.Controls.Add(this.dgvProducts);
            // 
            // lblErrors
            // 
            this.lblErrors.Name = "lblErrors";
            this.lblErrors.Text = "Problems";
            this.lblErrors.AutoSize = true;
            this.lblErrors.Location = new System.Drawing.Point(486, 134);
            this.Controls.Add(this.lblErrors);
            // 
            // txtErrors
            // 
            this.txtErrors.Name = "txtErrors";
            this.txtErrors.Location = new System.Drawing.Point(486, 150);
            this.txtErrors.Size = new System.Drawing.Size(386, 160);
            this.txtErrors.ReadOnly = true;
            this.Controls.Add(this.txtErrors);
            this.txtErrors.Multiline = true;
            // 
            // lblOrderText
            // 
            this.lblOrderText.Name = "lblOrderText";
            this.lblOrderText.Text = "Order text";
            this.lblOrderText.AutoSize = true;
            this.lblOrderText.Location = new System.Drawing.Point(8, 316);
            this.Controls.Add(this.lblOrderText);
            // 
            // txtOrderText
            // 
            this.txtOrderText.Name = "txtOrderText";
            this.txtOrderText.Location = new System.Drawing.Point(8, 332);
            this.txtOrderText.Size = new System.Drawing.Size(864, 150);
            this.txtOrderText.ReadOnly = true;
            this.Controls.Add(this.txtOrderText);
            this.txtOrderText.Multiline = true;
            this.txtOrderText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            // 
            // btnOK
            // 
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.Location = new System.Drawing.Point(600, 492);
            this.btnOK.Size = new System.Drawing.Size(85, 25);
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Controls.Add(this.btnOK);
            // 
            // btnIgnore
            // 
            this.btnIgnore.Name = "btnIgnore";
            this.btnIgnore.Text = "Ignore";
            this.btnIgnore.Location = new System.Drawing.Point(692, 492);
            this.btnIgnore.Size = new System.Drawing.Size(85, 25);
            this.btnIgnore.UseVisualStyleBackColor = true;
            this.btnIgnore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.Controls.Add(this.btnIgnore);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Location = new System.Drawing.Point(784, 492);
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Controls.Add(this.btnCancel);
            // 
            // frmPDFFix
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 526);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPDFFix";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PDF Order To Fix";
            ((System.ComponentModel.ISupportInitialize)(this.dgvProducts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Label lblOrderNo;
        private System.Windows.Forms.TextBox txtOrderNo;
        private System.Windows.Forms.Label lblCustName;
        private System.Windows.Forms.TextBox txtCustName;
        private System.Windows.Forms.Label lblAddress1;
        private System.Windows.Forms.TextBox txtAddress1;
        private System.Windows.Forms.Label lblAddress2;
        private System.Windows.Forms.TextBox txtAddress2;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.TextBox txtCity;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.TextBox txtState;
        private System.Windows.Forms.Label lblZip;
        private System.Windows.Forms.TextBox txtZip;
        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.TextBox txtNotes;
        private System.Windows.Forms.Label lblProducts;
        private System.Windows.Forms.DataGridView dgvProducts;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProdCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colColour;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNS_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colChrgCode;
        private System.Windows.Forms.Label lblErrors;
        private System.Windows.Forms.TextBox txtErrors;
        private System.Windows.Forms.Label lblOrderText;
        private System.Windows.Forms.TextBox txtOrderText;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnIgnore;
        private System.Windows.Forms.Button btnCancel;
    }
}
