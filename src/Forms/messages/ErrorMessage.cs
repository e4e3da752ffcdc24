/*
 * Static helpers that open a FrmErrorMessage dialog with a title, content text and optional
 * exception, wait for the user to close it, and then dispose it. The ShowAndLog overloads also
 * call LogError on the form after the dialog returns, so logging happens only once the user has
 * dismissed it. The Show overloads skip logging.
 */
using System;

namespace JalvaTor.ZalsaLio.Forms.messages
{
    public static class ErrorMessage
    {
        public static void ShowAndLog(String title, String content, Exception ex)
        {
            FrmErrorMessage frm = new FrmErrorMessage(title, content, ex);
            frm.ShowDialog();
            frm.LogError();
            frm.Dispose();
        }

        public static void ShowAndLog(String content, Exception ex)
        {
            FrmErrorMessage frm = new FrmErrorMessage(content, ex);
            frm.ShowDialog();
            frm.LogError();
            frm.Dispose();
        }

        public static void ShowAndLog(string title, string content)
        {
            FrmErrorMessage frm = new FrmErrorMessage(title, content);
            frm.ShowDialog();
            frm.LogError();
            frm.Dispose();
        }

        public static void Show(string title, string content)
        {
            FrmErrorMessage frm = new FrmErrorMessage(title, content);
            frm.ShowDialog();
            frm.Dispose();
        }

        public static void Show(string content, Exception ex)
        {
            FrmErrorMessage frm = new FrmErrorMessage(content, ex);
            frm.ShowDialog();
            frm.Dispose();
        }
    }
}
