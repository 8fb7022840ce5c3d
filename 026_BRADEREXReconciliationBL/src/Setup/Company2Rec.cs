using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.DR;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.BusinessLogic.BackgroundReportCalculation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Workflow;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Security;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL.Logger;
using MiroLin.Tools;
using MiroLin.Tools.Helpers;
using MiroLin.Tech.BL.ExportImport;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.BL.Registers;
using BRADEREX.GeneralSetup.BL.Setup;
using BRADEREX.Reconciliation.BL.GeneralSetup;
using BRADEREX.Reconciliation.BL.Helpers;
using MiroLin.BL.Model;
using MiroLin.BL.Variables;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.StatementEngine;
using MiroLin.BL.Attributes;
using MiroLin.BL.Query;
using MiroLin.BL.Query.Exp;
using MiroLin.BL.UserContext;
using NHibernate.Linq;
using MiroLin.MessageBus;
using MiroLin.BL.RightsManager;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.BalanceEngine.Filters;
using BRADEREX.Reconciliation.BL.Schedules;
using MiroLin.BL.BusinessLogic.PlannedHandlers;
using MiroLin.OData.Model;
using MiroLin.OData.Model.Data;
using MiroLin.Tech.BL.ProcessingCycle;
using MiroLin.OData.Utils;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.BL.EntityWorkflow;
using BRADEREX.GeneralSetup.BL.BankStatementImporter;
using MiroLin.BL.BusinessValidation;
using MiroLin.BL.Report;
using MiroLin.BL.UserRoutines;
using MiroLin.BL.UserRoutines.UserRotines;
using MiroLin.BL.UserRoutines.UserRotines.In;
using MiroLin.Tools.OData;
using MiroLin.OData;
using NHibernate.Envers.Configuration.Attributes;

namespace BRADEREX.Reconciliation.BL.Setup
{
    using Type = System.Type;

    /// <summary>
    /// Extends Company with reconciliation settings. Having a row here is what enables a company's
    /// accounts for reconciliation.
    /// </summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName(nameof(Company2Rec), typeof(SR))]
    [ClassId("191AEAA2-0E19-4030-AE1D-C52AA5EEC58F")]
    [LookupEntity(false)]
    [MiroLin.BL.EntityUsage.EntityCategory(typeof(SetupModuleSpecificCategoryRec), EntityUsage.SetupEntity, false, 10)]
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
            // RecDirection may be omitted on import. The repository then fills it in when change
            // is not allowed.
            NotRequired(c => c.RecDirection);
        }
    }

    public class Company2RecRepository : RepositorySecured<Company2Rec, int>
    {
        protected override Company2Rec SaveOrUpdateImpl(Company2Rec entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // When redefining is disabled, any incoming direction is overwritten by the stored
            // one. A new entity gets the global default from RecDirectionSetting.
            var recDirectionChangeAllowed = IocContainer.Get<RecDirectionCanBeRedefinedSetting>().Value;
            if (!recDirectionChangeAllowed)
            {
                // Get reads the stored row by id. The result is null for an entity that has not
                // been saved yet.
                var existingEntity = Get(entity.Id);
                entity.RecDirection = existingEntity?.RecDirection ?? IocContainer.Get<RecDirectionSetting>().Value;
            }

            return base.SaveOrUpdateImpl(entity);
        }
    }
}
