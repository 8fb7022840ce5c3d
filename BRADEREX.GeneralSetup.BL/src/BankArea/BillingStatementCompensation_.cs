using System;
using FastEnums.Generated;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Envers;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using NHibernate.Validator.Constraints;
using System.ComponentModel.DataAnnotations;
using MiroLin.Tech.BL;
using NHibernate;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Envers.Configuration.Fluent;
using MiroLin.Tech.BL.ExportImport;
using BRADEREX.GeneralSetup.BL.Modularity;

#if!PartnersDevEnvironment
namespace BRADEREX.GeneralSetup.BL.BankArea
{
	[ClassId("A003573C-6B1B-4FF1-B900-FA361CD2C7CD")]
	[EntityCategory(typeof(UndefinedCategory), EntityUsage.UndefinedUsage, Weight = 100)]
    [DisplayResource(typeof(SR))]
    public class BillingStatementCompensation : EntityVersioned<Int64>, IModificationTimeStamps
        {      
        public const string TABLE_NAME = "BLNGST_COMP";
        
        public virtual string TypeCode { get; set; }
        public virtual decimal? ValueAmount { get; set; }
        
        public virtual string ValueCurrency { get; set; }
        public virtual bool? ValueSign { get; set; }
        public virtual BillingCurrencyType? CurrencyType { get; set; }
        public virtual DateTime CreationDateTime { get; set; }
        public virtual DateTime ModificationDateTime { get; set; }

        public BillingStatementCompensation()
        {

        }    
    }

    ///<summary>
    /// Маппинг класса BillingStatementCompensation.
    ///</summary> 
    public class BillingStatementCompensationNhibMap : ClassMapping<BillingStatementCompensation>
    {         
        public BillingStatementCompensationNhibMap()
        {
            MappingConvention.TableName(this, BillingStatementCompensation.TABLE_NAME);             
        }
    }    
}
#endif
