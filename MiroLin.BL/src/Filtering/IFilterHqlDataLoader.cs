/*
 * Fluent query builder whose setup methods return the concrete FilterHqlDataLoader so that calls
 * chain, with Count, List and GetQuery producing the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate;

namespace MiroLin.BL.Filtering
{
	public interface IFilterHqlDataLoader
	{
		/// <summary>
		/// Each setup step that takes columns, filters or sorts has two overloads, one for a single
		/// item and one for a sequence.
		/// </summary>
		FilterHqlDataLoader Column(ColumnParameter value);
		FilterHqlDataLoader Column(IEnumerable<ColumnParameter> values);

		long Count();

		FilterHqlDataLoader FilterBy(FilterParameter value);
		FilterHqlDataLoader FilterBy(IEnumerable<FilterParameter> values);

		IQuery GetQuery();
		
		IList List();

		FilterHqlDataLoader LocalizationID(int lcid);

		FilterHqlDataLoader Page(int pageNumber);

		FilterHqlDataLoader PageSize(int pageSize);

		FilterHqlDataLoader SortBy(SortParameter value);
		FilterHqlDataLoader SortBy(IEnumerable<SortParameter> values);

		FilterHqlDataLoader WithMaster(Type type);

		FilterHqlDataLoader WithParameters(FilterParameters parameters);
	}
}
