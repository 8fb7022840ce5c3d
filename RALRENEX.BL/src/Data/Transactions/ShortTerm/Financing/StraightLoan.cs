/*
 * Defines the straight loan transaction and the classes the framework needs to store, secure,
 * validate, compare, import, export and process it. Most classes only bind the shared short-term
 * transaction bases to StraightLoan and its schedule, tax, fee and penalty types. The
 * loan-specific parts are the attached file set and its place in tree comparison, the SL table
 * name, the financing flag, the cash-flow origin and the RiskDays exclusion. StraightLoanRights
 * feeds StraightLoanRightDef, and the repository and BL receive Lazy dependencies that they pass
 * straight to their bases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Validation;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule.ShortTerm;
using Newtonsoft.Json;

namespace RALRENEX.BL.Data.Transactions.ShortTerm.Financing
{
#pragma warning disable SA1649,CA1724,SA1201
    /// <summary>
    /// The generic arguments fix the schedule, tax, fee and penalty types. IEntityWithAttachments
    /// names StraightLoanFileStore as the attachment type that Files exposes.
    /// </summary>
    [ClassIdAttribute("B6798D4D-DD47-4655-8BF9-0A48A250DA2E")]
    [DisplayResourceAttribute( typeof( SR ) )]
    [DisplayEntityNameAttribute( "StraightLoan", typeof( SR ) )]
    [LookupEntityAttribute( false ) ]
    [EntityCategoryAttribute( typeof( MainDataCategoryDI ), EntityUsage.AllPossible ) ]
    public class StraightLoan : 
        ShortTermTransaction<StraightLoan, StraightLoanSchedule, StraightLoanTax, StraightLoanFee, StraightLoanPenalty>
        ,IEntityWithAttachments<StraightLoanFileStore>

#pragma warning restore SA1649,CA1724,SA1201
    {
        /// <summary>
        /// These are the backing set and the evented wrapper for Files. Both are passed by ref to
        /// the EventedCollectionExtensions helpers, which can therefore assign them.
        /// </summary>
        private ISet<StraightLoanFileStore> _files;
        private EventedSetWrapper<StraightLoanFileStore> _wrappedFiles;

        /// <summary>
        /// Gets or sets the Files
        /// </summary>
        [JsonIgnore]
        public virtual ISet<StraightLoanFileStore> Files 
        { 
            get
            {
                // Every read goes through ConfigureRelationForMasterDetail with this loan as
                // master, and returns what that helper gives back rather than _files itself.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<StraightLoanFileStore, long, StraightLoan>( ref this._files, ref this._wrappedFiles, this );
            }

            set
            {
                // Assigning Files hands the new set to SetContainer with this loan as container,
                // instead of storing value in _files directly.
                EventedCollectionExtensions.SetContainer<StraightLoanFileStore, StraightLoan>( ref this._files, ref this._wrappedFiles, value, this );
            } 
        }
    }

    /// <summary>
    /// Straight loans use the short-term JSON import and export processing without changes.
    /// </summary>
    public class StraightLoanJSONImportExportProcessor : ShortTermJSONImportExportProcessor<StraightLoan, StraightLoanSchedule, StraightLoanTax, StraightLoanFee, StraightLoanPenalty>
    {
    }
    #region Rights

[ClassIdAttribute("B6791D4D-DD47-4655-8BF9-0A48A250DA0E")]
public class StraightLoanRights : CrudRights<StraightLoan>
{
    /// <summary>
    /// Gets the name of the node.
    /// </summary>
    public override string NodeName
    {
        // The rights tree node is labelled with the localized StraightLoan resource string.
        get { return SR.StraightLoan; }
    }
}

#pragma warning restore SA1402 // File may only contain a single class
    #endregion Rights

    #region Functional Right Definition
#pragma warning disable SA1402 // File may only contain a single class
/// <summary>
/// Binds StraightLoanRights to the StraightLoan repository with long ids.
/// </summary>
public class StraightLoanRightDef : RepositoryFunctionalRightDef<StraightLoan, long, IRepositoryExtended<StraightLoan, long>, StraightLoanRights>
{
}
#pragma warning restore SA1402 // File may only contain a single class
#endregion Functional Right Definition

#pragma warning disable SA1649,CA1724,SA1201,CA1033

#region NHibernate Map
 public class StraightLoanNHibMap : ShortTermTransactionNHibMap<StraightLoan, StraightLoanSchedule, StraightLoanTax, StraightLoanFee, StraightLoanPenalty>
    {
        /// <summary>
        /// TABLE_NAME goes to the base map. The fee, tax and penalty maps pass the same "SL" as a
        /// literal, so renaming it means changing those maps as well.
        /// </summary>
        public const string TABLE_NAME = "SL";
        public const string TABLE_PREFIX = "SL" + "_";

        public StraightLoanNHibMap()
            : base( TABLE_NAME )
        {
        }
    }
#endregion

#region Entity Level Validator & Entity Tree Comparer

/// <summary>
/// The validation rules come unchanged from ShortTermTransactionValidator.
/// </summary>
public class StraightLoanValidator : ShortTermTransactionValidator<StraightLoan, StraightLoanSchedule, StraightLoanTax, StraightLoanFee, StraightLoanPenalty>
{
}

public class StraightLoanTreeComparer : ShortTermTransactionTreeComparer<StraightLoan, StraightLoanSchedule, StraightLoanTax, StraightLoanFee, StraightLoanPenalty>
{
        /// <summary>
        /// Runs the base setup first. Then a group holding only Files is registered through
        /// AddAfterOtherGroup, once the base groups exist.
        /// </summary>
        protected override void Init()
	{
             base.Init();

            EntityTreeSortGroup<StraightLoan> g = new EntityTreeSortGroup<StraightLoan>();
            g.AddProperty(e => e.Files);
            this.AddAfterOtherGroup(g);
        }
}

#endregion Entity Level Validator & Entity Tree Comparer

#region Repository, BL

public class StraightLoanRepository : ShortTermTransactionRepository<StraightLoan, StraightLoanSchedule, StraightLoanTax, StraightLoanFee, StraightLoanPenalty>
{

    /// <summary>
    /// Both dependencies are Lazy and forwarded unchanged, so this constructor creates neither the
    /// interest rate repository nor the transaction BL.
    /// </summary>
    public StraightLoanRepository(Lazy< IInterestRateRepository> interestRateRepo, Lazy<IDITransactionBaseBL<StraightLoan, StraightLoanSchedule>> dITrnBL) :
        base(interestRateRepo, dITrnBL)
    {
    }
}

public class StraightLoanBL : ShortTermTrnBL< StraightLoan, StraightLoanSchedule, StraightLoanTax, StraightLoanFee, StraightLoanPenalty >
{
    /// <summary>
    /// The cash flow, account-to-cash and enumerator dependencies arrive as Lazy values and go
    /// straight to ShortTermTrnBL.
    /// </summary>
    public StraightLoanBL( Lazy<IRepository<CashFlow, long>> cashFlowRepo, Lazy<IRepository<Account2Cash, long>> acc2CashRepo, Lazy<IEntityEnumeratorBL> trnEnumBL )
        : base( cashFlowRepo, acc2CashRepo, trnEnumBL )
    {
    }
    /// <inheritdoc />
    public override bool IsFinancing()
    {
        // Straight loans always report themselves as financing.
        return true;
    }

        protected override IOriginInstance GetCashFlowOrigin()
        {
            // The origin returned for every straight loan is StatementOriginDI.StraightLoan.
            return StatementOriginDI.StraightLoan;
        }
    }
    #endregion
    #region Editability
    /// <summary>
    /// The editability rules come entirely from BaseTransactionDI_Editability.
    /// </summary>
    public class StraightLoan_Editability : BaseTransactionDI_Editability<StraightLoan>
    {
    }

    #endregion Editability

    #region Import Export

    /// <summary>
    /// Class for Import and Export Fields
    /// </summary>
    public class StraightLoanExportImportFields : BaseTermTransactionExportImportFields<StraightLoan, ShortTermTransactionSetup>
    {
        public StraightLoanExportImportFields()
        {
            // RiskDays under Setup is excluded with only the Imp value of ImpExpPropExcuded. The
            // rest of the field list comes from BaseTermTransactionExportImportFields.
            this.Exclude( e => e.Setup.RiskDays, ImpExpPropExcuded.Imp ); 
        }
    }

#endregion Import Export

#region  User Defined Fields

/// <summary>
/// A Map for the User Defined Fields (UDF)  
/// </summary>
[ClassIdAttribute("90C3331D-3D42-4CE5-ADF0-A8E27F65AC0A")]
public class StraightLoanUDF : EntityUDF<StraightLoan, long>
{
}

/// <summary>
/// Maps the user defined fields of StraightLoan, keyed by its long id, with the generic UDF
/// mapping.
/// </summary>
public class StraightLoanUDFNhibMap : EntityUDFNhibMap<StraightLoanUDF, StraightLoan, long>
{
}

public class StraightLoanUDFValidator : EntityUDFValidator<StraightLoanUDF, StraightLoan, long>
{
}

#endregion

    #region Fields Config

    /// <summary>
    /// The field configuration is inherited; the constructor adds nothing.
    /// </summary>
    public class StraightLoanFieldsConfig : ShortTermTrnFieldsConfig<StraightLoan, StraightLoanSchedule, StraightLoanTax, StraightLoanFee, StraightLoanPenalty>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StraightLoanFieldsConfig()
        {
        }
    }
    #endregion
}
