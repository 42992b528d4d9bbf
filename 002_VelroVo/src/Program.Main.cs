using System;
using System.Windows.Forms;

namespace VelroVo
{
    static partial class Program
    {
        /// <summary>
        /// The program's entry point: loads the user and site when the stored connection opens (else
        /// the program still starts so that Connect → Database can fix the settings), runs the main
        /// window and saves the settings on exit.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                LoadUserAndSite();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Start Up");
            }
            Application.Run(new mdiMain());
            Properties.Settings.Default.Save();
        }
    }
}
