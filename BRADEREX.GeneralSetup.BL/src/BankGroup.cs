/*
 * Defines BankGroup as a lookup group of Bank entities keyed by int, together with its NHibernate
 * map, validator, full-text container, rights and a secured repository. The group and its banks
 * form a many-to-many relation: Entities on the group and Groups on each Bank are its two sides,
 * wired through EventedCollectionExtensions. The repository adds one query that resolves accounts
 * to the groups of their banks.
 */
using System;
using System.Linq;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections;
using MiroLin.BL;
using NHibernate.Criterion;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.Modularity;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.FullText;
using MiroLin.BL.EntityUsage;
using NHibernate.Linq;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.GeneralSetup.BL
{
    [DisplayResource(typeof(SR))]   // localization resource class
    [DisplayEntityName("BankGroup", typeof(SR))]  // key in localization resource class
    [ClassId("e4b0c779-ac31-4edd-8e45-aea9da2fd364")]
    [LookupEntity()]
    [EntityCategory(typeof(BnkDataCategoryStp), EntityUsage.AllPossible)]
    public class BankGroup : GroupBase<Bank, int>
    {
        #region Properties

        public override ISet<Bank> Entities
        {
            get
            {
                // The getter works on the backing field pair and passes x => x.Groups as the
                // opposite side of the pure many-to-many relation.
                return EventedCollectionExtensions.ConfigureRelationForPureMN<Bank, BankGroup>(ref _entities, ref _wrapedEntities, this, x => x.Groups);
            }
            set
            {
                EventedCollectionExtensions.SetContainer<Bank, BankGroup>(ref _entities, ref _wrapedEntities, value, this);
            }
        }

        #endregion
    }

    #region NHibernate

    public class BankGroupNhibMap : GroupBaseNhibMap<BankGroup, Bank, int>
    {
        private const string BNKGRP = "BNKGRP";
        private const string _2_BNK = "_2_BNK";
        /// <summary>
        /// Passes both constants to GroupBaseNhibMap unchanged; this type adds no mapping of its
        /// own.
        /// </summary>
        public BankGroupNhibMap() :
            base(BNKGRP, _2_BNK)
        {
        }
    }
    #endregion

    #region Validation

    public class BankGroupValidator : GroupBaseValidator<BankGroup, Bank, int>
    {
    }
    #endregion Validation

    #region FullTextSearch

    public class BankGroupFTFields : FullTextFieldsContainer<BankGroup>
    {
    }
    #endregion FullTextSearch

    #region Security

    [ClassId("c580cca5-b699-4a29-80eb-14bb6e112d4c")]
    public class BankGroupRights : CrudRights<BankGroup>
    {
        /// <summary> Name of tree node . Hint: use SR </summary>
        public override string NodeName
        {
            get
            {
                return SR.BankGroup;
            }
        }
    }

    [ClassId("fff3f70b-4a09-481d-b172-c2c445f6e61e")]
    public class BankGroupRightDef : RepositoryFunctionalRightDef<BankGroup, int, BankGroupRepository, BankGroupRights>
    {
    }
    #endregion Security

    #region DataAccess

    public class BankGroupRepository : RepositorySecured<BankGroup, int>, IBankGroupRepository
    {
        /// <summary>
        /// Walks from each matching Account through Branch.Bank to that bank's groups and returns
        /// each group id once. ToArray runs the query before the method returns. Example: accounts
        /// 1 and 2 at one bank in groups 5 and 7 give {5, 7}. An empty id list matches no account
        /// and gives an empty array.
        /// </summary>
        public IEnumerable<int> GetGroupIdsFromAccountsIds(IEnumerable<long> accsIds)
        {
            return IocContainer.Get<IRepository<Account, long>>().Queryable
                                                                 .Where(x => accsIds.Contains(x.Id))
                                                                 .SelectMany(x => x.Branch.Bank.Groups.Select(y => y.Id))
                                                                 .Distinct()
                                                                 .NCacheable()
                                                                 .ToArray();
        }
    }
    #endregion DataAccess
}
