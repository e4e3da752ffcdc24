/*
 * Drives the startup window the way the program's entry point does and checks what choosing a
 * workplace leaves behind. Each test seeds one workplace and one user, so the combos hold exactly
 * one entry each. The helper wires the private event handler, picks both entries and clicks the
 * button, then finds the main window that opened. The tests then read the stored workplace
 * settings and the global context: an older range year resets the reference-number range, a
 * missing one is written.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.ZalsaLio.Forms;
using JalvaTor.ZalsaLio.util.helper;
using Xunit;

namespace GZEXP.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            // Each test starts from a reset database holding one BELMEVEL row, workplace 1 linked
            // to it and the user "expert", so index 0 in each combo is the only choice.
            TestDatabase.Reset();
            TestDatabase.Execute("insert into BELMEVEL (ID, IDX, TITLE) values (1, 7, 'Центр')");
            TestDatabase.Execute("insert into ARM (ID, IDX, BELMEVEL) values (1, 1, 1)");
            TestDatabase.Execute("insert into USER_PROFILE (ID, LOGIN, ROLES) values (1, 'expert', 'CertManager')");
        }

        /// <summary>
        /// Runs the starter as Main does: SetCurrentArm wired to Program.OnSetCurrentArm, the
        /// workplace and user chosen, "Войти" clicked; returns the main window that opened.
        /// </summary>
        private static FrmMainForm ChooseFirstArmAndUser(FrmStarter starter)
        {
            // OnSetCurrentArm is private and static in Program, so it is found by reflection and
            // bound to the starter's event as a delegate of the event's own type.
            MethodInfo onSetCurrentArm = typeof(FrmStarter).Assembly.GetType("JalvaTor.ZalsaLio.Program")
                .GetMethod("OnSetCurrentArm", BindingFlags.NonPublic | BindingFlags.Static);
            starter.SetCurrentArm += (FrmStarter.SetCurrentArmEventHandler)Delegate.CreateDelegate(
                typeof(FrmStarter.SetCurrentArmEventHandler), onSetCurrentArm);
            // Showing the form and pumping messages lets its load code fill the combos before an
            // index is set.
            starter.Show();
            Application.DoEvents();
            Probe.Field<ComboBox>(starter, "cbArm").SelectedIndex = 0;
            Probe.Field<ComboBox>(starter, "cbUser").SelectedIndex = 0;
            Probe.Field<Button>(starter, "btnOk").PerformClick();
            // Pumping again lets the click's handling open the main window; OpenForms is then
            // scanned for it, and null means none opened.
            Application.DoEvents();
            foreach (Form form in Application.OpenForms)
            {
                if (form is FrmMainForm)
                {
                    return (FrmMainForm)form;
                }
            }
            return null;
        }

        private static string Setting(string name)
        {
            // The setting name goes in as parameter @p0; the value is stored as text.
            return (string)TestDatabase.Scalar("select VALUE from ARM_SETTING where ARM = 1 and NAME = @p0", name);
        }

        [Fact]
        public void ChoosingAWorkplaceWithAnOlderRangeYearResetsNumberingAndOpensTheMainWindow()
        {
            // Start 500, end 600 and a range year older than the current one.
            TestDatabase.Execute(@"insert into ARM_SETTING (ID, ARM, NAME, VALUE) values
                (1, 1, 'ReferenceNrStart', '500'), (2, 1, 'ReferenceNrEnd', '600'), (3, 1, 'RangeModifyYear', '2020')");
            FrmStarter starter = new FrmStarter();

            FrmMainForm main = ChooseFirstArmAndUser(starter);

            Assert.NotNull(main);
            Assert.True(main.IsMdiContainer);
            Assert.False(starter.Visible);
            // Choosing the workplace sets the current workplace and user in the global context.
            Assert.Equal(1, GlobalContextService.GetCurrentArm().Id);
            Assert.Equal("expert", GlobalContextService.GetCurrentUser().Login);
            // 50 is the page size a user gets when the profile holds no setting of its own.
            Assert.Equal(50, GlobalContextService.GetCurrentUser().UserSettings.ItemCountOnPage);
            // The older range year resets the range to 1 through 999999 and stamps the current
            // year; the in-memory settings and ArmSettingsHelper.ReferenceNrEnd hold the same
            // values.
            Assert.Equal("1", Setting("ReferenceNrStart"));
            Assert.Equal("999999", Setting("ReferenceNrEnd"));
            Assert.Equal(DateTime.Now.Year.ToString(), Setting("RangeModifyYear"));
            Assert.Equal(1, GlobalContextService.GetCurrentArm().ArmSettings.GetInt("ReferenceNrStart"));
            Assert.Equal(ArmSettingsHelper.ReferenceNrEnd, GlobalContextService.GetCurrentArm().ArmSettings.GetInt("ReferenceNrEnd"));

            // The starter was only hidden; closing the main window disposes it too.
            main.Close();
            Assert.True(starter.IsDisposed);
        }

        [Fact]
        public void AFirstStartStoresTheDefaultsAndKeepsTheRangeOfThisYear()
        {
            // No RangeModifyYear row at all, as on a first start.
            TestDatabase.Execute(@"insert into ARM_SETTING (ID, ARM, NAME, VALUE) values
                (1, 1, 'ReferenceNrStart', '500'), (2, 1, 'ReferenceNrEnd', '600')");
            FrmStarter starter = new FrmStarter();

            ChooseFirstArmAndUser(starter).Close();

            // The missing year is written as the current year and the 500 start is kept, while
            // ArmSettingsHelper.RangeModifyYear reads 0.
            Assert.Equal(0, ArmSettingsHelper.RangeModifyYear);
            Assert.Equal(DateTime.Now.Year.ToString(), Setting("RangeModifyYear"));
            Assert.Equal("500", Setting("ReferenceNrStart"));
            Assert.Equal(500, ArmSettingsHelper.ReferenceNrStart);
            // The user's default settings are written to the profile as XML, with a grid font size
            // of 7.
            Assert.Contains("<GridFontSize>7</GridFontSize>", (string)TestDatabase.Scalar("select SETTINGS from USER_PROFILE"));
        }
    }
}
