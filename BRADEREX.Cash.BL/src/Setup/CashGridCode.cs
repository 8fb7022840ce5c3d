/*
 * Stores short grid codes keyed by a string id with a required description, maps them to a
 * read-write cached table, and ties CRUD rights to the generic extended repository; the rights
 * class supplies the node label and the validator adds the description rule.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using System.Linq;
using System.Web.Http;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using NHibernate.Dialect.Function;
using NHibernate.Envers;
using NHibernate.Mapping;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Functional rights category; its node label is read from the localized resources.
    /// </summary>
    [ClassId("169B71BF-96DD-4E93-9052-4258A226402F")]
    public class RightsCategorySetupCPWEntities : BaseFunctionalCategory
    {
        public override string NodeName => SR.RightsCategory_SetupCPWTypes;
    }

    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("CashGridCode", typeof(SR))]
    [ClassId("1641F36E-CEE0-48A1-A7E6-AA18215AC384")]
    [EntityCategory(typeof(Modularity.OtherSetupCategory), EntityUsage.AllPossible, false, 40)]
    public class CashGridCode : EntityVersioned<string>
    {
        public virtual string Description { get; set; }
    }

    [ClassId("12395ECF-5DA2-4BA9-BB68-EDA38FECC956")]
    public class CashGridCodeRights : CrudRights<CashGridCode>
    {
        public override string NodeName => SR.CashGridCode;
    }

    /// <summary>
    /// Uses the generic extended repository interface rather than a dedicated repository class.
    /// </summary>
    public class CashGridCodeRightDef : RepositoryFunctionalRightDef<CashGridCode, string, IRepositoryExtended<CashGridCode, string>, CashGridCodeRights>
    {
    }

    public class CashGridCodeNHibMap : ClassMapping<CashGridCode>
    {
        public CashGridCodeNHibMap()
        {
            this.TableName("CPW_CODE");

            // Read-write second-level caching, so changes go through NHibernate to keep the cache
            // consistent.
            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    public class CashGridCodeValidator : EntityWithNaturalIdValidator<CashGridCode>
    {
        /// <summary>
        /// The description is required; key checks come from the natural-id base validator.
        /// </summary>
        public CashGridCodeValidator()
        {
            // Both null and empty descriptions fail this rule.
            Define(x => x.Description).NotNullableAndNotEmpty();
        }
    }
}
