using System;
using System.Windows.Forms;

namespace VelroVo.Forms
{
    /// <summary>
    /// The first child of the main window: opens the screens that no menu opens (delivery notes,
    /// products, e-mail and PDF orders) as children of the main window. It needs no database.
    /// </summary>
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
        }

        private void ShowChild(Form frm)
        {
            frm.MdiParent = this.MdiParent;
            frm.Show();
        }

        private void btnDelNotes_Click(object sender, EventArgs e)
        {
            ShowChild(new frmDelNote());
        }

        private void btnProducts_Click(object sender, EventArgs e)
        {
            ShowChild(new frmProd());
        }

        private void btnEmailOrders_Click(object sender, EventArgs e)
        {
            ShowChild(new frmEmailOrders());
        }
    }
}
