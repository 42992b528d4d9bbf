using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace VelroVo.Tests
{
    /// <summary>
    /// Closes every message box the code shows while it is in use, so a headless test does not
    /// block on one, and keeps "caption: text" of each. Under Mono a MessageBox is a form
    /// (MessageBoxForm) listed in Application.OpenForms, and a WinForms timer started on the test
    /// thread still ticks inside its modal loop; closing it makes Show return Cancel.
    /// </summary>
    sealed class MsgBoxCloser : IDisposable
    {
        private readonly Timer m_Timer = new Timer();
        public readonly List<string> Seen = new List<string>();

        public MsgBoxCloser()
        {
            m_Timer.Interval = 50;
            m_Timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        Seen.Add(f.Text + ": " + (text == null ? "" : text.GetValue(f)));
                        f.Close();
                        break;
                    }
                }
            };
            m_Timer.Start();
        }

        public void Dispose()
        {
            m_Timer.Stop();
            m_Timer.Dispose();
        }
    }
}
