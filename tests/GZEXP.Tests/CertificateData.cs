/*
 * Sets up the data the list tests run against. StartArm empties the database through TestDatabase
 * and inserts one office, one workplace and one user with the CertManager role. It then loads the
 * workplace and user through the application's managers, fills in their default settings and makes
 * the workplace current. StartArm must run before the other methods, because every certificate row
 * is tied to ARM 1 and items and producers point at a certificate id. RefNo builds the
 * reference-number strings that tests look for in the grid.
 */
using System;
using System.Linq;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.ZalsaLio.util.helper;

namespace GZEXP.Tests
{
    /// <summary>
    /// A workplace (office 7, arm 1) made current with its user, as the starter leaves them, and
    /// certificates put in by SQL.
    /// </summary>
    public static class CertificateData
    {
        public static Arm StartArm()
        {
            TestDatabase.Reset();
            TestDatabase.Execute("insert into BELMEVEL (ID, IDX, TITLE) values (1, 7, 'Центр')");
            TestDatabase.Execute("insert into ARM (ID, IDX, BELMEVEL, ARMKEY) values (1, 1, 1, 'key-1')");
            TestDatabase.Execute("insert into USER_PROFILE (ID, LOGIN, ROLES) values (1, 'expert', 'CertManager')");
            // Single throws unless exactly one workplace exists, and after Reset that is the one
            // inserted just above.
            Arm arm = ArmManager.Instance.getList(null, null, null).RetList.Single();
            arm.ArmSettings.InitDefaultArmSettings(arm);
            GlobalContextService.SetCurrentArm(arm);
            UserProfile user = UserProfileManager.Instance.getList(null, null, null).RetList.Single();
            user.UserSettings.InitDefaultUserSettings(user);
            return arm;
        }

        /// <summary>
        /// A certificate of arm 1 issued and created now unless the dates are given.
        /// </summary>
        public static void Add(int id, string referenceNo, int status, string sender = "Заявитель", string customer = "Заказчик",
            string expert = "Иванов", DateTime? created = null, DateTime? contractSigned = null, string blankNo = null, string duplicateFor = null)
        {
            // The one timestamp fills CREATED, MODIFIED, CREATEDMODIFIED, ISSUED and PREPARED (all
            // @p4), so a test that orders rows by age only needs to pass created.
            DateTime when = created ?? DateTime.Now;
            // An omitted contractSigned or duplicateFor is sent as DBNull, which leaves that
            // column null. An omitted blank number becomes "B" plus the id, for example "B5" for
            // id 5.
            TestDatabase.Execute(@"insert into CERTIFICATE (ID, ARM, STATUS, SYNC, REFERENCENO, BLANKNO, CREATED, MODIFIED,
                CREATEDMODIFIED, ISSUED, PREPARED, SENDER, CUSTOMER, CONCLUSION, EXPERT, CERTIFICATETYPE, CONTRACTSIGNED, DUPLICATEFOR)
                values (@p0, 1, @p1, 0, @p2, @p3, @p4, @p4, @p4, @p4, @p4, @p5, @p6, 'Соответствует', @p7, 0, @p8, @p9)",
                id, status, referenceNo, blankNo ?? "B" + id, when, sender, customer, expert,
                (object)contractSigned ?? DBNull.Value, (object)duplicateFor ?? DBNull.Value);
        }

        public static void AddItem(int id, int certificateId, string title, string code = "0101")
        {
            TestDatabase.Execute("insert into CERTIFICATE_ITEM (ID, IDX, CODE, TITLE, QUANTITY, Certificate) values (@p0, 1, @p1, @p2, '1', @p3)",
                id, code, title, certificateId);
        }

        public static void AddProducer(int id, int certificateId, string title)
        {
            TestDatabase.Execute("insert into PRODUCER (ID, IDX, TITLE, WMI, Certificate) values (@p0, 1, @p1, 'W1', @p2)", id, title, certificateId);
        }

        /// <summary>
        /// A reference number of this year in office 7.
        /// </summary>
        public static string RefNo(int serial)
        {
            // The serial is zero-padded to six digits after the last digit of the year and "007".
            // In a year ending in 4, serial 40 gives "4007000040", and serials up to 999999 keep a
            // fixed width, so string order matches numeric order.
            return (DateTime.Now.Year % 10) + "007" + serial.ToString("000000");
        }
    }
}
