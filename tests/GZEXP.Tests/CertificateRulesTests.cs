/*
 * Checks the certificate manager and list action against a test database: number generation and
 * uniqueness, validation before save, goods and producer search, period statistics and the
 * workplace queries. Each test seeds rows through CertificateData, where the third argument is a
 * status such as 7, 8, 10, 11 or 12. It then calls CertificateManager.Instance directly, or runs a
 * CertificateListAction the way the list screen does. Results are compared as sorted id arrays, so
 * the order of rows from the database does not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.ZalsaLio.action;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;
using Xunit;

namespace GZEXP.Tests
{
    public class CertificateRulesTests
    {
        private readonly Arm arm = CertificateData.StartArm();
        private readonly CertificateManager manager = CertificateManager.Instance;

        /// <summary>
        /// The calls ask for a number between 5 and 10, and the cases show how it is found. With
        /// nothing taken the result is 5, with 5, 6 and 8 taken it is 7, and with only 6 taken it
        /// is 7 rather than 5. With 10 taken, or every number taken, there is none and
        /// ReferenceNrGenerateException is thrown.
        /// </summary>
        [Theory]
        [InlineData("", 5)]
        [InlineData("5,6,8", 7)]
        [InlineData("5,6,7", 8)]
        [InlineData("6", 7)]
        [InlineData("10", -1)]
        [InlineData("5,6,7,8,9,10", -1)]
        public void NextReferenceNumberTakesTheFirstGapAndFailsPastTheRange(string used, int expected)
        {
            int id = 1;
            foreach (string serial in used.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each listed serial becomes a status 7 certificate, with ids counting up from 1.
                CertificateData.Add(id++, CertificateData.RefNo(int.Parse(serial)), 7);
            }
            // Every case shares these two rows. One is a status 8 certificate already holding
            // number 5, yet the empty case still gets 5 back. The other is a status 7 certificate
            // from last year holding 9.
            CertificateData.Add(100, CertificateData.RefNo(5), 8);
            CertificateData.Add(101, CertificateData.RefNo(9), 7, created: DateTime.Now.AddYears(-1));

            // A negative expected value marks the cases where the range is used up.
            if (expected < 0)
            {
                Assert.Throws<ReferenceNrGenerateException>(() => manager.GenerateNextReferenceNr(arm, 5, 10));
            }
            else
            {
                Assert.Equal(expected, manager.GenerateNextReferenceNr(arm, 5, 10));
            }
        }

        [Fact]
        public void ReferenceAndBlankNumbersMustBeUnique()
        {
            // Certificate 1 (status 7) holds number 1 and blank ABC, and certificate 2 (status 8)
            // holds number 2 and blank XYZ.
            CertificateData.Add(1, CertificateData.RefNo(1), 7, blankNo: "ABC");
            CertificateData.Add(2, CertificateData.RefNo(2), 8, blankNo: "XYZ");

            // With the flag true, number 1 is taken, but number 2, held only by the status 8
            // certificate, counts as free; with the flag false both checks pass.
            Assert.False(manager.CheckUniqueReferenceNo(CertificateData.RefNo(1), "007", true));
            Assert.True(manager.CheckUniqueReferenceNo(CertificateData.RefNo(1), "007", false));
            Assert.True(manager.CheckUniqueReferenceNo(CertificateData.RefNo(2), "007", true));
            // Blank numbers are compared without regard to case, so "abc" hits ABC, and the status
            // 8 certificate's blank XYZ does count as taken, unlike its reference number.
            Assert.False(manager.CheckUniqueBlankNo("abc", true));
            Assert.False(manager.CheckUniqueBlankNo("XYZ", true));
            Assert.True(manager.CheckUniqueBlankNo("ABC", false));
            Assert.True(manager.CheckUniqueBlankNo("NEW", true));
            // With 1 taken, the range 1 to 10 yields the same string as RefNo(2), and a generated
            // blank number has ten characters.
            Assert.Equal(manager.GenerateReferenceNr(arm, 1, 10), CertificateData.RefNo(2));
            Assert.Equal(10, manager.GenerateBlankNr(arm).Length);
        }

        /// <summary>
        /// Each row spoils one field of an otherwise valid certificate and names the message key
        /// ValidateBeforeSave must throw. The issue date three months back is older than the key's
        /// two-month limit, number 1 is held by the seeded certificate, and B1 is the blank that
        /// certificate is expected to hold.
        /// </summary>
        public static IEnumerable<object[]> BadCertificates()
        {
            yield return new object[] { (Action<Certificate>)(c => c.BlankNo = ""), "error_certificate_validate_blankNo_isEmpty" };
            yield return new object[] { (Action<Certificate>)(c => c.ReferenceNo = null), "error_certificate_validate_referenceNo_isEmpty" };
            yield return new object[] { (Action<Certificate>)(c => c.Sender = ""), "error_certificate_validate_senderExporter" };
            yield return new object[] { (Action<Certificate>)(c => c.Customer = ""), "error_certificate_validate_recipientImporter" };
            yield return new object[] { (Action<Certificate>)(c => c.Issued = DateTime.Now.AddMonths(-3)), "error_certificate_validate_createdDateLess2Month" };
            yield return new object[] { (Action<Certificate>)(c => c.ReferenceNo = CertificateData.RefNo(1)), "error_certificate_validate_referenceNo_exsist" };
            yield return new object[] { (Action<Certificate>)(c => c.BlankNo = "B1"), "error_certificate_validate_blankNo_exsist" };
            yield return new object[] { (Action<Certificate>)(c => c.Conclusion = ""), "error_certificate_validate_conclusion" };
        }

        [Theory]
        [MemberData(nameof(BadCertificates))]
        public void ValidateBeforeSaveRefusesEachMissingOrTakenField(Action<Certificate> spoil, string key)
        {
            CertificateData.Add(1, CertificateData.RefNo(1), 7);
            Certificate certificate = new Certificate
            {
                Arm = arm, BlankNo = "NEW", ReferenceNo = CertificateData.RefNo(2), Sender = "С", Customer = "З",
                Conclusion = "Соответствует", Issued = DateTime.Now
            };
            // Validating once before spoiling proves the base certificate passes, so the later
            // throw comes from the spoiled field alone.
            manager.ValidateBeforeSave(certificate, true);

            spoil(certificate);

            Assert.Equal(key, Assert.Throws<AppValidateException>(() => manager.ValidateBeforeSave(certificate, true)).Message);
        }

        /// <summary>
        /// Sets room for 50 rows, lets the test set its criteria, runs the list action's find and
        /// returns the found ids sorted.
        /// </summary>
        private int[] Search(Action<CertificateListAction> criteria)
        {
            CertificateListAction action = new CertificateListAction();
            action.RowCount = 50;
            criteria(action);
            action.find();
            return action.List.Select(c => c.Id).OrderBy(i => i).ToArray();
        }

        [Fact]
        public void SearchMatchesGoodsAndProducersByAllOrAnyWordAndFiltersTheContract()
        {
            // The expected ids read the second argument of AddItem and AddProducer as the
            // certificate. Items 1 and 2 belong to certificate 1 and item 3 to certificate 2; the
            // producer "Завод Соль" belongs to 3 and "Фабрика" to 2. Only certificate 1 has a
            // signed contract.
            CertificateData.Add(1, CertificateData.RefNo(1), 7, contractSigned: DateTime.Now);
            CertificateData.Add(2, CertificateData.RefNo(2), 7);
            CertificateData.Add(3, CertificateData.RefNo(3), 7);
            CertificateData.AddItem(1, 1, "Сахар белый");
            CertificateData.AddItem(2, 1, "Соль");
            CertificateData.AddItem(3, 2, "сахар тростниковый");
            CertificateData.AddProducer(1, 3, "Завод Соль");
            CertificateData.AddProducer(2, 2, "Фабрика");

            // With Or false every word must match, and only certificate 1 has both "сахар" and
            // "белый"; lowercase words still match the capitalised titles.
            Assert.Equal(new[] { 1 }, Search(a =>
            {
                a.getExpression("CertificateItem.Title").ExpValue = new List<string> { "сахар", "белый" };
                a.getExpression("CertificateItem.Title.Or").ExpValue = false;
            }));
            // With Or true any word will do: certificate 1 has both, certificate 2 has "сахар" in
            // its only item, and certificate 3 has no goods.
            Assert.Equal(new[] { 1, 2 }, Search(a =>
            {
                a.getExpression("CertificateItem.Title").ExpValue = new List<string> { "сахар", "соль" };
                a.getExpression("CertificateItem.Title.Or").ExpValue = true;
            }));
            Assert.Equal(new[] { 2, 3 }, Search(a =>
            {
                a.getExpression("Producer.Title").ExpValue = new List<string> { "завод", "фабрика" };
                a.getExpression("Producer.Title.Or").ExpValue = true;
            }));
            // ContractExist 1 keeps certificates with a contract date, and 0 keeps those without
            // one.
            Assert.Equal(new[] { 1 }, Search(a => a.getExpression("ContractExist").ExpValue = 1));
            Assert.Equal(new[] { 2, 3 }, Search(a => a.getExpression("ContractExist").ExpValue = 0));
        }

        [Fact]
        public void StatisticsCountIssuedAndDuplicatesOfThePeriodWithATotal()
        {
            // Four certificates are added today with statuses 7, 7, 10 and 8, and a fifth with
            // status 7 ten days back. The test expects two issued (status 7) and one duplicate
            // (status 10). The status 8 row is left out, and the older row falls outside the
            // period that starts at midnight today.
            CertificateData.Add(1, CertificateData.RefNo(1), 7);
            CertificateData.Add(2, CertificateData.RefNo(2), 7);
            CertificateData.Add(3, CertificateData.RefNo(3), 10);
            CertificateData.Add(4, CertificateData.RefNo(4), 8);
            CertificateData.Add(5, CertificateData.RefNo(5), 7, created: DateTime.Now.AddDays(-10));
            CertificateListAction action = new CertificateListAction();
            action.getExpression("Arm").ExpValue = arm;
            action.getExpression("IssuedFrom").ExpValue = DateUtil.BeginOfDay(DateTime.Now);

            CertificateStat stat = manager.GetCertificateStat(action.GetExpressions());

            // Each StatList row is a label and a count; turning the rows into a dictionary makes
            // the comparison ignore their order.
            Dictionary<string, int> rows = stat.StatList.Cast<object[]>().ToDictionary(r => (string)r[0], r => Convert.ToInt32(r[1]));
            Assert.Equal(new Dictionary<string, int> { { "ВЫДАН", 2 }, { "ДУБЛИКАТ", 1 }, { "ВСЕГО", 3 } }, rows);
            Assert.Equal("1", stat.Arm);
        }

        [Fact]
        public void TheCallsWithoutAScreenSelectCountAndCleanTheWorkplacesCertificates()
        {
            // Certificate 1 is status 7 from today with blank AB1, certificate 2 is status 12 from
            // three days ago, and certificate 3 is status 11 from two years ago and marked as
            // synced.
            CertificateData.Add(1, CertificateData.RefNo(1), 7, blankNo: "AB1");
            CertificateData.Add(2, CertificateData.RefNo(2), 12, created: DateTime.Now.AddDays(-3));
            CertificateData.Add(3, CertificateData.RefNo(3), 11, created: DateTime.Now.AddYears(-2));
            CertificateData.AddItem(1, 1, "Сахар");
            TestDatabase.Execute("update CERTIFICATE set SYNC = 1 where ID = 3");
            // Certificate 1 is loaded with findModelById and passed through FillSearchCertificate
            // before the queries below.
            manager.FillSearchCertificate(new List<Certificate> { manager.findModelById(1) });

            // For posting only certificate 1 is expected, those created within five days are 1 and
            // 2, and those for upload to a file are 1 and 3; the blank lookup ignores case.
            Assert.Equal(new[] { 1 }, manager.GetListForPost(arm).Select(c => c.Id));
            Assert.Equal(new[] { 1, 2 }, manager.GetListByCreationDate(arm, DateTime.Now.AddDays(-5)).Select(c => c.Id).OrderBy(i => i));
            Assert.Equal(new[] { 1, 3 }, manager.GetListForUploadInFile(arm).Select(c => c.Id).OrderBy(i => i));
            Assert.Equal(1, manager.GetByBlankNr(arm, "ab1").Id);
            Assert.Equal(new[] { 1, 3 }, manager.GetListByIdList(new List<int> { 1, 3 }).Select(c => c.Id).OrderBy(i => i));
            Assert.Equal(1, manager.GetCountCertificatesByStatus(arm, CertificateStatus.ISSUED));
            // The goods search with the fragment "сах" finds certificate 1 through its item
            // "Сахар".
            Assert.Equal(new[] { 1 }, manager.GetListByGoods(new Scroller<Certificate>(0, 10), new List<Expression>(), null,
                new List<string> { "сах" }, null, false).RetList.Select(c => c.Id));
            // One unsynced certificate is expected, and its reference number appears in the text
            // listing the unsynced ones.
            Assert.True(manager.IsExistsUnsync(arm));
            Assert.Equal(1, manager.GetUnsyncCount(arm));
            Assert.Contains(CertificateData.RefNo(1), manager.GetUnsyncCertificatesToString(arm).ToString());
            Assert.Equal(new[] { 7, 11, 12 }, manager.GetCertificatesStatusCount(arm).Select(r => (int)r[0]).OrderBy(s => s));
            Assert.Equal(3L, manager.GetAllCertificateCount(arm));
            // Certificate 2 is found by its reference number and status 12, with B2 passed as the
            // blank.
            Assert.Equal(2, manager.GetCertificateForChanges(arm, "B2", CertificateData.RefNo(2), 12).Id);
            manager.FixFieldInDb();
            // ARM 2 is inserted straight into the table with no certificates, so its table reads
            // as empty while the seeded workplace's does not.
            Assert.False(new CertificateListAction().IsEmptyCertificateTable(arm));
            TestDatabase.Execute("insert into ARM (ID, IDX, BELMEVEL) values (2, 2, 1)");
            Assert.True(new CertificateListAction().IsEmptyCertificateTable(ArmManager.Instance.findModelById(2)));

            // Deleting with a cut-off a year back removes only certificate 3, which was created
            // two years ago.
            new CertificateListAction().DeleteCertificates(arm, DateTime.Now.AddYears(-1));
            Assert.Equal("1,2", TestDatabase.Scalar("select string_agg(ID::text, ',' order by ID) from CERTIFICATE"));
        }
    }
}
