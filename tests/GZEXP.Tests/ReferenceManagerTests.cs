/*
 * Checks three reference managers against the reset test database: the product and package-type
 * list actions, the WMI manager and the OK-code manager. Each test fills a table through the
 * manager or with raw SQL, then reads it back through the manager's lookups and counts rows with
 * plain SQL. The tests show how each lookup matches (whole code, case, wildcard mask) and that
 * clearing empties the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTor.Framework.exception;
using JalvaTor.ZalsaLio.action;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;
using Xunit;

namespace GZEXP.Tests
{
    public class ReferenceManagerTests
    {
        public ReferenceManagerTests()
        {
            // xUnit builds a new instance for every test, so this reset runs before each test and
            // no test sees another's rows.
            TestDatabase.Reset();
        }

        private static long Count(string table)
        {
            // The table name is joined into the SQL text, so only the fixed table names of these
            // tests belong here; count(*) comes back as a long.
            return (long)TestDatabase.Scalar("select count(*) from " + table);
        }

        [Fact]
        public void InsertNewAddsANewTitleOnceAndReportsAnExistingOne()
        {
            // InsertNew reports both outcomes by throwing an AppException, so every call is
            // wrapped in ThrowsAny and the message tells "added" from "exists".
            AppException added = Assert.ThrowsAny<AppException>(() => new ProductListAction().InsertNew("Сахар"));
            AppException exists = Assert.ThrowsAny<AppException>(() => new ProductListAction().InsertNew("Сахар"));
            AppException ecodAdded = Assert.ThrowsAny<AppException>(() => new CodEListAction().InsertNew("Ящик"));
            AppException ecodExists = Assert.ThrowsAny<AppException>(() => new CodEListAction().InsertNew("Ящик"));

            Assert.Equal("reference_element_added", added.Message);
            Assert.Equal("reference_element_exists", exists.Message);
            Assert.Equal("AppAddNewReferenceElement", exists.GetType().Name);
            // The second insert of the same title adds no row.
            Assert.Equal(1, Count("PRODUCT"));
            Assert.Equal("reference_element_added", ecodAdded.Message);
            Assert.Equal("reference_element_exists", ecodExists.Message);
            Assert.Equal(1, Count("COD_E_PACKAGETYPE"));

            new ProductListAction().Clear();
            new CodEListAction().Clear();
            Assert.Equal(0, Count("PRODUCT") + Count("COD_E_PACKAGETYPE"));
        }

        [Fact]
        public void WmiSearchesApplyTheirConditions()
        {
            WmiManager.Instance.InsertNewData(new List<Wmicod>
            {
                new Wmicod { Title = "Завод Альфа", Code = "ABC1", Address = "Минск" },
                new Wmicod { Title = "альфа-завод", Code = "ABC10", Address = "Брест" },
                new Wmicod { Title = "Фабрика", Code = "XYZ", Address = "Гомель" }
            });

            // The code lookup matches the whole code whatever its case: "abc1" finds ABC1, while
            // "ABC", a prefix of both ABC1 and ABC10, finds nothing.
            Assert.Equal("ABC1", WmiManager.Instance.GetWmiByCode("abc1").Code);
            Assert.Null(WmiManager.Instance.GetWmiByCode("ABC"));
            // The bare mask returns only ABC1; with % on both sides both titles containing "льфа"
            // match, and the codes are sorted because the result order is not fixed.
            Assert.Equal(new[] { "ABC1" }, WmiManager.Instance.GetWmiByTitleMask("Альфа").Select(w => w.Code));
            Assert.Equal(new[] { "ABC1", "ABC10" }, WmiManager.Instance.GetWmiByTitleMask("%льфа%").Select(w => w.Code).OrderBy(c => c));

            WmiManager.Instance.InsertNewData(new List<Wmicod> { new Wmicod { Title = "Новый", Code = "N1", Address = "Орша" } });
            // A second InsertNewData replaces the table contents instead of appending: only the
            // one new row is left.
            Assert.Equal(1, Count("WMI"));
        }

        [Fact]
        public void OkCodesAreFoundByTheWholeCodeAndListedAndCleared()
        {
            TestDatabase.Execute("insert into COD_OK (ID, CODE, TITLE) values (1, '0101', 'Лошади'), (2, '010101', 'Пони')");

            Assert.Equal("Лошади", OkcodManager.Instance.FindByCode("0101").Title);
            // "01" is a prefix of both stored codes, yet nothing is found.
            Assert.Null(OkcodManager.Instance.FindByCode("01"));
            Assert.Equal(new Dictionary<string, string> { { "0101", "Лошади" }, { "010101", "Пони" } }, OkcodManager.Instance.GetAllOkCode());

            OkcodManager.Instance.ClearReference();
            Assert.Equal(0, Count("COD_OK"));
        }
    }
}
