/*
 * Builds prefilters that limit account, company and bank group lookups to the groups containing at
 * least one account from the Account2Cash repository. Each kind is offered both as a filter object
 * and as its JSON serialization. Every call queries the account ids again and asks the matching
 * group repository to map them to group ids.
 */
namespace BRADEREX.Cash.Web.Models.CashBalancePortlet {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using BRADEREX.Cash.BL.Setup;
    using BRADEREX.Cash.Web.Models.Balances;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.BL;
	using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using ALRIMEX.Web.Main.Models.FilterGridModel;

	public static class CashBalancePrefilterHelper {
        /// <summary>
        /// Selects only the ids and materializes them with ToArray, so the query runs once per call
        /// before the result is passed to the group repository.
        /// </summary>
        private static IEnumerable<long> GetAccIds() {
            return IocContainer.Get<IRepository<Account2Cash, long>>().Queryable.Select(x => x.Id).NCacheable().ToArray();
        }
        
        public static EntityFilterParameters GetPrefilteredAccountGroupIds() {
            // Account groups use long ids, while company and bank groups use int ids, which
            // matches the TId each one passes to CreatePrefilter.
            return CreatePrefilter<AccountGroup, Account, long>(IocContainer.Get<IAccountGroupRepository>().GetGroupIdsFromAccountsIds(GetAccIds()));
	    }

        /// <summary>
        /// This is the same prefilter as GetPrefilteredAccountGroupIds, serialized to a JSON
        /// string.
        /// </summary>
        public static string GetPrefilteredAccountGroupIdsJSON() {
            return  GetPrefilteredAccountGroupIds().SerializeJson();
        }

	    public static EntityFilterParameters GetPrefilteredCompanyGroupIds() {
	        return CreatePrefilter<CompanyGroup, Company, int>(IocContainer.Get<ICompanyGroupRepository>().GetGroupIdsFromAccountsIds(GetAccIds()));
	    }

        public static string GetPrefilteredCompanyGroupIdsJSON() {
            return GetPrefilteredCompanyGroupIds().SerializeJson();
        }

	    public static EntityFilterParameters GetPrefilteredBankGroupIds() {
	        return CreatePrefilter<BankGroup, Bank, int>(IocContainer.Get<IBankGroupRepository>().GetGroupIdsFromAccountsIds(GetAccIds()));
	    }

        public static string GetPrefilteredBankGroupIdsJSON() {
            return GetPrefilteredBankGroupIds().SerializeJson();
        }
        
        /// <summary>
        /// The constraints tie the entity type and its group type to the same id type TId, so the
        /// ids from the repository match the group's Id property.
        /// </summary>
        private static EntityFilterParameters CreatePrefilter<TEntityGroup, TEntity, TId>(IEnumerable<TId> ids)
            where TEntityGroup : GroupBase<TEntity, TId>
            where TEntity : MiroLin.BL.EntityVersioned<TId>
            where TId : IEquatable<TId> {
            var filter = new EntityFilterParametersBuilder<TEntityGroup, TId>();
            // Ids are joined with semicolons into one In-operator value. For example, ids 3, 7 and
            // 12 become "3;7;12".
            filter.Add(x => x.Id, FilterOperator.In, String.Join(";", ids));
            return filter;
        }
    }
}
