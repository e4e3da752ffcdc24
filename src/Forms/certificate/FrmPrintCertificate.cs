using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FastReport;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.settings;
using JalvaTor.ZalsaLio.Forms.messages;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.Forms.certificate
{
    /// <summary>
    /// Prints one certificate on the blank: the top and left offsets and the header height are
    /// kept in the user's settings of this form, which the list's PrepareCertificatePrint applies.
    /// </summary>
    public partial class FrmPrintCertificate : Form
    {
        private readonly Certificate certificate;
        private readonly UserProfile user;

        public FrmPrintCertificate(Certificate certificate, UserProfile user)
        {
            InitializeComponent();
            this.certificate = certificate;
            this.user = user;
            lblCertificate.Text = "Акт № " + certificate.ReferenceNo;
            FormSettings settings = user.UserSettings.GetFormSettings(Name);
            if (settings != null)
            {
                tbTopMargin.Text = settings.GetFieldValue("tbTopMargin");
                tbLeftMargin.Text = settings.GetFieldValue("tbLeftMargin");
                tbHeaderHeight.Text = settings.GetFieldValue("tbHeaderHeight");
            }
        }

        /// <summary>
        /// Stores the offsets in the user's settings.
        /// </summary>
        private void SaveSettings()
        {
            FormSettings settings = user.UserSettings.GetFormSettings(Name) ?? new FormSettings(Name);
            settings.SetFieldValue("tbTopMargin", tbTopMargin.Text.Trim());
            settings.SetFieldValue("tbLeftMargin", tbLeftMargin.Text.Trim());
            settings.SetFieldValue("tbHeaderHeight", tbHeaderHeight.Text.Trim());
            user.UserSettings.AddFormSettings(settings);
            UserProfileManager.Instance.SaveUserSettings(user);
        }

        /// <summary>
        /// The label of the first field that is neither empty nor a number in the thread's culture,
        /// which PrepareCertificatePrint's float.Parse would refuse; null when there is none.
        /// </summary>
        private Label InvalidField()
        {
            float value;
            foreach (KeyValuePair<TextBox, Label> field in new Dictionary<TextBox, Label>
                { { tbTopMargin, lblTopMargin }, { tbLeftMargin, lblLeftMargin }, { tbHeaderHeight, lblHeaderHeight } })
            {
                if (field.Key.Text.Trim().Length > 0 && !float.TryParse(field.Key.Text.Trim(), out value))
                {
                    return field.Value;
                }
            }
            return null;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            Label invalid = InvalidField();
            if (invalid != null)
            {
                ErrorMessage.Show("message_warning", string.Format(
                    GlobalContextService.GetGlobalResourseManager().GetString("error_print_offset_number"), invalid.Text.TrimEnd(':')));
                return;
            }
            try
            {
                SaveSettings();
                Report report = ((FrmCertificates)Owner).PrepareCertificatePrint(new List<Certificate> { certificate });
                report.Print();
                report.Dispose();
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_print_certificate", ex);
                return;
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
