/*
 * Defines the validation rules, configuration and company line of an intercompany chart. Field
 * rules require a unique non-empty Code, a default currency, more than one company and at least
 * one link. A business-logic check then queries the chart repository and inspects the chart's own
 * links. It records every failure it finds in the validation context instead of stopping at the
 * first, and passes only if all three checks do.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoChartValidator : ValidationDefEx<IntercoChart>
    {
        public IntercoChartValidator()
        {
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Code).NotNullableAndNotEmpty();
            Define(x => x.DefaultCcy).NotNullable();

            // A chart with zero or one company fails, since Count() must be at least 2.
            Define<IntercoChartCmp>(x => x.Companies).Satisfy(x => x.Count() > 1).WithMessage(SR.ValidationErrMoreThan1Company);
            Define<IntercoChartLink>(x => x.Links)
                .NotEmpty().WithMessage(MiroLin.BL.SR.ErrorFieldsNotNullNotEmpty.Replace("[PropertyName]", BRADEREX.GeneralSetup.BL.SR.Links).Replace("[EntityName]", BRADEREX.GeneralSetup.BL.SR.IntercoChart));

            ValidateInstance.ByForBusinessLogicOnly((chart, validationContext) =>
            {
                // The flag only ever moves from true to false, so every check still runs after an
                // earlier one fails.
                var result = true;
                var repo = IocContainer.Get<IIntercoChartRepository>();
                var cmpIds = chart.Companies.Select(x => x.Cmp.Id).ToList();
                // Any other chart, found by a different Id, that contains one of these companies
                // fails the check, because charts must not share a company.
                if (repo.Queryable.Any(x => x.Id != chart.Id && x.Companies.Any(c => cmpIds.Contains(c.Cmp.Id))))
                {
                    result = false;
                    validationContext.AddInvalid<IntercoChart, object>(SR.ValidationErrCompaniesAlreadyUsed, x => x.Companies);
                }

                // Each company must appear as From or To of at least one link, matched by company
                // Id; a company with no link fails.
                if (chart.Companies.Any(x => !chart.Links.Any(l => l.From.Id == x.Cmp.Id || l.To.Id == x.Cmp.Id)))
                {
                    result = false;
                    validationContext.AddInvalid<IntercoChart, object>(SR.ValidationErrCompanyNotLinked, x => x.Companies);
                }

                // Each link also matches itself, so a count above one means another link joins the
                // same two companies in either direction; with A→B and B→A, the count for A→B is
                // 2.
                if (chart.Links.Any(x => chart.Links.Count(l => (l.From.Id == x.From.Id && l.To.Id == x.To.Id) || (l.From.Id == x.To.Id && l.To.Id == x.From.Id)) > 1))
                {
                    result = false;
                    validationContext.AddInvalid<IntercoChart, object>(SR.ValidationErrDuplicatedLinks, x => x.Links);
                }

                return result;
            });
        }
    }

    public class IntercoChartConfiguration : EntityConfiguration<IntercoChart>
    {
        protected override void Initialize()
        {
            AddCustomAttribute(new ExcludeFromBatchUpdateAttribute());
        }
    }

    [MiroLin.BL.Localization.DisplayResource(typeof(SR))]
    [MiroLin.Tools.ClassId("54022268-123A-4361-9C90-D55980A34C1A")]
    public class IntercoChartCmp : CmpPsevdoOwned<long, IntercoChart>
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Company", ResourceType = typeof(SR))]
        public virtual Company Cmp { get; set; }
        public virtual string Description { get; set; }
        public virtual int Group { get; set; }
        public virtual string GroupDescription { get; set; }

    }

    public class IntercoChartCmpValidator : ValidationDefEx<IntercoChartCmp>
    {
        public IntercoChartCmpValidator()
        {
            Define(x => x.Cmp).NotNullable();
        }
    }

    public class IntercoChartCmpNHibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<IntercoChartCmp>
    {
        public IntercoChartCmpNHibMap()
        {
            Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }
}
