/*
 * The constructor fills the labels from the certificate and the target status and proposes an
 * expert name. The OK handler passes the status as its int value and the trimmed name to the
 * action. Only when that call succeeds does it set DialogResult.OK, close the dialog and raise
 * CertificateChanged.
 */
using System;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.ZalsaLio.action;
using JalvaTor.ZalsaLio.Forms.messages;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.Forms.actionForm
{
    /// <summary>
    /// Changes a certificate's status (issue, cancel, spoil): shows the certificate and the new
    /// status; OK applies it through CertificateListAction.DoAction with the expert's name. A
    /// refused change is shown and the dialog stays open.
    /// </summary>
    public partial class ActionForm : Form
    {
        public delegate void CertificateChangedEventHandler(object sender, EventArgs e);

        public event CertificateChangedEventHandler CertificateChanged;

        /// <summary>
        /// Both are kept for btnOk_Click and never change after construction.
        /// </summary>
        private readonly Certificate certificate;
        private readonly CertificateStatus newStatus;

        public ActionForm(Certificate certificate, CertificateStatus newStatus, UserProfile user)
        {
            InitializeComponent();
            this.certificate = certificate;
            this.newStatus = newStatus;
            lblCertificate.Text = "Акт № " + certificate.ReferenceNo + ", бланк " + certificate.BlankNo
                + Environment.NewLine + "Заявитель: " + certificate.Sender
                + Environment.NewLine + "Заказчик: " + certificate.Customer
                + Environment.NewLine + "Статус: " + certificate.CertificateStatusStr;
            // The status text comes from the global resource manager, keyed by the status's
            // description.
            lblNewStatus.Text = "Новый статус: "
                + GlobalContextService.GetGlobalResourseManager().GetString(newStatus.GetDescription());
            Arm arm = GlobalContextService.GetCurrentArm();
            // The current workplace's "Expert" setting wins. With no current workplace or an empty
            // setting, the user's login is used, so user must not be null in that case.
            string expert = arm == null ? null : arm.ArmSettings.GetString("Expert");
            tbExpert.Text = string.IsNullOrEmpty(expert) ? user.Login : expert;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The name box is editable, so its text is read at click time rather than taken
                // from the constructor's default.
                new CertificateListAction().DoAction(certificate, (int)newStatus, tbExpert.Text.Trim());
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
            // Subscribers run after Close has been called, with DialogResult already OK; a failed
            // change never reaches this point.
            if (CertificateChanged != null)
            {
                CertificateChanged(this, EventArgs.Empty);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
