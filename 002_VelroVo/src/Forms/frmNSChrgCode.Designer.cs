using System.Drawing;
using System.Windows.Forms;

namespace VelroVo.Forms
{
    public partial class frmNSChrgCode
    {
        private Label lblChrgCode;
        private TextBox txtChrgCode;
        private Label lblDescription;
        private TextBox txtDescription;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblChrgCode = new Label();
            this.txtChrgCode = new TextBox();
            this.lblDescription = new Label();
            this.txtDescription = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblChrgCode.Location = new Point(12, 15);
            this.lblChrgCode.Name = "lblChrgCode";
            this.lblChrgCode.Size = new Size(90, 18);
            this.lblChrgCode.Text = "Charge Code:";
            this.txtChrgCode.Location = new Point(105, 12);
            this.txtChrgCode.MaxLength = 20;
            this.txtChrgCode.Name = "txtChrgCode";
            this.txtChrgCode.Size = new Size(200, 20);
            this.lblDescription.Location = new Point(12, 41);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(90, 18);
            this.lblDescription.Text = "Description:";
            this.txtDescription.Location = new Point(105, 38);
            this.txtDescription.MaxLength = 50;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(200, 20);
            this.btnOK.Location = new Point(149, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += this.btnOK_Click;
            this.btnCancel.Location = new Point(230, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += this.btnCancel_Click;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 105);
            this.Controls.Add(this.lblChrgCode);
            this.Controls.Add(this.txtChrgCode);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNSChrgCode";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add NetSuite Charge Code";
            this.ResumeLayout(false);
        }
    }
}
