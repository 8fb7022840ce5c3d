/*
 * Defines ZBASetting, a route setting owned by a BankAccountsPool that pairs a counterparty
 * account with a search string, along with its NHibernate mapping and its validator. GetRouteStr,
 * GetVirtualRouteStr and GetCompanyFrom all read the owner's pivot account, so the setting must be
 * attached to a pool that has one. Both route strings depend on direction: they keep the stored
 * order when read from the pivot account and are reversed when read from any other account. The
 * mapping persists the ordered IntercoPairs list, and the validator checks the counterparty
 * account and the routes against the owning pool.
 */
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace BRADEREX.Cash.BL.Setup
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("ZbaSettings", typeof(SR))]
    [ClassId("3BBB48EA-A0A1-4036-B2EA-B21A1DCE32C4")]
    public class ZBASetting : IntercoRouteSetting<BankAccountsPool>
    {
        public virtual string StringToSearch { get; set; }

        [Display(Name = "IntercoCntrpAccount", ResourceType = typeof(SR))]
        public virtual Account2Cash CptAccount { get; set; }

        public virtual bool CptProcessing { get; set; }

        /// <summary>
        /// Throws when either Owner or its pivot is null, so members that rely on it fail on a
        /// setting that is not attached to a pool instead of returning an empty route.
        /// </summary>
        private Account2Cash PivotAccount
        {
            get
            {
                Account2Cash result = Owner?.PivotAccount;
                if (result == null)
                {
                    throw new NullReferenceException("PivotAccount");
                }

                return result;
            }
        }

        public virtual string GetRouteStr(Account2Cash accountFrom)
        {
            if (accountFrom == null)
            {
                throw new ArgumentNullException(nameof(accountFrom));
            }

            IEnumerable<Company> route = GetRoute();

            // Accounts are compared by Id. For example, companies with Ids 1, 2 and 3 give "1;2;3"
            // when starting from the pivot and "3;2;1" when starting from any other account.
            if (PivotAccount.Id != accountFrom.Id)
            {
                route = route.Reverse();
            }

            return string.Join(";", route.Select(x => x.Id));
        }

        public virtual string GetVirtualRouteStr(Account2Cash accountFrom)
        {
            if (accountFrom == null)
            {
                throw new ArgumentNullException(nameof(accountFrom));
            }

            // Selects virtual route (incl. nostro/vostro)
            IEnumerable<IntercoChartLinkPair> route = IntercoPairs;

            // Uses the same direction rule as GetRouteStr, but joins the Code of each pair's From
            // account master instead of company Ids.
            if (this.PivotAccount.Id != accountFrom.Id)
            {
                route = route.Reverse();
            }

            return string.Join(";", route.Select(x => x.From.Master.Code));
        }

        /// <summary>
        /// Uses the owner company of the pivot account as the starting company.
        /// </summary>
        protected override Company GetCompanyFrom()
        {
            return PivotAccount.Master.AccOwner;
        }
    }

    public class ZBASettingNhibMap : ClassMapping<ZBASetting>
    {
        public ZBASettingNhibMap()
        {
            this.TableName(x => x.IntercoPairs, "ACCPL_S_P");

            // IntercoPairs is mapped as an ordered many-to-many list, and the route strings depend
            // on that stored order. Cascade.None means saving or deleting a setting does not save
            // or delete the linked pairs.
            List(x => x.IntercoPairs, colmap =>
            {
                colmap.Cascade(Cascade.None);
            },
            map =>
            {
                map.ManyToMany();
            });

            Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }

    /// <summary>
    /// The validators perform the business logic checks and each must not hit the database more than once.
    /// The validators should use their own DB queries instead of lazyloads
    /// </summary>
    public class ZBASettingValidator : ValidationDefEx<ZBASetting>
    {
        public ZBASettingValidator()
        {
            Define(x => x.StringToSearch).NotNullableAndNotEmpty();

            // ZBA accounts selected must belong to the BankAccounPool selection
            ValidateInstance.By(CheckThatCptAccountBelongToAccountSelection);

            // Interco routes must be specified when the chart is specified in the main pool
            ValidateInstance.By(CheckIntercoRoutes);
        }

        private bool CheckThatCptAccountBelongToAccountSelection(ZBASetting zbaSetting, IConstraintValidatorContext context)
        {
            // A null CptAccount is accepted here. A non-null account must appear in the owning
            // pool's Accounts collection.
            if (zbaSetting.CptAccount == null || zbaSetting.Owner.Accounts.Contains(zbaSetting.CptAccount))
            {
                return true;
            }

            context.AddInvalid<ZBASetting, Account2Cash>(SR.ValidationErrZBAAccountsMustBelongToAccountSelection,
                x => x.CptAccount);

            return false;
        }

        private bool CheckIntercoRoutes(ZBASetting zbaSetting, IConstraintValidatorContext context)
        {
            // The routes are required only when the owning pool has an IntercoChart. Without a
            // chart, an empty IntercoPairs list passes.
            if (zbaSetting.Owner.IntercoChart != null && zbaSetting.IntercoPairs.Count == 0)
            {
                context.AddInvalid(string.Format(GeneralSetup.BL.SR.ErrPropertyIsMandatory, SR.IntercoRoute));
                return false;
            }

            return true;
        }
    }
}
