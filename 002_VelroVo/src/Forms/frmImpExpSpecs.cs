/*
 * A Windows Forms screen for browsing import/export specifications held in SQL Server, read
 * through stored procedures. On load it fills the spec and spec-type combo boxes, builds the item
 * grid's columns by hand, then calls GetData to show one spec: the header row goes into the text
 * boxes and the item rows are bound to the grid. The shared m_State field makes the combo and grid
 * event handlers do nothing while code is filling controls (CodeState), and lets a combo selection
 * reload data once browsing starts (NavState). Fetch reads one line of a delimited file and writes
 * its comma-separated names into the grid's Import Field Name column.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using VelroVo.Classes;
using System.Data.SqlClient;

namespace VelroVo.Forms
{
    public class frmImpExpSpecs : Form
    {
        /// <summary>
        /// CodeState tells the event handlers that code, not the user, is changing controls, so
        /// they skip their work; SetState enables Save for every state except NavState.
        /// </summary>
        private enum FormState { CodeState, NavState, EditState, AddState }

        /// <summary>
        /// Supplies the connection and CommandTimeout for each command run in Load; GetData builds
        /// its own local instance instead.
        /// </summary>
        DBAccess oConn = new DBAccess(Program.m_Key);
        DataTable dt = new DataTable();

        /// <summary>
        /// Starts as CodeState so that SelectedIndexChanged and CellValueChanged events raised
        /// while Load binds data are ignored until Load switches to NavState.
        /// </summary>
        private FormState m_State = FormState.CodeState;

        /// <summary>
        /// Both fields are reused one command at a time in Load; GetData declares locals with the
        /// same names that hide them.
        /// </summary>
        SqlDataAdapter da;
        SqlCommand oCmd;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmImpExpSpecs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cleans up any resources being used.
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
            this.lblImpExpSpec = new System.Windows.Forms.Label();
            this.cboImpExpSpec = new System.Windows.Forms.ComboBox();
            this.bttnSave = new System.Windows.Forms.Button();
            this.bttnExit = new System.Windows.Forms.Button();
            this.dgvItems = new System.Windows.Forms.DataGridView();
            this.txtDateFourDigitYear = new System.Windows.Forms.TextBox();
            this.lblDateFourDigitYear = new System.Windows.Forms.Label();
            this.txtSpecName = new System.Windows.Forms.TextBox();
            this.lblSpecName = new System.Windows.Forms.Label();
            this.txtdtmFormat = new System.Windows.Forms.TextBox();
            this.lbldtmFormat = new System.Windows.Forms.Label();
            this.txtDateDelim = new System.Windows.Forms.TextBox();
            this.lblDateDelim = new System.Windows.Forms.Label();
            this.txtFieldSeparator = new System.Windows.Forms.TextBox();
            this.lblFieldSeparator = new System.Windows.Forms.Label();
            this.txtDateLeadingZeros = new System.Windows.Forms.TextBox();
            this.lblDateLeadingZeros = new System.Windows.Forms.Label();
            this.txtDateOrder = new System.Windows.Forms.TextBox();
            this.lblDateOrder = new System.Windows.Forms.Label();
            this.txtDecimalPoint = new System.Windows.Forms.TextBox();
            this.lblDecimalPoint = new System.Windows.Forms.Label();
            this.txtTimeDelim = new System.Windows.Forms.TextBox();
            this.lblTimeDelim = new System.Windows.Forms.Label();
            this.txtFileType = new System.Windows.Forms.TextBox();
            this.lblFileType = new System.Windows.Forms.Label();
            this.txtStartRow = new System.Windows.Forms.TextBox();
            this.lblStartRow = new System.Windows.Forms.Label();
            this.txtTextDelim = new System.Windows.Forms.TextBox();
            this.lblTextDelim = new System.Windows.Forms.Label();
            this.lblSpecType = new System.Windows.Forms.Label();
            this.cboSpecType = new System.Windows.Forms.ComboBox();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.lblFile = new System.Windows.Forms.Label();
            this.bttnFetch = new System.Windows.Forms.Button();
            this.txtMsg = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).BeginInit();
            this.SuspendLayout();
            // 
            // lblImpExpSpec
            // 
            this.lblImpExpSpec.AutoSize = true;
            this.lblImpExpSpec.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImpExpSpec.Location = new System.Drawing.Point(313, 5);
            this.lblImpExpSpec.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblImpExpSpec.Name = "lblImpExpSpec";
            this.lblImpExpSpec.Size = new System.Drawing.Size(129, 16);
            this.lblImpExpSpec.TabIndex = 116;
            this.lblImpExpSpec.Text = "Find ImpExpSpec";
            this.lblImpExpSpec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboImpExpSpec
            // 
            this.cboImpExpSpec.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboImpExpSpec.FormattingEnabled = true;
            this.cboImpExpSpec.Location = new System.Drawing.Point(450, 2);
            this.cboImpExpSpec.Margin = new System.Windows.Forms.Padding(4);
            this.cboImpExpSpec.Name = "cboImpExpSpec";
            this.cboImpExpSpec.Size = new System.Drawing.Size(342, 24);
            this.cboImpExpSpec.TabIndex = 115;
            this.cboImpExpSpec.SelectedIndexChanged += new System.EventHandler(this.cboImpExpSpec_SelectedIndexChanged);
            // 
            // bttnSave
            // 
            this.bttnSave.Enabled = false;
            this.bttnSave.Location = new System.Drawing.Point(651, 448);
            this.bttnSave.Name = "bttnSave";
            this.bttnSave.Size = new System.Drawing.Size(61, 20);
            this.bttnSave.TabIndex = 136;
            this.bttnSave.Text = "Save";
            this.bttnSave.UseVisualStyleBackColor = true;
            // 
            // bttnExit
            // 
            this.bttnExit.Location = new System.Drawing.Point(732, 449);
            this.bttnExit.Name = "bttnExit";
            this.bttnExit.Size = new System.Drawing.Size(61, 20);
            this.bttnExit.TabIndex = 137;
            this.bttnExit.Text = "Exit";
            this.bttnExit.UseVisualStyleBackColor = true;
            this.bttnExit.Click += new System.EventHandler(this.bttnExit_Click);
            // 
            // dgvItems
            // 
            this.dgvItems.AllowUserToDeleteRows = false;
            this.dgvItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvItems.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dgvItems.Location = new System.Drawing.Point(-2, 24);
            this.dgvItems.Name = "dgvItems";
            this.dgvItems.ReadOnly = true;
            this.dgvItems.Size = new System.Drawing.Size(406, 444);
            this.dgvItems.TabIndex = 143;
            this.dgvItems.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvItems_CellValueChanged);
            // 
            // txtDateFourDigitYear
            // 
            this.txtDateFourDigitYear.Location = new System.Drawing.Point(563, 131);
            this.txtDateFourDigitYear.Name = "txtDateFourDigitYear";
            this.txtDateFourDigitYear.Size = new System.Drawing.Size(195, 20);
            this.txtDateFourDigitYear.TabIndex = 151;
            // 
            // lblDateFourDigitYear
            // 
            this.lblDateFourDigitYear.AutoSize = true;
            this.lblDateFourDigitYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDateFourDigitYear.Location = new System.Drawing.Point(407, 133);
            this.lblDateFourDigitYear.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDateFourDigitYear.Name = "lblDateFourDigitYear";
            this.lblDateFourDigitYear.Size = new System.Drawing.Size(149, 16);
            this.lblDateFourDigitYear.TabIndex = 150;
            this.lblDateFourDigitYear.Text = "Date Four Digit Year";
            this.lblDateFourDigitYear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSpecName
            // 
            this.txtSpecName.Location = new System.Drawing.Point(563, 33);
            this.txtSpecName.Name = "txtSpecName";
            this.txtSpecName.Size = new System.Drawing.Size(195, 20);
            this.txtSpecName.TabIndex = 149;
            // 
            // lblSpecName
            // 
            this.lblSpecName.AutoSize = true;
            this.lblSpecName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpecName.Location = new System.Drawing.Point(467, 35);
            this.lblSpecName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSpecName.Name = "lblSpecName";
            this.lblSpecName.Size = new System.Drawing.Size(89, 16);
            this.lblSpecName.TabIndex = 148;
            this.lblSpecName.Text = "Spec Name";
            this.lblSpecName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtdtmFormat
            // 
            this.txtdtmFormat.Location = new System.Drawing.Point(563, 79);
            this.txtdtmFormat.Name = "txtdtmFormat";
            this.txtdtmFormat.Size = new System.Drawing.Size(195, 20);
            this.txtdtmFormat.TabIndex = 147;
            // 
            // lbldtmFormat
            // 
            this.lbldtmFormat.AutoSize = true;
            this.lbldtmFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbldtmFormat.Location = new System.Drawing.Point(462, 81);
            this.lbldtmFormat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbldtmFormat.Name = "lbldtmFormat";
            this.lbldtmFormat.Size = new System.Drawing.Size(93, 16);
            this.lbldtmFormat.TabIndex = 146;
            this.lbldtmFormat.Text = "Date Format";
            this.lbldtmFormat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDateDelim
            // 
            this.txtDateDelim.Location = new System.Drawing.Point(563, 105);
            this.txtDateDelim.Name = "txtDateDelim";
            this.txtDateDelim.Size = new System.Drawing.Size(195, 20);
            this.txtDateDelim.TabIndex = 145;
            // 
            // lblDateDelim
            // 
            this.lblDateDelim.AutoSize = true;
            this.lblDateDelim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDateDelim.Location = new System.Drawing.Point(449, 107);
            this.lblDateDelim.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDateDelim.Name = "lblDateDelim";
            this.lblDateDelim.Size = new System.Drawing.Size(107, 16);
            this.lblDateDelim.TabIndex = 144;
            this.lblDateDelim.Text = "Date Delimiter";
            this.lblDateDelim.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFieldSeparator
            // 
            this.txtFieldSeparator.Location = new System.Drawing.Point(563, 235);
            this.txtFieldSeparator.Name = "txtFieldSeparator";
            this.txtFieldSeparator.Size = new System.Drawing.Size(195, 20);
            this.txtFieldSeparator.TabIndex = 159;
            // 
            // lblFieldSeparator
            // 
            this.lblFieldSeparator.AutoSize = true;
            this.lblFieldSeparator.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFieldSeparator.Location = new System.Drawing.Point(444, 237);
            this.lblFieldSeparator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFieldSeparator.Name = "lblFieldSeparator";
            this.lblFieldSeparator.Size = new System.Drawing.Size(112, 16);
            this.lblFieldSeparator.TabIndex = 158;
            this.lblFieldSeparator.Text = "FieldSeparator";
            this.lblFieldSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDateLeadingZeros
            // 
            this.txtDateLeadingZeros.Location = new System.Drawing.Point(563, 157);
            this.txtDateLeadingZeros.Name = "txtDateLeadingZeros";
            this.txtDateLeadingZeros.Size = new System.Drawing.Size(195, 20);
            this.txtDateLeadingZeros.TabIndex = 157;
            // 
            // lblDateLeadingZeros
            // 
            this.lblDateLeadingZeros.AutoSize = true;
            this.lblDateLeadingZeros.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDateLeadingZeros.Location = new System.Drawing.Point(411, 159);
            this.lblDateLeadingZeros.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDateLeadingZeros.Name = "lblDateLeadingZeros";
            this.lblDateLeadingZeros.Size = new System.Drawing.Size(145, 16);
            this.lblDateLeadingZeros.TabIndex = 156;
            this.lblDateLeadingZeros.Text = "Date Leading Zeros";
            this.lblDateLeadingZeros.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDateOrder
            // 
            this.txtDateOrder.Location = new System.Drawing.Point(563, 183);
            this.txtDateOrder.Name = "txtDateOrder";
            this.txtDateOrder.Size = new System.Drawing.Size(195, 20);
            this.txtDateOrder.TabIndex = 155;
            // 
            // lblDateOrder
            // 
            this.lblDateOrder.AutoSize = true;
            this.lblDateOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDateOrder.Location = new System.Drawing.Point(472, 185);
            this.lblDateOrder.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDateOrder.Name = "lblDateOrder";
            this.lblDateOrder.Size = new System.Drawing.Size(84, 16);
            this.lblDateOrder.TabIndex = 154;
            this.lblDateOrder.Text = "Date Order";
            this.lblDateOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDecimalPoint
            // 
            this.txtDecimalPoint.Location = new System.Drawing.Point(563, 209);
            this.txtDecimalPoint.Name = "txtDecimalPoint";
            this.txtDecimalPoint.Size = new System.Drawing.Size(195, 20);
            this.txtDecimalPoint.TabIndex = 153;
            // 
            // lblDecimalPoint
            // 
            this.lblDecimalPoint.AutoSize = true;
            this.lblDecimalPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDecimalPoint.Location = new System.Drawing.Point(452, 211);
            this.lblDecimalPoint.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDecimalPoint.Name = "lblDecimalPoint";
            this.lblDecimalPoint.Size = new System.Drawing.Size(104, 16);
            this.lblDecimalPoint.TabIndex = 152;
            this.lblDecimalPoint.Text = "Decimal Point";
            this.lblDecimalPoint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTimeDelim
            // 
            this.txtTimeDelim.Location = new System.Drawing.Point(563, 339);
            this.txtTimeDelim.Name = "txtTimeDelim";
            this.txtTimeDelim.Size = new System.Drawing.Size(195, 20);
            this.txtTimeDelim.TabIndex = 167;
            // 
            // lblTimeDelim
            // 
            this.lblTimeDelim.AutoSize = true;
            this.lblTimeDelim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeDelim.Location = new System.Drawing.Point(447, 341);
            this.lblTimeDelim.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTimeDelim.Name = "lblTimeDelim";
            this.lblTimeDelim.Size = new System.Drawing.Size(109, 16);
            this.lblTimeDelim.TabIndex = 166;
            this.lblTimeDelim.Text = "Time Delimiter";
            this.lblTimeDelim.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFileType
            // 
            this.txtFileType.Location = new System.Drawing.Point(563, 261);
            this.txtFileType.Name = "txtFileType";
            this.txtFileType.Size = new System.Drawing.Size(195, 20);
            this.txtFileType.TabIndex = 165;
            // 
            // lblFileType
            // 
            this.lblFileType.AutoSize = true;
            this.lblFileType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileType.Location = new System.Drawing.Point(482, 263);
            this.lblFileType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFileType.Name = "lblFileType";
            this.lblFileType.Size = new System.Drawing.Size(74, 16);
            this.lblFileType.TabIndex = 164;
            this.lblFileType.Text = "File Type";
            this.lblFileType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtStartRow
            // 
            this.txtStartRow.Location = new System.Drawing.Point(563, 287);
            this.txtStartRow.Name = "txtStartRow";
            this.txtStartRow.Size = new System.Drawing.Size(195, 20);
            this.txtStartRow.TabIndex = 163;
            // 
            // lblStartRow
            // 
            this.lblStartRow.AutoSize = true;
            this.lblStartRow.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStartRow.Location = new System.Drawing.Point(482, 289);
            this.lblStartRow.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStartRow.Name = "lblStartRow";
            this.lblStartRow.Size = new System.Drawing.Size(74, 16);
            this.lblStartRow.TabIndex = 162;
            this.lblStartRow.Text = "Start Row";
            this.lblStartRow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTextDelim
            // 
            this.txtTextDelim.Location = new System.Drawing.Point(563, 313);
            this.txtTextDelim.Name = "txtTextDelim";
            this.txtTextDelim.Size = new System.Drawing.Size(195, 20);
            this.txtTextDelim.TabIndex = 161;
            // 
            // lblTextDelim
            // 
            this.lblTextDelim.AutoSize = true;
            this.lblTextDelim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTextDelim.Location = new System.Drawing.Point(452, 315);
            this.lblTextDelim.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTextDelim.Name = "lblTextDelim";
            this.lblTextDelim.Size = new System.Drawing.Size(104, 16);
            this.lblTextDelim.TabIndex = 160;
            this.lblTextDelim.Text = "Text Delimiter";
            this.lblTextDelim.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSpecType
            // 
            this.lblSpecType.AutoSize = true;
            this.lblSpecType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpecType.Location = new System.Drawing.Point(472, 57);
            this.lblSpecType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSpecType.Name = "lblSpecType";
            this.lblSpecType.Size = new System.Drawing.Size(84, 16);
            this.lblSpecType.TabIndex = 169;
            this.lblSpecType.Text = "Spec Type";
            this.lblSpecType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboSpecType
            // 
            this.cboSpecType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboSpecType.FormattingEnabled = true;
            this.cboSpecType.Location = new System.Drawing.Point(563, 54);
            this.cboSpecType.Margin = new System.Windows.Forms.Padding(4);
            this.cboSpecType.Name = "cboSpecType";
            this.cboSpecType.Size = new System.Drawing.Size(195, 24);
            this.cboSpecType.TabIndex = 168;
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(563, 377);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(142, 20);
            this.txtFile.TabIndex = 171;
            this.txtFile.Text = "C:\\Deliveries\\Orders.csv";
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFile.Location = new System.Drawing.Point(468, 379);
            this.lblFile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(81, 16);
            this.lblFile.TabIndex = 170;
            this.lblFile.Text = "Import File";
            this.lblFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bttnFetch
            // 
            this.bttnFetch.Location = new System.Drawing.Point(711, 376);
            this.bttnFetch.Name = "bttnFetch";
            this.bttnFetch.Size = new System.Drawing.Size(47, 20);
            this.bttnFetch.TabIndex = 172;
            this.bttnFetch.Text = "Fetch";
            this.bttnFetch.UseVisualStyleBackColor = true;
            this.bttnFetch.Click += new System.EventHandler(this.bttnFetch_Click);
            // 
            // txtMsg
            // 
            this.txtMsg.AcceptsReturn = true;
            this.txtMsg.Location = new System.Drawing.Point(414, 403);
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.Size = new System.Drawing.Size(358, 39);
            this.txtMsg.TabIndex = 173;
            // 
            // frmImpExpSpecs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(805, 481);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.bttnFetch);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.lblSpecType);
            this.Controls.Add(this.cboSpecType);
            this.Controls.Add(this.txtTimeDelim);
            this.Controls.Add(this.lblTimeDelim);
            this.Controls.Add(this.txtFileType);
            this.Controls.Add(this.lblFileType);
            this.Controls.Add(this.txtStartRow);
            this.Controls.Add(this.lblStartRow);
            this.Controls.Add(this.txtTextDelim);
            this.Controls.Add(this.lblTextDelim);
            this.Controls.Add(this.txtFieldSeparator);
            this.Controls.Add(this.lblFieldSeparator);
            this.Controls.Add(this.txtDateLeadingZeros);
            this.Controls.Add(this.lblDateLeadingZeros);
            this.Controls.Add(this.txtDateOrder);
            this.Controls.Add(this.lblDateOrder);
            this.Controls.Add(this.txtDecimalPoint);
            this.Controls.Add(this.lblDecimalPoint);
            this.Controls.Add(this.txtDateFourDigitYear);
            this.Controls.Add(this.lblDateFourDigitYear);
            this.Controls.Add(this.txtSpecName);
            this.Controls.Add(this.lblSpecName);
            this.Controls.Add(this.txtdtmFormat);
            this.Controls.Add(this.lbldtmFormat);
            this.Controls.Add(this.txtDateDelim);
            this.Controls.Add(this.lblDateDelim);
            this.Controls.Add(this.dgvItems);
            this.Controls.Add(this.bttnSave);
            this.Controls.Add(this.bttnExit);
            this.Controls.Add(this.lblImpExpSpec);
            this.Controls.Add(this.cboImpExpSpec);
            this.Name = "frmImpExpSpecs";
            this.Text = "frmImpExpSpecs";
            this.Load += new System.EventHandler(this.frmImpExpSpecs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblImpExpSpec;
        private System.Windows.Forms.ComboBox cboImpExpSpec;
        private System.Windows.Forms.Button bttnSave;
        private System.Windows.Forms.Button bttnExit;
        private System.Windows.Forms.DataGridView dgvItems;
        private System.Windows.Forms.TextBox txtDateFourDigitYear;
        private System.Windows.Forms.Label lblDateFourDigitYear;
        private System.Windows.Forms.TextBox txtSpecName;
        private System.Windows.Forms.Label lblSpecName;
        private System.Windows.Forms.TextBox txtdtmFormat;
        private System.Windows.Forms.Label lbldtmFormat;
        private System.Windows.Forms.TextBox txtDateDelim;
        private System.Windows.Forms.Label lblDateDelim;
        private System.Windows.Forms.TextBox txtFieldSeparator;
        private System.Windows.Forms.Label lblFieldSeparator;
        private System.Windows.Forms.TextBox txtDateLeadingZeros;
        private System.Windows.Forms.Label lblDateLeadingZeros;
        private System.Windows.Forms.TextBox txtDateOrder;
        private System.Windows.Forms.Label lblDateOrder;
        private System.Windows.Forms.TextBox txtDecimalPoint;
        private System.Windows.Forms.Label lblDecimalPoint;
        private System.Windows.Forms.TextBox txtTimeDelim;
        private System.Windows.Forms.Label lblTimeDelim;
        private System.Windows.Forms.TextBox txtFileType;
        private System.Windows.Forms.Label lblFileType;
        private System.Windows.Forms.TextBox txtStartRow;
        private System.Windows.Forms.Label lblStartRow;
        private System.Windows.Forms.TextBox txtTextDelim;
        private System.Windows.Forms.Label lblTextDelim;
        private System.Windows.Forms.Label lblSpecType;
        private System.Windows.Forms.ComboBox cboSpecType;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Button bttnFetch;
        private System.Windows.Forms.TextBox txtMsg;

        /// <summary>
        /// Sets the state of the form to the Given state
        /// using the presetting based on that state
        /// </summary>
        /// <param name="CurState">State you wish the form in</param>
        private void SetState(FormState CurState)
        {
            // Only the Save button's Enabled flag depends on the state, so CodeState falls into
            // the default branch and enables Save too.
            switch (CurState)
            {
                case FormState.AddState:
                    bttnSave.Enabled = true;
                    break;
                case FormState.EditState:
                    bttnSave.Enabled = true;
                    break;
                case FormState.NavState:
                    bttnSave.Enabled = false;
                    break;
                default:
                    bttnSave.Enabled = true;
                    break;
            }
            
        }

        #endregion

        /// <summary>
        /// The order is fixed: the combo boxes are bound and the grid columns added before GetData
        /// binds item rows, and NavState is set last so the handlers stay quiet throughout.
        /// </summary>
        private void frmImpExpSpecs_Load(object sender, EventArgs e)
        {
            try
            {
                using (SqlConnection Conn = oConn.GetConnection())
                {
                    oCmd = new SqlCommand();
                    oCmd.Connection = Conn;
                    oCmd.CommandTimeout = oConn.CommandTimeout;
                    oCmd.CommandText = "[dbo].[GetImpExpSpecLst]";
                    oCmd.CommandType = CommandType.StoredProcedure;

                    // Binding DataSource and setting SelectedValue raise SelectedIndexChanged; in
                    // CodeState the handler skips, so GetData is not run halfway through setup.
                    m_State = FormState.CodeState;

                    DataTable dtSpec = new DataTable();

                    da = new SqlDataAdapter(oCmd);
                    da.Fill(dtSpec);

                    cboImpExpSpec.DataSource = dtSpec;
                    cboImpExpSpec.DisplayMember = "SpecName";
                    cboImpExpSpec.ValueMember = "SpecID";
                    // Picks the row whose SpecID column equals 1, matched through ValueMember.
                    cboImpExpSpec.SelectedValue = 1; //Assume
                    da = null;
                    // Done with the DataAdapter

                    oCmd = new SqlCommand();
                    oCmd.Connection = Conn;
                    oCmd.CommandTimeout = oConn.CommandTimeout;
                    oCmd.CommandText = "GetImpExpSpecTypeLst";
                    oCmd.CommandType = CommandType.StoredProcedure;

                    m_State = FormState.CodeState;
                    DataTable dtSpecType = new DataTable();

                    da = new SqlDataAdapter(oCmd);
                    da.Fill(dtSpecType);
                    
                    // DisplayMember and ValueMember name columns that the procedure's result must
                    // return, here Name and ID.
                    cboSpecType.DataSource = dtSpecType;
                    cboSpecType.DisplayMember = "Name";
                    cboSpecType.ValueMember = "ID";
                    cboSpecType.SelectedValue = 1; //Assume
                    da = null;
                    // Done with the DataAdapter

                    oCmd = new SqlCommand();
                    oCmd.Connection = Conn;
                    oCmd.CommandTimeout = oConn.CommandTimeout;
                    oCmd.CommandText = "[dbo].[GetImpExpSpecItemsDataTypeLst]";
                    oCmd.CommandType = CommandType.StoredProcedure;

                    DataTable dtDataType = new DataTable();

                    da = new SqlDataAdapter(oCmd);
                    da.Fill(dtDataType);
                    da = null;
                    // Done with the DataAdapter

                    dgvItems.AutoGenerateColumns = false;
                    // With AutoGenerateColumns off, only the seven columns added here appear, in
                    // index order 0 to 6, matched to the bound table by DataPropertyName; other
                    // code writes to column 5 and column 6 by index, so adding or reordering
                    // columns shifts those writes.
                    DataGridViewTextBoxColumn Col = new DataGridViewTextBoxColumn();
                    Col.DataPropertyName = "ID";
                    Col.HeaderText = "ID";
                    Col.Name = "ID";
                    Col.Width = 25;
                    Col.Visible = true;
                    Col.ReadOnly = true;
                    // The ID column is read-only, so the key shown for each item cannot be typed
                    // over.
                    this.dgvItems.Columns.Add(Col);

                    Col = new DataGridViewTextBoxColumn();
                    Col.DataPropertyName = "DataType";
                    Col.HeaderText = "Data Type";
                    Col.Name = "DataType";
                    Col.Width = 40;
                    Col.ReadOnly = false;
                    this.dgvItems.Columns.Add(Col);

                    Col = new DataGridViewTextBoxColumn();
                    Col.DataPropertyName = "FieldName";
                    Col.HeaderText = "Field Name";
                    Col.Name = "FieldName";
                    Col.Width = 80;
                    Col.ReadOnly = false;
                    this.dgvItems.Columns.Add(Col);

                    Col = new DataGridViewTextBoxColumn();
                    Col.DataPropertyName = "Start";
                    Col.HeaderText = "Start";
                    Col.Name = "Start";
                    Col.Width = 25;
                    Col.ReadOnly = false;
                    this.dgvItems.Columns.Add(Col);

                    Col = new DataGridViewTextBoxColumn();
                    Col.DataPropertyName = "Width";
                    Col.HeaderText = "Width";
                    Col.Name = "Width";
                    Col.Width = 25;
                    Col.ReadOnly = false;
                    this.dgvItems.Columns.Add(Col);

                    Col = new DataGridViewTextBoxColumn();
                    // Index 5: GetFileFieldName writes the file's field names into this column by
                    // position.
                    Col.DataPropertyName = "ImportFieldName";
                    Col.HeaderText = "Import Field Name";
                    Col.Name = "ImportFieldName";
                    Col.Width = 100;
                    Col.ReadOnly = false;
                    this.dgvItems.Columns.Add(Col);

                    Col = new DataGridViewTextBoxColumn();
                    // Index 6: the CellValueChanged handler writes 1 here to mark a row the user
                    // changed.
                    Col.DataPropertyName = "Edit";
                    Col.HeaderText = "Edit";
                    Col.Name = "Edit";
                    Col.Width = 15;
                    Col.ReadOnly = false;
                    this.dgvItems.Columns.Add(Col);

                    // Loads the spec with SpecID 2 while m_State is still CodeState, so cell
                    // changes raised by binding do not flag rows as edited.
                    GetData(2);

                } //end using block
                // Reached only if nothing above threw; after an exception the form stays in
                // CodeState and both handlers keep skipping.
                m_State = FormState.NavState;
                SetState(m_State);

            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                // The stack trace is appended to the message so the failing call can be found from
                // the dialog alone.
                MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace, "Error Occured in *frmImpExpSpecs Method...");
            }
        }

        /// <summary>
        /// Reads the first line, then StartRow more lines, so the line kept is zero-based line
        /// StartRow: with StartRow 2 the file's third line is used. If the file has too few lines,
        /// ReadLine yields null and the Split call throws, which the catch reports.
        /// </summary>
        private void GetFileFieldName(string sImpPath)
        {
            try
            {
                String[] sItems;
                String[] sTokens;

                string sLine = "";
                var linebreaks = new[] { '\r', '\n' };
                var commas = new[] { ',' };

                int a = 0;
                int nCnt = 0;
                int nRows = 0;

                FormState SaveState = FormState.NavState;

                using (System.IO.StreamReader myFile = new System.IO.StreamReader(sImpPath))
                {
                    sLine = myFile.ReadLine();

                    // Program.ToInt turns the Start Row text into the count of extra lines to
                    // read.
                    a = Program.ToInt(txtStartRow.Text);
                    for (int i = 0; i < a; i++)
                    {
                        sLine = myFile.ReadLine();
                    }
                } //end using block

                sItems = sLine.Split(linebreaks, StringSplitOptions.RemoveEmptyEntries);
                // Quotes are removed before splitting on commas, and empty entries are dropped, so
                // "Qty","",Price becomes Qty,,Price and then the two tokens Qty and Price; a comma
                // inside a quoted value also splits it.
                sTokens = sLine.Replace("\"", "").Split(commas, StringSplitOptions.RemoveEmptyEntries);

                txtMsg.Text = "";
                nRows = dgvItems.RowCount;
                nCnt = sTokens.Count();
                // The current state is saved and CodeState set so that writing names into the grid
                // does not mark every row as edited through CellValueChanged.
                SaveState = m_State;

                m_State = FormState.CodeState;

                // Token i goes to row i, column 5; if there are more tokens than grid rows the
                // indexer throws, the catch shows it, and m_State is left as CodeState because the
                // restore below is skipped.
                for (int i = 0; i < nCnt; i++)
                {
                    dgvItems[5, i].Value = sTokens[i];
                    // Builds a preview such as "Qty, Price, ", including the trailing separator.
                    txtMsg.Text += sTokens[i] + ", ";
                }
                m_State = SaveState;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error Occured in GetFileName...");
            }
        } //Method

        private void GetData(int lSpecID)
        {
            DBAccess oConn = new DBAccess(Program.m_Key);
            DataTable oDTspceItems = new System.Data.DataTable();
            DataTable oDTnet = new System.Data.DataTable();

            try
            {
                using (SqlConnection Conn = oConn.GetConnection())
                {
                    SqlCommand oCmd;
                    SqlDataAdapter da;

                    oCmd = new SqlCommand();
                    oCmd.Connection = Conn;
                    oCmd.CommandTimeout = oConn.CommandTimeout;
                    oCmd.CommandText = "GetImpExpSpecBySpecID";
                    oCmd.CommandType = CommandType.StoredProcedure;
                    oCmd.Parameters.Add("@SpecID", SqlDbType.Int).Value = lSpecID;
                    oCmd.Parameters["@SpecID"].Direction = ParameterDirection.Input;

                    da = new SqlDataAdapter(oCmd);
                    da.Fill(oDTnet);
                    da = null;

                    txtSpecName.Text = oDTnet.Rows[0]["SpecName"].ToString();
                    // Selects the spec type whose ID matches the stored SpecType, through the
                    // combo's ValueMember.
                    cboSpecType.SelectedValue = Program.ToInt(oDTnet.Rows[0]["SpecType"].ToString());
                    txtdtmFormat.Text = oDTnet.Rows[0]["dtmFormat"].ToString();
                    txtDateDelim.Text = oDTnet.Rows[0]["DateDelim"].ToString();
                    txtDateFourDigitYear.Text = oDTnet.Rows[0]["DateFourDigitYear"].ToString();
                    txtDateLeadingZeros.Text = oDTnet.Rows[0]["DateLeadingZeros"].ToString();
                    txtDateOrder.Text = oDTnet.Rows[0]["DateOrder"].ToString();
                    txtDecimalPoint.Text = oDTnet.Rows[0]["DecimalPoint"].ToString();
                    txtFieldSeparator.Text = oDTnet.Rows[0]["FieldSeparator"].ToString();
                    txtFileType.Text = oDTnet.Rows[0]["FileType"].ToString();
                    txtStartRow.Text = oDTnet.Rows[0]["StartRow"].ToString();
                    txtTextDelim.Text = oDTnet.Rows[0]["TextDelim"].ToString();
                    txtTimeDelim.Text = oDTnet.Rows[0]["TimeDelim"].ToString();

                    oCmd = new SqlCommand();
                    oCmd.Connection = Conn;
                    oCmd.CommandTimeout = oConn.CommandTimeout;
                    oCmd.CommandText = "GetImpExpSpecItemsBySpecID";
                    oCmd.CommandType = CommandType.StoredProcedure;
                    oCmd.Parameters.Add("@SpecID", SqlDbType.Int).Value = lSpecID;
                    oCmd.Parameters["@SpecID"].Direction = ParameterDirection.Input;

                    da = new SqlDataAdapter(oCmd);
                    da.Fill(oDTspceItems);
                    da = null;

                    // Replaces the grid's rows with the new table; a column whose DataPropertyName
                    // is missing from that table shows empty cells.
                    dgvItems.DataSource = oDTspceItems;
                }//end using block
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Error Occured in Fill_lvShippers Method...");
            }
        }

        private void bttnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cboImpExpSpec_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips while code is filling the combo box, so binding does not trigger a database
            // reload.
            if (m_State == FormState.CodeState)
            {
                // By pass the event while populating the ComboBox
            }
            else
            {
                // The warning does not stop the reload, so values typed in Edit or Add state are
                // replaced by the selected spec's data.
                if (m_State != FormState.NavState) MessageBox.Show("Save your changes first", "Hey, what were you thinking?");
                // SelectedValue holds the SpecID taken from the ValueMember column.
                GetData(Program.ToInt(cboImpExpSpec.SelectedValue.ToString()));
            }
        }

        private void bttnFetch_Click(object sender, EventArgs e)
        {
            // Uses whatever path is in the Import File box, which starts out filled in by the
            // designer.
            GetFileFieldName(txtFile.Text);
        }

        private void dgvItems_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips while code writes cells, as in GetData binding and GetFileFieldName, so only
            // user edits flag a row.
            if (m_State == FormState.CodeState)
            {
                // By pass the event while populating the grid
            }
            else
            {
                // Sets the Edit column (index 6) of the current row to 1; the row used is
                // CurrentRow, not the row index carried in the event arguments.
                dgvItems[6, dgvItems.CurrentRow.Index].Value = 1;
            }
        }
    }
}
