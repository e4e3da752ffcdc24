using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Framework.events;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.settings;
using JalvaTor.ZalsaLio.Forms.certificate;
using JalvaTor.ZalsaLio.Forms.messages;
using JalvaTor.ZalsaLio.Forms.reference;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;
using JalvaTor.ZalsaLio.util.xml;

namespace JalvaTor.ZalsaLio.Forms
{
    /// <summary>
    /// The main window: an MDI container with the menu and the toolbar; it shows the certificate
    /// list when it opens and syncs with the central server when the list asks for it.
    /// </summary>
    public partial class FrmMainForm : Form
    {
        private FrmCertificates frmCertificates;

        public FrmMainForm()
        {
            InitializeComponent();
        }

        private void FrmMainForm_Load(object sender, EventArgs e)
        {
            ShowCertificates();
        }

        /// <summary>
        /// Shows the certificate list, making it anew when it was closed.
        /// </summary>
        private void ShowCertificates()
        {
            if (frmCertificates == null || frmCertificates.IsDisposed)
            {
                frmCertificates = new FrmCertificates();
                frmCertificates.EmulateModalFormStart += delegate { msMain.Enabled = tsMain.Enabled = false; };
                frmCertificates.EmulateModalFormEnd += delegate { msMain.Enabled = tsMain.Enabled = true; };
                frmCertificates.SyncCertificate += OnSyncCertificate;
                ShowChild(frmCertificates);
            }
            frmCertificates.Activate();
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows a form (the certificate list or a reference list) inside the main window.
        /// </summary>
        private void ShowChild(Form form)
        {
            form.MdiParent = this;
            form.Show();
        }

        private void miOkcodes_Click(object sender, EventArgs e)
        {
            ShowChild(new FrmOkcode(0));
        }

        private void miWmi_Click(object sender, EventArgs e)
        {
            ShowChild(new FrmWmiList(0));
        }

        private void miProducts_Click(object sender, EventArgs e)
        {
            ShowChild(new FrmProducts(0));
        }

        private void miCustomers_Click(object sender, EventArgs e)
        {
            ShowChild(new FrmContragents(0, 1));
        }

        private void miSenders_Click(object sender, EventArgs e)
        {
            ShowChild(new FrmContragents(0, 0));
        }

        private void miCertificates_Click(object sender, EventArgs e)
        {
            ShowCertificates();
        }

        private void miSearch_Click(object sender, EventArgs e)
        {
            ShowCertificates();
            frmCertificates.ShowSearchForm();
        }

        private void miPrint_Click(object sender, EventArgs e)
        {
            ShowCertificates();
            frmCertificates.btnPrint_Click(sender, e);
        }

        private void miColumns_Click(object sender, EventArgs e)
        {
            ShowCertificates();
            frmCertificates.btnColumnVisible_Click(sender, e);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            frmCertificates.btnEditWe_Click(sender, e);
        }

        /// <summary>
        /// Sends the workplace's unsynced certificates to the central server and marks them synced
        /// once it has them, applies the changes it answers with, then takes the reference files
        /// that are newer than the workplace's. A failure is shown; what was not sent stays unsynced.
        /// </summary>
        public void OnSyncCertificate(object sender, EventArgs e)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            CertificateManager manager = CertificateManager.Instance;
            try
            {
                InternetSyncService service = new InternetSyncService(AppSettings.Instance.SyncServer);
                IList<Certificate> certificates = manager.GetUnsyncCertificates(arm);
                string changes = service.SendCertificatePackage(arm, XmlBuilder.BuildCertificatePackage(arm, certificates));
                foreach (Certificate certificate in certificates)
                {
                    manager.UpdateSyncCertificate(certificate);
                }
                if (!string.IsNullOrEmpty(changes))
                {
                    ApplyChanges(arm, XmlParser.ParseChanges(changes, "changes.xsd"));
                    frmCertificates.OnCertificateChanged(this, e);
                }
                service.ReferenceFileRecieve += OnReferenceFileRecieve;
                service.RecieveReferenceFiles(arm);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Gives each certificate the server changed its new numbers and status (changes up to the
        /// last one applied before are skipped), deletes the certificates created up to the clean
        /// date and keeps the last change's id in the workplace's sync info.
        /// </summary>
        private static void ApplyChanges(Arm arm, PojoClasses.CertificateChanges changes)
        {
            CertificateManager manager = CertificateManager.Instance;
            ArmSyncInfoManager syncInfoManager = new ArmSyncInfoManager();
            ArmSyncInfo syncInfo = syncInfoManager.GetLastArmSyncInfo(arm) ?? new ArmSyncInfo { Arm = arm };
            foreach (PojoClasses.CertificateChange change in changes.certificateList.Where(c => c.id > syncInfo.LastChangeId).OrderBy(c => c.id))
            {
                Certificate certificate = manager.GetCertificateForChanges(arm, change.oldBlankNoStr, change.oldReferenceNo, change.oldStatus);
                if (certificate != null)
                {
                    certificate.ReferenceNo = change.newReferenceNo;
                    certificate.BlankNo = change.newBlankNoStr;
                    certificate.Status = change.newStatus;
                    manager.UpdateSyncCertificate(certificate);
                }
                syncInfo.LastChangeId = change.id;
            }
            if (changes.date != null)
            {
                manager.DeleteCertificates(arm, changes.date.Value);
            }
            if (syncInfo.Id == 0)
            {
                syncInfoManager.createModel(syncInfo);
            }
            else
            {
                syncInfoManager.updateModel(syncInfo);
            }
        }

        /// <summary>
        /// Hands a received reference file to the manager of its reference.
        /// </summary>
        private static void OnReferenceFileRecieve(object sender, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (e.FileVersion.name == "okcod.xml")
            {
                OkcodManager.Instance.UpdateReference(arm, e);
            }
            else if (e.FileVersion.name == "wmi.xml")
            {
                WmiManager.Instance.UpdateReference(arm, e);
            }
        }
    }
}
