using System;
using System.Collections.Generic;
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
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Envers.Configuration.Fluent;
using MiroLin.Tech.BL.ExportImport;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.Tech.BL.Security;

#if!PartnersDevEnvironment
namespace BRADEREX.GeneralSetup.BL.BankArea
{
    [ClassId("AF050951-8AA1-4E25-80D0-7DD68F3D9DEB")]
	[EntityCategory(typeof(BankAreaCategoryStp), EntityUsage.AllPossible)]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("BillingStatement", typeof(SR))]
    public class BillingStatement : EntityVersioned<Int64>, IModificationTimeStamps
        {
        public const string TABLE_NAME = "BLNGST";

        private ISet<BillingStatementCurrencyExchange> _statementCurrencyExchange;
        private ISet<BillingStatementCompensation> _statementCompensation;
        private ISet<BillingStatementService> _statementService;
        
        public virtual ISet<BillingStatementCurrencyExchange> StatementCurrencyExchange
        {
            get
            {
                return _statementCurrencyExchange ??
                       (_statementCurrencyExchange = new System.Collections.Generic.HashSet<BillingStatementCurrencyExchange>());
            }
            set
            {
                _statementCurrencyExchange = value;
            }
        }
        
        public virtual ISet<BillingStatementCompensation> StatementCompensation
        {
            get
            {
                return _statementCompensation ??
                       (_statementCompensation = new System.Collections.Generic.HashSet<BillingStatementCompensation>());
            }
            set
            {
                _statementCompensation = value;
            }
        }
        
        public virtual ISet<BillingStatementService> StatementService
        {
            get
            {
                return _statementService ??
                       (_statementService = new System.Collections.Generic.HashSet<BillingStatementService>());
            }
            set
            {
                _statementService = value;
            }
        }
        
        public virtual BillingStatementGroup ParentStatementGroup { get; set; }
        
        public virtual string StatementIdentification { get; set; }
        public virtual DateTime? StatementStartDate { get; set; }
        public virtual DateTime? StatementEndDate { get; set; }
        public virtual DateTime? StatementCreationDateTime { get; set; }
        public virtual BillingStatementStatus? StatementStatus { get; set; }
        public virtual BillingStatementAccountLevel? StatementAccountLevel { get; set; }
        
        public virtual string StatementCashAccountId { get; set; }
        
        public virtual string StatementCashAccountName { get; set; }
        
        public virtual string StatementCashAccountCurrency { get; set; }
        
        public virtual string StatementAccountServicerIdent { get; set; }
        public virtual BillingStatementCompensationMethod? StatementCompensationMethod { get; set; }
        
        public virtual string StatementDebitAccountId { get; set; }
        
        public virtual string StatementAccntBalanceCurrCode { get; set; }
        
        public virtual string StatementSettlementCurrCode { get; set; }
        public virtual BillingTaxCalculationMethod? StatementTaxCalculationMethod { get; set; }
        
        public virtual string StatementTaxRegion { get; set; }
        
        public virtual string StatementTaxNonResidenceCntr { get; set; }
        
        public virtual string StatementAccntServicerCntctNm { get; set; }
        
        public virtual DateTime CreationDateTime { get; set; }
        public virtual DateTime ModificationDateTime { get; set; }

        public BillingStatement()
        {

        }
    }

    [ClassId("5C4B3A16-918F-40DF-BDC2-7DD68F3D9DEE")]
    public class BillingStatementRights : CrudRights<BillingStatement>
    {
        public override string NodeName
        {
            get { return SR.BillingStatement; }
        }
    }

    [ClassId("61219914-AD40-4691-996E-AF0BBE19E51B")]
    public class BillingStatementRightDef : RepositoryFunctionalRightDef<BillingStatement, long, IRepositoryExtended<BillingStatement, long>, BillingStatementRights>
    {
    }

    public class BillingStatementNhibMap : ClassMapping<BillingStatement>
    {
        public BillingStatementNhibMap()
        {
            MappingConvention.TableName(this, BillingStatement.TABLE_NAME);
            Set(x => x.StatementCurrencyExchange , colmap => 
                                 {
                                     colmap.Inverse(false);
                                     colmap.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
                                 },
                        map => map.OneToMany());
            Set(x => x.StatementCompensation , colmap => 
                                 {
                                     colmap.Inverse(false);
                                     colmap.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
                                 },
                        map => map.OneToMany());
            Set(x => x.StatementService , colmap => 
                                 {
                                     colmap.Inverse(false);
                                     colmap.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
                                 },
                        map => map.OneToMany());
            MappingConvention.ModuleRegisterToAuditEntity<BillingStatement>().SetTableInfo(x => x.StatementCompensation, ti => ti.TableName = "GS_BLNGST_2_BLNGST_COMP_A")
.SetTableInfo(x => x.StatementCurrencyExchange, ti => ti.TableName = "GS_BLNGST_2_BLNGST_CURREXCH_A"); 
        }
    }

    /// <summary>
    /// Профиль для тиражирования изменений свойств между объектами nhibernate и DataTransferObject.
    /// </summary>
    public class BillingStatementProfile : AutoMapper.Profile
    {
        public BillingStatementProfile()
            : base()
        {
            CreateMap<DTSBillingStatement, BillingStatement>()
            .ForMember(m => m.Id, o => o.Ignore())
            .ForMember(m => m.Ver, o => o.Ignore())
            .ForMember(m => m.ParentStatementGroup, o => o.Ignore())
            .ForMember(m => m.StatementAccountServicerIdent, o => o.MapFrom(s => s.StatementAccountServicerIdentification))
            .ForMember(m => m.StatementAccntBalanceCurrCode, o => o.MapFrom(s => s.StatementAccountBalanceCurrencyCode))
            .ForMember(m => m.StatementSettlementCurrCode, o => o.MapFrom(s => s.StatementSettlementCurrencyCode))
            .ForMember(m => m.StatementTaxNonResidenceCntr, o => o.MapFrom(s => s.StatementTaxNonResidenceCountry))
            .ForMember(m => m.StatementAccntServicerCntctNm, o => o.MapFrom(s => s.StatementAccountServicerContactName))
            .ForMember(m => m.CreationDateTime, o => o.Ignore())
            .ForMember(m => m.ModificationDateTime, o => o.Ignore());
        }
    }
}
#endif
