/*
 * Sets the save rules, configuration and editability of FlowCategory. A category needs a non-empty
 * Description and a non-empty Code that is unique among categories, and it carries the
 * ExcludeFromBatchUpdate attribute. Its editability comes unchanged from the
 * predefined-description base class.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.BL.Security;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.Excel;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.Cash.BL.Setup
{
    public class FlowCategoryValidator : MiroLin.BL.BaseWithPredefinedValidator<FlowCategory>
    {
        public FlowCategoryValidator()
        {
            // The unique index covers Code alone, so two categories may share a Description.
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Code).NotNullableAndNotEmpty();
            Define(x => x.Description).NotNullableAndNotEmpty();
        }
    }

    public class FlowCategoryConfiguration : MiroLin.BL.EntityConfiguration.EntityConfiguration<FlowCategory>
    {
        protected override void Initialize()
        {
            AddCustomAttribute(new MiroLin.BL.EntityConfiguration.Attributes.ExcludeFromBatchUpdateAttribute());
        }
    }

    public class FlowCategoryEditability : MiroLin.BL.BaseWithPredefinedDescrEditability<FlowCategory>
    {
    }
}
