using System;
using System.Linq;
using System.Windows.Forms;

namespace RenraRen.Tests
{
    /// <summary>
    /// Answers the modal windows (dialogs and message boxes) that a job opens on the test thread,
    /// in the order they open.
    /// </summary>
    static class Dialogs
    {
        static System.Collections.Generic.List<Timer> waiting = new System.Collections.Generic.List<Timer>();

        /// <summary>
        /// Stops the answers still waiting and says whether there were any.
        /// </summary>
        public static bool Unanswered()
        {
            bool any = waiting.Count > 0;
            waiting.ForEach(t => t.Stop());
            waiting.Clear();
            return any;
        }

        public static void Answer(params Action<Form>[] answers)
        {
            int next = 0;
            Form answered = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f != answered);
                if (modal == null)
                    return;
                answered = modal;
                if (++next == answers.Length)
                {
                    timer.Stop();
                    waiting.Remove(timer);
                }
                answers[next - 1](modal);
            };
            waiting.Add(timer);
            timer.Start();
        }

        public static Action<Form> Result(DialogResult result)
        {
            return f => f.DialogResult = result;
        }

        /// <summary>
        /// Types a text into the dialog's text box, then accepts it.
        /// </summary>
        public static Action<Form> Type(string text)
        {
            return f =>
            {
                f.Controls["textIN"].Text = text;
                f.DialogResult = DialogResult.OK;
            };
        }
    }
}
