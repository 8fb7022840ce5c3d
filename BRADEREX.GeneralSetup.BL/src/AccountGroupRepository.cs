/*
 * Adds one query to a secured repository of account groups: given a set of account ids, it returns
 * the distinct ids of the groups those accounts belong to.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Claims;
using NHibernate;
using NHibernate.Metadata;
using NHibernate.Util;

using MiroLin.Tech.BL;
namespace BRADEREX.GeneralSetup.BL
{
    public class AccountGroupRepository : RepositorySecured<AccountGroup, long>, 
        IAccountGroupRepository
    {
	    public IEnumerable<long> GetGroupIdsFromAccountsIds(
			IEnumerable<long> accsIds)
	    {
			// The account repository is fetched from the container on every call. Ids that match
			// no account add nothing, so an empty input gives an empty array. A group shared by
			// several accounts is returned only once.
			return IocContainer.Get<IRepository<Account, long>>().Queryable
				.Where(x => accsIds.Contains(x.Id))
				.SelectMany(x => x.Groups.Select(y => y.Id))
				.Distinct()
				.NCacheable()
				.ToArray();
	    }
    }
}
