using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GZEXP.Tests
{
    /// <summary>
    /// Answers the dialogs a click opens: while the click runs, each newly shown form is handed,
    /// in order, to the next answer; the answer fills it and closes it.
    /// </summary>
    public static class Modal
    {
        public static void Run(Action click, params Func<Form, bool>[] answers)
        {
            Queue<Func<Form, bool>> queue = new Queue<Func<Form, bool>>(answers);
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 50 };
            int ticks = 0;
            bool stuck = false;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // A dialog nobody answers within 20 seconds is closed, so a failing test ends.
                    if (++ticks > 400 && form.Visible && !known.Contains(form) && form.Modal)
                    {
                        stuck = true;
                        form.Close();
                        continue;
                    }
                    if (form.Visible && !known.Contains(form) && queue.Count > 0)
                    {
                        known.Add(form);
                        if (!queue.Peek()(form))
                        {
                            known.Remove(form);
                            continue;
                        }
                        queue.Dequeue();
                    }
                }
            };
            timer.Start();
            try
            {
                click();
            }
            finally
            {
                timer.Stop();
            }
            if (queue.Count > 0 || stuck)
            {
                throw new InvalidOperationException(queue.Count + " dialogs did not open" + (stuck ? "; an unanswered dialog was closed" : ""));
            }
        }

        /// <summary>
        /// Closes a dialog of type T with the result.
        /// </summary>
        public static Func<Form, bool> Close<T>(DialogResult result, Action<T> fill = null) where T : Form
        {
            return form =>
            {
                if (!(form is T))
                {
                    return false;
                }
                if (fill != null)
                {
                    fill((T)form);
                }
                form.DialogResult = result;
                return true;
            };
        }

        /// <summary>
        /// Works a dialog of type T the way a user does, e.g. fills it and clicks OK.
        /// </summary>
        public static Func<Form, bool> Do<T>(Action<T> work) where T : Form
        {
            return form =>
            {
                if (!(form is T))
                {
                    return false;
                }
                work((T)form);
                return true;
            };
        }

        /// <summary>
        /// Answers a message box (any form whose type name says so) with the result.
        /// </summary>
        public static Func<Form, bool> Message(DialogResult result)
        {
            return form =>
            {
                if (!form.GetType().Name.Contains("MessageBox"))
                {
                    return false;
                }
                form.DialogResult = result;
                return true;
            };
        }
    }
}
