using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace VelroVo.Tests
{
    /// <summary>
    /// Closes every message box the code shows while it is in use, so a headless test does not
    /// block on one, and keeps "caption: text" of each. Under Mono a MessageBox is a form
    /// (MessageBoxForm) listed in Application.OpenForms, and a WinForms timer started on the test
    /// thread still ticks inside its modal loop; closing it makes Show return Cancel.
    /// Given answers, it answers the boxes and modal dialogs in turn instead: an answer is the text
    /// of the button to click, or an Action that gets the dialog; past the last answer it closes them.
    /// </summary>
    sealed class MsgBoxCloser : IDisposable
    {
        private readonly Timer m_Timer = new Timer();
        private readonly Queue<object> m_Answers;
        private readonly HashSet<Form> m_Handled = new HashSet<Form>();
        public readonly List<string> Seen = new List<string>();

        public MsgBoxCloser(params object[] answers)
        {
            m_Answers = new Queue<object>(answers);
            m_Timer.Interval = 50;
            m_Timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if ((f.GetType().Name == "MessageBoxForm" || f.Modal) && !m_Handled.Contains(f))
                    {
                        m_Handled.Add(f);
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        Seen.Add(text == null ? f.Text : f.Text + ": " + text.GetValue(f));
                        object answer = m_Answers.Count > 0 ? m_Answers.Dequeue() : null;
                        Button button = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer as string);
                        if (answer is Action<Form>)
                            ((Action<Form>)answer)(f);
                        else if (button != null)
                            button.PerformClick();
                        else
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
