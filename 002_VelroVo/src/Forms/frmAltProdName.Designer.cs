using System.Drawing;
using System.Windows.Forms;

namespace VelroVo.Forms
{
    public partial class frmAltProdName
    {
        private Label lblPartNum;
        private TextBox txtPartNum;
        private Label lblPartDesc;
        private TextBox txtPartDesc;
        private Label lblColour;
        private TextBox txtColour;
        private Label lblNSCode;
        private TextBox txtNSCode;
        private Label lblChrgCode;
        private ComboBox cboChrgCode;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblPartNum = new Label();
            this.txtPartNum = new TextBox();
            this.lblPartDesc = new Label();
            this.txtPartDesc = new TextBox();
            this.lblColour = new Label();
            this.txtColour = new TextBox();
            this.lblNSCode = new Label();
            this.txtNSCode = new TextBox();
            this.lblChrgCode = new Label();
            this.cboChrgCode = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblPartNum.Location = new Point(12, 15);
            this.lblPartNum.Name = "lblPartNum";
            this.lblPartNum.Size = new Size(95, 18);
            this.lblPartNum.Text = "Part No:";
            this.txtPartNum.Location = new Point(110, 12);
            this.txtPartNum.MaxLength = 20;
            this.txtPartNum.Name = "txtPartNum";
            this.txtPartNum.Size = new Size(200, 20);
            this.lblPartDesc.Location = new Point(12, 41);
            this.lblPartDesc.Name = "lblPartDesc";
            this.lblPartDesc.Size = new Size(95, 18);
            this.lblPartDesc.Text = "Part Description:";
            this.txtPartDesc.Location = new Point(110, 38);
            this.txtPartDesc.MaxLength = 80;
            this.txtPartDesc.Name = "txtPartDesc";
            this.txtPartDesc.Size = new Size(200, 20);
            this.lblColour.Location = new Point(12, 67);
            this.lblColour.Name = "lblColour";
            this.lblColour.Size = new Size(95, 18);
            this.lblColour.Text = "Colour:";
            this.txtColour.Location = new Point(110, 64);
            this.txtColour.MaxLength = 20;
            this.txtColour.Name = "txtColour";
            this.txtColour.Size = new Size(200, 20);
            this.lblNSCode.Location = new Point(12, 93);
            this.lblNSCode.Name = "lblNSCode";
            this.lblNSCode.Size = new Size(95, 18);
            this.lblNSCode.Text = "NetSuite Code:";
            this.txtNSCode.Location = new Point(110, 90);
            this.txtNSCode.Name = "txtNSCode";
            this.txtNSCode.Size = new Size(200, 20);
            this.lblChrgCode.Location = new Point(12, 119);
            this.lblChrgCode.Name = "lblChrgCode";
            this.lblChrgCode.Size = new Size(95, 18);
            this.lblChrgCode.Text = "NS Charge Code:";
            this.cboChrgCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboChrgCode.Location = new Point(110, 116);
            this.cboChrgCode.Name = "cboChrgCode";
            this.cboChrgCode.Size = new Size(200, 21);
            this.btnOK.Location = new Point(154, 150);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += this.btnOK_Click;
            this.btnCancel.Location = new Point(235, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += this.btnCancel_Click;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(325, 185);
            this.Controls.Add(this.lblPartNum);
            this.Controls.Add(this.txtPartNum);
            this.Controls.Add(this.lblPartDesc);
            this.Controls.Add(this.txtPartDesc);
            this.Controls.Add(this.lblColour);
            this.Controls.Add(this.txtColour);
            this.Controls.Add(this.lblNSCode);
            this.Controls.Add(this.txtNSCode);
            this.Controls.Add(this.lblChrgCode);
            this.Controls.Add(this.cboChrgCode);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAltProdName";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += this.frmAltProdName_Load;
            this.ResumeLayout(false);
        }
    }
}
