/*
 * Runs a Windows Forms dialog that collects NetSuite web-service login details (password, role,
 * account number and email address), lets the user try them with a live login, and saves them to
 * the application settings. The constructor builds a fixed role table and binds it to the role
 * drop-down. The Load handler refills the fields from settings. Each input change calls
 * ValidateState, which shows the Test button only when the password, account and email boxes all
 * hold text. A successful test sets m_IsTested, and only then does the close button save the
 * settings and return DialogResult.OK.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;
using System.Data;

using VelroVo.Properties;
using VelroVo.com.netsuite.webservices;

namespace VelroVo.Forms
{
    public class frmNSBuilder : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox txtAccnt;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.TextBox txtLogon;
        private System.Windows.Forms.Label lblPwd;
        private System.Windows.Forms.Label lblLogon;
        private System.Windows.Forms.Label lblAccnt;
        internal System.Windows.Forms.ComboBox cboRole;
        private System.Windows.Forms.Label lblRole;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnClose;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed when it exists, and only on an explicit
            // Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the controls and wires their events. The password box masks its text and has
        /// ShortcutsEnabled off, which disables the copy, cut and paste keys and menu. The Test
        /// button starts hidden until ValidateState finds all three text boxes filled in. TabIndex
        /// puts each label just before its input, so a label's access key moves focus to the
        /// matching field.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtAccnt = new System.Windows.Forms.TextBox();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.txtLogon = new System.Windows.Forms.TextBox();
            this.lblPwd = new System.Windows.Forms.Label();
            this.lblLogon = new System.Windows.Forms.Label();
            this.lblAccnt = new System.Windows.Forms.Label();
            this.cboRole = new System.Windows.Forms.ComboBox();
            this.lblRole = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtAccnt
            // 
            this.txtAccnt.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAccnt.Location = new System.Drawing.Point(8, 115);
            this.txtAccnt.Name = "txtAccnt";
            this.txtAccnt.Size = new System.Drawing.Size(201, 23);
            this.txtAccnt.TabIndex = 5;
            this.txtAccnt.TextChanged += new System.EventHandler(this.txtAccnt_TextChanged);
            // 
            // txtPwd
            // 
            this.txtPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPwd.Location = new System.Drawing.Point(8, 25);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.ShortcutsEnabled = false;
            this.txtPwd.Size = new System.Drawing.Size(132, 23);
            this.txtPwd.TabIndex = 1;
            this.txtPwd.UseSystemPasswordChar = true;
            this.txtPwd.TextChanged += new System.EventHandler(this.txtPwd_TextChanged);
            // 
            // txtLogon
            // 
            this.txtLogon.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLogon.Location = new System.Drawing.Point(8, 161);
            this.txtLogon.Name = "txtLogon";
            this.txtLogon.Size = new System.Drawing.Size(276, 23);
            this.txtLogon.TabIndex = 7;
            this.txtLogon.TextChanged += new System.EventHandler(this.txtLogon_TextChanged);
            // 
            // lblPwd
            // 
            this.lblPwd.AutoSize = true;
            this.lblPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPwd.Location = new System.Drawing.Point(8, 5);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(69, 17);
            this.lblPwd.TabIndex = 0;
            this.lblPwd.Text = "&Password";
            // 
            // lblLogon
            // 
            this.lblLogon.AutoSize = true;
            this.lblLogon.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogon.Location = new System.Drawing.Point(8, 141);
            this.lblLogon.Name = "lblLogon";
            this.lblLogon.Size = new System.Drawing.Size(98, 17);
            this.lblLogon.TabIndex = 6;
            this.lblLogon.Text = "&Email Address";
            // 
            // lblAccnt
            // 
            this.lblAccnt.AutoSize = true;
            this.lblAccnt.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAccnt.Location = new System.Drawing.Point(8, 95);
            this.lblAccnt.Name = "lblAccnt";
            this.lblAccnt.Size = new System.Drawing.Size(71, 17);
            this.lblAccnt.TabIndex = 4;
            this.lblAccnt.Text = "&Account #";
            // 
            // cboRole
            // 
            this.cboRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRole.Items.AddRange(new object[] {
            "512",
            "1024",
            "2048",
            "4096",
            "5120"});
            this.cboRole.Location = new System.Drawing.Point(8, 71);
            this.cboRole.Name = "cboRole";
            this.cboRole.Size = new System.Drawing.Size(276, 21);
            this.cboRole.TabIndex = 3;
            this.cboRole.SelectedValueChanged += new System.EventHandler(this.cboRole_SelectedValueChanged);
            // 
            // lblRole
            // 
            this.lblRole.AutoSize = true;
            this.lblRole.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRole.Location = new System.Drawing.Point(8, 51);
            this.lblRole.Name = "lblRole";
            this.lblRole.Size = new System.Drawing.Size(37, 17);
            this.lblRole.TabIndex = 2;
            this.lblRole.Text = "&Role";
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(145, 194);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(52, 23);
            this.btnTest.TabIndex = 8;
            this.btnTest.Text = "&Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Visible = false;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(198, 194);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(82, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Save and &Exit";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmNSBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 225);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.cboRole);
            this.Controls.Add(this.lblRole);
            this.Controls.Add(this.txtAccnt);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.txtLogon);
            this.Controls.Add(this.lblPwd);
            this.Controls.Add(this.lblLogon);
            this.Controls.Add(this.lblAccnt);
            this.Name = "frmNSBuilder";
            this.Text = "Net Suite Connection Builder";
            this.Load += new System.EventHandler(this.frmNSBuilder_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// In-memory list of roles keyed by RoleID. It is built once in the constructor and used as
        /// the data source for cboRole.
        /// </summary>
        System.Data.DataTable dtRoles;
        /// <summary>
        /// Set only by btnTest_Click: true after a login that succeeds, false after one the service
        /// rejects. If the call throws, the value is left as it was. btnClose_Click uses it to
        /// decide whether to save.
        /// </summary>
        bool m_IsTested = false;

        public frmNSBuilder()
        {
            InitializeComponent();
            // Starts the result at Abort, so the dialog reports OK only when btnClose_Click takes
            // the save path.
            this.DialogResult = System.Windows.Forms.DialogResult.Abort;

            dtRoles = new System.Data.DataTable("Roles");
            System.Data.DataColumn dc = new System.Data.DataColumn();
            dc.ColumnName = "RoleID";
            dc.AllowDBNull = false;
            // RoleID is both unique and the primary key, so adding a second row with an ID that is
            // already present throws a ConstraintException.
            dc.Unique = true;
            dc.DataType = System.Type.GetType("System.String");
            this.dtRoles.Columns.Add(dc);
            this.dtRoles.PrimaryKey = new System.Data.DataColumn[] { dtRoles.Columns[0] };
            dc = new System.Data.DataColumn("Title",System.Type.GetType("System.String"));
            dc.AllowDBNull = false;
            // Titles may be at most 100 characters, and null is not allowed.
            dc.MaxLength = 100;
            this.dtRoles.Columns.Add(dc);
            // Commits the empty schema before any rows are added.
            this.dtRoles.AcceptChanges();

            System.Data.DataRow dr = this.dtRoles.NewRow();

            dr["RoleID"] = "2";
            dr["Title"] = "Accountant (Reviewer)";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "3";
            dr["Title"] = "Administrator";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "4";
            dr["Title"] = "A/P Clerk";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "5";
            dr["Title"] = "A/R Clerk";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "6";
            dr["Title"] = "Bookkeeper";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "7";
            dr["Title"] = "CEO(Hands Off)";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "8";
            dr["Title"] = "CEO";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "9";
            dr["Title"] = "Sales Manager";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "10";
            dr["Title"] = "Sales Person";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "11";
            dr["Title"] = "Store Manager";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "12";
            dr["Title"] = "Support Manager";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "13";
            dr["Title"] = "Support Person";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "14";
            dr["Title"] = "Customer Center";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "15";
            dr["Title"] = "Employee Center";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "16";
            dr["Title"] = "Vendor Center";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "19";
            dr["Title"] = "Warehouse Manager";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "21";
            dr["Title"] = "Partner Center";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "22";
            dr["Title"] = "Intranet Manager";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "23";
            dr["Title"] = "Marketing Manager";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "24";
            dr["Title"] = "Marketing Assistant";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "25";
            dr["Title"] = "System Administrator";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "26";
            dr["Title"] = "Sales Administrator";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "27";
            dr["Title"] = "Support Administrator";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "28";
            dr["Title"] = "Marketing Administrator";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "41";
            dr["Title"] = "CFO";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "42";
            dr["Title"] = "Retail Clerk";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "43";
            dr["Title"] = "Retail Clerk (Web Services Only)";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "44";
            dr["Title"] = "Sales Vice President";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "1000";
            dr["Title"] = "Jordan";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "1001";
            dr["Title"] = "Custom Warehouse Manager";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "1003";
            dr["Title"] = "Custom System Administrator";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "1004";
            dr["Title"] = "Custom System Administrator 2";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "1005";
            dr["Title"] = "Custom Sales Person";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "1006";
            dr["Title"] = "Custom System Administrator 3";
            dtRoles.Rows.Add(dr);
            dr = this.dtRoles.NewRow();
            dr["RoleID"] = "1007";
            dr["Title"] = "Custom Customer Center";
            dtRoles.Rows.Add(dr);
            // Marks every added row as Unchanged, so the table holds no pending changes when it is
            // bound.
            this.dtRoles.AcceptChanges();

            // DisplayMember and ValueMember are set after DataSource. The list shows each Title,
            // and SelectedValue returns the matching RoleID string, for example "Administrator"
            // gives "3".
            this.cboRole.DataSource = dtRoles;
            this.cboRole.DisplayMember = "Title";
            this.cboRole.ValueMember = "RoleID";

        }

        /// <summary>
        /// Restores saved values only when a password has been saved. With an empty saved password,
        /// every field keeps its default value.
        /// </summary>
        private void frmNSBuilder_Load(object sender, EventArgs e)
        {
            string sPwd = "";
            sPwd = VelroVo.Properties.Settings.Default.NS_Pwd;
            if (sPwd.Length > 0)
            {
                this.txtPwd.Text = sPwd;
                // Selects the role whose RoleID equals the saved string, using the ValueMember
                // binding.
                this.cboRole.SelectedValue = VelroVo.Properties.Settings.Default.NS_RoleID;
                this.txtAccnt.Text = VelroVo.Properties.Settings.Default.NS_Account;
                this.txtLogon.Text = VelroVo.Properties.Settings.Default.NS_Email;
            }
        }

        /// <summary>
        /// Decides whether the Test button is shown. Each check runs only while bStatus is still
        /// true, so the first empty box hides the button. For example, a filled password with an
        /// empty account number leaves the button hidden, whatever the email box holds. The role
        /// selection is not checked here.
        /// </summary>
        private void ValidateState()
        {
            bool bStatus = true;

            if(this.txtPwd.Text.Length == 0)
                bStatus = false;
            if(bStatus && this.txtAccnt.Text.Length == 0)
                bStatus = false;
            if(bStatus && this.txtLogon.Text.Length == 0)
                bStatus = false;
            this.btnTest.Visible = bStatus;        
        }
        /// <summary>
        /// Tries a real login with the entered account, email and password. On success it logs out
        /// at once and records that the test passed.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {

            try
            {
                this.Cursor = Cursors.WaitCursor;

                com.netsuite.webservices.NetSuiteService loSys = new VelroVo.com.netsuite.webservices.NetSuiteService();

                // A new cookie container for each test keeps the session cookie from login, so the
                // logout call that follows goes to the same session.
                loSys.CookieContainer = new System.Net.CookieContainer();
                com.netsuite.webservices.Passport oPassport = new VelroVo.com.netsuite.webservices.Passport();
                oPassport.account = txtAccnt.Text;
                oPassport.email = txtLogon.Text;

                com.netsuite.webservices.RecordRef oRole = new VelroVo.com.netsuite.webservices.RecordRef();
                // The role sent with the login is internal id "3". It is not taken from cboRole.
                oRole.internalId = "3";
                oPassport.role = oRole;

                oPassport.password = txtPwd.Text;

                // Reads the status from the login response. If the response or its status is
                // missing, the access throws and the catch block handles it.
                com.netsuite.webservices.Status loStatus = loSys.login(oPassport).status;

                if (loStatus.isSuccess)
                {
                    loSys.logout();
                    m_IsTested = true;
                    MessageBox.Show("The NetSuite Credentials are correct!", "Netsuite Credential Change");
                }
                else
                {
                    MessageBox.Show("The NetSuite Credentials are incorrect!", "Netsuite Credential Change");
                    m_IsTested = false;
                }
                // The cursor is reset in both the success and failure branches and again in the
                // catch block, so the wait cursor never stays on after a test.
                this.Cursor = Cursors.Default;


            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                // A thrown error, such as a network failure or a SOAP fault, only shows a message.
                // It leaves m_IsTested unchanged.
                MessageBox.Show(ex.Message, "Netsuite Logon Test Failed...");
            }
        }

        /// <summary>
        /// Without a successful test, the user must confirm leaving. OK closes the form with Abort
        /// and saves nothing, while Cancel keeps the form open for a test. After a successful test,
        /// the current inputs are written to settings and the form closes with OK.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (!m_IsTested)
            {
                string sMessage = "Are you sure you want to exit this form without a successful logon test performed.";
                sMessage = sMessage + "\r\nClick Yes to exit.";
                sMessage = sMessage + "\r\nClick Cancel to peform test of netsuite logon.";

                DialogResult dlgResult = MessageBox.Show(sMessage, "Test Has Not Been Performed...", MessageBoxButtons.OKCancel);
                if (dlgResult == DialogResult.OK)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Abort;
                    this.Close();
                }
            }
            else
            {

                VelroVo.Properties.Settings.Default.NS_Pwd = this.txtPwd.Text;
                // Stores the RoleID of the selected role as a string, using the combo's
                // ValueMember binding.
                VelroVo.Properties.Settings.Default.NS_RoleID = this.cboRole.SelectedValue.ToString();
                VelroVo.Properties.Settings.Default.NS_Account = this.txtAccnt.Text;
                VelroVo.Properties.Settings.Default.NS_Email = this.txtLogon.Text;
                // Persists the four values so that frmNSBuilder_Load can restore them the next
                // time the form opens.
                VelroVo.Properties.Settings.Default.Save();

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
           }

        }

        /// <summary>
        /// Each input's change event calls ValidateState, so the Test button's visibility always
        /// matches the current contents of the text boxes.
        /// </summary>
        private void txtPwd_TextChanged(object sender, EventArgs e)
        {
            this.ValidateState();
        }

        /// <summary>
        /// Role changes also call ValidateState, although the role itself does not affect the
        /// result.
        /// </summary>
        private void cboRole_SelectedValueChanged(object sender, EventArgs e)
        {
            this.ValidateState();
        }

        /// <summary>
        /// Editing the account number can show or hide the Test button.
        /// </summary>
        private void txtAccnt_TextChanged(object sender, EventArgs e)
        {
            this.ValidateState();
        }


        /// <summary>
        /// Editing the email address can show or hide the Test button.
        /// </summary>
        private void txtLogon_TextChanged(object sender, EventArgs e)
        {
            this.ValidateState();
        }
    }
}
