using System;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// The page links of a pager in three blocks: the first pages, a window round the current
    /// page and the last pages, with "..." between blocks that do not touch. Page indexes are
    /// 0-based; the blocks never overlap and together stay within [0, pageTotal).
    /// </summary>
    public class PagerStrategy
    {
        private readonly int pageTotal;
        private readonly int leftSize;
        private readonly int middleFirst;
        private readonly int middleSize;
        private readonly int rightFirst;

        /// <param name="currentPage">1-based current page.</param>
        /// <param name="pageTotal">Number of pages.</param>
        /// <param name="leftSize">Links of the first block.</param>
        /// <param name="middleSize">Links of the window round the current page.</param>
        /// <param name="rightSize">Links of the last block.</param>
        public PagerStrategy(int currentPage, int pageTotal, int leftSize, int middleSize, int rightSize)
        {
            this.pageTotal = Math.Max(0, pageTotal);
            if (this.pageTotal <= leftSize + middleSize + rightSize)
            {
                // Few pages: one block holds them all.
                this.leftSize = this.pageTotal;
                middleFirst = this.pageTotal;
                rightFirst = this.pageTotal;
                return;
            }
            this.leftSize = leftSize;
            this.middleSize = middleSize;
            rightFirst = this.pageTotal - rightSize;
            int start = currentPage - 1 - middleSize / 2;
            middleFirst = Math.Min(Math.Max(start, leftSize), rightFirst - middleSize);
        }

        public int getPageTotal()
        {
            return pageTotal;
        }

        public int getLeftSize()
        {
            return leftSize;
        }

        public bool hasLeftSeparator()
        {
            return middleSize > 0 && middleFirst > leftSize;
        }

        public int getFirstNumberPageInMiddle()
        {
            return middleFirst;
        }

        public int getMiddleSize()
        {
            return middleSize;
        }

        public bool hasRightSeparator()
        {
            return middleSize > 0 && middleFirst + middleSize < rightFirst;
        }

        public int getFirstNumberPageInRight()
        {
            return rightFirst;
        }

        public int getRightSize()
        {
            return pageTotal - rightFirst;
        }
    }
}
