using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VelroVo.Classes;
using System.Data.SqlClient;
 
namespace VelroVo.Forms 
{
    public partial class frmReporting : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Panel pnlCo;
        private Panel pnlType;
        private System.Data.DataTable m_tblEmp = new System.Data.DataTable();
        private System.Data.DataTable m_tblExAR = new System.Data.DataTable();
        private int m_CurSel = 0;
        private RadioButton optMain0;
        private Label lblCoCap;
        private Button btnCancel;
        private Button btnOk;
        private Label lblRptTypeCap;
        private RadioButton optUSB;
        private RadioButton optLTL;
        private RadioButton optFedEx;
        private CheckBox chkTradeDir;
        private Button btnProdReq;
        private Panel panel1;
        private Label lblExARCap;
        private DataGridView dgvExAR;
        private Button btnProcNo;
        private Button btnProcess;
        private Button btnPreview;
        private DBAccess m_DB;
        private int[] m_BisID;

        ///<summary>
        ///Clean up any resources being used.
        ///</summary>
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
            this.pnlCo = new System.Windows.Forms.Panel();
            this.lblCoCap = new System.Windows.Forms.Label();
            this.optMain0 = new System.Windows.Forms.RadioButton();
            this.pnlType = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnProdReq = new System.Windows.Forms.Button();
            this.chkTradeDir = new System.Windows.Forms.CheckBox();
            this.optLTL = new System.Windows.Forms.RadioButton();
            this.optFedEx = new System.Windows.Forms.RadioButton();
            this.lblRptTypeCap = new System.Windows.Forms.Label();
            this.optUSB = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnProcNo = new System.Windows.Forms.Button();
            this.btnProcess = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            this.dgvExAR = new System.Windows.Forms.DataGridView();
            this.lblExARCap = new System.Windows.Forms.Label();
            this.pnlCo.SuspendLayout();
            this.pnlType.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvExAR)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlCo
            // 
            this.pnlCo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCo.Controls.Add(this.lblCoCap);
            this.pnlCo.Controls.Add(this.optMain0);
            this.pnlCo.Location = new System.Drawing.Point(2, 5);
            this.pnlCo.Name = "pnlCo";
            this.pnlCo.Size = new System.Drawing.Size(221, 122);
            this.pnlCo.TabIndex = 0;
            // 
            // lblCoCap
            // 
            this.lblCoCap.AutoSize = true;
            this.lblCoCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCoCap.Location = new System.Drawing.Point(11, 4);
            this.lblCoCap.Name = "lblCoCap";
            this.lblCoCap.Size = new System.Drawing.Size(79, 17);
            this.lblCoCap.TabIndex = 1;
            this.lblCoCap.Text = "Company:";
            // 
            // optMain0
            // 
            this.optMain0.AutoSize = true;
            this.optMain0.Location = new System.Drawing.Point(11, 30);
            this.optMain0.Name = "optMain0";
            this.optMain0.Size = new System.Drawing.Size(80, 17);
            this.optMain0.TabIndex = 0;
            this.optMain0.TabStop = true;
            this.optMain0.Text = "placeholder";
            this.optMain0.UseVisualStyleBackColor = true;
            this.optMain0.Click += new System.EventHandler(this.optMain_Click);
            // 
            // pnlType
            // 
            this.pnlType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlType.Controls.Add(this.btnOk);
            this.pnlType.Controls.Add(this.btnProdReq);
            this.pnlType.Controls.Add(this.chkTradeDir);
            this.pnlType.Controls.Add(this.optLTL);
            this.pnlType.Controls.Add(this.optFedEx);
            this.pnlType.Controls.Add(this.lblRptTypeCap);
            this.pnlType.Controls.Add(this.optUSB);
            this.pnlType.Location = new System.Drawing.Point(229, 5);
            this.pnlType.Name = "pnlType";
            this.pnlType.Size = new System.Drawing.Size(178, 122);
            this.pnlType.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(72, 76);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(94, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Pick &Ticket Rpt";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnProdReq
            // 
            this.btnProdReq.Location = new System.Drawing.Point(72, 54);
            this.btnProdReq.Name = "btnProdReq";
            this.btnProdReq.Size = new System.Drawing.Size(94, 23);
            this.btnProdReq.TabIndex = 5;
            this.btnProdReq.Text = "&Prod Req Rpt";
            this.btnProdReq.UseVisualStyleBackColor = true;
            this.btnProdReq.Click += new System.EventHandler(this.btnProdReq_Click);
            // 
            // chkTradeDir
            // 
            this.chkTradeDir.AutoSize = true;
            this.chkTradeDir.Location = new System.Drawing.Point(71, 31);
            this.chkTradeDir.Name = "chkTradeDir";
            this.chkTradeDir.Size = new System.Drawing.Size(85, 17);
            this.chkTradeDir.TabIndex = 4;
            this.chkTradeDir.Text = "&Trade Direct";
            this.chkTradeDir.UseVisualStyleBackColor = true;
            // 
            // optLTL
            // 
            this.optLTL.AutoSize = true;
            this.optLTL.Location = new System.Drawing.Point(11, 76);
            this.optLTL.Name = "optLTL";
            this.optLTL.Size = new System.Drawing.Size(44, 17);
            this.optLTL.TabIndex = 4;
            this.optLTL.TabStop = true;
            this.optLTL.Text = "&LTL";
            this.optLTL.UseVisualStyleBackColor = true;
            this.optLTL.CheckedChanged += new System.EventHandler(this.optLTL_CheckedChanged);
            // 
            // optFedEx
            // 
            this.optFedEx.AutoSize = true;
            this.optFedEx.Location = new System.Drawing.Point(11, 53);
            this.optFedEx.Name = "optFedEx";
            this.optFedEx.Size = new System.Drawing.Size(55, 17);
            this.optFedEx.TabIndex = 3;
            this.optFedEx.TabStop = true;
            this.optFedEx.Text = "&FedEx";
            this.optFedEx.UseVisualStyleBackColor = true;
            this.optFedEx.CheckedChanged += new System.EventHandler(this.optFedEx_CheckedChanged);
            // 
            // lblRptTypeCap
            // 
            this.lblRptTypeCap.AutoSize = true;
            this.lblRptTypeCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRptTypeCap.Location = new System.Drawing.Point(10, 4);
            this.lblRptTypeCap.Name = "lblRptTypeCap";
            this.lblRptTypeCap.Size = new System.Drawing.Size(103, 17);
            this.lblRptTypeCap.TabIndex = 2;
            this.lblRptTypeCap.Text = "Report Type:";
            // 
            // optUSB
            // 
            this.optUSB.AutoSize = true;
            this.optUSB.Location = new System.Drawing.Point(11, 30);
            this.optUSB.Name = "optUSB";
            this.optUSB.Size = new System.Drawing.Size(47, 17);
            this.optUSB.TabIndex = 0;
            this.optUSB.TabStop = true;
            this.optUSB.Text = "&UPS";
            this.optUSB.UseVisualStyleBackColor = true;
            this.optUSB.CheckedChanged += new System.EventHandler(this.optUSB_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(332, 368);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "E&xit";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnProcNo);
            this.panel1.Controls.Add(this.btnProcess);
            this.panel1.Controls.Add(this.btnPreview);
            this.panel1.Controls.Add(this.dgvExAR);
            this.panel1.Controls.Add(this.lblExARCap);
            this.panel1.Location = new System.Drawing.Point(2, 133);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(405, 229);
            this.panel1.TabIndex = 4;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // btnProcNo
            // 
            this.btnProcNo.Location = new System.Drawing.Point(298, 115);
            this.btnProcNo.Name = "btnProcNo";
            this.btnProcNo.Size = new System.Drawing.Size(75, 36);
            this.btnProcNo.TabIndex = 8;
            this.btnProcNo.Text = "Process ?";
            this.btnProcNo.UseVisualStyleBackColor = true;
            this.btnProcNo.Click += new System.EventHandler(this.btnProcNo_Click);
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(298, 73);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(75, 36);
            this.btnProcess.TabIndex = 7;
            this.btnProcess.Text = "Process Available";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(299, 31);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 36);
            this.btnPreview.TabIndex = 6;
            this.btnPreview.Text = "Preview Available";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // dgvExAR
            // 
            this.dgvExAR.AllowUserToAddRows = false;
            this.dgvExAR.AllowUserToDeleteRows = false;
            this.dgvExAR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvExAR.Location = new System.Drawing.Point(11, 31);
            this.dgvExAR.Name = "dgvExAR";
            this.dgvExAR.ReadOnly = true;
            this.dgvExAR.Size = new System.Drawing.Size(254, 150);
            this.dgvExAR.TabIndex = 5;
            this.dgvExAR.SelectionChanged += new System.EventHandler(this.dgvExAR_SelectionChanged);
            // 
            // lblExARCap
            // 
            this.lblExARCap.AutoSize = true;
            this.lblExARCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExARCap.Location = new System.Drawing.Point(8, 11);
            this.lblExARCap.Name = "lblExARCap";
            this.lblExARCap.Size = new System.Drawing.Size(182, 16);
            this.lblExARCap.TabIndex = 4;
            this.lblExARCap.Text = "Products Shipped Report";
            // 
            // frmReporting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 396);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pnlType);
            this.Controls.Add(this.pnlCo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReporting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Reporting Options Form";
            this.pnlCo.ResumeLayout(false);
            this.pnlCo.PerformLayout();
            this.pnlType.ResumeLayout(false);
            this.pnlType.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvExAR)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
