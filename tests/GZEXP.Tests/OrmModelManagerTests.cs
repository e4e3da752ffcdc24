/*
 * Runs OrmModelManager's getList against the BELMEVEL table through a small manager bound to
 * Belmevel, checking each filter condition, multi-field sorting and paging. The constructor resets
 * the database and inserts five rows whose titles differ in case and characters. xUnit builds a
 * new instance for each test, so every test starts from those five rows. Results are compared by
 * Idx in the order returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using Xunit;

namespace GZEXP.Tests
{
    public class OrmModelManagerTests
    {
        /// <summary>
        /// getModelClass is the only member this subclass supplies, and it ties the generic manager
        /// to Belmevel.
        /// </summary>
        private class BelmevelManager : OrmModelManager<Belmevel>
        {
            public override Type getModelClass()
            {
                return typeof(Belmevel);
            }
        }

        private readonly BelmevelManager manager = new BelmevelManager();

        public OrmModelManagerTests()
        {
            TestDatabase.Reset();
            TestDatabase.Execute(@"insert into BELMEVEL (ID, IDX, TITLE) values
                (1, 1, 'Alpha'), (2, 2, 'alpha beta'), (3, 3, 'Gamma'), (4, 4, 'ALPHA'), (5, 5, 'Al_pha')");
        }

        private int[] Idxs(Scroller<Belmevel> scroller)
        {
            return scroller.RetList.Select(b => b.Idx).ToArray();
        }

        /// <summary>
        /// Each row gives a condition, a field, a value and the Idx values expected in ascending
        /// order. EqIgnoreCase "alpha" finds Alpha and ALPHA but not "alpha beta". Like is
        /// case-sensitive and takes "_" as any one character, so "l_h" finds Alpha and "alpha beta"
        /// but not Al_pha. LIKE uses the pattern as given, so "Al%" finds Alpha and Al_pha. A null
        /// value, and SQLPROJECTION with "1 = 0", both leave all five rows.
        /// </summary>
        public static IEnumerable<object[]> Conditions()
        {
            yield return new object[] { Condition.EQ, "Title", "Alpha", new[] { 1 } };
            yield return new object[] { Condition.EqIgnoreCase, "Title", "alpha", new[] { 1, 4 } };
            yield return new object[] { Condition.NEQ, "Idx", 1, new[] { 2, 3, 4, 5 } };
            yield return new object[] { Condition.GTE, "Idx", 4, new[] { 4, 5 } };
            yield return new object[] { Condition.LTE, "Idx", 2, new[] { 1, 2 } };
            yield return new object[] { Condition.IN, "Idx", new List<int> { 1, 3 }, new[] { 1, 3 } };
            yield return new object[] { Condition.LIKE, "Title", "Al%", new[] { 1, 5 } };
            yield return new object[] { Condition.Like, "Title", "lph", new[] { 1, 2 } };
            yield return new object[] { Condition.Like, "Title", "l_h", new[] { 1, 2 } };
            yield return new object[] { Condition.Ilike, "Title", "LPH", new[] { 1, 2, 4 } };
            yield return new object[] { Condition.CONTAINS, "Title", "amm", new[] { 3 } };
            yield return new object[] { Condition.SQLPROJECTION, "Title", "1 = 0", new[] { 1, 2, 3, 4, 5 } };
            yield return new object[] { Condition.EQ, "Title", null, new[] { 1, 2, 3, 4, 5 } };
        }

        [Theory]
        [MemberData(nameof(Conditions))]
        public void GetListAppliesEachCondition(Condition condition, string field, object value, int[] expected)
        {
            List<Expression> expressions = new List<Expression> { new Expression(condition, field, false, false, null, value) };

            Scroller<Belmevel> result = manager.getList(null, expressions, new[] { new SortField("Idx", SortField.Order.ASC) });

            Assert.Equal(expected, Idxs(result));
        }

        [Fact]
        public void GetListSortsByEachFieldInItsOrder()
        {
            // Titles become B for Idx 2 and 4 and A for the rest, so descending title then
            // ascending Idx gives 2, 4, 1, 3, 5.
            TestDatabase.Execute("update BELMEVEL set TITLE = case when IDX in (2, 4) then 'B' else 'A' end");
            SortField[] sorts = { new SortField("Title", SortField.Order.DESC), new SortField("Idx", SortField.Order.ASC) };

            Assert.Equal(new[] { 2, 4, 1, 3, 5 }, Idxs(manager.getList(null, null, sorts)));
            Assert.Equal(new[] { 5, 4, 3, 2, 1 }, Idxs(manager.getList(null, null, new[] { new SortField("Idx", SortField.Order.DESC) })));
        }

        [Fact]
        public void GetListPagesAndMovesAStartPastTheEndBackToTheLastPage()
        {
            SortField[] byIdx = { new SortField("Idx", SortField.Order.ASC) };

            // Start 2 with page size 2 returns the third and fourth rows, with rows left on both
            // sides.
            Scroller<Belmevel> page = manager.getList(new Scroller<Belmevel>(2, 2), null, byIdx);
            Assert.Equal(new[] { 3, 4 }, Idxs(page));
            Assert.Equal(5, page.AllRowCount);
            Assert.True(page.hasPrev());
            Assert.True(page.hasNext());

            // Start 7 lies past the five rows, so it is moved to 4, the start of the last page of
            // size 2, which holds only Idx 5.
            Scroller<Belmevel> last = manager.getList(new Scroller<Belmevel>(7, 2), null, byIdx);
            Assert.Equal(new[] { 5 }, Idxs(last));
            Assert.Equal(4, last.StartPos);
            Assert.False(last.hasNext());

            // The row count includes only rows that pass the filter: the four with Idx 2 and up.
            Scroller<Belmevel> filtered = manager.getList(new Scroller<Belmevel>(0, 2),
                new[] { new Expression(Condition.GTE, "Idx", false, false, null, 2) }, byIdx);
            Assert.Equal(4, filtered.AllRowCount);
            Assert.Equal(new[] { 2, 3 }, Idxs(filtered));
        }
    }
}
