using System;
using System.Collections.Generic;
using System.Reflection;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.attribute;

namespace JalvaTor.Framework.action
{
    /// <summary>
    /// A list of models page by page: filters (one expression for each property of the model
    /// marked with CriterionElement, under the property's name), sorts and the paging state.
    /// Pages are 1-based.
    /// </summary>
    public abstract class AbstractModelListAction<T> : AbstractModelAction<T> where T : AbstractModel
    {
        protected IDictionary<string, Expression> expressions = new Dictionary<string, Expression>();
        protected IList<SortField> sortFields = new List<SortField>();
        private readonly List<SortField> defaultSortFields = new List<SortField>();
        protected Scroller<T> scroller;
        protected IList<T> list = new List<T>();
        private int rowCount;

        protected AbstractModelListAction()
        {
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                CriterionElementAttribute criterion = property.GetCustomAttribute<CriterionElementAttribute>();
                if (criterion != null)
                {
                    expressions[property.Name] = new Expression(criterion.value, property.Name, false, false, null, null);
                }
            }
            setDefaultExpressions();
        }

        /// <summary>
        /// Rows of the current page.
        /// </summary>
        public IList<T> List
        {
            get { return list; }
        }

        /// <summary>
        /// Page size (0 shows all rows); setting it loads the first page.
        /// </summary>
        public int RowCount
        {
            set
            {
                rowCount = value;
                find();
            }
        }

        public Scroller<T> getScroller()
        {
            return scroller;
        }

        /// <summary>
        /// The filter stored under the key (a property name, or a key a subclass added).
        /// </summary>
        public Expression getExpression(string key)
        {
            return expressions[key];
        }

        /// <summary>
        /// Clears every filter value.
        /// </summary>
        protected virtual void setDefaultExpressions()
        {
            foreach (Expression expression in expressions.Values)
            {
                expression.ExpValue = null;
            }
        }

        /// <summary>
        /// Adds a sort by the field.
        /// </summary>
        /// <param name="clearOthers">The sorts set before are dropped.</param>
        /// <param name="asDefault">defaultFind comes back to this sort.</param>
        protected void setSort(string fieldName, bool clearOthers, bool asDefault, SortField.Order order = SortField.Order.ASC)
        {
            if (clearOthers)
            {
                sortFields.Clear();
            }
            sortFields.Add(new SortField(fieldName, order));
            if (asDefault)
            {
                if (clearOthers)
                {
                    defaultSortFields.Clear();
                }
                defaultSortFields.Add(new SortField(fieldName, order));
            }
        }

        /// <summary>
        /// The sort by the field, or null.
        /// </summary>
        public SortField getSortField(string fieldName)
        {
            foreach (SortField sortField in sortFields)
            {
                if (sortField.FieldName == fieldName)
                {
                    return sortField;
                }
            }
            return null;
        }

        /// <summary>
        /// Sorts by the field alone, ascending, or the other way when it is sorted by it already;
        /// shows the first page.
        /// </summary>
        public void sort(string fieldName)
        {
            SortField current = getSortField(fieldName);
            SortField.Order order = current != null && current.isAsc() ? SortField.Order.DESC : SortField.Order.ASC;
            sortFields.Clear();
            sortFields.Add(new SortField(fieldName, order));
            find();
        }

        /// <summary>
        /// Loads the first page with the current filters and sorts.
        /// </summary>
        public void find()
        {
            scroller = new Scroller<T>(0, rowCount);
            updateList();
        }

        /// <summary>
        /// The default filters and sorts, then the first page.
        /// </summary>
        public void defaultFind()
        {
            setDefaultExpressions();
            sortFields.Clear();
            foreach (SortField sortField in defaultSortFields)
            {
                sortFields.Add(new SortField(sortField.FieldName, sortField.Orders));
            }
            find();
        }

        /// <summary>
        /// Loads the current page again.
        /// </summary>
        public void refresh()
        {
            if (scroller == null)
            {
                find();
                return;
            }
            updateList();
        }

        /// <summary>
        /// Loads the page at the scroller's position into the list.
        /// </summary>
        protected virtual IList<T> updateList()
        {
            scroller = getModelManager().getList(scroller, expressions.Values, sortFields);
            list = scroller.RetList;
            return list;
        }

        /// <summary>
        /// 1-based number of the page; a page that holds the last row is the last page, also when
        /// the manager moved its start back off a page boundary (71 rows, 50 a page: 22..71 is page 2).
        /// </summary>
        public int getPage()
        {
            if (scroller == null || scroller.RowCount <= 0)
            {
                return 1;
            }
            return scroller.StartPos + scroller.RowCount >= scroller.AllRowCount
                ? Math.Max(getPageAmount(), 1)
                : scroller.StartPos / scroller.RowCount + 1;
        }

        /// <summary>
        /// Number of pages, a part page counting as one.
        /// </summary>
        public int getPageAmount()
        {
            if (scroller == null || scroller.AllRowCount == 0)
            {
                return 0;
            }
            return scroller.RowCount <= 0 ? 1 : (scroller.AllRowCount + scroller.RowCount - 1) / scroller.RowCount;
        }

        public void setPage(int page)
        {
            moveTo((page - 1) * scroller.RowCount);
        }

        /// <summary>
        /// 0-based index of the first row of the page.
        /// </summary>
        public int getFirst()
        {
            return scroller == null ? 0 : scroller.StartPos;
        }

        /// <summary>
        /// 1-based number of the last row of the page.
        /// </summary>
        public int getLast()
        {
            return getFirst() + list.Count;
        }

        public int getAllRowCount()
        {
            return scroller == null ? 0 : scroller.AllRowCount;
        }

        public void first()
        {
            moveTo(0);
        }

        public void prev()
        {
            moveTo(scroller.StartPos - scroller.RowCount);
        }

        public void next()
        {
            moveTo(scroller.StartPos + scroller.RowCount);
        }

        public void last()
        {
            moveTo((getPageAmount() - 1) * scroller.RowCount);
        }

        private void moveTo(int startPos)
        {
            scroller.StartPos = startPos < 0 ? 0 : startPos;
            updateList();
        }
    }
}
