/*
 * Extends Company with reconciliation notes and a reconciliation direction, mapped to table RC2COM
 * with a read-write second-level cache. The validator adds no rules of its own, and export/import
 * treats RecDirection as optional. The repository's save applies
 * RecDirectionCanBeRedefinedSetting: when that setting is off, the incoming direction is replaced
 * before the base save runs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Security;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.Tools;
using MiroLin.Tech.BL.ExportImport;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.Reconciliation.BL.Helpers;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.BL.Attributes;
using NHibernate.Linq;
using MiroLin.Tech.BL.BalanceEngine;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.OData;
using NHibernate.Envers.Configuration.Attributes;

namespace BRADEREX.Reconciliation.BL.Setup
{
    using Type = System.Type;

    /// <summary>
    /// Extension of Company with an int key; this is the row that
    /// Account2RecRepository.IsCompUsedInRec looks for by company id.
    /// </summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName(nameof(Company2Rec), typeof(SR))]
    [ClassId("191AEAA2-0E19-4030-AE1D-C52AA5EEC58F")]
    [LookupEntity(false)]
    [MiroLin.BL.EntityUsage.EntityCategory(typeof(SetupModuleSpecificCategoryRec), EntityUsage.AllPossible, false, 10)]
    public class Company2Rec : MiroLin.BL.EntityExtender<Company, int>
    {
        public virtual string Notes { get; set; }
        public virtual RecDirectionOptions RecDirection { get; set; }
    }

    public class Company2RecRightDef : RepositoryFunctionalRightDef<Company2Rec, int, Company2RecRepository, CompanyRights>
    {
    }

    public class Company2RecNhibMap : MiroLin.BL.EntityExtenderNhibMap<Company2Rec, Company, int>
    {
        public Company2RecNhibMap()
        {
            this.TableName("RC2COM");

            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    public class Company2RecValidator : EntityExtenderValidator<Company2Rec, Company, int>
    {
        public Company2RecValidator() { }
    }

    public class Company2RecExportImportFieldsConfig : ExportImportFieldsConfig<Company2Rec>
    {
        public Company2RecExportImportFieldsConfig()
        {
            NotRequired(c => c.RecDirection);
        }
    }

    public class Company2RecRepository : RepositorySecured<Company2Rec, int>
    {
        protected override Company2Rec SaveOrUpdateImpl(Company2Rec entity)
        {
            // A null entity is rejected before any setting is read or Get is called.
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // The setting is read on every save; when redefining is off, a stored entity keeps its
            // saved direction, and one that Get cannot find takes the RecDirectionSetting default,
            // so with stored direction A and incoming B, A is saved.
            var recDirectionChangeAllowed = IocContainer.Get<RecDirectionCanBeRedefinedSetting>().Value;
            if (!recDirectionChangeAllowed)
            {
                // Get reads the stored row by id before the base save writes the entity.
                var existingEntity = Get(entity.Id);
                entity.RecDirection = existingEntity?.RecDirection ?? IocContainer.Get<RecDirectionSetting>().Value;
            }

            return base.SaveOrUpdateImpl(entity);
        }
    }
}
