using System;
using System.Data;
using System.Windows.Forms;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    /// <summary>
    /// Connect → Database: shows the stored connection settings, tests them and saves them (the
    /// password encrypted with Program.m_Key) through DBAccess.
    /// </summary>
    public partial class frmConBuilder : Form
    {
        private DBAccess m_DB;

        public frmConBuilder()
        {
            InitializeComponent();
        }

        private void frmConBuilder_Load(object sender, EventArgs e)
        {
            m_DB = new DBAccess(Program.m_Key);
            try
            {
                cboServer.DataSource = m_DB.GetServerList();
                cboServer.DisplayMember = "Name";
            }
            catch
            {
                // No server list on this platform: the server box stays editable.
            }
            cboServer.Text = m_DB.ServerName;
            txtDatabase.Text = m_DB.DatabaseName;
            txtLogon.Text = m_DB.Logon;
            m_DB.FillPasswordTextbox(ref txtPwd);

            // One table per combo, so the two timeouts do not move together. The stored values are
            // read from the settings, since DBAccess keeps its defaults when decryption fails.
            cboConnTimeout.DataSource = m_DB.GetTimeoutList();
            cboConnTimeout.DisplayMember = "Value";
            cboConnTimeout.ValueMember = "Value";
            cboConnTimeout.SelectedValue = Program.ToInt(Properties.Settings.Default.ConnectionTimeout);
            cboCmdTimeout.DataSource = m_DB.GetTimeoutList();
            cboCmdTimeout.DisplayMember = "Value";
            cboCmdTimeout.ValueMember = "Value";
            cboCmdTimeout.SelectedValue = Program.ToInt(Properties.Settings.Default.CommandTimeout);
            cboPacketSize.DataSource = m_DB.GetPacketSizeList();
            cboPacketSize.DisplayMember = "Name";
            cboPacketSize.ValueMember = "Value";
            cboPacketSize.SelectedValue = Program.ToInt(Properties.Settings.Default.PacketSize);
        }

        /// <summary>
        /// Copies the boxes into the DBAccess object; its setters rebuild the connection string.
        /// </summary>
        private void SetParams()
        {
            m_DB.ServerName = cboServer.Text.Trim();
            m_DB.DatabaseName = txtDatabase.Text.Trim();
            m_DB.Logon = txtLogon.Text.Trim();
            m_DB.Password = txtPwd.Text;
            if (cboConnTimeout.SelectedValue != null)
                m_DB.ConnectionTimeout = (int)cboConnTimeout.SelectedValue;
            if (cboCmdTimeout.SelectedValue != null)
                m_DB.CommandTimeout = (int)cboCmdTimeout.SelectedValue;
            if (cboPacketSize.SelectedValue != null)
                m_DB.PacketSize = (DBAccess.PacketSizes)(int)cboPacketSize.SelectedValue;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            SetParams();
            bool bOk = m_DB.TestConnectionParams();
            this.Cursor = Cursors.Default;
            lblResult.Text = bOk ? "Connection succeeded." : "Connection failed.";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SetParams();
            if (m_DB.SaveDatabaseSettings())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
                lblResult.Text = "The settings could not be saved.";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
