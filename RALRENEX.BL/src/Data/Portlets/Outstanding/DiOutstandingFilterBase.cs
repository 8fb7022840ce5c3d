/*
 * Declares the criteria shared by outstanding-portlet filters: date bounds held as strings, plus
 * sets of portfolios, folders, accounts, companies, rate types, categories, sub-categories,
 * statuses and dimensions. The self-referencing TFilter parameter lets the rights type be bound to
 * the concrete filter class. The suffix and structure type are passed unchanged to
 * DiPortletFilterBase.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    public abstract class DiOutstandingFilterBase<TRights, TFilter> : DiPortletFilterBase<TRights>
        where TRights : MiroLin.Tech.BL.Security.Rights.BasePortletRights<TFilter>
        where TFilter : DiOutstandingFilterBase<TRights, TFilter>
    {
        protected DiOutstandingFilterBase(string suffix, Type structure) : base(suffix, structure)
        {
        }

        /// <summary>
        /// Dates are kept as strings, and nothing here parses them or checks their ranges.
        /// </summary>
        public virtual string ATDate { get; set; }

        public virtual string TrnStartDateFromDate { get; set; }
        public virtual string TrnStartDateToDate { get; set; }
        public virtual string TrnEndDateFromDate { get; set; }
        public virtual string TrnEndDateToDate { get; set; }

        /// <summary>
        /// Every set starts as an empty HashSet, so a new filter exposes no null collection unless
        /// a setter assigns one.
        /// </summary>
        public virtual ISet<Portfolio> Portfolios { get; set; } = new HashSet<Portfolio>();
        public virtual ISet<Folder> Folders { get; set; } = new HashSet<Folder>();
        public virtual ISet<Account2DI> InitialAccs { get; set; } = new HashSet<Account2DI>();

        public virtual ISet<Company2DI> Companies { get; set; } = new HashSet<Company2DI>();

        public virtual bool UseIntercoAccsOnly { get; set; }

        public virtual ISet<RateType> RateTypes { get; set; } = new HashSet<RateType>();

        public virtual ISet<DITransactionCategory> Categories { get; set; } = new HashSet<DITransactionCategory>();

        public virtual ISet<DITransactionSubCategory> SubCategories { get; set; } =
            new HashSet<DITransactionSubCategory>();

        public virtual ISet<DITransactionStatus> Statuses { get; set; } = new HashSet<DITransactionStatus>();
        public virtual ISet<DiOutstandingDimension> Dimension { get; set; } = new HashSet<DiOutstandingDimension>();
    }
}
