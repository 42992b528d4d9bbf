namespace VelroVo.Forms
{
    partial class frmEmailOrders
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The NetSuite connection made when the form loads.
        /// </summary>
        private VelroVo.Classes.SyraLioSuite m_NS;
        private VelroVo.Classes.DBAccess m_DB;
        private Microsoft.Office.Interop.Outlook._NameSpace m_olNS;
        private Microsoft.Office.Interop.Outlook.Application m_oLk;
        /// <summary>
        /// The PDF files of one read (ID, FilePath).
        /// </summary>
        private System.Data.DataTable dtFiles;

        public frmEmailOrders()
        {
            InitializeComponent();
        }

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
            this.components = new System.ComponentModel.Container();
            this.tabOrders = new System.Windows.Forms.TabControl();
            this.tabEmail = new System.Windows.Forms.TabPage();
            this.tabPDF = new System.Windows.Forms.TabPage();
            this.mnuErr = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.lblNameSpace = new System.Windows.Forms.Label();
            this.cboNameSpace = new System.Windows.Forms.ComboBox();
            this.lblFolderIn = new System.Windows.Forms.Label();
            this.cboFolderIn = new System.Windows.Forms.ComboBox();
            this.lblFolderOut = new System.Windows.Forms.Label();
            this.cboFolderOut = new System.Windows.Forms.ComboBox();
            this.lblBus = new System.Windows.Forms.Label();
            this.cboBus = new System.Windows.Forms.ComboBox();
            this.lvOrders = new System.Windows.Forms.ListView();
            this.colO0 = new System.Windows.Forms.ColumnHeader();
            this.colO1 = new System.Windows.Forms.ColumnHeader();
            this.colO2 = new System.Windows.Forms.ColumnHeader();
            this.colO3 = new System.Windows.Forms.ColumnHeader();
            this.colO4 = new System.Windows.Forms.ColumnHeader();
            this.colO5 = new System.Windows.Forms.ColumnHeader();
            this.colO6 = new System.Windows.Forms.ColumnHeader();
            this.colO7 = new System.Windows.Forms.ColumnHeader();
            this.colO8 = new System.Windows.Forms.ColumnHeader();
            this.colO9 = new System.Windows.Forms.ColumnHeader();
            this.colO10 = new System.Windows.Forms.ColumnHeader();
            this.colO11 = new System.Windows.Forms.ColumnHeader();
            this.colO12 = new System.Windows.Forms.ColumnHeader();
            this.colO13 = new System.Windows.Forms.ColumnHeader();
            this.colO14 = new System.Windows.Forms.ColumnHeader();
            this.colO15 = new System.Windows.Forms.ColumnHeader();
            this.colO16 = new System.Windows.Forms.ColumnHeader();
            this.colO17 = new System.Windows.Forms.ColumnHeader();
            this.colO18 = new System.Windows.Forms.ColumnHeader();
            this.colO19 = new System.Windows.Forms.ColumnHeader();
            this.colO20 = new System.Windows.Forms.ColumnHeader();
            this.lblID = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lblCustName = new System.Windows.Forms.Label();
            this.txtCustName = new System.Windows.Forms.TextBox();
            this.lblAddress1 = new System.Windows.Forms.Label();
            this.txtAddress1 = new System.Windows.Forms.TextBox();
            this.lblAddress2 = new System.Windows.Forms.Label();
            this.txtAddress2 = new System.Windows.Forms.TextBox();
            this.lblCity = new System.Windows.Forms.Label();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.lblProv = new System.Windows.Forms.Label();
            this.txtProv = new System.Windows.Forms.TextBox();
            this.lblPCode = new System.Windows.Forms.Label();
            this.txtPCode = new System.Windows.Forms.TextBox();
            this.lblPh = new System.Windows.Forms.Label();
            this.txtPh = new System.Windows.Forms.TextBox();
            this.lblQty = new System.Windows.Forms.Label();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.lblSKU = new System.Windows.Forms.Label();
            this.txtSKU = new System.Windows.Forms.TextBox();
            this.lblProduct = new System.Windows.Forms.Label();
            this.txtProduct = new System.Windows.Forms.TextBox();
            this.lblCustPO = new System.Windows.Forms.Label();
            this.txtCustPO = new System.Windows.Forms.TextBox();
            this.lblCountry = new System.Windows.Forms.Label();
            this.txtCountry = new System.Windows.Forms.TextBox();
            this.lblDelType = new System.Windows.Forms.Label();
            this.txtDelType = new System.Windows.Forms.TextBox();
            this.lblCompany = new System.Windows.Forms.Label();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.lblBillToID = new System.Windows.Forms.Label();
            this.txtBillToID = new System.Windows.Forms.TextBox();
            this.lblCityDB = new System.Windows.Forms.Label();
            this.txtCityDB = new System.Windows.Forms.TextBox();
            this.lblNetSuiteProdID = new System.Windows.Forms.Label();
            this.txtNetSuiteProdID = new System.Windows.Forms.TextBox();
            this.lblChargeCode = new System.Windows.Forms.Label();
            this.txtChargeCode = new System.Windows.Forms.TextBox();
            this.lblProvDB = new System.Windows.Forms.Label();
            this.txtProvDB = new System.Windows.Forms.TextBox();
            this.bttnReadMail = new System.Windows.Forms.Button();
            this.bttnTestData = new System.Windows.Forms.Button();
            this.bttnSaveRecord = new System.Windows.Forms.Button();
            this.bttnDelete = new System.Windows.Forms.Button();
            this.btnAddSel = new System.Windows.Forms.Button();
            this.bttnMoveToOut = new System.Windows.Forms.Button();
            this.bttnUpload = new System.Windows.Forms.Button();
            this.txtErr = new System.Windows.Forms.TextBox();
            this.lblPDFIn = new System.Windows.Forms.Label();
            this.txtPDFIn = new System.Windows.Forms.TextBox();
            this.bttnInFldr = new System.Windows.Forms.Button();
            this.lblPDFOut = new System.Windows.Forms.Label();
            this.txtPDFOut = new System.Windows.Forms.TextBox();
            this.bttnOutFldr = new System.Windows.Forms.Button();
            this.lblPDFErrFldr = new System.Windows.Forms.Label();
            this.txtPDFErrFldr = new System.Windows.Forms.TextBox();
            this.bttnErrFolder = new System.Windows.Forms.Button();
            this.lblPCo = new System.Windows.Forms.Label();
            this.cboPCo = new System.Windows.Forms.ComboBox();
            this.lblOrd = new System.Windows.Forms.Label();
            this.nudOrd = new System.Windows.Forms.NumericUpDown();
            this.lblProd = new System.Windows.Forms.Label();
            this.nudProd = new System.Windows.Forms.NumericUpDown();
            this.lblStatus = new System.Windows.Forms.Label();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.lvPOrders = new System.Windows.Forms.ListView();
            this.colP0 = new System.Windows.Forms.ColumnHeader();
            this.colP1 = new System.Windows.Forms.ColumnHeader();
            this.colP2 = new System.Windows.Forms.ColumnHeader();
            this.colP3 = new System.Windows.Forms.ColumnHeader();
            this.colP4 = new System.Windows.Forms.ColumnHeader();
            this.colP5 = new System.Windows.Forms.ColumnHeader();
            this.colP6 = new System.Windows.Forms.ColumnHeader();
            this.colP7 = new System.Windows.Forms.ColumnHeader();
            this.colP8 = new System.Windows.Forms.ColumnHeader();
            this.colP9 = new System.Windows.Forms.ColumnHeader();
            this.colP10 = new System.Windows.Forms.ColumnHeader();
            this.colP11 = new System.Windows.Forms.ColumnHeader();
            this.colP12 = new System.Windows.Forms.ColumnHeader();
            this.colP13 = new System.Windows.Forms.ColumnHeader();
            this.colP14 = new System.Windows.Forms.ColumnHeader();
            this.colP15 = new System.Windows.Forms.ColumnHeader();
            this.colP16 = new System.Windows.Forms.ColumnHeader();
            this.colP17 = new System.Windows.Forms.ColumnHeader();
            this.colP18 = new System.Windows.Forms.ColumnHeader();
            this.colP19 = new System.Windows.Forms.ColumnHeader();
            this.colP20 = new System.Windows.Forms.ColumnHeader();
            this.lblPID = new System.Windows.Forms.Label();
            this.txtPID = new System.Windows.Forms.TextBox();
            this.lblPName = new System.Windows.Forms.Label();
            this.txtPName = new System.Windows.Forms.TextBox();
            this.lblPAdrs1 = new System.Windows.Forms.Label();
            this.txtPAdrs1 = new System.Windows.Forms.TextBox();
            this.lblPAdrs2 = new System.Windows.Forms.Label();
            this.txtPAdrs2 = new System.Windows.Forms.TextBox();
            this.lblPCity = new System.Windows.Forms.Label();
            this.txtPCity = new System.Windows.Forms.TextBox();
            this.lblPState = new System.Windows.Forms.Label();
            this.txtPState = new System.Windows.Forms.TextBox();
            this.lblPMailCode = new System.Windows.Forms.Label();
            this.txtPMailCode = new System.Windows.Forms.TextBox();
            this.lblPPh = new System.Windows.Forms.Label();
            this.txtPPh = new System.Windows.Forms.TextBox();
            this.lblPQty = new System.Windows.Forms.Label();
            this.txtPQty = new System.Windows.Forms.TextBox();
            this.lblPSKU = new System.Windows.Forms.Label();
            this.txtPSKU = new System.Windows.Forms.TextBox();
            this.lblPPName = new System.Windows.Forms.Label();
            this.txtPPName = new System.Windows.Forms.TextBox();
            this.lblPPO = new System.Windows.Forms.Label();
            this.txtPPO = new System.Windows.Forms.TextBox();
            this.lblPCityDB = new System.Windows.Forms.Label();
            this.txtPCityDB = new System.Windows.Forms.TextBox();
            this.lblPAttn = new System.Windows.Forms.Label();
            this.txtPAttn = new System.Windows.Forms.TextBox();
            this.lblPNS_ID = new System.Windows.Forms.Label();
            this.txtPNS_ID = new System.Windows.Forms.TextBox();
            this.lblPChrgCode = new System.Windows.Forms.Label();
            this.txtPChrgCode = new System.Windows.Forms.TextBox();
            this.lblPProvDB = new System.Windows.Forms.Label();
            this.txtPProvDB = new System.Windows.Forms.TextBox();
            this.bttnPDRRead = new System.Windows.Forms.Button();
            this.bttnPTestData = new System.Windows.Forms.Button();
            this.bttnPSave = new System.Windows.Forms.Button();
            this.bttnPDelete = new System.Windows.Forms.Button();
            this.bttnPUpload = new System.Windows.Forms.Button();
            this.txtPDFErr = new System.Windows.Forms.TextBox();
            this.lblNoNSIdsErr = new System.Windows.Forms.Label();
            this.lblNSIdErr = new System.Windows.Forms.Label();
            this.lblChrgNSIdErr = new System.Windows.Forms.Label();
            this.lblCityProdErr = new System.Windows.Forms.Label();
            this.lblProdErr = new System.Windows.Forms.Label();
            this.lblCityErr = new System.Windows.Forms.Label();
            this.tabOrders.SuspendLayout();
            this.tabEmail.SuspendLayout();
            this.tabPDF.SuspendLayout();
            this.mnuErr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudOrd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudProd)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNameSpace
            // 
            this.lblNameSpace.Name = "lblNameSpace";
            this.lblNameSpace.Text = "Mailbox:";
            this.lblNameSpace.Location = new System.Drawing.Point(8, 10);
            this.lblNameSpace.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblNameSpace);
            // 
            // cboNameSpace
            // 
            this.cboNameSpace.Name = "cboNameSpace";
            this.cboNameSpace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNameSpace.Location = new System.Drawing.Point(70, 7);
            this.cboNameSpace.Size = new System.Drawing.Size(160, 21);
            this.cboNameSpace.SelectedIndexChanged += new System.EventHandler(this.cboNameSpace_SelectedIndexChanged);
            this.tabEmail.Controls.Add(this.cboNameSpace);
            // 
            // lblFolderIn
            // 
            this.lblFolderIn.Name = "lblFolderIn";
            this.lblFolderIn.Text = "In folder:";
            this.lblFolderIn.Location = new System.Drawing.Point(245, 10);
            this.lblFolderIn.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblFolderIn);
            // 
            // cboFolderIn
            // 
            this.cboFolderIn.Name = "cboFolderIn";
            this.cboFolderIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFolderIn.Location = new System.Drawing.Point(310, 7);
            this.cboFolderIn.Size = new System.Drawing.Size(150, 21);
            this.cboFolderIn.SelectedIndexChanged += new System.EventHandler(this.cboFolderIn_SelectedIndexChanged);
            this.tabEmail.Controls.Add(this.cboFolderIn);
            // 
            // lblFolderOut
            // 
            this.lblFolderOut.Name = "lblFolderOut";
            this.lblFolderOut.Text = "Out folder:";
            this.lblFolderOut.Location = new System.Drawing.Point(475, 10);
            this.lblFolderOut.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblFolderOut);
            // 
            // cboFolderOut
            // 
            this.cboFolderOut.Name = "cboFolderOut";
            this.cboFolderOut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFolderOut.Location = new System.Drawing.Point(545, 7);
            this.cboFolderOut.Size = new System.Drawing.Size(150, 21);
            this.cboFolderOut.SelectedIndexChanged += new System.EventHandler(this.cboFolderOut_SelectedIndexChanged);
            this.tabEmail.Controls.Add(this.cboFolderOut);
            // 
            // lblBus
            // 
            this.lblBus.Name = "lblBus";
            this.lblBus.Text = "Business:";
            this.lblBus.Location = new System.Drawing.Point(710, 10);
            this.lblBus.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblBus);
            // 
            // cboBus
            // 
            this.cboBus.Name = "cboBus";
            this.cboBus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBus.Location = new System.Drawing.Point(770, 7);
            this.cboBus.Size = new System.Drawing.Size(180, 21);
            this.tabEmail.Controls.Add(this.cboBus);
            this.colO0.Text = "ID";
            this.colO0.Width = 35;
            this.colO1.Text = "Ship To";
            this.colO1.Width = 120;
            this.colO2.Text = "Address1";
            this.colO2.Width = 120;
            this.colO3.Text = "Address2";
            this.colO3.Width = 80;
            this.colO4.Text = "City";
            this.colO4.Width = 90;
            this.colO5.Text = "Prov";
            this.colO5.Width = 45;
            this.colO6.Text = "Postal Code";
            this.colO6.Width = 70;
            this.colO7.Text = "Phone";
            this.colO7.Width = 80;
            this.colO8.Text = "Qty";
            this.colO8.Width = 35;
            this.colO9.Text = "SKU";
            this.colO9.Width = 70;
            this.colO10.Text = "Product";
            this.colO10.Width = 120;
            this.colO11.Text = "Cust PO";
            this.colO11.Width = 70;
            this.colO12.Text = "Country";
            this.colO12.Width = 50;
            this.colO13.Text = "Del Type";
            this.colO13.Width = 40;
            this.colO14.Text = "Company";
            this.colO14.Width = 90;
            this.colO15.Text = "Bill To";
            this.colO15.Width = 70;
            this.colO16.Text = "City DB";
            this.colO16.Width = 90;
            this.colO17.Text = "Mail";
            this.colO17.Width = 0;
            this.colO18.Text = "NS ID";
            this.colO18.Width = 55;
            this.colO19.Text = "Charge ID";
            this.colO19.Width = 60;
            this.colO20.Text = "Prov DB";
            this.colO20.Width = 50;
            // 
            // lvOrders
            // 
            this.lvOrders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colO0,
            this.colO1,
            this.colO2,
            this.colO3,
            this.colO4,
            this.colO5,
            this.colO6,
            this.colO7,
            this.colO8,
            this.colO9,
            this.colO10,
            this.colO11,
            this.colO12,
            this.colO13,
            this.colO14,
            this.colO15,
            this.colO16,
            this.colO17,
            this.colO18,
            this.colO19,
            this.colO20});
            this.lvOrders.Name = "lvOrders";
            this.lvOrders.View = System.Windows.Forms.View.Details;
            this.lvOrders.FullRowSelect = true;
            this.lvOrders.MultiSelect = true;
            this.lvOrders.HideSelection = false;
            this.lvOrders.Location = new System.Drawing.Point(8, 36);
            this.lvOrders.Size = new System.Drawing.Size(1150, 300);
            this.lvOrders.SelectedIndexChanged += new System.EventHandler(this.lvOrders_SelectedIndexChanged);
            this.tabEmail.Controls.Add(this.lvOrders);
            // 
            // lblID
            // 
            this.lblID.Name = "lblID";
            this.lblID.Text = "ID";
            this.lblID.Location = new System.Drawing.Point(8, 345);
            this.lblID.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblID);
            // 
            // txtID
            // 
            this.txtID.Name = "txtID";
            this.txtID.Location = new System.Drawing.Point(8, 360);
            this.txtID.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtID);
            // 
            // lblCustName
            // 
            this.lblCustName.Name = "lblCustName";
            this.lblCustName.Text = "Ship To";
            this.lblCustName.Location = new System.Drawing.Point(173, 345);
            this.lblCustName.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblCustName);
            // 
            // txtCustName
            // 
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.Location = new System.Drawing.Point(173, 360);
            this.txtCustName.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtCustName);
            // 
            // lblAddress1
            // 
            this.lblAddress1.Name = "lblAddress1";
            this.lblAddress1.Text = "Address1";
            this.lblAddress1.Location = new System.Drawing.Point(338, 345);
            this.lblAddress1.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblAddress1);
            // 
            // txtAddress1
            // 
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Location = new System.Drawing.Point(338, 360);
            this.txtAddress1.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtAddress1);
            // 
            // lblAddress2
            // 
            this.lblAddress2.Name = "lblAddress2";
            this.lblAddress2.Text = "Address2";
            this.lblAddress2.Location = new System.Drawing.Point(503, 345);
            this.lblAddress2.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblAddress2);
            // 
            // txtAddress2
            // 
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Location = new System.Drawing.Point(503, 360);
            this.txtAddress2.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtAddress2);
            // 
            // lblCity
            // 
            this.lblCity.Name = "lblCity";
            this.lblCity.Text = "City";
            this.lblCity.Location = new System.Drawing.Point(668, 345);
            this.lblCity.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblCity);
            // 
            // txtCity
            // 
            this.txtCity.Name = "txtCity";
            this.txtCity.Location = new System.Drawing.Point(668, 360);
            this.txtCity.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtCity);
            // 
            // lblProv
            // 
            this.lblProv.Name = "lblProv";
            this.lblProv.Text = "Prov";
            this.lblProv.Location = new System.Drawing.Point(833, 345);
            this.lblProv.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblProv);
            // 
            // txtProv
            // 
            this.txtProv.Name = "txtProv";
            this.txtProv.Location = new System.Drawing.Point(833, 360);
            this.txtProv.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtProv);
            // 
            // lblPCode
            // 
            this.lblPCode.Name = "lblPCode";
            this.lblPCode.Text = "Postal Code";
            this.lblPCode.Location = new System.Drawing.Point(998, 345);
            this.lblPCode.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblPCode);
            // 
            // txtPCode
            // 
            this.txtPCode.Name = "txtPCode";
            this.txtPCode.Location = new System.Drawing.Point(998, 360);
            this.txtPCode.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtPCode);
            // 
            // lblPh
            // 
            this.lblPh.Name = "lblPh";
            this.lblPh.Text = "Phone";
            this.lblPh.Location = new System.Drawing.Point(8, 387);
            this.lblPh.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblPh);
            // 
            // txtPh
            // 
            this.txtPh.Name = "txtPh";
            this.txtPh.Location = new System.Drawing.Point(8, 402);
            this.txtPh.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtPh);
            // 
            // lblQty
            // 
            this.lblQty.Name = "lblQty";
            this.lblQty.Text = "Qty";
            this.lblQty.Location = new System.Drawing.Point(173, 387);
            this.lblQty.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblQty);
            // 
            // txtQty
            // 
            this.txtQty.Name = "txtQty";
            this.txtQty.Location = new System.Drawing.Point(173, 402);
            this.txtQty.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtQty);
            // 
            // lblSKU
            // 
            this.lblSKU.Name = "lblSKU";
            this.lblSKU.Text = "SKU";
            this.lblSKU.Location = new System.Drawing.Point(338, 387);
            this.lblSKU.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblSKU);
            // 
            // txtSKU
            // 
            this.txtSKU.Name = "txtSKU";
            this.txtSKU.Location = new System.Drawing.Point(338, 402);
            this.txtSKU.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtSKU);
            // 
            // lblProduct
            // 
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Text = "Product";
            this.lblProduct.Location = new System.Drawing.Point(503, 387);
            this.lblProduct.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblProduct);
            // 
            // txtProduct
            // 
            this.txtProduct.Name = "txtProduct";
            this.txtProduct.Location = new System.Drawing.Point(503, 402);
            this.txtProduct.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtProduct);
            // 
            // lblCustPO
            // 
            this.lblCustPO.Name = "lblCustPO";
            this.lblCustPO.Text = "Cust PO";
            this.lblCustPO.Location = new System.Drawing.Point(668, 387);
            this.lblCustPO.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblCustPO);
            // 
            // txtCustPO
            // 
            this.txtCustPO.Name = "txtCustPO";
            this.txtCustPO.Location = new System.Drawing.Point(668, 402);
            this.txtCustPO.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtCustPO);
            // 
            // lblCountry
            // 
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Text = "Country";
            this.lblCountry.Location = new System.Drawing.Point(833, 387);
            this.lblCountry.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblCountry);
            // 
            // txtCountry
            // 
            this.txtCountry.Name = "txtCountry";
            this.txtCountry.Location = new System.Drawing.Point(833, 402);
            this.txtCountry.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtCountry);
            // 
            // lblDelType
            // 
            this.lblDelType.Name = "lblDelType";
            this.lblDelType.Text = "Del Type";
            this.lblDelType.Location = new System.Drawing.Point(998, 387);
            this.lblDelType.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblDelType);
            // 
            // txtDelType
            // 
            this.txtDelType.Name = "txtDelType";
            this.txtDelType.Location = new System.Drawing.Point(998, 402);
            this.txtDelType.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtDelType);
            // 
            // lblCompany
            // 
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Text = "Company";
            this.lblCompany.Location = new System.Drawing.Point(8, 429);
            this.lblCompany.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblCompany);
            // 
            // txtCompany
            // 
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Location = new System.Drawing.Point(8, 444);
            this.txtCompany.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtCompany);
            // 
            // lblBillToID
            // 
            this.lblBillToID.Name = "lblBillToID";
            this.lblBillToID.Text = "Bill To";
            this.lblBillToID.Location = new System.Drawing.Point(173, 429);
            this.lblBillToID.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblBillToID);
            // 
            // txtBillToID
            // 
            this.txtBillToID.Name = "txtBillToID";
            this.txtBillToID.Location = new System.Drawing.Point(173, 444);
            this.txtBillToID.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtBillToID);
            // 
            // lblCityDB
            // 
            this.lblCityDB.Name = "lblCityDB";
            this.lblCityDB.Text = "City DB";
            this.lblCityDB.Location = new System.Drawing.Point(338, 429);
            this.lblCityDB.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblCityDB);
            // 
            // txtCityDB
            // 
            this.txtCityDB.Name = "txtCityDB";
            this.txtCityDB.Location = new System.Drawing.Point(338, 444);
            this.txtCityDB.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtCityDB);
            // 
            // lblNetSuiteProdID
            // 
            this.lblNetSuiteProdID.Name = "lblNetSuiteProdID";
            this.lblNetSuiteProdID.Text = "NS ID";
            this.lblNetSuiteProdID.Location = new System.Drawing.Point(503, 429);
            this.lblNetSuiteProdID.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblNetSuiteProdID);
            // 
            // txtNetSuiteProdID
            // 
            this.txtNetSuiteProdID.Name = "txtNetSuiteProdID";
            this.txtNetSuiteProdID.Location = new System.Drawing.Point(503, 444);
            this.txtNetSuiteProdID.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtNetSuiteProdID);
            // 
            // lblChargeCode
            // 
            this.lblChargeCode.Name = "lblChargeCode";
            this.lblChargeCode.Text = "Charge ID";
            this.lblChargeCode.Location = new System.Drawing.Point(668, 429);
            this.lblChargeCode.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblChargeCode);
            // 
            // txtChargeCode
            // 
            this.txtChargeCode.Name = "txtChargeCode";
            this.txtChargeCode.Location = new System.Drawing.Point(668, 444);
            this.txtChargeCode.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtChargeCode);
            // 
            // lblProvDB
            // 
            this.lblProvDB.Name = "lblProvDB";
            this.lblProvDB.Text = "Prov DB";
            this.lblProvDB.Location = new System.Drawing.Point(833, 429);
            this.lblProvDB.AutoSize = true;
            this.tabEmail.Controls.Add(this.lblProvDB);
            // 
            // txtProvDB
            // 
            this.txtProvDB.Name = "txtProvDB";
            this.txtProvDB.Location = new System.Drawing.Point(833, 444);
            this.txtProvDB.Size = new System.Drawing.Size(155, 20);
            this.tabEmail.Controls.Add(this.txtProvDB);
            // 
            // bttnReadMail
            // 
            this.bttnReadMail.Name = "bttnReadMail";
            this.bttnReadMail.Text = "Read Mail";
            this.bttnReadMail.Location = new System.Drawing.Point(8, 480);
            this.bttnReadMail.Size = new System.Drawing.Size(95, 25);
            this.bttnReadMail.UseVisualStyleBackColor = true;
            this.bttnReadMail.Click += new System.EventHandler(this.bttnReadMail_Click);
            this.tabEmail.Controls.Add(this.bttnReadMail);
            // 
            // bttnTestData
            // 
            this.bttnTestData.Name = "bttnTestData";
            this.bttnTestData.Text = "Test Data";
            this.bttnTestData.Location = new System.Drawing.Point(113, 480);
            this.bttnTestData.Size = new System.Drawing.Size(95, 25);
            this.bttnTestData.UseVisualStyleBackColor = true;
            this.bttnTestData.Click += new System.EventHandler(this.bttnTestData_Click);
            this.tabEmail.Controls.Add(this.bttnTestData);
            // 
            // bttnSaveRecord
            // 
            this.bttnSaveRecord.Name = "bttnSaveRecord";
            this.bttnSaveRecord.Text = "Save Record";
            this.bttnSaveRecord.Location = new System.Drawing.Point(218, 480);
            this.bttnSaveRecord.Size = new System.Drawing.Size(95, 25);
            this.bttnSaveRecord.UseVisualStyleBackColor = true;
            this.bttnSaveRecord.Click += new System.EventHandler(this.bttnSaveRecord_Click);
            this.tabEmail.Controls.Add(this.bttnSaveRecord);
            // 
            // bttnDelete
            // 
            this.bttnDelete.Name = "bttnDelete";
            this.bttnDelete.Text = "Delete";
            this.bttnDelete.Location = new System.Drawing.Point(323, 480);
            this.bttnDelete.Size = new System.Drawing.Size(95, 25);
            this.bttnDelete.UseVisualStyleBackColor = true;
            this.bttnDelete.Click += new System.EventHandler(this.bttnDelete_Click);
            this.tabEmail.Controls.Add(this.bttnDelete);
            // 
            // btnAddSel
            // 
            this.btnAddSel.Name = "btnAddSel";
            this.btnAddSel.Text = "Add Product";
            this.btnAddSel.Location = new System.Drawing.Point(428, 480);
            this.btnAddSel.Size = new System.Drawing.Size(95, 25);
            this.btnAddSel.UseVisualStyleBackColor = true;
            this.btnAddSel.Click += new System.EventHandler(this.btnAddSel_Click);
            this.tabEmail.Controls.Add(this.btnAddSel);
            // 
            // bttnMoveToOut
            // 
            this.bttnMoveToOut.Name = "bttnMoveToOut";
            this.bttnMoveToOut.Text = "Move To Out";
            this.bttnMoveToOut.Location = new System.Drawing.Point(533, 480);
            this.bttnMoveToOut.Size = new System.Drawing.Size(95, 25);
            this.bttnMoveToOut.UseVisualStyleBackColor = true;
            this.bttnMoveToOut.Click += new System.EventHandler(this.bttnMoveToOut_Click);
            this.tabEmail.Controls.Add(this.bttnMoveToOut);
            // 
            // bttnUpload
            // 
            this.bttnUpload.Name = "bttnUpload";
            this.bttnUpload.Text = "Upload";
            this.bttnUpload.Location = new System.Drawing.Point(638, 480);
            this.bttnUpload.Size = new System.Drawing.Size(95, 25);
            this.bttnUpload.UseVisualStyleBackColor = true;
            this.bttnUpload.Click += new System.EventHandler(this.bttnUpload_Click);
            this.tabEmail.Controls.Add(this.bttnUpload);
            // 
            // txtErr
            // 
            this.txtErr.Name = "txtErr";
            this.txtErr.Location = new System.Drawing.Point(8, 512);
            this.txtErr.Size = new System.Drawing.Size(1150, 115);
            this.tabEmail.Controls.Add(this.txtErr);
            this.txtErr.Multiline = true;
            this.txtErr.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtErr.Visible = false;
            this.txtErr.ContextMenuStrip = this.mnuErr;
            // 
            // lblPDFIn
            // 
            this.lblPDFIn.Name = "lblPDFIn";
            this.lblPDFIn.Text = "PDF folder:";
            this.lblPDFIn.Location = new System.Drawing.Point(8, 10);
            this.lblPDFIn.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPDFIn);
            // 
            // txtPDFIn
            // 
            this.txtPDFIn.Name = "txtPDFIn";
            this.txtPDFIn.Location = new System.Drawing.Point(95, 7);
            this.txtPDFIn.Size = new System.Drawing.Size(260, 20);
            this.tabPDF.Controls.Add(this.txtPDFIn);
            // 
            // bttnInFldr
            // 
            this.bttnInFldr.Name = "bttnInFldr";
            this.bttnInFldr.Text = "...";
            this.bttnInFldr.Location = new System.Drawing.Point(358, 6);
            this.bttnInFldr.Size = new System.Drawing.Size(30, 25);
            this.bttnInFldr.UseVisualStyleBackColor = true;
            this.bttnInFldr.Click += new System.EventHandler(this.bttnInFldr_Click);
            this.tabPDF.Controls.Add(this.bttnInFldr);
            // 
            // lblPDFOut
            // 
            this.lblPDFOut.Name = "lblPDFOut";
            this.lblPDFOut.Text = "Processed:";
            this.lblPDFOut.Location = new System.Drawing.Point(400, 10);
            this.lblPDFOut.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPDFOut);
            // 
            // txtPDFOut
            // 
            this.txtPDFOut.Name = "txtPDFOut";
            this.txtPDFOut.Location = new System.Drawing.Point(470, 7);
            this.txtPDFOut.Size = new System.Drawing.Size(260, 20);
            this.tabPDF.Controls.Add(this.txtPDFOut);
            // 
            // bttnOutFldr
            // 
            this.bttnOutFldr.Name = "bttnOutFldr";
            this.bttnOutFldr.Text = "...";
            this.bttnOutFldr.Location = new System.Drawing.Point(733, 6);
            this.bttnOutFldr.Size = new System.Drawing.Size(30, 25);
            this.bttnOutFldr.UseVisualStyleBackColor = true;
            this.bttnOutFldr.Click += new System.EventHandler(this.bttnOutFldr_Click);
            this.tabPDF.Controls.Add(this.bttnOutFldr);
            // 
            // lblPDFErrFldr
            // 
            this.lblPDFErrFldr.Name = "lblPDFErrFldr";
            this.lblPDFErrFldr.Text = "Error folder:";
            this.lblPDFErrFldr.Location = new System.Drawing.Point(775, 10);
            this.lblPDFErrFldr.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPDFErrFldr);
            // 
            // txtPDFErrFldr
            // 
            this.txtPDFErrFldr.Name = "txtPDFErrFldr";
            this.txtPDFErrFldr.Location = new System.Drawing.Point(855, 7);
            this.txtPDFErrFldr.Size = new System.Drawing.Size(260, 20);
            this.tabPDF.Controls.Add(this.txtPDFErrFldr);
            // 
            // bttnErrFolder
            // 
            this.bttnErrFolder.Name = "bttnErrFolder";
            this.bttnErrFolder.Text = "...";
            this.bttnErrFolder.Location = new System.Drawing.Point(1118, 6);
            this.bttnErrFolder.Size = new System.Drawing.Size(30, 25);
            this.bttnErrFolder.UseVisualStyleBackColor = true;
            this.bttnErrFolder.Click += new System.EventHandler(this.bttnErrFolder_Click);
            this.tabPDF.Controls.Add(this.bttnErrFolder);
            // 
            // lblPCo
            // 
            this.lblPCo.Name = "lblPCo";
            this.lblPCo.Text = "Company:";
            this.lblPCo.Location = new System.Drawing.Point(8, 40);
            this.lblPCo.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPCo);
            // 
            // cboPCo
            // 
            this.cboPCo.Name = "cboPCo";
            this.cboPCo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPCo.Location = new System.Drawing.Point(95, 37);
            this.cboPCo.Size = new System.Drawing.Size(260, 21);
            this.cboPCo.SelectedIndexChanged += new System.EventHandler(this.cboPCo_SelectedIndexChanged);
            this.tabPDF.Controls.Add(this.cboPCo);
            // 
            // lblOrd
            // 
            this.lblOrd.Name = "lblOrd";
            this.lblOrd.Text = "Orders:";
            this.lblOrd.Location = new System.Drawing.Point(400, 40);
            this.lblOrd.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblOrd);
            // 
            // nudOrd
            // 
            this.nudOrd.Name = "nudOrd";
            this.nudOrd.Location = new System.Drawing.Point(470, 37);
            this.nudOrd.Size = new System.Drawing.Size(80, 20);
            this.nudOrd.Maximum = new decimal(new int[] {1000000, 0, 0, 0});
            this.nudOrd.ReadOnly = true;
            this.tabPDF.Controls.Add(this.nudOrd);
            // 
            // lblProd
            // 
            this.lblProd.Name = "lblProd";
            this.lblProd.Text = "Products:";
            this.lblProd.Location = new System.Drawing.Point(565, 40);
            this.lblProd.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblProd);
            // 
            // nudProd
            // 
            this.nudProd.Name = "nudProd";
            this.nudProd.Location = new System.Drawing.Point(630, 37);
            this.nudProd.Size = new System.Drawing.Size(80, 20);
            this.nudProd.Maximum = new decimal(new int[] {1000000, 0, 0, 0});
            this.nudProd.ReadOnly = true;
            this.tabPDF.Controls.Add(this.nudProd);
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Status:";
            this.lblStatus.Location = new System.Drawing.Point(775, 40);
            this.lblStatus.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblStatus);
            // 
            // txtStatus
            // 
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Location = new System.Drawing.Point(855, 37);
            this.txtStatus.Size = new System.Drawing.Size(260, 20);
            this.tabPDF.Controls.Add(this.txtStatus);
            this.txtStatus.ReadOnly = true;
            this.colP0.Text = "ID";
            this.colP0.Width = 35;
            this.colP1.Text = "Ship To";
            this.colP1.Width = 120;
            this.colP2.Text = "Address1";
            this.colP2.Width = 120;
            this.colP3.Text = "Address2";
            this.colP3.Width = 80;
            this.colP4.Text = "City";
            this.colP4.Width = 90;
            this.colP5.Text = "State";
            this.colP5.Width = 45;
            this.colP6.Text = "Zip";
            this.colP6.Width = 70;
            this.colP7.Text = "Phone";
            this.colP7.Width = 80;
            this.colP8.Text = "Qty";
            this.colP8.Width = 35;
            this.colP9.Text = "SKU";
            this.colP9.Width = 70;
            this.colP10.Text = "Product";
            this.colP10.Width = 120;
            this.colP11.Text = "Order #";
            this.colP11.Width = 70;
            this.colP12.Text = "Country";
            this.colP12.Width = 50;
            this.colP13.Text = "Del Type";
            this.colP13.Width = 40;
            this.colP14.Text = "Company";
            this.colP14.Width = 90;
            this.colP15.Text = "Company ID";
            this.colP15.Width = 70;
            this.colP16.Text = "City DB";
            this.colP16.Width = 90;
            this.colP17.Text = "Notes";
            this.colP17.Width = 0;
            this.colP18.Text = "NS ID";
            this.colP18.Width = 55;
            this.colP19.Text = "Charge ID";
            this.colP19.Width = 60;
            this.colP20.Text = "Prov DB";
            this.colP20.Width = 50;
            // 
            // lvPOrders
            // 
            this.lvPOrders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colP0,
            this.colP1,
            this.colP2,
            this.colP3,
            this.colP4,
            this.colP5,
            this.colP6,
            this.colP7,
            this.colP8,
            this.colP9,
            this.colP10,
            this.colP11,
            this.colP12,
            this.colP13,
            this.colP14,
            this.colP15,
            this.colP16,
            this.colP17,
            this.colP18,
            this.colP19,
            this.colP20});
            this.lvPOrders.Name = "lvPOrders";
            this.lvPOrders.View = System.Windows.Forms.View.Details;
            this.lvPOrders.FullRowSelect = true;
            this.lvPOrders.MultiSelect = true;
            this.lvPOrders.HideSelection = false;
            this.lvPOrders.Location = new System.Drawing.Point(8, 66);
            this.lvPOrders.Size = new System.Drawing.Size(1150, 270);
            this.lvPOrders.SelectedIndexChanged += new System.EventHandler(this.lvPOrders_SelectedIndexChanged);
            this.tabPDF.Controls.Add(this.lvPOrders);
            // 
            // lblPID
            // 
            this.lblPID.Name = "lblPID";
            this.lblPID.Text = "ID";
            this.lblPID.Location = new System.Drawing.Point(8, 345);
            this.lblPID.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPID);
            // 
            // txtPID
            // 
            this.txtPID.Name = "txtPID";
            this.txtPID.Location = new System.Drawing.Point(8, 360);
            this.txtPID.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPID);
            // 
            // lblPName
            // 
            this.lblPName.Name = "lblPName";
            this.lblPName.Text = "Ship To";
            this.lblPName.Location = new System.Drawing.Point(173, 345);
            this.lblPName.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPName);
            // 
            // txtPName
            // 
            this.txtPName.Name = "txtPName";
            this.txtPName.Location = new System.Drawing.Point(173, 360);
            this.txtPName.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPName);
            // 
            // lblPAdrs1
            // 
            this.lblPAdrs1.Name = "lblPAdrs1";
            this.lblPAdrs1.Text = "Address1";
            this.lblPAdrs1.Location = new System.Drawing.Point(338, 345);
            this.lblPAdrs1.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPAdrs1);
            // 
            // txtPAdrs1
            // 
            this.txtPAdrs1.Name = "txtPAdrs1";
            this.txtPAdrs1.Location = new System.Drawing.Point(338, 360);
            this.txtPAdrs1.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPAdrs1);
            // 
            // lblPAdrs2
            // 
            this.lblPAdrs2.Name = "lblPAdrs2";
            this.lblPAdrs2.Text = "Address2";
            this.lblPAdrs2.Location = new System.Drawing.Point(503, 345);
            this.lblPAdrs2.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPAdrs2);
            // 
            // txtPAdrs2
            // 
            this.txtPAdrs2.Name = "txtPAdrs2";
            this.txtPAdrs2.Location = new System.Drawing.Point(503, 360);
            this.txtPAdrs2.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPAdrs2);
            // 
            // lblPCity
            // 
            this.lblPCity.Name = "lblPCity";
            this.lblPCity.Text = "City";
            this.lblPCity.Location = new System.Drawing.Point(668, 345);
            this.lblPCity.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPCity);
            // 
            // txtPCity
            // 
            this.txtPCity.Name = "txtPCity";
            this.txtPCity.Location = new System.Drawing.Point(668, 360);
            this.txtPCity.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPCity);
            // 
            // lblPState
            // 
            this.lblPState.Name = "lblPState";
            this.lblPState.Text = "State";
            this.lblPState.Location = new System.Drawing.Point(833, 345);
            this.lblPState.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPState);
            // 
            // txtPState
            // 
            this.txtPState.Name = "txtPState";
            this.txtPState.Location = new System.Drawing.Point(833, 360);
            this.txtPState.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPState);
            // 
            // lblPMailCode
            // 
            this.lblPMailCode.Name = "lblPMailCode";
            this.lblPMailCode.Text = "Zip";
            this.lblPMailCode.Location = new System.Drawing.Point(998, 345);
            this.lblPMailCode.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPMailCode);
            // 
            // txtPMailCode
            // 
            this.txtPMailCode.Name = "txtPMailCode";
            this.txtPMailCode.Location = new System.Drawing.Point(998, 360);
            this.txtPMailCode.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPMailCode);
            // 
            // lblPPh
            // 
            this.lblPPh.Name = "lblPPh";
            this.lblPPh.Text = "Phone";
            this.lblPPh.Location = new System.Drawing.Point(8, 387);
            this.lblPPh.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPPh);
            // 
            // txtPPh
            // 
            this.txtPPh.Name = "txtPPh";
            this.txtPPh.Location = new System.Drawing.Point(8, 402);
            this.txtPPh.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPPh);
            // 
            // lblPQty
            // 
            this.lblPQty.Name = "lblPQty";
            this.lblPQty.Text = "Qty";
            this.lblPQty.Location = new System.Drawing.Point(173, 387);
            this.lblPQty.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPQty);
            // 
            // txtPQty
            // 
            this.txtPQty.Name = "txtPQty";
            this.txtPQty.Location = new System.Drawing.Point(173, 402);
            this.txtPQty.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPQty);
            // 
            // lblPSKU
            // 
            this.lblPSKU.Name = "lblPSKU";
            this.lblPSKU.Text = "SKU";
            this.lblPSKU.Location = new System.Drawing.Point(338, 387);
            this.lblPSKU.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPSKU);
            // 
            // txtPSKU
            // 
            this.txtPSKU.Name = "txtPSKU";
            this.txtPSKU.Location = new System.Drawing.Point(338, 402);
            this.txtPSKU.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPSKU);
            // 
            // lblPPName
            // 
            this.lblPPName.Name = "lblPPName";
            this.lblPPName.Text = "Product";
            this.lblPPName.Location = new System.Drawing.Point(503, 387);
            this.lblPPName.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPPName);
            // 
            // txtPPName
            // 
            this.txtPPName.Name = "txtPPName";
            this.txtPPName.Location = new System.Drawing.Point(503, 402);
            this.txtPPName.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPPName);
            // 
            // lblPPO
            // 
            this.lblPPO.Name = "lblPPO";
            this.lblPPO.Text = "Order #";
            this.lblPPO.Location = new System.Drawing.Point(668, 387);
            this.lblPPO.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPPO);
            // 
            // txtPPO
            // 
            this.txtPPO.Name = "txtPPO";
            this.txtPPO.Location = new System.Drawing.Point(668, 402);
            this.txtPPO.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPPO);
            // 
            // lblPCityDB
            // 
            this.lblPCityDB.Name = "lblPCityDB";
            this.lblPCityDB.Text = "City DB";
            this.lblPCityDB.Location = new System.Drawing.Point(833, 387);
            this.lblPCityDB.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPCityDB);
            // 
            // txtPCityDB
            // 
            this.txtPCityDB.Name = "txtPCityDB";
            this.txtPCityDB.Location = new System.Drawing.Point(833, 402);
            this.txtPCityDB.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPCityDB);
            // 
            // lblPAttn
            // 
            this.lblPAttn.Name = "lblPAttn";
            this.lblPAttn.Text = "Notes";
            this.lblPAttn.Location = new System.Drawing.Point(998, 387);
            this.lblPAttn.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPAttn);
            // 
            // txtPAttn
            // 
            this.txtPAttn.Name = "txtPAttn";
            this.txtPAttn.Location = new System.Drawing.Point(998, 402);
            this.txtPAttn.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPAttn);
            // 
            // lblPNS_ID
            // 
            this.lblPNS_ID.Name = "lblPNS_ID";
            this.lblPNS_ID.Text = "NS ID";
            this.lblPNS_ID.Location = new System.Drawing.Point(8, 429);
            this.lblPNS_ID.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPNS_ID);
            // 
            // txtPNS_ID
            // 
            this.txtPNS_ID.Name = "txtPNS_ID";
            this.txtPNS_ID.Location = new System.Drawing.Point(8, 444);
            this.txtPNS_ID.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPNS_ID);
            // 
            // lblPChrgCode
            // 
            this.lblPChrgCode.Name = "lblPChrgCode";
            this.lblPChrgCode.Text = "Charge ID";
            this.lblPChrgCode.Location = new System.Drawing.Point(173, 429);
            this.lblPChrgCode.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPChrgCode);
            // 
            // txtPChrgCode
            // 
            this.txtPChrgCode.Name = "txtPChrgCode";
            this.txtPChrgCode.Location = new System.Drawing.Point(173, 444);
            this.txtPChrgCode.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPChrgCode);
            // 
            // lblPProvDB
            // 
            this.lblPProvDB.Name = "lblPProvDB";
            this.lblPProvDB.Text = "Prov DB";
            this.lblPProvDB.Location = new System.Drawing.Point(338, 429);
            this.lblPProvDB.AutoSize = true;
            this.tabPDF.Controls.Add(this.lblPProvDB);
            // 
            // txtPProvDB
            // 
            this.txtPProvDB.Name = "txtPProvDB";
            this.txtPProvDB.Location = new System.Drawing.Point(338, 444);
            this.txtPProvDB.Size = new System.Drawing.Size(155, 20);
            this.tabPDF.Controls.Add(this.txtPProvDB);
            // 
            // bttnPDRRead
            // 
            this.bttnPDRRead.Name = "bttnPDRRead";
            this.bttnPDRRead.Text = "Read PDFs";
            this.bttnPDRRead.Location = new System.Drawing.Point(8, 480);
            this.bttnPDRRead.Size = new System.Drawing.Size(95, 25);
            this.bttnPDRRead.UseVisualStyleBackColor = true;
            this.bttnPDRRead.Click += new System.EventHandler(this.bttnPDRRead_Click);
            this.tabPDF.Controls.Add(this.bttnPDRRead);
            // 
            // bttnPTestData
            // 
            this.bttnPTestData.Name = "bttnPTestData";
            this.bttnPTestData.Text = "Test Data";
            this.bttnPTestData.Location = new System.Drawing.Point(113, 480);
            this.bttnPTestData.Size = new System.Drawing.Size(95, 25);
            this.bttnPTestData.UseVisualStyleBackColor = true;
            this.bttnPTestData.Click += new System.EventHandler(this.bttnPTestData_Click);
            this.tabPDF.Controls.Add(this.bttnPTestData);
            // 
            // bttnPSave
            // 
            this.bttnPSave.Name = "bttnPSave";
            this.bttnPSave.Text = "Save Record";
            this.bttnPSave.Location = new System.Drawing.Point(218, 480);
            this.bttnPSave.Size = new System.Drawing.Size(95, 25);
            this.bttnPSave.UseVisualStyleBackColor = true;
            this.bttnPSave.Click += new System.EventHandler(this.bttnPSave_Click);
            this.tabPDF.Controls.Add(this.bttnPSave);
            // 
            // bttnPDelete
            // 
            this.bttnPDelete.Name = "bttnPDelete";
            this.bttnPDelete.Text = "Delete";
            this.bttnPDelete.Location = new System.Drawing.Point(323, 480);
            this.bttnPDelete.Size = new System.Drawing.Size(95, 25);
            this.bttnPDelete.UseVisualStyleBackColor = true;
            this.bttnPDelete.Click += new System.EventHandler(this.bttnPDelete_Click);
            this.tabPDF.Controls.Add(this.bttnPDelete);
            // 
            // bttnPUpload
            // 
            this.bttnPUpload.Name = "bttnPUpload";
            this.bttnPUpload.Text = "Upload";
            this.bttnPUpload.Location = new System.Drawing.Point(428, 480);
            this.bttnPUpload.Size = new System.Drawing.Size(95, 25);
            this.bttnPUpload.UseVisualStyleBackColor = true;
            this.bttnPUpload.Click += new System.EventHandler(this.bttnPUpload_Click);
            this.tabPDF.Controls.Add(this.bttnPUpload);
            // 
            // txtPDFErr
            // 
            this.txtPDFErr.Name = "txtPDFErr";
            this.txtPDFErr.Location = new System.Drawing.Point(8, 512);
            this.txtPDFErr.Size = new System.Drawing.Size(1150, 115);
            this.tabPDF.Controls.Add(this.txtPDFErr);
            this.txtPDFErr.Multiline = true;
            this.txtPDFErr.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtPDFErr.ReadOnly = true;
            // 
            // lblNoNSIdsErr
            // 
            this.lblNoNSIdsErr.Name = "lblNoNSIdsErr";
            this.lblNoNSIdsErr.Text = "No NetSuite IDs";
            this.lblNoNSIdsErr.Location = new System.Drawing.Point(12, 690);
            this.lblNoNSIdsErr.Size = new System.Drawing.Size(165, 15);
            this.Controls.Add(this.lblNoNSIdsErr);
            this.lblNoNSIdsErr.BackColor = System.Drawing.Color.Red;
            this.lblNoNSIdsErr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblNSIdErr
            // 
            this.lblNSIdErr.Name = "lblNSIdErr";
            this.lblNSIdErr.Text = "No NetSuite product ID";
            this.lblNSIdErr.Location = new System.Drawing.Point(187, 690);
            this.lblNSIdErr.Size = new System.Drawing.Size(165, 15);
            this.Controls.Add(this.lblNSIdErr);
            this.lblNSIdErr.BackColor = System.Drawing.Color.Orange;
            this.lblNSIdErr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblChrgNSIdErr
            // 
            this.lblChrgNSIdErr.Name = "lblChrgNSIdErr";
            this.lblChrgNSIdErr.Text = "No charge ID";
            this.lblChrgNSIdErr.Location = new System.Drawing.Point(362, 690);
            this.lblChrgNSIdErr.Size = new System.Drawing.Size(165, 15);
            this.Controls.Add(this.lblChrgNSIdErr);
            this.lblChrgNSIdErr.BackColor = System.Drawing.Color.Gold;
            this.lblChrgNSIdErr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCityProdErr
            // 
            this.lblCityProdErr.Name = "lblCityProdErr";
            this.lblCityProdErr.Text = "Product and city";
            this.lblCityProdErr.Location = new System.Drawing.Point(537, 690);
            this.lblCityProdErr.Size = new System.Drawing.Size(165, 15);
            this.Controls.Add(this.lblCityProdErr);
            this.lblCityProdErr.BackColor = System.Drawing.Color.Violet;
            this.lblCityProdErr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblProdErr
            // 
            this.lblProdErr.Name = "lblProdErr";
            this.lblProdErr.Text = "Product not found";
            this.lblProdErr.Location = new System.Drawing.Point(712, 690);
            this.lblProdErr.Size = new System.Drawing.Size(165, 15);
            this.Controls.Add(this.lblProdErr);
            this.lblProdErr.BackColor = System.Drawing.Color.LightSkyBlue;
            this.lblProdErr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCityErr
            // 
            this.lblCityErr.Name = "lblCityErr";
            this.lblCityErr.Text = "City/Prov differs";
            this.lblCityErr.Location = new System.Drawing.Point(887, 690);
            this.lblCityErr.Size = new System.Drawing.Size(165, 15);
            this.Controls.Add(this.lblCityErr);
            this.lblCityErr.BackColor = System.Drawing.Color.LightGreen;
            this.lblCityErr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mnuErr
            // 
            this.mnuErr.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCopy});
            this.mnuErr.Name = "mnuErr";
            this.mnuErr.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuErr_ItemClicked);
            // 
            // mnuCopy
            // 
            this.mnuCopy.Name = "mnuCopy";
            this.mnuCopy.Text = "Copy";
            // 
            // tabEmail
            // 
            this.tabEmail.Name = "tabEmail";
            this.tabEmail.Text = "e-mail";
            this.tabEmail.UseVisualStyleBackColor = true;
            // 
            // tabPDF
            // 
            this.tabPDF.Name = "tabPDF";
            this.tabPDF.Text = "PDF";
            this.tabPDF.UseVisualStyleBackColor = true;
            // 
            // tabOrders
            // 
            this.tabOrders.Controls.Add(this.tabEmail);
            this.tabOrders.Controls.Add(this.tabPDF);
            this.tabOrders.Name = "tabOrders";
            this.tabOrders.Location = new System.Drawing.Point(4, 4);
            this.tabOrders.Size = new System.Drawing.Size(1176, 680);
            this.tabOrders.SelectedIndex = 0;
            this.Controls.Add(this.tabOrders);
            // 
            // frmEmailOrders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 716);
            this.Name = "frmEmailOrders";
            this.Text = "E-mail and PDF Orders";
            this.Load += new System.EventHandler(this.frmEmailOrders_Load);
            this.Activated += new System.EventHandler(this.frmEmailOrders_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEmailOrders_FormClosing);
            this.tabOrders.ResumeLayout(false);
            this.tabEmail.ResumeLayout(false);
            this.tabEmail.PerformLayout();
            this.tabPDF.ResumeLayout(false);
            this.tabPDF.PerformLayout();
            this.mnuErr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudOrd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudProd)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabOrders;
        private System.Windows.Forms.TabPage tabEmail;
        private System.Windows.Forms.TabPage tabPDF;
        private System.Windows.Forms.ContextMenuStrip mnuErr;
        private System.Windows.Forms.ToolStripMenuItem mnuCopy;
        private System.Windows.Forms.Label lblNameSpace;
        private System.Windows.Forms.ComboBox cboNameSpace;
        private System.Windows.Forms.Label lblFolderIn;
        private System.Windows.Forms.ComboBox cboFolderIn;
        private System.Windows.Forms.Label lblFolderOut;
        private System.Windows.Forms.ComboBox cboFolderOut;
        private System.Windows.Forms.Label lblBus;
        private System.Windows.Forms.ComboBox cboBus;
        private System.Windows.Forms.ListView lvOrders;
        private System.Windows.Forms.ColumnHeader colO0;
        private System.Windows.Forms.ColumnHeader colO1;
        private System.Windows.Forms.ColumnHeader colO2;
        private System.Windows.Forms.ColumnHeader colO3;
        private System.Windows.Forms.ColumnHeader colO4;
        private System.Windows.Forms.ColumnHeader colO5;
        private System.Windows.Forms.ColumnHeader colO6;
        private System.Windows.Forms.ColumnHeader colO7;
        private System.Windows.Forms.ColumnHeader colO8;
        private System.Windows.Forms.ColumnHeader colO9;
        private System.Windows.Forms.ColumnHeader colO10;
        private System.Windows.Forms.ColumnHeader colO11;
        private System.Windows.Forms.ColumnHeader colO12;
        private System.Windows.Forms.ColumnHeader colO13;
        private System.Windows.Forms.ColumnHeader colO14;
        private System.Windows.Forms.ColumnHeader colO15;
        private System.Windows.Forms.ColumnHeader colO16;
        private System.Windows.Forms.ColumnHeader colO17;
        private System.Windows.Forms.ColumnHeader colO18;
        private System.Windows.Forms.ColumnHeader colO19;
        private System.Windows.Forms.ColumnHeader colO20;
        private System.Windows.Forms.Label lblID;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lblCustName;
        private System.Windows.Forms.TextBox txtCustName;
        private System.Windows.Forms.Label lblAddress1;
        private System.Windows.Forms.TextBox txtAddress1;
        private System.Windows.Forms.Label lblAddress2;
        private System.Windows.Forms.TextBox txtAddress2;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.TextBox txtCity;
        private System.Windows.Forms.Label lblProv;
        private System.Windows.Forms.TextBox txtProv;
        private System.Windows.Forms.Label lblPCode;
        private System.Windows.Forms.TextBox txtPCode;
        private System.Windows.Forms.Label lblPh;
        private System.Windows.Forms.TextBox txtPh;
        private System.Windows.Forms.Label lblQty;
        private System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.Label lblSKU;
        private System.Windows.Forms.TextBox txtSKU;
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.TextBox txtProduct;
        private System.Windows.Forms.Label lblCustPO;
        private System.Windows.Forms.TextBox txtCustPO;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.TextBox txtCountry;
        private System.Windows.Forms.Label lblDelType;
        private System.Windows.Forms.TextBox txtDelType;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.TextBox txtCompany;
        private System.Windows.Forms.Label lblBillToID;
        private System.Windows.Forms.TextBox txtBillToID;
        private System.Windows.Forms.Label lblCityDB;
        private System.Windows.Forms.TextBox txtCityDB;
        private System.Windows.Forms.Label lblNetSuiteProdID;
        private System.Windows.Forms.TextBox txtNetSuiteProdID;
        private System.Windows.Forms.Label lblChargeCode;
        private System.Windows.Forms.TextBox txtChargeCode;
        private System.Windows.Forms.Label lblProvDB;
        private System.Windows.Forms.TextBox txtProvDB;
        private System.Windows.Forms.Button bttnReadMail;
        private System.Windows.Forms.Button bttnTestData;
        private System.Windows.Forms.Button bttnSaveRecord;
        private System.Windows.Forms.Button bttnDelete;
        private System.Windows.Forms.Button btnAddSel;
        private System.Windows.Forms.Button bttnMoveToOut;
        private System.Windows.Forms.Button bttnUpload;
        private System.Windows.Forms.TextBox txtErr;
        private System.Windows.Forms.Label lblPDFIn;
        private System.Windows.Forms.TextBox txtPDFIn;
        private System.Windows.Forms.Button bttnInFldr;
        private System.Windows.Forms.Label lblPDFOut;
        private System.Windows.Forms.TextBox txtPDFOut;
        private System.Windows.Forms.Button bttnOutFldr;
        private System.Windows.Forms.Label lblPDFErrFldr;
        private System.Windows.Forms.TextBox txtPDFErrFldr;
        private System.Windows.Forms.Button bttnErrFolder;
        private System.Windows.Forms.Label lblPCo;
        private System.Windows.Forms.ComboBox cboPCo;
        private System.Windows.Forms.Label lblOrd;
        private System.Windows.Forms.NumericUpDown nudOrd;
        private System.Windows.Forms.Label lblProd;
        private System.Windows.Forms.NumericUpDown nudProd;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.ListView lvPOrders;
        private System.Windows.Forms.ColumnHeader colP0;
        private System.Windows.Forms.ColumnHeader colP1;
        private System.Windows.Forms.ColumnHeader colP2;
        private System.Windows.Forms.ColumnHeader colP3;
        private System.Windows.Forms.ColumnHeader colP4;
        private System.Windows.Forms.ColumnHeader colP5;
        private System.Windows.Forms.ColumnHeader colP6;
        private System.Windows.Forms.ColumnHeader colP7;
        private System.Windows.Forms.ColumnHeader colP8;
        private System.Windows.Forms.ColumnHeader colP9;
        private System.Windows.Forms.ColumnHeader colP10;
        private System.Windows.Forms.ColumnHeader colP11;
        private System.Windows.Forms.ColumnHeader colP12;
        private System.Windows.Forms.ColumnHeader colP13;
        private System.Windows.Forms.ColumnHeader colP14;
        private System.Windows.Forms.ColumnHeader colP15;
        private System.Windows.Forms.ColumnHeader colP16;
        private System.Windows.Forms.ColumnHeader colP17;
        private System.Windows.Forms.ColumnHeader colP18;
        private System.Windows.Forms.ColumnHeader colP19;
        private System.Windows.Forms.ColumnHeader colP20;
        private System.Windows.Forms.Label lblPID;
        private System.Windows.Forms.TextBox txtPID;
        private System.Windows.Forms.Label lblPName;
        private System.Windows.Forms.TextBox txtPName;
        private System.Windows.Forms.Label lblPAdrs1;
        private System.Windows.Forms.TextBox txtPAdrs1;
        private System.Windows.Forms.Label lblPAdrs2;
        private System.Windows.Forms.TextBox txtPAdrs2;
        private System.Windows.Forms.Label lblPCity;
        private System.Windows.Forms.TextBox txtPCity;
        private System.Windows.Forms.Label lblPState;
        private System.Windows.Forms.TextBox txtPState;
        private System.Windows.Forms.Label lblPMailCode;
        private System.Windows.Forms.TextBox txtPMailCode;
        private System.Windows.Forms.Label lblPPh;
        private System.Windows.Forms.TextBox txtPPh;
        private System.Windows.Forms.Label lblPQty;
        private System.Windows.Forms.TextBox txtPQty;
        private System.Windows.Forms.Label lblPSKU;
        private System.Windows.Forms.TextBox txtPSKU;
        private System.Windows.Forms.Label lblPPName;
        private System.Windows.Forms.TextBox txtPPName;
        private System.Windows.Forms.Label lblPPO;
        private System.Windows.Forms.TextBox txtPPO;
        private System.Windows.Forms.Label lblPCityDB;
        private System.Windows.Forms.TextBox txtPCityDB;
        private System.Windows.Forms.Label lblPAttn;
        private System.Windows.Forms.TextBox txtPAttn;
        private System.Windows.Forms.Label lblPNS_ID;
        private System.Windows.Forms.TextBox txtPNS_ID;
        private System.Windows.Forms.Label lblPChrgCode;
        private System.Windows.Forms.TextBox txtPChrgCode;
        private System.Windows.Forms.Label lblPProvDB;
        private System.Windows.Forms.TextBox txtPProvDB;
        private System.Windows.Forms.Button bttnPDRRead;
        private System.Windows.Forms.Button bttnPTestData;
        private System.Windows.Forms.Button bttnPSave;
        private System.Windows.Forms.Button bttnPDelete;
        private System.Windows.Forms.Button bttnPUpload;
        private System.Windows.Forms.TextBox txtPDFErr;
        private System.Windows.Forms.Label lblNoNSIdsErr;
        private System.Windows.Forms.Label lblNSIdErr;
        private System.Windows.Forms.Label lblChrgNSIdErr;
        private System.Windows.Forms.Label lblCityProdErr;
        private System.Windows.Forms.Label lblProdErr;
        private System.Windows.Forms.Label lblCityErr;
    }
}
