namespace VelroVo.Forms
{
    partial class frmMain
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
            this.btnDelNotes = new System.Windows.Forms.Button();
            this.btnProducts = new System.Windows.Forms.Button();
            this.btnEmailOrders = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnDelNotes
            // 
            this.btnDelNotes.Location = new System.Drawing.Point(12, 12);
            this.btnDelNotes.Name = "btnDelNotes";
            this.btnDelNotes.Size = new System.Drawing.Size(200, 30);
            this.btnDelNotes.TabIndex = 0;
            this.btnDelNotes.Text = "&Delivery Notes";
            this.btnDelNotes.UseVisualStyleBackColor = true;
            this.btnDelNotes.Click += new System.EventHandler(this.btnDelNotes_Click);
            // 
            // btnProducts
            // 
            this.btnProducts.Location = new System.Drawing.Point(12, 48);
            this.btnProducts.Name = "btnProducts";
            this.btnProducts.Size = new System.Drawing.Size(200, 30);
            this.btnProducts.TabIndex = 1;
            this.btnProducts.Text = "&Products";
            this.btnProducts.UseVisualStyleBackColor = true;
            this.btnProducts.Click += new System.EventHandler(this.btnProducts_Click);
            // 
            // btnEmailOrders
            // 
            this.btnEmailOrders.Location = new System.Drawing.Point(12, 84);
            this.btnEmailOrders.Name = "btnEmailOrders";
            this.btnEmailOrders.Size = new System.Drawing.Size(200, 30);
            this.btnEmailOrders.TabIndex = 2;
            this.btnEmailOrders.Text = "&E-mail and PDF Orders";
            this.btnEmailOrders.UseVisualStyleBackColor = true;
            this.btnEmailOrders.Click += new System.EventHandler(this.btnEmailOrders_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 126);
            this.Controls.Add(this.btnDelNotes);
            this.Controls.Add(this.btnProducts);
            this.Controls.Add(this.btnEmailOrders);
            this.Name = "frmMain";
            this.Text = "Main";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnDelNotes;
        private System.Windows.Forms.Button btnProducts;
        private System.Windows.Forms.Button btnEmailOrders;
    }
}
