/*
 * Models a bank statement line held against a cash account. It carries its type code, flow code,
 * amounts in counter-value and transaction currencies, value and transaction dates, and flags that
 * include it in value-date or transaction-date balances. Setting BTC also sets the debit flag from
 * the type's direction. Results holds the reconciliation links, and the Results getter keeps each
 * link's Ent pointing back at this transaction as links are added or removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Validator;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Direction;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using AccountStatementEntity = BRADEREX.Cash.BL.Setup.Account2Cash;
using BnkBalanceBaseRepository = MiroLin.Tech.BL.BalanceEngine.IAccountBalanceBaseRepository<BRADEREX.Cash.BL.Data.AccountBalanceCf, BRADEREX.Cash.BL.Setup.Account2Cash, BRADEREX.Cash.BL.Data.CashFlow, long, BRADEREX.Cash.BL.Data.CashFlowStatus, BRADEREX.Cash.BL.Data.BalTypeCashCf>;
using EnversConstants = NHibernate.Envers.Tools.EnversConstants;
using EnversConfiguration = NHibernate.Envers.Configuration;
using EnversFluentApi = NHibernate.Envers.Configuration.Metadata;



namespace BRADEREX.Cash.BL.Data
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("BankTransaction", typeof(SR))]
    [ClassId("BC6010F2-8B07-40CA-A574-91F335C68E0D")]
    [LookupEntity(false)]
    [EntityCategory(typeof(MainDataCategoryCash), EntityUsage.AllPossible, false, 20)]
    public class BankTransaction : EntityWithWarnAndXEye<long>, IModificationTimeStampsAndUser,
        IAccountStatement<Setup.Account2Cash, AccountBaseCompany, long>,
        IRcnStatement<BankTransaction, long, RcnBnkFlowResult, RcnBnkFlow2Bnk, BankTransactionOrigin>,
        IAmountWithDirectionStatement, IDirectionConverter<CashDirectionConverter>, IDateSorting
    {
        /// <summary>
        /// Backing field for BTC, so the setter can update IsDebit whenever a type is assigned.
        /// </summary>
        private BRADEREX.GeneralSetup.BL.BnkStatementType _bTC;
        /// <summary>
        /// The raw result set and its evented wrapper are both passed by reference to the
        /// collection helpers, which manage them as one pair.
        /// </summary>
        private ISet<RcnBnkFlow2Bnk> _results;
        private EventedSetWrapper<RcnBnkFlow2Bnk> _wrapedResults;

        public virtual Setup.Account2Cash Account { get; set; }

        public virtual BRADEREX.GeneralSetup.BL.BnkStatementType BTC
        {
            get
            {
                return _bTC;
            }
            // IsDebit becomes true for a Debit type and false for a Credit type. For null, or any
            // other direction, it keeps its previous value.
            set
            {
                _bTC = value;
                if (value != null && value.Direction == TrxDirection.Debit)
                {
                    IsDebit = true;
                }
                if (value != null && value.Direction == TrxDirection.Credit)
                {
                    IsDebit = false;
                }
            }
        }

        public virtual string BTCLocal { get; set; }

        /// <summary>
        /// Also settable directly, and overwritten by the next BTC assignment with a Debit or
        /// Credit direction.
        /// </summary>
        public virtual bool IsDebit { get; set; }

        public virtual FlowCode FlowCode { get; set; }

        public virtual BRADEREX.GeneralSetup.BL.Currency CntrvCurrency { get; set; }

        /// <summary>
        /// The attribute ties this amount to the CntrvCurrency property, while TrnAmount below is
        /// tied to TrnCurrency.
        /// </summary>
        [AmountForCurrency("CntrvCurrency")]
        public virtual decimal Amount { get; set; }

        public virtual BRADEREX.GeneralSetup.BL.Currency TrnCurrency { get; set; }

        /// <summary>
        /// Non-generic interface access to the currency. A value that is not a Currency makes the
        /// cast throw InvalidCastException.
        /// </summary>
        object IRcnStatement.TrnCurrency
        {
            get
            {
                return TrnCurrency;
            }
            set
            {
                TrnCurrency = (Currency)value;
            }
        }

        [AmountForCurrency("TrnCurrency")]
        public virtual decimal TrnAmount { get; set; }

        public virtual bool? SubjectToFees { get; set; }

        public virtual bool Processed { get; set; }

        public virtual string Description { get; set; }

        [Display(Name = "Reference", ResourceType = typeof(SR))]
        public virtual string ChequeNB { get; set; }

        /// <summary>
        /// The getter sets x.Ent to this transaction when a link is added and clears it to null
        /// when a link is removed. This keeps both sides consistent for the inverse mapping.
        /// </summary>
        public virtual ISet<RcnBnkFlow2Bnk> Results
        {
            get
            {
                return EventedCollectionExtensions.ConfigureRelation<RcnBnkFlow2Bnk, BankTransaction>(ref _results, ref _wrapedResults, (x, _) => x.Ent = this, (x, _) => x.Ent = null);
            }
            // Replacing the set goes through SetContainer, so the new container is wrapped with
            // the same pair of fields as the getter uses.
            protected set
            {
                EventedCollectionExtensions.SetContainer(ref _results, ref _wrapedResults, value, this);
            }
        }

        public virtual DateTime CreationDateTime { get; set; }

        public virtual DateTime ModificationDateTime { get; set; }

        public virtual User ModifiedBy { get; set; }

        public virtual BnkFileStatementEntryDetails BnkFileEntryDetails { get; set; }

        [Display(Name = "RecState", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual ReconciledEntityState RecState { get; set; }

        /// <summary>
        /// Every new instance starts with this origin. The import helper replaces it with the
        /// Imported origin before an entity is imported.
        /// </summary>
        public virtual BankTransactionOrigin Origin { get; set; } = new BankTransactionOrigin(3);

        [Display(Name = "OriginFlags", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual OriginFlags OriginFlags { get; set; } = OriginFlags.NotEdited;

        /// <summary>
        /// Both dates default to the current UTC time when the object is constructed, not when it
        /// is saved.
        /// </summary>
        public virtual DateTime ValueDate { get; set; } = DateTimeHelper.UtcNow;

        public virtual DateTime TrnDate { get; set; } = DateTimeHelper.UtcNow;

        /// <summary>
        /// Both balance flags default to true, so a new transaction counts in value-date and
        /// transaction-date balances unless cleared.
        /// </summary>
        [Display(Name = "UseInBalanceVal", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual bool UseInBalanceVal { get; set; } = true;

        [Display(Name = "UseInBalanceTrn", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual bool UseInBalanceTrn { get; set; } = true;
    }
}
