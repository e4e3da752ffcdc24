using System;
using System.Windows.Forms;
using log4net;
using JalvaTor.Framework.service;

namespace JalvaTor.ZalsaLio.Forms.messages
{
    /// <summary>
    /// Shows an error: the title and the content are message keys (or texts), shown through the
    /// global resource manager; the exception's details below them.
    /// </summary>
    public partial class FrmErrorMessage : Form
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FrmErrorMessage));

        private readonly string content;
        private readonly Exception exception;

        public FrmErrorMessage(string title, string content, Exception ex)
        {
            InitializeComponent();
            this.content = content;
            exception = ex;
            Text = GetText(title);
            lblContent.Text = GetText(content);
            tbDetails.Text = ex == null ? "" : ex.ToString();
            tbDetails.Visible = ex != null;
        }

        public FrmErrorMessage(string content, Exception ex)
            : this("message_error", content, ex)
        {
        }

        public FrmErrorMessage(string title, string content)
            : this(title, content, null)
        {
        }

        /// <summary>
        /// Writes the message and the exception to the log.
        /// </summary>
        public void LogError()
        {
            log.Error(GetText(content), exception);
        }

        private static string GetText(string key)
        {
            return GlobalContextService.GetGlobalResourseManager().GetString(key);
        }
    }
}
