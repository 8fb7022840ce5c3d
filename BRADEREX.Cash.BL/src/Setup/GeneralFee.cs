/*
 * Defines GeneralFee, a fee setup in one currency. It has fixed, unit, minimum and maximum cost
 * parts, a calculation type, a set of fee steps and a FlowSubcategory, plus its rights node,
 * NHibernate mapping and entity configuration. The four cost amounts share the SCALE constant. It
 * sets both their stored decimal scale in the mapping and their displayed decimals in the
 * configurator, so a change to SCALE moves both together.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("Fee", typeof(SR))]
    //Attributes
    [ClassId("90D07D43-5D2B-438C-A055-3A7BE81CCB87")]
    [LookupEntity(false)]
    [MiroLin.BL.EntityUsage.EntityCategory(typeof(BankConditionCategory), EntityUsage.ImportExport, false, 50)]
    public class GeneralFee : EntityVersioned<int>
    {
        /// <summary>
        /// Sets six decimal places for the four cost amounts, so a UnitCost of 0.125 is held as
        /// 0.125000. Both the mapping and the configurator read this constant.
        /// </summary>
        public const int SCALE = 6;

        public virtual string Code { get; set; }
        /// <summary>
        /// Описание
        /// </summary>
        public virtual string Description { get; set; }
        /// <summary>
        /// Валюта
        /// </summary>
        public virtual Currency Currency { get; set; }
        /// <summary>
        /// Фиксированная часть комиссии за пользование ссудой
        /// </summary>
        public virtual decimal? FixedCost { get; set; }
        /// <summary>
        /// Часть комиссии, рассчитываемая как % от кредита
        /// </summary>
        public virtual decimal? UnitCost { get; set; }
        /// <summary>
        /// Минимальная комиссия за пользование ссудой
        /// </summary>
        public virtual decimal? MinimumCost { get; set; }
        /// <summary>
        /// Максимальная комиссия за пользование ссудой
        /// </summary>
        public virtual decimal? MaximumCost { get; set; }
        /// <summary>
        /// Метод расчета комиссии
        /// </summary>
        public virtual FeeCalculationType CalculationType { get; set; }
        /// <summary>
        /// Перечень ступеней рассчета комиссии
        /// </summary>
        public virtual ISet<FeeStepGF> FeeSteps { get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<FeeStepGF, int, GeneralFee>(ref _feeSteps, ref _wrappedFeeSteps, this); } set { EventedCollectionExtensions.SetContainer<FeeStepGF, GeneralFee>(ref _feeSteps, ref _wrappedFeeSteps, value, this); } }
        /// <summary>
        /// Подкатегорий потока денежных средств
        /// </summary>
        public virtual FlowSubcategory FlowSubcategory { get; set; }


        /// <summary>
        /// These are the backing set for FeeSteps and its evented wrapper. The getter builds the
        /// master-detail relation on them through EventedCollectionExtensions with this fee as
        /// master, and the setter replaces the contents through SetContainer, so other code goes
        /// through FeeSteps rather than these fields.
        /// </summary>
        private ISet<FeeStepGF> _feeSteps;
        private EventedSetWrapper<FeeStepGF> _wrappedFeeSteps;
    }

    //Класс прав на объект
    [ClassId("640839C0-E097-45DE-BBCD-8777195A512C")]
    public class GeneralFeeRights : CrudRights<GeneralFee>
    {
        /// <summary>
        /// The rights node caption uses the same SR.Fee resource as the entity's display name.
        /// </summary>
        public override string NodeName
        {
            get { return SR.Fee; }
        }
    }

    public class GeneralFeeRightDef : RepositoryFunctionalRightDef<GeneralFee, int, IRepositoryExtended<GeneralFee, int>, GeneralFeeRights>
    {
    }

    // NH: Маппинг таблицы
    public class GeneralFeeNhibMap : ClassMapping<GeneralFee>
    {
        public GeneralFeeNhibMap()
        {
            MappingConvention.TableName(this, "GEN_FEE");

            Cache(c =>
            {
                c.Usage(CacheUsage.ReadWrite);
            });

            // The scale applies to the mapped columns, so each of the four nullable cost amounts
            // is stored with SCALE decimals.
            Property(entity => entity.FixedCost, map => map.Scale(GeneralFee.SCALE));
            Property(entity => entity.UnitCost, map => map.Scale(GeneralFee.SCALE));
            Property(entity => entity.MinimumCost, map => map.Scale(GeneralFee.SCALE));
            Property(entity => entity.MaximumCost, map => map.Scale(GeneralFee.SCALE));

            Cache(c =>
            {
                c.Usage(CacheUsage.ReadWrite);
            });
        }
    }

    //правила описания свойств
    public class GeneralFeeConfigurator : EntityConfiguration<GeneralFee>
    {
        protected override void Initialize()
        {
            // Base setup runs first, and then the four cost properties get SCALE display decimals,
            // matching the column scale set in GeneralFeeNhibMap.
            base.Initialize();

            Define(e => e.FixedCost).SetDecimals(GeneralFee.SCALE);
            Define(e => e.UnitCost).SetDecimals(GeneralFee.SCALE);
            Define(e => e.MinimumCost).SetDecimals(GeneralFee.SCALE);
            Define(e => e.MaximumCost).SetDecimals(GeneralFee.SCALE);
        }
    }
}
