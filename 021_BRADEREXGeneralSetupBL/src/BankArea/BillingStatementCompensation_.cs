using System;
using FastEnums.Generated;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Envers;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.BL.Impl.Extensions;
using MiroLin.BL.Impl.Tools;
using MiroLin.BL.Impl.Tools.Validation.Ambient;
using MiroLin.BL.QueryModel;
using MiroLin.BL.QueryModel.Expressions;
using MiroLin.BL.QueryModel.Tools;
using MiroLin.Tech.BL.Security.Rights;
using NHibernate.Validator.Constraints;
using MiroLin.BL.Versioning;
using System.ComponentModel.DataAnnotations;
using MiroLin.Tech.BL;
using NHibernate;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Envers.Configuration.Fluent;
using MiroLin.Tech.BL.Importing;
using MiroLin.Tech.BL.Exporting;
using MiroLin.Tech.BL.ExportImport;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.Tech.BL.Control;
using MiroLin.Tech.BL.Impl.CommonCheckers.BL.CurrencyCheck;
using MiroLin.Tech.BL.Impl.Extenders.FileExp;
using MiroLin.Tech.BL.QueryModel.JoinPart;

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
