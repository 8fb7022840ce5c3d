/*
 * A secured company-group repository with one extra query: the distinct ids of groups that contain
 * the owners of given accounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.BL
{
	public class CompanyGroupRepository : RepositorySecured<CompanyGroup, int>, ICompanyGroupRepository
	{
		public IEnumerable<int> GetGroupIdsFromAccountsIds(IEnumerable<long> accsIds)
		{
			// Filters accounts by the given ids, flattens each owner's groups into ids, removes
			// duplicates and marks the query cacheable. Ids matching no account add nothing, so
			// empty input gives an empty array.
			return IocContainer.Get<IRepository<Account, long>>().Queryable
				.Where(x => accsIds.Contains(x.Id))
				.SelectMany(x => x.AccOwner.Groups.Select(y => y.Id))
				.Distinct()
				.NCacheable()
				.ToArray();
		}
	}
}
