using System.Collections.Generic;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// Paging state of a list and the rows of its current page. RowCount 0 or less asks for all rows.
    /// </summary>
    public class Scroller<T>
    {
        public Scroller(int startPos, int rowCount)
        {
            StartPos = startPos;
            RowCount = rowCount;
            GetAllRowCount = true;
            SelectPos = 1;
            RetList = new List<T>();
        }

        /// <summary>
        /// The manager counts all matching rows into AllRowCount.
        /// </summary>
        public bool GetAllRowCount { get; set; }

        public int AllRowCount { get; set; }

        /// <summary>
        /// 0-based index of the first row of the page.
        /// </summary>
        public int StartPos { get; set; }

        /// <summary>
        /// Page size.
        /// </summary>
        public int RowCount { get; set; }

        /// <summary>
        /// 1-based page the list shows; the forms keep it in step.
        /// </summary>
        public int SelectPos { get; set; }

        public IList<T> RetList { get; set; }

        public bool hasPrev()
        {
            return StartPos > 0;
        }

        public bool hasNext()
        {
            return RowCount > 0 && StartPos + RowCount < AllRowCount;
        }
    }
}
