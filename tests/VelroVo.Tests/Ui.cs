using System;
using System.Reflection;
using System.Windows.Forms;

namespace VelroVo.Tests
{
    /// <summary>
    /// Drives a form as a user does: runs the handler a control is wired to and reaches its controls.
    /// </summary>
    static class Ui
    {
        public static void Run(object form, string handler, EventArgs e = null)
        {
            MethodInfo m = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                m.Invoke(form, new object[] { form, e ?? EventArgs.Empty });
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

        /// <summary>
        /// A field of the form: a control, a toolbar item or a member it keeps.
        /// </summary>
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }
    }
}
