using System;
using System.Reflection;
using System.Windows.Forms;

namespace VelroVo.Tests
{
    /// <summary>
    /// Drives a form as a user does: runs the handler a control is wired to and finds controls by name.
    /// </summary>
    static class Ui
    {
        public static void Run(Form form, string handler)
        {
            MethodInfo m = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                m.Invoke(form, new object[] { form, EventArgs.Empty });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }
    }
}
