/*
 * Defines the FlowSubcategory entity, which sits under one FlowCategory and carries a transaction
 * direction handled through CashDirectionConverter. Alongside it are its rights node, NHibernate
 * mapping with read-write caching, save validation, configuration and editability. FlowCode and
 * GeneralFee both reference it, and the flow-code JSON import looks it up by Code.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL.Serialization;

namespace BRADEREX.Cash.BL.Setup
{
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(Cash.BL.SR))]
    [DisplayEntityName("FlowSubcategory", typeof(Cash.BL.SR))]
    //Attributes
    [ClassId("A2670447-29B1-48C7-9BD8-AE4C0FF2702C")]
    [LookupEntity(false)]
    [MiroLin.BL.EntityUsage.EntityCategory(typeof(SetupModuleSpecificCategoryCash), EntityUsage.ImportExport, false, 41)]
    public class FlowSubcategory : EntityVersioned<int>, IListEntity, IHasPredefinedDescription, IEnumDirection, IDirectionConverter<CashDirectionConverter>
    {
        public virtual string Code { get; set; }
        /// <summary>
        /// Краткое описание
        /// </summary>
        public virtual string Description { get; set; }
        /// <summary>
        /// Направление
        /// </summary>
        public virtual TrxDirection Direction { get; set; }
        /// <summary>
        /// Категория потока денежных средств
        /// </summary>
        public virtual FlowCategory FlowCategory { get; set; }

        public virtual bool IsPredefined { get; set; }
    }

    public class FlowSubcategoryFTFields : FullTextFieldsContainer<FlowSubcategory>
    {
    }

    //Класс прав на объект
    [ClassId("BB8CE418-6AF4-4C16-A5D9-356CFE7EE240")]
    public class FlowSubcategoryRights : CrudRights<FlowSubcategory>
    {
        public override string NodeName
        {
            get { return Cash.BL.SR.FlowSubcategory; }
        }
    }

    /// <summary>
    /// Rights bind to the generic IRepositoryExtended for FlowSubcategory, unlike FlowCode, which
    /// binds to its own repository interface.
    /// </summary>
    public class FlowSubcategoryRightDef : RepositoryFunctionalRightDef<FlowSubcategory, int, IRepositoryExtended<FlowSubcategory, int>, FlowSubcategoryRights>
    {
    }

    // NH: Маппинг таблицы
    public class FlowSubcategoryNhibMap : ClassMapping<FlowSubcategory>
    {
        public FlowSubcategoryNhibMap()
        {
            // Rows are stored in the table given to MappingConvention, with a read-write
            // second-level cache.
            MappingConvention.TableName(this, "FLOWSCTS");

            Cache(c =>
            {
                c.Usage(CacheUsage.ReadWrite);
            });
        }
    }

    // валидация предусловий сохранения сущности БД
    public class FlowSubcategoryValidator : MiroLin.BL.BaseWithPredefinedValidator<FlowSubcategory>
    {
        public FlowSubcategoryValidator()
        {
            // Code must be unique and non-empty, Description must be non-empty, and a FlowCategory
            // must be set. Direction has no rule here.
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Code).NotNullableAndNotEmpty();
            Define(x => x.Description).NotNullableAndNotEmpty();
            Define(x => x.FlowCategory).NotNullable();
        }
    }

    // конфигурация сущности
    public class FlowSubcategoryConfiguration : EntityConfiguration<FlowSubcategory>
    {
        protected override void Initialize()
        {
            // Like categories and flow codes, subcategories are excluded from batch update.
            AddCustomAttribute(new ExcludeFromBatchUpdateAttribute());
        }
    }

    /// <summary>
    /// Editability comes unchanged from the predefined-description base, as it does for
    /// FlowCategory and FlowCode.
    /// </summary>
    public class FlowSubcategoryEditability : BaseWithPredefinedDescrEditability<FlowSubcategory>
    {
    }
}
