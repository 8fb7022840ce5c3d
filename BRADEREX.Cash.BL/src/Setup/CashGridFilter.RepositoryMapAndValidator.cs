/*
 * Sets up how cash grid filter settings are loaded, stored, secured, validated and compared. The
 * repository eagerly fetches the profile and five selection collections. The mapping stores each
 * of eight selection collections in its own many-to-many link table and leaves RateDate unmapped.
 * The validator reads the stored from and to dates back as nullable dates and rejects a range
 * whose start falls after its end.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Constraints;
using System;
using System.Globalization;
using System.Resources;
using NHibernate.Validator.Engine;
using System.Linq.Expressions;
using System.Linq;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Setup
{
    public class CashGridFilterRepository : EntityProjectionSettingsRepository<CashGridFilter>
    {
        /// <summary>
        /// Only Profile, Accounts, Companies, Banks, Branches and Currencies are fetched here.
        /// CompanyGroups, AccountGroups and BankGroups are not fetched by this query.
        /// </summary>
        protected override IQueryable<CashGridFilter> ConfigureQuery(IQueryable<CashGridFilter> q, out bool toCache)
        {
            toCache = true;
            // In NHibernate LINQ, chaining several FetchMany calls on sibling collections joins
            // them in one SQL query, so the number of result rows grows as the product of the
            // collection sizes.
            return q.Fetch(t => t.Profile).FetchMany(t => t.Accounts)
                .FetchMany(x => x.Companies)
                .FetchMany(x => x.Banks)
                .FetchMany(x => x.Branches)
                .FetchMany(x => x.Currencies);
        }
    }

    public class CashGridFilterRightDef : RepositoryFunctionalRightDef<CashGridFilter, long, CashGridFilterRepository, CashGridRights>
    {
    }

    public class CashGridFilterNHibMap : BaseEntityFilterParametersNHibMap<CashGridFilter>
    {
        public CashGridFilterNHibMap() : base("CPW_FLTR")
        {
            this.TableName(x => x.Accounts, "CPW_FLTR_2_ACC");
            // RateDate is excluded from the mapping, so its value is never written to or read from
            // the database.
            this.NotMapped(x => x.RateDate);

            this.Set(x => x.Accounts, colmap =>
            {
                // With Inverse(false), this side owns the association, so adding or removing items
                // in the set writes or deletes rows in the link table.
                colmap.Inverse(false);
                // ReadWrite caches the collection in the second-level cache and keeps it
                // consistent when the set is updated.
                colmap.Cache(m => m.Usage(CacheUsage.ReadWrite));
            }, map => map.ManyToMany());

            this.TableName(x => x.Companies, "CPW_FLTR_2_CMP");
            this.Set(x => x.Companies, colmap =>
            {
                colmap.Inverse(false);
                colmap.Cache(m => m.Usage(CacheUsage.ReadWrite));
            }, map => map.ManyToMany());
            
            this.TableName(x => x.Banks, "CPW_FLTR_2_BNK");
            this.Set(x => x.Banks, colmap =>
            {
                colmap.Inverse(false);
                colmap.Cache(m => m.Usage(CacheUsage.ReadWrite));
            }, map => map.ManyToMany());
            
            this.TableName(x => x.Branches, "CPW_FLTR_2_BR");
            this.Set(x => x.Branches, colmap =>
            {
                colmap.Inverse(false);
                colmap.Cache(m => m.Usage(CacheUsage.ReadWrite));
            }, map => map.ManyToMany());
            
            this.TableName(x => x.Currencies, "CPW_FLTR_2_CUR");
            this.Set(x => x.Currencies, colmap =>
            {
                colmap.Inverse(false);
                colmap.Cache(m => m.Usage(CacheUsage.ReadWrite));
            }, map => map.ManyToMany());

            this.TableName(x => x.CompanyGroups, "CPW_FLTR_2_CPG");
            this.Set(x => x.CompanyGroups, colmap =>
            {
                colmap.Inverse(false);
                colmap.Cache(m => m.Usage(CacheUsage.ReadWrite));
            }, map => map.ManyToMany());

            this.TableName(x => x.AccountGroups, "CPW_FLTR_2_ACG");
            this.Set(x => x.AccountGroups, colmap =>
            {
                colmap.Inverse(false);
                colmap.Cache(m => m.Usage(CacheUsage.ReadWrite));
            }, map => map.ManyToMany());

            this.TableName(x => x.BankGroups, "CPW_FLTR_2_BKG");
            this.Set(x => x.BankGroups, colmap =>
            {
                colmap.Inverse(false);
                colmap.Cache(m => m.Usage(CacheUsage.ReadWrite));
            }, map => map.ManyToMany());
            
            MappingConvention.ModuleRegisterToAuditEntity(typeof(CashGridFilter), false);

        }
    }

    public class CashGridFilterValidator : BaseSettingParametersValidator<CashGridFilter>
    {
        public CashGridFilterValidator()
        {
            this.ValidateInstance.By((CashGridFilter filter, IConstraintValidatorContext validationContext) =>
            {
                var isValid = true;

                // The dates are held as filter parameter values and converted here. If the
                // converted result is not a DateTime, the as cast yields null and the range check
                // is skipped.
                DateTime? fromDate = new FilterParameterConverter(typeof(DateTime?)).ConvertValue(filter.FromDate, null) as DateTime?;
                DateTime? toDate = new FilterParameterConverter(typeof(DateTime?)).ConvertValue(filter.ToDate, null) as DateTime?;

                if (fromDate.HasValue && toDate.HasValue)
                {
                    // The comparison is strict: from 1 Mar and to 1 Mar passes, while from 2 Mar
                    // and to 1 Mar fails.
                    if (fromDate > toDate)
                    {
                        isValid = false;
                        // The error is attached to the ToDate property, and its message is built
                        // from resource strings using invariant culture.
                        validationContext
                            .AddInvalid<CashGridFilter, string>(String.Format(CultureInfo.InvariantCulture, MiroLin.BL.SR.Shouldbe,
                                SR.ToDate, SR.FromDate, MiroLin.BL.SR.GreaterThanOrEqual), f => f.ToDate);
                    }
                }

                return isValid;
            }).WithTags(_tagsForQfValidation);
        }
    }

    /// <summary>
    /// This class declares no members, so all comparison behaviour comes from the base class.
    /// </summary>
    public class CashGridFilterTreeComparer : BaseEntityFilterParametersTreeComparer<CashGridFilter>
    {
    }
}
