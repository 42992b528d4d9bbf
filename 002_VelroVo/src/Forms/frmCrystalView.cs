using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using VelroVo.Classes;
using VelroVo.Reports;

namespace VelroVo.Forms
{
    /// <summary>
    /// Shows a Crystal report of a business: a picking ticket or the products required, or the
    /// orders exported to accounting (AR) in a batch, where batch 0 previews the orders not yet in
    /// one. The report gets the program's database logon and its parameters.
    /// </summary>
    public partial class frmCrystalView : System.Windows.Forms.Form
    {
        public enum ReportNames
        {
            rptPickingTicketUPSConnect,
            rptPickingTicketUPSTDirect,
            rptPickingTicketWorldShip,
            rptPickingTicketWSTradeDirect,
            rptPickingTicketFedEx,
            rptPickingTicketLTL,
            rptProdRequired
        }

        private DBAccess m_DB = null;
        private ReportClass m_Rpt = null;

        public frmCrystalView(ReportNames report, int busID)
        {
            InitializeComponent();
            switch (report)
            {
                case ReportNames.rptPickingTicketUPSConnect:
                    m_Rpt = new rptPickingTicketUPSConnect();
                    break;
                case ReportNames.rptPickingTicketUPSTDirect:
                    m_Rpt = new rptPickingTicketUPSTDirect();
                    break;
                case ReportNames.rptPickingTicketWorldShip:
                    m_Rpt = new rptPickingTicketWorldShip();
                    break;
                case ReportNames.rptPickingTicketWSTradeDirect:
                    m_Rpt = new rptPickingTicketWSTradeDirect();
                    break;
                case ReportNames.rptPickingTicketFedEx:
                    m_Rpt = new rptPickingTicketFedEx();
                    break;
                case ReportNames.rptPickingTicketLTL:
                    m_Rpt = new rptPickingTicketLTL();
                    break;
                default:
                    m_Rpt = new rptProdRequired();
                    break;
            }
            ShowReport(busID);
        }

        public frmCrystalView(int transID, int busID)
        {
            InitializeComponent();
            m_Rpt = new rptExpToAR();
            m_Rpt.SetParameterValue("TransID", transID);
            ShowReport(busID);
        }

        /// <summary>
        /// Gives the report the database logon and the business, and puts it in the viewer.
        /// </summary>
        private void ShowReport(int busID)
        {
            m_DB = new DBAccess(Program.m_Key);
            using (SqlConnection conn = m_DB.GetConnection())
            {
                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(conn.ConnectionString);
                m_Rpt.SetDatabaseLogon(csb.UserID, csb.Password, m_DB.ServerName, m_DB.DatabaseName);
            }
            m_Rpt.SetParameterValue("BusID", busID);
            this.Text = m_Rpt.Title;
            crvReport.ReportSource = m_Rpt;
        }
    }
}
