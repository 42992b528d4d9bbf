/*
 * Builds a modal dialog in code in which the user reviews and edits an order's package rows before
 * a carrier export goes on; the caller gets 1 to go on or 0 to stop.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace VelroVo
{
    static partial class Program
    {
        /// <summary>
        /// The box the carrier exports wait on: shows the order's packages (Qty, Weight, Length, Width,
        /// Height, References) to confirm or correct before the carrier file is written. Returns 0 on
        /// Cancel or when the order has no packages, else 1 (the header record).
        /// </summary>
        public static int CustomBox(string shipToName, int orderNo, int orderID, ref DataTable packages, ref IWin32Window owner)
        {
            if (packages == null || packages.Rows.Count == 0)
                return 0;
            Form frmBox = new Form();
            DataGridView dgvPackages = new DataGridView();
            Button btnOK = new Button();
            Button btnCancel = new Button();
            frmBox.Text = "Order " + orderNo.ToString() + " - " + shipToName;
            frmBox.ClientSize = new Size(560, 240);
            frmBox.FormBorderStyle = FormBorderStyle.FixedDialog;
            frmBox.StartPosition = FormStartPosition.CenterParent;
            frmBox.MinimizeBox = false;
            frmBox.MaximizeBox = false;
            frmBox.ShowInTaskbar = false;
            dgvPackages.Location = new Point(8, 8);
            dgvPackages.Size = new Size(544, 190);
            dgvPackages.AllowUserToAddRows = false;
            dgvPackages.AllowUserToDeleteRows = false;
            // The grid is bound straight to the caller's table, so every committed edit changes
            // packages itself, and the caller reads the corrected values from that same table.
            dgvPackages.DataSource = packages;
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(396, 206);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(477, 206);
            frmBox.Controls.Add(dgvPackages);
            frmBox.Controls.Add(btnOK);
            frmBox.Controls.Add(btnCancel);
            frmBox.AcceptButton = btnOK;
            frmBox.CancelButton = btnCancel;
            // The columns come from the bound table and exist by Load. All columns except Qty,
            // Weight, Length, Width, Height and those starting with Reference are hidden.
            // Reference columns get width 80 and the others 50.
            frmBox.Load += delegate
            {
                foreach (DataGridViewColumn col in dgvPackages.Columns)
                {
                    col.Visible = col.Name == "Qty" || col.Name == "Weight" || col.Name == "Length" || col.Name == "Width" || col.Name == "Height" || col.Name.StartsWith("Reference");
                    col.Width = col.Name.StartsWith("Reference") ? 80 : 50;
                }
            };
            frmBox.FormClosing += delegate
            {
                // Commits the cell still being edited, so a value typed just before pressing Enter
                // or OK reaches the table. This also runs on Cancel, so such a value stays in
                // packages even when 0 is returned.
                dgvPackages.EndEdit();
            };
            DialogResult result = frmBox.ShowDialog(owner);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            frmBox.Dispose();
            if (result != DialogResult.OK || packages.Rows.Count == 0)
                return 0;
            return 1;
        }
    }
}
