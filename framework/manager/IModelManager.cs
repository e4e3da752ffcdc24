/*
 * Declares create, update, find-by-id and paged listing for one model class.
 */
using System;
using System.Collections.Generic;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Stores the models of one class.
    /// </summary>
    public interface IModelManager<T> where T : AbstractModel
    {
        T createModel(T model);

        T updateModel(T model);

        T findModelById(object id);

        /// <summary>
        /// Returns the scroller filled with the matching rows, one page of them when it asks for
        /// paging.
        /// </summary>
        Scroller<T> getList(Scroller<T> scroller, ICollection<Expression> expressions, ICollection<SortField> sorts);
    }
}
