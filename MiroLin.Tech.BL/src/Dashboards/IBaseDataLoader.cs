/*
 * Returns one page of TDto rows for a filter and structure, limited to the listed fields, and
 * gives the total count through out.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MiroLin.Tech.BL.Dashboards
{
    public interface IBaseDataLoader<TFilterEntity, TDto, TEntityStructure>
    {
        IReadOnlyCollection<TDto> GetRows(TFilterEntity filter, TEntityStructure structure, IReadOnlyCollection<Expression<Func<TDto, object>>> requiredFields, int page, int pageSize, out long count);
    }
}
