/*
 * Loads both drop-downs with the managers' full lists and, on OK, makes the chosen workplace
 * current, prepares the chosen user's default settings, notifies SetCurrentArm subscribers, then
 * swaps this window for the main form. Any AppException on that path is shown and logged. On load
 * it also closes the form. On OK it keeps the form open for another try.
 */
using System;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.ZalsaLio.Forms.events;
using JalvaTor.ZalsaLio.Forms.messages;
using JalvaTor.ZalsaLio.util.helper;

namespace JalvaTor.ZalsaLio.Forms
{
    /// <summary>
    /// The first form: the user chooses the workplace and the user from the database; both become
    /// current, SetCurrentArm is raised and the main window opens. Closing the main window closes
    /// this form and so ends the program.
    /// </summary>
    public partial class FrmStarter : Form
    {
        public delegate void SetCurrentArmEventHandler(object sender, ChooseEventArgs<Arm> e);

        /// <summary>
        /// Raised only after the workplace is current and the user's default settings are
        /// initialised; with no subscribers the step is skipped.
        /// </summary>
        public event SetCurrentArmEventHandler SetCurrentArm;

        public FrmStarter()
        {
            InitializeComponent();
        }

        private void FrmStarter_Load(object sender, EventArgs e)
        {
            try
            {
                // If this first call throws, the user list is never loaded and the form closes.
                cbArm.DataSource = ArmManager.Instance.getList(null, null, null).RetList;
                cbUser.DataSource = UserProfileManager.Instance.getList(null, null, null).RetList;
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
                Close();
            }
        }

        /// <summary>
        /// Shared by both drop-downs; every list item must derive from AbstractModel or the cast
        /// throws.
        /// </summary>
        private void cbModel_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = ((AbstractModel)e.ListItem).getDescription();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Arm arm = cbArm.SelectedItem as Arm;
            UserProfile user = cbUser.SelectedItem as UserProfile;
            // An empty list leaves SelectedItem null, so OK then silently does nothing.
            if (arm == null || user == null)
            {
                return;
            }
            try
            {
                // The workplace stays current even if a later step in this block throws, since
                // nothing resets it.
                GlobalContextService.SetCurrentArm(arm);
                user.UserSettings.InitDefaultUserSettings(user);
                if (SetCurrentArm != null)
                {
                    SetCurrentArm(this, new ChooseEventArgs<Arm>(arm));
                }
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
                return;
            }
            FrmMainForm frmMainForm = new FrmMainForm();
            // This form is only hidden, so this handler is what closes it once the main window
            // closes.
            frmMainForm.FormClosed += delegate { Close(); };
            Hide();
            frmMainForm.Show();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
