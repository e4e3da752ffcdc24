/*
 * Checks PagerStrategy's split of pages into a left block, a middle block and a right block, for
 * every current page of every total from 0 to 30. The current page is 1-based while the blocks
 * hold 0-based page indexes, so current page 1 must show index 0.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTor.Framework.util;
using Xunit;

namespace GZEXP.Tests
{
    public class PagerStrategyTests
    {
        /// <summary>
        /// For every page of lists of 0 to 30 pages: the blocks rise without overlap inside
        /// [0, total), the current page is shown, "..." stands exactly where pages are left out,
        /// and up to nine pages are all shown without separators.
        /// </summary>
        [Fact]
        public void BlocksNeverOverlapSkipOrLoseTheCurrentPage()
        {
            for (int total = 0; total <= 30; total++)
            {
                // With no pages the inner loop still runs once, with current 1.
                for (int current = 1; current <= System.Math.Max(1, total); current++)
                {
                    PagerStrategy pager = new PagerStrategy(current, total, 3, 3, 3);
                    List<int> left = Enumerable.Range(0, pager.getLeftSize()).ToList();
                    List<int> middle = Enumerable.Range(pager.getFirstNumberPageInMiddle(), pager.getMiddleSize()).ToList();
                    // The right block runs from its first page to the last one.
                    List<int> right = Enumerable.Range(pager.getFirstNumberPageInRight(), pager.getPageTotal() - pager.getFirstNumberPageInRight()).ToList();
                    List<int> shown = left.Concat(middle).Concat(right).ToList();

                    Assert.Equal(total, pager.getPageTotal());
                    Assert.Equal(right.Count, pager.getRightSize());
                    // Strictly rising indexes across the joined blocks mean no page is shown twice
                    // and the blocks come in order.
                    Assert.True(shown.Zip(shown.Skip(1), (a, b) => a < b).All(x => x), "overlap at " + current + "/" + total);
                    Assert.True(shown.All(p => p >= 0 && p < total));
                    if (total > 0)
                    {
                        Assert.Contains(current - 1, shown);
                    }
                    if (total <= 9)
                    {
                        Assert.Equal(Enumerable.Range(0, total), shown);
                    }
                    // A separator is expected exactly where indexes are skipped: before the middle
                    // when it starts past the end of the left block, and after it when it stops
                    // short of the right block.
                    Assert.Equal(middle.Count > 0 && middle[0] > left.Count, pager.hasLeftSeparator());
                    Assert.Equal(middle.Count > 0 && middle.Last() + 1 < pager.getFirstNumberPageInRight(), pager.hasRightSeparator());
                    if (!pager.hasLeftSeparator() && !pager.hasRightSeparator())
                    {
                        Assert.Equal(Enumerable.Range(0, total), shown);
                    }
                }
            }
        }
    }
}
