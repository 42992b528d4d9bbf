namespace VelroVo.Forms
{
    partial class frmImpUPSInv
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
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.btnImport = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnSet = new System.Windows.Forms.Button();
            this.txtPathTxt = new System.Windows.Forms.TextBox();
            this.lblFileCap = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pBar
            // 
            this.pBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.pBar.Location = new System.Drawing.Point(10, 73);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(388, 10);
            this.pBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pBar.TabIndex = 15;
            this.pBar.Visible = false;
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(236, 89);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(80, 23);
            this.btnImport.TabIndex = 13;
            this.btnImport.Text = "&Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.BackColor = System.Drawing.SystemColors.Info;
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblStatus.Location = new System.Drawing.Point(10, 50);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(387, 19);
            this.lblStatus.TabIndex = 12;
            this.lblStatus.UseMnemonic = false;
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(359, 26);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(38, 21);
            this.btnSet.TabIndex = 10;
            this.btnSet.Text = "Set";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // txtPathTxt
            // 
            this.txtPathTxt.Location = new System.Drawing.Point(10, 26);
            this.txtPathTxt.Name = "txtPathTxt";
            this.txtPathTxt.Size = new System.Drawing.Size(348, 20);
            this.txtPathTxt.TabIndex = 9;
            // 
            // lblFileCap
            // 
            this.lblFileCap.AutoSize = true;
            this.lblFileCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileCap.Location = new System.Drawing.Point(10, 9);
            this.lblFileCap.Name = "lblFileCap";
            this.lblFileCap.Size = new System.Drawing.Size(111, 13);
            this.lblFileCap.TabIndex = 8;
            this.lblFileCap.Text = "UPS Invoice File:";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(316, 89);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 23);
            this.btnExit.TabIndex = 14;
            this.btnExit.Text = "E&xit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmImpUPSInv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(408, 120);
            this.ControlBox = false;
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.txtPathTxt);
            this.Controls.Add(this.lblFileCap);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImpUPSInv";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import UPS Invoice:";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VelroVo.Classes.DBAccess m_DBAccess;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.TextBox txtPathTxt;
        private System.Windows.Forms.Label lblFileCap;
        private System.Windows.Forms.Button btnExit;
    }
}
