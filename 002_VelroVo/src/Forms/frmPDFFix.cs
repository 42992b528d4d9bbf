using System;
using System.Windows.Forms;
using VelroVo.Classes;

namespace VelroVo.Forms
{
    /// <summary>
    /// Shows a PDF order that the import could not read in full: the order's parsed fields, its
    /// products (editable in place: product code, colour and quantity) and the problems found. OK
    /// accepts the products as edited, Ignore skips the order (the caller files it in the error
    /// folder), Cancel stops the import.
    /// </summary>
    public partial class frmPDFFix : Form
    {
        private SyraLioSuite.PDFProduct[] m_Products;

        public frmPDFFix(ref string orderNo, ref string custName, ref string address1, ref string address2, ref string city, ref string state, ref string zip, ref string notes, ref SyraLioSuite.PDFProduct[] products, string fileName, string orderText, string errText)
        {
            InitializeComponent();
            m_Products = products;
            txtFile.Text = fileName;
            txtOrderNo.Text = orderNo;
            txtCustName.Text = custName;
            txtAddress1.Text = address1;
            txtAddress2.Text = address2;
            txtCity.Text = city;
            txtState.Text = state;
            txtZip.Text = zip;
            txtNotes.Text = notes;
            txtOrderText.Text = orderText;
            txtErrors.Text = errText;
            foreach (SyraLioSuite.PDFProduct p in products)
                dgvProducts.Rows.Add(p.ProdCode, p.Colour, p.Qty, p.NS_ID, p.ChrgCode);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The products are written back into the caller's array, element by element.
            for (int i = 0; i < m_Products.Length && i < dgvProducts.Rows.Count; i++)
            {
                m_Products[i].ProdCode = Convert.ToString(dgvProducts.Rows[i].Cells[0].Value);
                m_Products[i].Colour = Convert.ToString(dgvProducts.Rows[i].Cells[1].Value);
                m_Products[i].Qty = Convert.ToString(dgvProducts.Rows[i].Cells[2].Value);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
