namespace VelroVo.Forms
{
    partial class frmDelNote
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDelNote));
            this.lblID = new System.Windows.Forms.Label();
            this.lblSubform = new System.Windows.Forms.Label();
            this.txtOrderID = new System.Windows.Forms.TextBox();
            this.cboBusID2 = new System.Windows.Forms.ComboBox();
            this.lblBusiness = new System.Windows.Forms.Label();
            this.txtDelNoteID = new System.Windows.Forms.TextBox();
            this.fraFreightCharge = new System.Windows.Forms.GroupBox();
            this.lbl3rdPartyBillToAdd = new System.Windows.Forms.Label();
            this.txt3rdPartyAdd = new System.Windows.Forms.TextBox();
            this.opt3rdParty = new System.Windows.Forms.RadioButton();
            this.optCollect = new System.Windows.Forms.RadioButton();
            this.optPrePaid = new System.Windows.Forms.RadioButton();
            this.lblLoadName = new System.Windows.Forms.Label();
            this.lblConsignor = new System.Windows.Forms.Label();
            this.lblConsignee = new System.Windows.Forms.Label();
            this.lblShipDate = new System.Windows.Forms.Label();
            this.lblShipTerminal = new System.Windows.Forms.Label();
            this.lblBusID = new System.Windows.Forms.Label();
            this.lblTopNotes = new System.Windows.Forms.Label();
            this.lblBottomNotes = new System.Windows.Forms.Label();
            this.lblLastModBy = new System.Windows.Forms.Label();
            this.lblCompleteDate = new System.Windows.Forms.Label();
            this.lblBroker = new System.Windows.Forms.Label();
            this.lblDriver = new System.Windows.Forms.Label();
            this.lblTrailer = new System.Windows.Forms.Label();
            this.lblTruck = new System.Windows.Forms.Label();
            this.lblCarrier = new System.Windows.Forms.Label();
            this.lblClerk = new System.Windows.Forms.Label();
            this.lblDispatcher = new System.Windows.Forms.Label();
            this.lblCreateDate = new System.Windows.Forms.Label();
            this.lblPortOfArrival = new System.Windows.Forms.Label();
            this.lblCountry = new System.Windows.Forms.Label();
            this.cboConsignor = new System.Windows.Forms.ComboBox();
            this.cboConsignee = new System.Windows.Forms.ComboBox();
            this.cboBus = new System.Windows.Forms.ComboBox();
            this.cboBroker = new System.Windows.Forms.ComboBox();
            this.cboDispatcher = new System.Windows.Forms.ComboBox();
            this.cboClerk = new System.Windows.Forms.ComboBox();
            this.cboCountry = new System.Windows.Forms.ComboBox();
            this.cboPortOfArrival = new System.Windows.Forms.ComboBox();
            this.txtLoadName = new System.Windows.Forms.TextBox();
            this.txtTruck = new System.Windows.Forms.TextBox();
            this.txtTrailer = new System.Windows.Forms.TextBox();
            this.txtDriver = new System.Windows.Forms.TextBox();
            this.txtCompleteDate = new System.Windows.Forms.TextBox();
            this.txtLastModDate = new System.Windows.Forms.TextBox();
            this.txtCreateDate = new System.Windows.Forms.TextBox();
            this.lblLastModDate = new System.Windows.Forms.Label();
            this.fraBillOfLadingOptions = new System.Windows.Forms.GroupBox();
            this.optOneGroupBofL = new System.Windows.Forms.RadioButton();
            this.optBofLforEachShipTo = new System.Windows.Forms.RadioButton();
            this.optNoBillOfLading = new System.Windows.Forms.RadioButton();
            this.bttnBOL = new System.Windows.Forms.Button();
            this.bttnAddOrder = new System.Windows.Forms.Button();
            this.bttnExit = new System.Windows.Forms.Button();
            this.bttnGetOrder = new System.Windows.Forms.Button();
            this.bttnSave = new System.Windows.Forms.Button();
            this.pnlProdList = new System.Windows.Forms.Panel();
            this.pnlDelNoteType = new System.Windows.Forms.Panel();
            this.optSent = new System.Windows.Forms.RadioButton();
            this.optUnsent = new System.Windows.Forms.RadioButton();
            this.lstDelNotes = new System.Windows.Forms.ListBox();
            this.lblProdList = new System.Windows.Forms.Label();
            this.lblDelModeID = new System.Windows.Forms.Label();
            this.cboTerminal = new System.Windows.Forms.ComboBox();
            this.dgvOrd = new System.Windows.Forms.DataGridView();
            this.tspProd = new System.Windows.Forms.ToolStrip();
            this.tsbNew = new System.Windows.Forms.ToolStripButton();
            this.tss1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFirst = new System.Windows.Forms.ToolStripButton();
            this.tsbPrev = new System.Windows.Forms.ToolStripButton();
            this.tsbNext = new System.Windows.Forms.ToolStripButton();
            this.tsbLast = new System.Windows.Forms.ToolStripButton();
            this.tss2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbDel = new System.Windows.Forms.ToolStripButton();
            this.tsbUndo = new System.Windows.Forms.ToolStripButton();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.lblDrvNotes = new System.Windows.Forms.Label();
            this.txtDrvNotes = new System.Windows.Forms.TextBox();
            this.txtBottomNotes = new System.Windows.Forms.TextBox();
            this.txtTopNotes = new System.Windows.Forms.TextBox();
            this.cboModBy = new System.Windows.Forms.ComboBox();
            this.dtpShipDate = new System.Windows.Forms.DateTimePicker();
            this.lblPtOfOrg = new System.Windows.Forms.Label();
            this.btnComplete = new System.Windows.Forms.Button();
            this.txtPointOfOrigin = new System.Windows.Forms.TextBox();
            this.lblR_ClickInfo = new System.Windows.Forms.Label();
            this.txtCarrier = new System.Windows.Forms.TextBox();
            this.cboShipper = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCommercialInv = new System.Windows.Forms.Button();
            this.btnPackingList = new System.Windows.Forms.Button();
            this.fraFreightCharge.SuspendLayout();
            this.fraBillOfLadingOptions.SuspendLayout();
            this.pnlProdList.SuspendLayout();
            this.pnlDelNoteType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrd)).BeginInit();
            this.tspProd.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(317, 29);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(199, 13);
            this.lblID.TabIndex = 60;
            this.lblID.Text = "Scan &Orders Being Shipped on this Load";
            // 
            // lblSubform
            // 
            this.lblSubform.AutoSize = true;
            this.lblSubform.Location = new System.Drawing.Point(131, 52);
            this.lblSubform.Name = "lblSubform";
            this.lblSubform.Size = new System.Drawing.Size(149, 13);
            this.lblSubform.TabIndex = 63;
            this.lblSubform.Text = "Orders to be Shipped together";
            // 
            // txtOrderID
            // 
            this.txtOrderID.Location = new System.Drawing.Point(320, 45);
            this.txtOrderID.Name = "txtOrderID";
            this.txtOrderID.Size = new System.Drawing.Size(120, 20);
            this.txtOrderID.TabIndex = 61;
            this.txtOrderID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOrderID_KeyPress);
            // 
            // cboBusID2
            // 
            this.cboBusID2.FormattingEnabled = true;
            this.cboBusID2.Location = new System.Drawing.Point(588, 45);
            this.cboBusID2.Name = "cboBusID2";
            this.cboBusID2.Size = new System.Drawing.Size(251, 21);
            this.cboBusID2.TabIndex = 2;
            this.cboBusID2.SelectedIndexChanged += new System.EventHandler(this.cboBusID2_SelectedIndexChanged);
            // 
            // lblBusiness
            // 
            this.lblBusiness.AutoSize = true;
            this.lblBusiness.Location = new System.Drawing.Point(535, 49);
            this.lblBusiness.Name = "lblBusiness";
            this.lblBusiness.Size = new System.Drawing.Size(49, 13);
            this.lblBusiness.TabIndex = 1;
            this.lblBusiness.Text = "Business";
            // 
            // txtDelNoteID
            // 
            this.txtDelNoteID.Location = new System.Drawing.Point(13, 440);
            this.txtDelNoteID.Name = "txtDelNoteID";
            this.txtDelNoteID.Size = new System.Drawing.Size(108, 20);
            this.txtDelNoteID.TabIndex = 10;
            // 
            // fraFreightCharge
            // 
            this.fraFreightCharge.Controls.Add(this.lbl3rdPartyBillToAdd);
            this.fraFreightCharge.Controls.Add(this.txt3rdPartyAdd);
            this.fraFreightCharge.Controls.Add(this.opt3rdParty);
            this.fraFreightCharge.Controls.Add(this.optCollect);
            this.fraFreightCharge.Controls.Add(this.optPrePaid);
            this.fraFreightCharge.Location = new System.Drawing.Point(143, 387);
            this.fraFreightCharge.Name = "fraFreightCharge";
            this.fraFreightCharge.Size = new System.Drawing.Size(245, 88);
            this.fraFreightCharge.TabIndex = 37;
            this.fraFreightCharge.TabStop = false;
            this.fraFreightCharge.Text = "Freight Charges";
            // 
            // lbl3rdPartyBillToAdd
            // 
            this.lbl3rdPartyBillToAdd.AutoSize = true;
            this.lbl3rdPartyBillToAdd.Location = new System.Drawing.Point(86, 8);
            this.lbl3rdPartyBillToAdd.Name = "lbl3rdPartyBillToAdd";
            this.lbl3rdPartyBillToAdd.Size = new System.Drawing.Size(126, 13);
            this.lbl3rdPartyBillToAdd.TabIndex = 3;
            this.lbl3rdPartyBillToAdd.Text = "3rd Party 'Bill To' Address";
            // 
            // txt3rdPartyAdd
            // 
            this.txt3rdPartyAdd.Location = new System.Drawing.Point(86, 23);
            this.txt3rdPartyAdd.Multiline = true;
            this.txt3rdPartyAdd.Name = "txt3rdPartyAdd";
            this.txt3rdPartyAdd.Size = new System.Drawing.Size(152, 58);
            this.txt3rdPartyAdd.TabIndex = 4;
            this.txt3rdPartyAdd.TextChanged += new System.EventHandler(this.txt3rdPartyAdd_TextChanged);
            // 
            // opt3rdParty
            // 
            this.opt3rdParty.AutoSize = true;
            this.opt3rdParty.Location = new System.Drawing.Point(2, 60);
            this.opt3rdParty.Name = "opt3rdParty";
            this.opt3rdParty.Size = new System.Drawing.Size(67, 17);
            this.opt3rdParty.TabIndex = 2;
            this.opt3rdParty.TabStop = true;
            this.opt3rdParty.Text = "3rd Party";
            this.opt3rdParty.UseVisualStyleBackColor = true;
            this.opt3rdParty.CheckedChanged += new System.EventHandler(this.opt3rdParty_CheckedChanged);
            // 
            // optCollect
            // 
            this.optCollect.AutoSize = true;
            this.optCollect.Location = new System.Drawing.Point(2, 39);
            this.optCollect.Name = "optCollect";
            this.optCollect.Size = new System.Drawing.Size(57, 17);
            this.optCollect.TabIndex = 1;
            this.optCollect.TabStop = true;
            this.optCollect.Text = "Collect";
            this.optCollect.UseVisualStyleBackColor = true;
            this.optCollect.CheckedChanged += new System.EventHandler(this.optCollect_CheckedChanged);
            // 
            // optPrePaid
            // 
            this.optPrePaid.AutoSize = true;
            this.optPrePaid.Checked = true;
            this.optPrePaid.Location = new System.Drawing.Point(2, 17);
            this.optPrePaid.Name = "optPrePaid";
            this.optPrePaid.Size = new System.Drawing.Size(61, 17);
            this.optPrePaid.TabIndex = 0;
            this.optPrePaid.TabStop = true;
            this.optPrePaid.Text = "Prepaid";
            this.optPrePaid.UseVisualStyleBackColor = true;
            this.optPrePaid.CheckedChanged += new System.EventHandler(this.optPrePaid_CheckedChanged);
            // 
            // lblLoadName
            // 
            this.lblLoadName.AutoSize = true;
            this.lblLoadName.Location = new System.Drawing.Point(139, 206);
            this.lblLoadName.Name = "lblLoadName";
            this.lblLoadName.Size = new System.Drawing.Size(62, 13);
            this.lblLoadName.TabIndex = 3;
            this.lblLoadName.Text = "Load Name";
            // 
            // lblConsignor
            // 
            this.lblConsignor.AutoSize = true;
            this.lblConsignor.Location = new System.Drawing.Point(147, 230);
            this.lblConsignor.Name = "lblConsignor";
            this.lblConsignor.Size = new System.Drawing.Size(58, 13);
            this.lblConsignor.TabIndex = 5;
            this.lblConsignor.Text = "*Consignor";
            // 
            // lblConsignee
            // 
            this.lblConsignee.AutoSize = true;
            this.lblConsignee.Location = new System.Drawing.Point(144, 255);
            this.lblConsignee.Name = "lblConsignee";
            this.lblConsignee.Size = new System.Drawing.Size(57, 13);
            this.lblConsignee.TabIndex = 7;
            this.lblConsignee.Text = "Consignee";
            // 
            // lblShipDate
            // 
            this.lblShipDate.AutoSize = true;
            this.lblShipDate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblShipDate.Location = new System.Drawing.Point(147, 280);
            this.lblShipDate.Name = "lblShipDate";
            this.lblShipDate.Size = new System.Drawing.Size(58, 13);
            this.lblShipDate.TabIndex = 9;
            this.lblShipDate.Text = "*Ship Date";
            // 
            // lblShipTerminal
            // 
            this.lblShipTerminal.AutoSize = true;
            this.lblShipTerminal.Location = new System.Drawing.Point(130, 304);
            this.lblShipTerminal.Name = "lblShipTerminal";
            this.lblShipTerminal.Size = new System.Drawing.Size(75, 13);
            this.lblShipTerminal.TabIndex = 11;
            this.lblShipTerminal.Text = "*Ship Terminal";
            // 
            // lblBusID
            // 
            this.lblBusID.AutoSize = true;
            this.lblBusID.Location = new System.Drawing.Point(152, 329);
            this.lblBusID.Name = "lblBusID";
            this.lblBusID.Size = new System.Drawing.Size(53, 13);
            this.lblBusID.TabIndex = 13;
            this.lblBusID.Text = "*Business";
            // 
            // lblTopNotes
            // 
            this.lblTopNotes.AutoSize = true;
            this.lblTopNotes.Location = new System.Drawing.Point(664, 205);
            this.lblTopNotes.Name = "lblTopNotes";
            this.lblTopNotes.Size = new System.Drawing.Size(57, 13);
            this.lblTopNotes.TabIndex = 42;
            this.lblTopNotes.Text = "Top Notes";
            // 
            // lblBottomNotes
            // 
            this.lblBottomNotes.AutoSize = true;
            this.lblBottomNotes.Location = new System.Drawing.Point(667, 273);
            this.lblBottomNotes.Name = "lblBottomNotes";
            this.lblBottomNotes.Size = new System.Drawing.Size(71, 13);
            this.lblBottomNotes.TabIndex = 44;
            this.lblBottomNotes.Text = "Bottom Notes";
            // 
            // lblLastModBy
            // 
            this.lblLastModBy.AutoSize = true;
            this.lblLastModBy.Location = new System.Drawing.Point(141, 507);
            this.lblLastModBy.Name = "lblLastModBy";
            this.lblLastModBy.Size = new System.Drawing.Size(66, 13);
            this.lblLastModBy.TabIndex = 49;
            this.lblLastModBy.Text = "Last Mod By";
            // 
            // lblCompleteDate
            // 
            this.lblCompleteDate.AutoSize = true;
            this.lblCompleteDate.Location = new System.Drawing.Point(381, 485);
            this.lblCompleteDate.Name = "lblCompleteDate";
            this.lblCompleteDate.Size = new System.Drawing.Size(77, 13);
            this.lblCompleteDate.TabIndex = 51;
            this.lblCompleteDate.Text = "Complete Date";
            // 
            // lblBroker
            // 
            this.lblBroker.AutoSize = true;
            this.lblBroker.Location = new System.Drawing.Point(403, 329);
            this.lblBroker.Name = "lblBroker";
            this.lblBroker.Size = new System.Drawing.Size(38, 13);
            this.lblBroker.TabIndex = 27;
            this.lblBroker.Text = "Broker";
            // 
            // lblDriver
            // 
            this.lblDriver.AutoSize = true;
            this.lblDriver.Location = new System.Drawing.Point(406, 309);
            this.lblDriver.Name = "lblDriver";
            this.lblDriver.Size = new System.Drawing.Size(35, 13);
            this.lblDriver.TabIndex = 25;
            this.lblDriver.Text = "Driver";
            // 
            // lblTrailer
            // 
            this.lblTrailer.AutoSize = true;
            this.lblTrailer.Location = new System.Drawing.Point(405, 280);
            this.lblTrailer.Name = "lblTrailer";
            this.lblTrailer.Size = new System.Drawing.Size(36, 13);
            this.lblTrailer.TabIndex = 23;
            this.lblTrailer.Text = "Trailer";
            // 
            // lblTruck
            // 
            this.lblTruck.AutoSize = true;
            this.lblTruck.Location = new System.Drawing.Point(406, 255);
            this.lblTruck.Name = "lblTruck";
            this.lblTruck.Size = new System.Drawing.Size(35, 13);
            this.lblTruck.TabIndex = 21;
            this.lblTruck.Text = "Truck";
            // 
            // lblCarrier
            // 
            this.lblCarrier.AutoSize = true;
            this.lblCarrier.Location = new System.Drawing.Point(404, 231);
            this.lblCarrier.Name = "lblCarrier";
            this.lblCarrier.Size = new System.Drawing.Size(37, 13);
            this.lblCarrier.TabIndex = 19;
            this.lblCarrier.Text = "Carrier";
            // 
            // lblClerk
            // 
            this.lblClerk.AutoSize = true;
            this.lblClerk.Location = new System.Drawing.Point(433, 406);
            this.lblClerk.Name = "lblClerk";
            this.lblClerk.Size = new System.Drawing.Size(35, 13);
            this.lblClerk.TabIndex = 33;
            this.lblClerk.Text = "*Clerk";
            // 
            // lblDispatcher
            // 
            this.lblDispatcher.AutoSize = true;
            this.lblDispatcher.Location = new System.Drawing.Point(406, 354);
            this.lblDispatcher.Name = "lblDispatcher";
            this.lblDispatcher.Size = new System.Drawing.Size(62, 13);
            this.lblDispatcher.TabIndex = 29;
            this.lblDispatcher.Text = "*Dispatcher";
            // 
            // lblCreateDate
            // 
            this.lblCreateDate.AutoSize = true;
            this.lblCreateDate.Location = new System.Drawing.Point(393, 511);
            this.lblCreateDate.Name = "lblCreateDate";
            this.lblCreateDate.Size = new System.Drawing.Size(64, 13);
            this.lblCreateDate.TabIndex = 53;
            this.lblCreateDate.Text = "Create Date";
            // 
            // lblPortOfArrival
            // 
            this.lblPortOfArrival.AutoSize = true;
            this.lblPortOfArrival.Location = new System.Drawing.Point(143, 356);
            this.lblPortOfArrival.Name = "lblPortOfArrival";
            this.lblPortOfArrival.Size = new System.Drawing.Size(70, 13);
            this.lblPortOfArrival.TabIndex = 15;
            this.lblPortOfArrival.Text = "Port of Arrival";
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new System.Drawing.Point(421, 432);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(47, 13);
            this.lblCountry.TabIndex = 35;
            this.lblCountry.Text = "*Country";
            // 
            // cboConsignor
            // 
            this.cboConsignor.FormattingEnabled = true;
            this.cboConsignor.Location = new System.Drawing.Point(213, 226);
            this.cboConsignor.Name = "cboConsignor";
            this.cboConsignor.Size = new System.Drawing.Size(184, 21);
            this.cboConsignor.TabIndex = 6;
            this.cboConsignor.SelectedIndexChanged += new System.EventHandler(this.cboConsignor_SelectedIndexChanged);
            // 
            // cboConsignee
            // 
            this.cboConsignee.FormattingEnabled = true;
            this.cboConsignee.Location = new System.Drawing.Point(213, 251);
            this.cboConsignee.Name = "cboConsignee";
            this.cboConsignee.Size = new System.Drawing.Size(184, 21);
            this.cboConsignee.TabIndex = 8;
            this.cboConsignee.SelectedIndexChanged += new System.EventHandler(this.cboConsignee_SelectedIndexChanged);
            // 
            // cboBus
            // 
            this.cboBus.FormattingEnabled = true;
            this.cboBus.Location = new System.Drawing.Point(215, 325);
            this.cboBus.Name = "cboBus";
            this.cboBus.Size = new System.Drawing.Size(184, 21);
            this.cboBus.TabIndex = 14;
            this.cboBus.SelectedIndexChanged += new System.EventHandler(this.cboBus_SelectedIndexChanged);
            // 
            // cboBroker
            // 
            this.cboBroker.FormattingEnabled = true;
            this.cboBroker.Location = new System.Drawing.Point(449, 325);
            this.cboBroker.Name = "cboBroker";
            this.cboBroker.Size = new System.Drawing.Size(213, 21);
            this.cboBroker.TabIndex = 28;
            this.cboBroker.SelectedIndexChanged += new System.EventHandler(this.cboBroker_SelectedIndexChanged);
            // 
            // cboDispatcher
            // 
            this.cboDispatcher.FormattingEnabled = true;
            this.cboDispatcher.Location = new System.Drawing.Point(464, 350);
            this.cboDispatcher.Name = "cboDispatcher";
            this.cboDispatcher.Size = new System.Drawing.Size(198, 21);
            this.cboDispatcher.TabIndex = 30;
            this.cboDispatcher.SelectedIndexChanged += new System.EventHandler(this.cboDispatcher_SelectedIndexChanged);
            // 
            // cboClerk
            // 
            this.cboClerk.FormattingEnabled = true;
            this.cboClerk.Location = new System.Drawing.Point(464, 402);
            this.cboClerk.Name = "cboClerk";
            this.cboClerk.Size = new System.Drawing.Size(198, 21);
            this.cboClerk.TabIndex = 34;
            this.cboClerk.SelectedIndexChanged += new System.EventHandler(this.cboClerk_SelectedIndexChanged);
            // 
            // cboCountry
            // 
            this.cboCountry.FormattingEnabled = true;
            this.cboCountry.Location = new System.Drawing.Point(464, 428);
            this.cboCountry.Name = "cboCountry";
            this.cboCountry.Size = new System.Drawing.Size(198, 21);
            this.cboCountry.TabIndex = 36;
            this.cboCountry.SelectedIndexChanged += new System.EventHandler(this.cboCountry_SelectedIndexChanged);
            // 
            // cboPortOfArrival
            // 
            this.cboPortOfArrival.FormattingEnabled = true;
            this.cboPortOfArrival.Location = new System.Drawing.Point(215, 352);
            this.cboPortOfArrival.Name = "cboPortOfArrival";
            this.cboPortOfArrival.Size = new System.Drawing.Size(173, 21);
            this.cboPortOfArrival.TabIndex = 16;
            this.cboPortOfArrival.SelectedIndexChanged += new System.EventHandler(this.cboPortOfArrival_SelectedIndexChanged);
            // 
            // txtLoadName
            // 
            this.txtLoadName.Location = new System.Drawing.Point(213, 202);
            this.txtLoadName.MaxLength = 50;
            this.txtLoadName.Name = "txtLoadName";
            this.txtLoadName.Size = new System.Drawing.Size(182, 20);
            this.txtLoadName.TabIndex = 4;
            this.txtLoadName.TextChanged += new System.EventHandler(this.txtLoadName_TextChanged);
            // 
            // txtTruck
            // 
            this.txtTruck.Location = new System.Drawing.Point(449, 251);
            this.txtTruck.MaxLength = 20;
            this.txtTruck.Name = "txtTruck";
            this.txtTruck.Size = new System.Drawing.Size(135, 20);
            this.txtTruck.TabIndex = 22;
            this.txtTruck.TextChanged += new System.EventHandler(this.txtTruck_TextChanged);
            // 
            // txtTrailer
            // 
            this.txtTrailer.Location = new System.Drawing.Point(449, 276);
            this.txtTrailer.MaxLength = 10;
            this.txtTrailer.Name = "txtTrailer";
            this.txtTrailer.Size = new System.Drawing.Size(95, 20);
            this.txtTrailer.TabIndex = 24;
            this.txtTrailer.TextChanged += new System.EventHandler(this.txtTrailer_TextChanged);
            // 
            // txtDriver
            // 
            this.txtDriver.Location = new System.Drawing.Point(449, 301);
            this.txtDriver.MaxLength = 50;
            this.txtDriver.Name = "txtDriver";
            this.txtDriver.Size = new System.Drawing.Size(213, 20);
            this.txtDriver.TabIndex = 26;
            this.txtDriver.TextChanged += new System.EventHandler(this.txtDriver_TextChanged);
            // 
            // txtCompleteDate
            // 
            this.txtCompleteDate.Enabled = false;
            this.txtCompleteDate.Location = new System.Drawing.Point(464, 481);
            this.txtCompleteDate.Name = "txtCompleteDate";
            this.txtCompleteDate.ReadOnly = true;
            this.txtCompleteDate.Size = new System.Drawing.Size(142, 20);
            this.txtCompleteDate.TabIndex = 52;
            this.txtCompleteDate.TabStop = false;
            // 
            // txtLastModDate
            // 
            this.txtLastModDate.Enabled = false;
            this.txtLastModDate.Location = new System.Drawing.Point(213, 481);
            this.txtLastModDate.Name = "txtLastModDate";
            this.txtLastModDate.ReadOnly = true;
            this.txtLastModDate.Size = new System.Drawing.Size(142, 20);
            this.txtLastModDate.TabIndex = 48;
            // 
            // txtCreateDate
            // 
            this.txtCreateDate.Enabled = false;
            this.txtCreateDate.Location = new System.Drawing.Point(464, 507);
            this.txtCreateDate.Name = "txtCreateDate";
            this.txtCreateDate.ReadOnly = true;
            this.txtCreateDate.Size = new System.Drawing.Size(142, 20);
            this.txtCreateDate.TabIndex = 54;
            this.txtCreateDate.TabStop = false;
            // 
            // lblLastModDate
            // 
            this.lblLastModDate.AutoSize = true;
            this.lblLastModDate.Location = new System.Drawing.Point(131, 485);
            this.lblLastModDate.Name = "lblLastModDate";
            this.lblLastModDate.Size = new System.Drawing.Size(77, 13);
            this.lblLastModDate.TabIndex = 47;
            this.lblLastModDate.Text = "Last Mod Date";
            // 
            // fraBillOfLadingOptions
            // 
            this.fraBillOfLadingOptions.Controls.Add(this.optOneGroupBofL);
            this.fraBillOfLadingOptions.Controls.Add(this.optBofLforEachShipTo);
            this.fraBillOfLadingOptions.Controls.Add(this.optNoBillOfLading);
            this.fraBillOfLadingOptions.Location = new System.Drawing.Point(669, 349);
            this.fraBillOfLadingOptions.Name = "fraBillOfLadingOptions";
            this.fraBillOfLadingOptions.Size = new System.Drawing.Size(159, 104);
            this.fraBillOfLadingOptions.TabIndex = 46;
            this.fraBillOfLadingOptions.TabStop = false;
            this.fraBillOfLadingOptions.Text = "Bill of Lading Options";
            // 
            // optOneGroupBofL
            // 
            this.optOneGroupBofL.AutoSize = true;
            this.optOneGroupBofL.Location = new System.Drawing.Point(8, 80);
            this.optOneGroupBofL.Name = "optOneGroupBofL";
            this.optOneGroupBofL.Size = new System.Drawing.Size(102, 17);
            this.optOneGroupBofL.TabIndex = 2;
            this.optOneGroupBofL.TabStop = true;
            this.optOneGroupBofL.Text = "One Group BofL";
            this.optOneGroupBofL.UseVisualStyleBackColor = true;
            this.optOneGroupBofL.CheckedChanged += new System.EventHandler(this.optOneGroupBofL_CheckedChanged);
            // 
            // optBofLforEachShipTo
            // 
            this.optBofLforEachShipTo.AutoSize = true;
            this.optBofLforEachShipTo.Location = new System.Drawing.Point(8, 50);
            this.optBofLforEachShipTo.Name = "optBofLforEachShipTo";
            this.optBofLforEachShipTo.Size = new System.Drawing.Size(129, 17);
            this.optBofLforEachShipTo.TabIndex = 1;
            this.optBofLforEachShipTo.TabStop = true;
            this.optBofLforEachShipTo.Text = "BofL for each Ship To";
            this.optBofLforEachShipTo.UseVisualStyleBackColor = true;
            this.optBofLforEachShipTo.CheckedChanged += new System.EventHandler(this.optBofLforEachShipTo_CheckedChanged);
            // 
            // optNoBillOfLading
            // 
            this.optNoBillOfLading.AutoSize = true;
            this.optNoBillOfLading.Checked = true;
            this.optNoBillOfLading.Location = new System.Drawing.Point(8, 20);
            this.optNoBillOfLading.Name = "optNoBillOfLading";
            this.optNoBillOfLading.Size = new System.Drawing.Size(133, 17);
            this.optNoBillOfLading.TabIndex = 0;
            this.optNoBillOfLading.TabStop = true;
            this.optNoBillOfLading.Text = "No Bill of Lading (BOP)";
            this.optNoBillOfLading.UseVisualStyleBackColor = true;
            this.optNoBillOfLading.CheckedChanged += new System.EventHandler(this.optNoBillOfLading_CheckedChanged);
            // 
            // bttnBOL
            // 
            this.bttnBOL.Location = new System.Drawing.Point(394, 452);
            this.bttnBOL.Name = "bttnBOL";
            this.bttnBOL.Size = new System.Drawing.Size(87, 22);
            this.bttnBOL.TabIndex = 60;
            this.bttnBOL.Text = "Bill of Lading";
            this.bttnBOL.UseVisualStyleBackColor = true;
            this.bttnBOL.Click += new System.EventHandler(this.bttnBOL_Click);
            // 
            // bttnAddOrder
            // 
            this.bttnAddOrder.Location = new System.Drawing.Point(442, 45);
            this.bttnAddOrder.Name = "bttnAddOrder";
            this.bttnAddOrder.Size = new System.Drawing.Size(42, 20);
            this.bttnAddOrder.TabIndex = 62;
            this.bttnAddOrder.Text = "Add";
            this.bttnAddOrder.UseVisualStyleBackColor = true;
            this.bttnAddOrder.Click += new System.EventHandler(this.bttnAddOrder_Click);
            // 
            // bttnExit
            // 
            this.bttnExit.Location = new System.Drawing.Point(787, 506);
            this.bttnExit.Name = "bttnExit";
            this.bttnExit.Size = new System.Drawing.Size(42, 20);
            this.bttnExit.TabIndex = 57;
            this.bttnExit.Text = "Exit";
            this.bttnExit.UseVisualStyleBackColor = true;
            this.bttnExit.Click += new System.EventHandler(this.bttnExit_Click);
            // 
            // bttnGetOrder
            // 
            this.bttnGetOrder.Location = new System.Drawing.Point(89, 461);
            this.bttnGetOrder.Name = "bttnGetOrder";
            this.bttnGetOrder.Size = new System.Drawing.Size(31, 20);
            this.bttnGetOrder.TabIndex = 11;
            this.bttnGetOrder.Text = "Go";
            this.bttnGetOrder.UseVisualStyleBackColor = true;
            this.bttnGetOrder.Click += new System.EventHandler(this.bttnGetOrder_Click);
            // 
            // bttnSave
            // 
            this.bttnSave.Enabled = false;
            this.bttnSave.Location = new System.Drawing.Point(739, 506);
            this.bttnSave.Name = "bttnSave";
            this.bttnSave.Size = new System.Drawing.Size(42, 20);
            this.bttnSave.TabIndex = 56;
            this.bttnSave.Text = "Save";
            this.bttnSave.UseVisualStyleBackColor = true;
            // 
            // pnlProdList
            // 
            this.pnlProdList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.pnlProdList.Controls.Add(this.pnlDelNoteType);
            this.pnlProdList.Controls.Add(this.lstDelNotes);
            this.pnlProdList.Controls.Add(this.lblProdList);
            this.pnlProdList.Controls.Add(this.lblDelModeID);
            this.pnlProdList.Controls.Add(this.txtDelNoteID);
            this.pnlProdList.Controls.Add(this.bttnGetOrder);
            this.pnlProdList.Location = new System.Drawing.Point(-4, 34);
            this.pnlProdList.Name = "pnlProdList";
            this.pnlProdList.Size = new System.Drawing.Size(127, 490);
            this.pnlProdList.TabIndex = 0;
            // 
            // pnlDelNoteType
            // 
            this.pnlDelNoteType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.pnlDelNoteType.Controls.Add(this.optSent);
            this.pnlDelNoteType.Controls.Add(this.optUnsent);
            this.pnlDelNoteType.Location = new System.Drawing.Point(9, 358);
            this.pnlDelNoteType.Name = "pnlDelNoteType";
            this.pnlDelNoteType.Size = new System.Drawing.Size(113, 56);
            this.pnlDelNoteType.TabIndex = 2;
            // 
            // optSent
            // 
            this.optSent.AutoSize = true;
            this.optSent.Location = new System.Drawing.Point(16, 32);
            this.optSent.Name = "optSent";
            this.optSent.Size = new System.Drawing.Size(47, 17);
            this.optSent.TabIndex = 1;
            this.optSent.TabStop = true;
            this.optSent.Text = "Sen&t";
            this.optSent.UseVisualStyleBackColor = true;
            this.optSent.CheckedChanged += new System.EventHandler(this.optSent_CheckedChanged);
            // 
            // optUnsent
            // 
            this.optUnsent.AutoSize = true;
            this.optUnsent.Checked = true;
            this.optUnsent.Location = new System.Drawing.Point(15, 9);
            this.optUnsent.Name = "optUnsent";
            this.optUnsent.Size = new System.Drawing.Size(59, 17);
            this.optUnsent.TabIndex = 0;
            this.optUnsent.TabStop = true;
            this.optUnsent.Text = "&Unsent";
            this.optUnsent.UseVisualStyleBackColor = true;
            this.optUnsent.CheckedChanged += new System.EventHandler(this.optUnsent_CheckedChanged);
            // 
            // lstDelNotes
            // 
            this.lstDelNotes.FormattingEnabled = true;
            this.lstDelNotes.Location = new System.Drawing.Point(9, 26);
            this.lstDelNotes.Name = "lstDelNotes";
            this.lstDelNotes.Size = new System.Drawing.Size(112, 316);
            this.lstDelNotes.TabIndex = 1;
            this.lstDelNotes.SelectedIndexChanged += new System.EventHandler(this.lstDelNotes_SelectedIndexChanged);
            // 
            // lblProdList
            // 
            this.lblProdList.AutoSize = true;
            this.lblProdList.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProdList.Location = new System.Drawing.Point(1, 5);
            this.lblProdList.Name = "lblProdList";
            this.lblProdList.Size = new System.Drawing.Size(124, 20);
            this.lblProdList.TabIndex = 0;
            this.lblProdList.Text = "Delivery Notes";
            // 
            // lblDelModeID
            // 
            this.lblDelModeID.AutoSize = true;
            this.lblDelModeID.Location = new System.Drawing.Point(10, 421);
            this.lblDelModeID.Name = "lblDelModeID";
            this.lblDelModeID.Size = new System.Drawing.Size(97, 13);
            this.lblDelModeID.TabIndex = 9;
            this.lblDelModeID.Text = "DelNote ID Search";
            // 
            // cboTerminal
            // 
            this.cboTerminal.FormattingEnabled = true;
            this.cboTerminal.Location = new System.Drawing.Point(213, 300);
            this.cboTerminal.Name = "cboTerminal";
            this.cboTerminal.Size = new System.Drawing.Size(184, 21);
            this.cboTerminal.TabIndex = 12;
            this.cboTerminal.SelectedIndexChanged += new System.EventHandler(this.cboTerminal_SelectedIndexChanged);
            // 
            // dgvOrd
            // 
            this.dgvOrd.AllowUserToAddRows = false;
            this.dgvOrd.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dgvOrd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOrd.Location = new System.Drawing.Point(131, 71);
            this.dgvOrd.Name = "dgvOrd";
            this.dgvOrd.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvOrd.Size = new System.Drawing.Size(526, 125);
            this.dgvOrd.TabIndex = 64;
            this.dgvOrd.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvOrd_CellEndEdit);
            this.dgvOrd.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvOrd_UserDeletingRow);
            // 
            // tspProd
            // 
            this.tspProd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tspProd.Dock = System.Windows.Forms.DockStyle.None;
            this.tspProd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNew,
            this.tss1,
            this.tsbFirst,
            this.tsbPrev,
            this.tsbNext,
            this.tsbLast,
            this.tss2,
            this.tsbSave,
            this.tsbDel,
            this.tsbUndo});
            this.tspProd.Location = new System.Drawing.Point(39, 6);
            this.tspProd.Name = "tspProd";
            this.tspProd.Size = new System.Drawing.Size(185, 25);
            this.tspProd.TabIndex = 59;
            // 
            // tsbNew
            // 
            this.tsbNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNew.Image = global::VelroVo.Properties.Resources.AddNew;
            this.tsbNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNew.Name = "tsbNew";
            this.tsbNew.Size = new System.Drawing.Size(23, 22);
            this.tsbNew.Text = "Add New";
            this.tsbNew.ToolTipText = "Add New Delivery Note";
            this.tsbNew.Click += new System.EventHandler(this.tsbNew_Click);
            // 
            // tss1
            // 
            this.tss1.Name = "tss1";
            this.tss1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbFirst
            // 
            this.tsbFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFirst.Image = global::VelroVo.Properties.Resources.MoveFirst;
            this.tsbFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFirst.Name = "tsbFirst";
            this.tsbFirst.Size = new System.Drawing.Size(23, 22);
            this.tsbFirst.Text = "Move First";
            this.tsbFirst.ToolTipText = "Move to First record in List.";
            // 
            // tsbPrev
            // 
            this.tsbPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrev.Image = global::VelroVo.Properties.Resources.MvPrev;
            this.tsbPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrev.Name = "tsbPrev";
            this.tsbPrev.Size = new System.Drawing.Size(23, 22);
            this.tsbPrev.Text = "Move Previous";
            this.tsbPrev.ToolTipText = "Move to Previous record in List.";
            // 
            // tsbNext
            // 
            this.tsbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNext.Image = global::VelroVo.Properties.Resources.Mv_Next;
            this.tsbNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNext.Name = "tsbNext";
            this.tsbNext.Size = new System.Drawing.Size(23, 22);
            this.tsbNext.Text = "Move Next";
            // 
            // tsbLast
            // 
            this.tsbLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLast.Image = global::VelroVo.Properties.Resources.MoveLast;
            this.tsbLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLast.Name = "tsbLast";
            this.tsbLast.Size = new System.Drawing.Size(23, 22);
            this.tsbLast.Text = "Move Last";
            this.tsbLast.ToolTipText = "Move to Last record in List.";
            // 
            // tss2
            // 
            this.tss2.Name = "tss2";
            this.tss2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = global::VelroVo.Properties.Resources.Save;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 22);
            this.tsbSave.Text = "&Save Changes";
            this.tsbSave.ToolTipText = "Save Changes to Database.";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbDel
            // 
            this.tsbDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDel.Image = global::VelroVo.Properties.Resources.Delete;
            this.tsbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDel.Name = "tsbDel";
            this.tsbDel.Size = new System.Drawing.Size(23, 22);
            this.tsbDel.Text = "Delete Product";
            this.tsbDel.ToolTipText = "Delete currently selected Delivery Note";
            this.tsbDel.Click += new System.EventHandler(this.tsbDel_Click);
            // 
            // tsbUndo
            // 
            this.tsbUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUndo.Image = ((System.Drawing.Image)(resources.GetObject("tsbUndo.Image")));
            this.tsbUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUndo.Name = "tsbUndo";
            this.tsbUndo.Size = new System.Drawing.Size(23, 22);
            this.tsbUndo.Text = "Undo Edit/Add";
            this.tsbUndo.ToolTipText = "Undo Edit or Add action.";
            this.tsbUndo.Visible = false;
            this.tsbUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new System.Drawing.Point(661, 83);
            this.txtNotes.MaxLength = 255;
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(178, 52);
            this.txtNotes.TabIndex = 39;
            this.txtNotes.TextChanged += new System.EventHandler(this.txtNotes_TextChanged);
            // 
            // lblNotes
            // 
            this.lblNotes.AutoSize = true;
            this.lblNotes.Location = new System.Drawing.Point(661, 68);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(35, 13);
            this.lblNotes.TabIndex = 38;
            this.lblNotes.Text = "Notes";
            // 
            // lblDrvNotes
            // 
            this.lblDrvNotes.AutoSize = true;
            this.lblDrvNotes.Location = new System.Drawing.Point(664, 136);
            this.lblDrvNotes.Name = "lblDrvNotes";
            this.lblDrvNotes.Size = new System.Drawing.Size(66, 13);
            this.lblDrvNotes.TabIndex = 40;
            this.lblDrvNotes.Text = "Driver Notes";
            // 
            // txtDrvNotes
            // 
            this.txtDrvNotes.Location = new System.Drawing.Point(664, 152);
            this.txtDrvNotes.MaxLength = 255;
            this.txtDrvNotes.Multiline = true;
            this.txtDrvNotes.Name = "txtDrvNotes";
            this.txtDrvNotes.Size = new System.Drawing.Size(178, 52);
            this.txtDrvNotes.TabIndex = 41;
            this.txtDrvNotes.TextChanged += new System.EventHandler(this.txtDrvNotes_TextChanged);
            // 
            // txtBottomNotes
            // 
            this.txtBottomNotes.Location = new System.Drawing.Point(667, 289);
            this.txtBottomNotes.MaxLength = 2000;
            this.txtBottomNotes.Multiline = true;
            this.txtBottomNotes.Name = "txtBottomNotes";
            this.txtBottomNotes.Size = new System.Drawing.Size(178, 52);
            this.txtBottomNotes.TabIndex = 45;
            // 
            // txtTopNotes
            // 
            this.txtTopNotes.Location = new System.Drawing.Point(664, 220);
            this.txtTopNotes.MaxLength = 2000;
            this.txtTopNotes.Multiline = true;
            this.txtTopNotes.Name = "txtTopNotes";
            this.txtTopNotes.Size = new System.Drawing.Size(178, 52);
            this.txtTopNotes.TabIndex = 43;
            this.txtTopNotes.TextChanged += new System.EventHandler(this.txtTopNotes_TextChanged);
            // 
            // cboModBy
            // 
            this.cboModBy.Enabled = false;
            this.cboModBy.FormattingEnabled = true;
            this.cboModBy.Location = new System.Drawing.Point(212, 509);
            this.cboModBy.Name = "cboModBy";
            this.cboModBy.Size = new System.Drawing.Size(169, 21);
            this.cboModBy.TabIndex = 50;
            // 
            // dtpShipDate
            // 
            this.dtpShipDate.CustomFormat = "ddd-MMM-dd-yyyy";
            this.dtpShipDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpShipDate.Location = new System.Drawing.Point(213, 276);
            this.dtpShipDate.MinDate = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.dtpShipDate.Name = "dtpShipDate";
            this.dtpShipDate.Size = new System.Drawing.Size(133, 20);
            this.dtpShipDate.TabIndex = 10;
            this.dtpShipDate.ValueChanged += new System.EventHandler(this.dtpShipDate_ValueChanged);
            // 
            // lblPtOfOrg
            // 
            this.lblPtOfOrg.AutoSize = true;
            this.lblPtOfOrg.Location = new System.Drawing.Point(392, 380);
            this.lblPtOfOrg.Name = "lblPtOfOrg";
            this.lblPtOfOrg.Size = new System.Drawing.Size(68, 13);
            this.lblPtOfOrg.TabIndex = 31;
            this.lblPtOfOrg.Text = "Port of Origin";
            // 
            // btnComplete
            // 
            this.btnComplete.Enabled = false;
            this.btnComplete.Location = new System.Drawing.Point(607, 479);
            this.btnComplete.Name = "btnComplete";
            this.btnComplete.Size = new System.Drawing.Size(62, 23);
            this.btnComplete.TabIndex = 55;
            this.btnComplete.Text = "&Complete";
            this.btnComplete.UseVisualStyleBackColor = true;
            this.btnComplete.Click += new System.EventHandler(this.btnComplete_Click);
            // 
            // txtPointOfOrigin
            // 
            this.txtPointOfOrigin.Location = new System.Drawing.Point(464, 376);
            this.txtPointOfOrigin.MaxLength = 20;
            this.txtPointOfOrigin.Name = "txtPointOfOrigin";
            this.txtPointOfOrigin.Size = new System.Drawing.Size(198, 20);
            this.txtPointOfOrigin.TabIndex = 32;
            this.txtPointOfOrigin.TextChanged += new System.EventHandler(this.txtPointOfOrigin_TextChanged);
            // 
            // lblR_ClickInfo
            // 
            this.lblR_ClickInfo.AutoSize = true;
            this.lblR_ClickInfo.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblR_ClickInfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblR_ClickInfo.ForeColor = System.Drawing.Color.Maroon;
            this.lblR_ClickInfo.Location = new System.Drawing.Point(244, 6);
            this.lblR_ClickInfo.Name = "lblR_ClickInfo";
            this.lblR_ClickInfo.Size = new System.Drawing.Size(381, 15);
            this.lblR_ClickInfo.TabIndex = 58;
            this.lblR_ClickInfo.Text = "Save button will not be enabled until all required fields (*) are filled!";
            // 
            // txtCarrier
            // 
            this.txtCarrier.Location = new System.Drawing.Point(449, 227);
            this.txtCarrier.MaxLength = 50;
            this.txtCarrier.Name = "txtCarrier";
            this.txtCarrier.Size = new System.Drawing.Size(213, 20);
            this.txtCarrier.TabIndex = 20;
            this.txtCarrier.TextChanged += new System.EventHandler(this.txtCarrier_TextChanged);
            // 
            // cboShipper
            // 
            this.cboShipper.FormattingEnabled = true;
            this.cboShipper.Location = new System.Drawing.Point(449, 203);
            this.cboShipper.Name = "cboShipper";
            this.cboShipper.Size = new System.Drawing.Size(213, 21);
            this.cboShipper.TabIndex = 18;
            this.cboShipper.SelectedIndexChanged += new System.EventHandler(this.cboShipper_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(403, 207);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "*Shipper";
            // 
            // btnCommercialInv
            // 
            this.btnCommercialInv.Location = new System.Drawing.Point(481, 452);
            this.btnCommercialInv.Name = "btnCommercialInv";
            this.btnCommercialInv.Size = new System.Drawing.Size(87, 22);
            this.btnCommercialInv.TabIndex = 61;
            this.btnCommercialInv.Text = "Commercial Inv";
            this.btnCommercialInv.UseVisualStyleBackColor = true;
            this.btnCommercialInv.Click += new System.EventHandler(this.btnCommercialInv_Click);
            // 
            // btnPackingList
            // 
            this.btnPackingList.Location = new System.Drawing.Point(568, 452);
            this.btnPackingList.Name = "btnPackingList";
            this.btnPackingList.Size = new System.Drawing.Size(87, 22);
            this.btnPackingList.TabIndex = 65;
            this.btnPackingList.Text = "Packing List";
            this.btnPackingList.UseVisualStyleBackColor = true;
            this.btnPackingList.Click += new System.EventHandler(this.btnPackingList_Click);
            // 
            // frmDelNote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(851, 536);
            this.Controls.Add(this.btnPackingList);
            this.Controls.Add(this.btnCommercialInv);
            this.Controls.Add(this.cboShipper);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCarrier);
            this.Controls.Add(this.lblR_ClickInfo);
            this.Controls.Add(this.txtPointOfOrigin);
            this.Controls.Add(this.btnComplete);
            this.Controls.Add(this.lblPtOfOrg);
            this.Controls.Add(this.dtpShipDate);
            this.Controls.Add(this.cboModBy);
            this.Controls.Add(this.txtBottomNotes);
            this.Controls.Add(this.txtTopNotes);
            this.Controls.Add(this.lblDrvNotes);
            this.Controls.Add(this.txtDrvNotes);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.tspProd);
            this.Controls.Add(this.dgvOrd);
            this.Controls.Add(this.cboTerminal);
            this.Controls.Add(this.pnlProdList);
            this.Controls.Add(this.bttnSave);
            this.Controls.Add(this.bttnExit);
            this.Controls.Add(this.bttnAddOrder);
            this.Controls.Add(this.bttnBOL);
            this.Controls.Add(this.fraBillOfLadingOptions);
            this.Controls.Add(this.txtCreateDate);
            this.Controls.Add(this.txtLastModDate);
            this.Controls.Add(this.txtCompleteDate);
            this.Controls.Add(this.txtDriver);
            this.Controls.Add(this.txtTrailer);
            this.Controls.Add(this.txtTruck);
            this.Controls.Add(this.txtLoadName);
            this.Controls.Add(this.cboPortOfArrival);
            this.Controls.Add(this.cboCountry);
            this.Controls.Add(this.cboClerk);
            this.Controls.Add(this.cboDispatcher);
            this.Controls.Add(this.cboBroker);
            this.Controls.Add(this.cboBus);
            this.Controls.Add(this.cboConsignee);
            this.Controls.Add(this.cboConsignor);
            this.Controls.Add(this.lblPortOfArrival);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.lblClerk);
            this.Controls.Add(this.lblDispatcher);
            this.Controls.Add(this.lblCreateDate);
            this.Controls.Add(this.lblLastModDate);
            this.Controls.Add(this.lblLastModBy);
            this.Controls.Add(this.lblCompleteDate);
            this.Controls.Add(this.lblBroker);
            this.Controls.Add(this.lblDriver);
            this.Controls.Add(this.lblTrailer);
            this.Controls.Add(this.lblTruck);
            this.Controls.Add(this.lblCarrier);
            this.Controls.Add(this.lblBottomNotes);
            this.Controls.Add(this.lblTopNotes);
            this.Controls.Add(this.lblBusID);
            this.Controls.Add(this.lblShipTerminal);
            this.Controls.Add(this.lblShipDate);
            this.Controls.Add(this.lblConsignee);
            this.Controls.Add(this.lblConsignor);
            this.Controls.Add(this.lblLoadName);
            this.Controls.Add(this.fraFreightCharge);
            this.Controls.Add(this.lblBusiness);
            this.Controls.Add(this.cboBusID2);
            this.Controls.Add(this.txtOrderID);
            this.Controls.Add(this.lblSubform);
            this.Controls.Add(this.lblID);
            this.Name = "frmDelNote";
            this.Text = "Delivery Notes and Reports";
            this.Load += new System.EventHandler(this.frmDelNote_Load);
            this.fraFreightCharge.ResumeLayout(false);
            this.fraFreightCharge.PerformLayout();
            this.fraBillOfLadingOptions.ResumeLayout(false);
            this.fraBillOfLadingOptions.PerformLayout();
            this.pnlProdList.ResumeLayout(false);
            this.pnlProdList.PerformLayout();
            this.pnlDelNoteType.ResumeLayout(false);
            this.pnlDelNoteType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrd)).EndInit();
            this.tspProd.ResumeLayout(false);
            this.tspProd.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblID;
        private System.Windows.Forms.Label lblSubform;
        private System.Windows.Forms.TextBox txtOrderID;
        private System.Windows.Forms.ComboBox cboBusID2;
        private System.Windows.Forms.Label lblBusiness;
        private System.Windows.Forms.TextBox txtDelNoteID;
        private System.Windows.Forms.GroupBox fraFreightCharge;
        private System.Windows.Forms.Label lblLoadName;
        private System.Windows.Forms.Label lblConsignor;
        private System.Windows.Forms.Label lblConsignee;
        private System.Windows.Forms.Label lblShipDate;
        private System.Windows.Forms.Label lblShipTerminal;
        private System.Windows.Forms.Label lblBusID;
        private System.Windows.Forms.Label lblTopNotes;
        private System.Windows.Forms.Label lblBottomNotes;
        private System.Windows.Forms.Label lblLastModBy;
        private System.Windows.Forms.Label lblCompleteDate;
        private System.Windows.Forms.Label lblBroker;
        private System.Windows.Forms.Label lblDriver;
        private System.Windows.Forms.Label lblTrailer;
        private System.Windows.Forms.Label lblTruck;
        private System.Windows.Forms.Label lblCarrier;
        private System.Windows.Forms.Label lblClerk;
        private System.Windows.Forms.Label lblDispatcher;
        private System.Windows.Forms.Label lblCreateDate;
        private System.Windows.Forms.Label lblPortOfArrival;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.ComboBox cboConsignor;
        private System.Windows.Forms.ComboBox cboConsignee;
        private System.Windows.Forms.ComboBox cboBus;
        private System.Windows.Forms.ComboBox cboBroker;
        private System.Windows.Forms.ComboBox cboDispatcher;
        private System.Windows.Forms.ComboBox cboClerk;
        private System.Windows.Forms.ComboBox cboCountry;
        private System.Windows.Forms.ComboBox cboPortOfArrival;
        private System.Windows.Forms.TextBox txtLoadName;
        private System.Windows.Forms.TextBox txtTruck;
        private System.Windows.Forms.TextBox txtTrailer;
        private System.Windows.Forms.TextBox txtDriver;
        private System.Windows.Forms.TextBox txtCompleteDate;
        private System.Windows.Forms.TextBox txtLastModDate;
        private System.Windows.Forms.TextBox txtCreateDate;
        private System.Windows.Forms.Label lblLastModDate;
        private System.Windows.Forms.GroupBox fraBillOfLadingOptions;
        private System.Windows.Forms.RadioButton optOneGroupBofL;
        private System.Windows.Forms.RadioButton optBofLforEachShipTo;
        private System.Windows.Forms.RadioButton optNoBillOfLading;
        private System.Windows.Forms.Button bttnBOL;
        private System.Windows.Forms.Button bttnAddOrder;
        private System.Windows.Forms.Button bttnExit;
        private System.Windows.Forms.Button bttnGetOrder;
        private System.Windows.Forms.Button bttnSave;
        private System.Windows.Forms.Panel pnlProdList;
        private System.Windows.Forms.ListBox lstDelNotes;
        private System.Windows.Forms.Label lblProdList;
        private System.Windows.Forms.ComboBox cboTerminal;
        private System.Windows.Forms.DataGridView dgvOrd;
        private System.Windows.Forms.Label lbl3rdPartyBillToAdd;
        private System.Windows.Forms.TextBox txt3rdPartyAdd;
        private System.Windows.Forms.RadioButton opt3rdParty;
        private System.Windows.Forms.RadioButton optCollect;
        private System.Windows.Forms.RadioButton optPrePaid;
        private System.Windows.Forms.Panel pnlDelNoteType;
        private System.Windows.Forms.RadioButton optSent;
        private System.Windows.Forms.RadioButton optUnsent;
        private System.Windows.Forms.ToolStrip tspProd;
        private System.Windows.Forms.ToolStripButton tsbNew;
        private System.Windows.Forms.ToolStripSeparator tss1;
        private System.Windows.Forms.ToolStripButton tsbFirst;
        private System.Windows.Forms.ToolStripButton tsbPrev;
        private System.Windows.Forms.ToolStripButton tsbNext;
        private System.Windows.Forms.ToolStripButton tsbLast;
        private System.Windows.Forms.ToolStripSeparator tss2;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripButton tsbDel;
        private System.Windows.Forms.ToolStripButton tsbUndo;
        private System.Windows.Forms.TextBox txtNotes;
        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.Label lblDrvNotes;
        private System.Windows.Forms.TextBox txtDrvNotes;
        private System.Windows.Forms.TextBox txtBottomNotes;
        private System.Windows.Forms.TextBox txtTopNotes;
        private System.Windows.Forms.ComboBox cboModBy;
        private System.Windows.Forms.DateTimePicker dtpShipDate;
        private System.Windows.Forms.Label lblPtOfOrg;
        private System.Windows.Forms.Button btnComplete;
        private System.Windows.Forms.TextBox txtPointOfOrigin;
        private System.Windows.Forms.Label lblR_ClickInfo;
        private System.Windows.Forms.TextBox txtCarrier;
        private System.Windows.Forms.ComboBox cboShipper;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCommercialInv;
        private System.Windows.Forms.Label lblDelModeID;
        private System.Windows.Forms.Button btnPackingList;
    }
}
