/*
 * Represents one cash movement on a cash account, with its amount in the account's currency and in
 * the transaction currency, a debit/credit flag, value and transaction dates, status and origin.
 * Related fee flows and reconciliation results are held in wrapped sets that keep each item's
 * back-reference (ParentFlow, Ent) pointing at the owning flow. The intercompany account,
 * counterpart account, counterpart company and debit/credit codes are worked out from those fee
 * flows the first time they are read, unless they were set explicitly. Whether the balance flags
 * may be edited depends on the account's initial-balance dates, read from the balance repository.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Envers;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Direction;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    ///     Any cash flow in system.
    /// </summary>
    [ClassId("01E43279-9BBA-432D-83E6-5DD2EC56C1B0"), DisplayEntityName("CashFlowEntry", typeof(SR)),
    DisplayResource(typeof(SR), typeof(GeneralSetup.BL.SR)),
    LookupEntity(false),
    EntityCategory(typeof(MainDataCategoryCash), EntityUsage.AllPossible, false, 10)]    
    public class CashFlow: EntityWithWarnAndXEye<long>, IModificationTimeStampsAndUser, IAccountStatement<Account2Cash, AccountBaseCompany, long>,
        IRcnStatement<CashFlow, long, RcnBnkFlowResult, RcnBnkFlow2Flow, CashFlowOrigin>, IAmountWithDirectionStatement, IDirectionConverter<CashDirectionConverter>, IDateSorting, IInterco
    {
        public virtual DateTime CreationDateTime { get; set; }

        public virtual DateTime ModificationDateTime { get; set; }

        public virtual User ModifiedBy { get; set; }

        public virtual Account2Cash Account { get; set; }

        public virtual BudgetCode BudgetCode { get; set; }

        private FlowCode _flowCode;

        public virtual FlowCode FlowCode
        {
            get { return _flowCode; }
            // Assigning a flow code also sets IsDebit from its subcategory's direction, so
            // assigning FlowCode after IsDebit overwrites the flag; a null code, subcategory or
            // direction, or any direction other than Debit or Credit, leaves IsDebit as it was.
            set
            {
                _flowCode = value;
                // While a file import is running the stored value is kept but IsDebit is left
                // alone, so the direction read from the file survives the import processor
                // re-assigning FlowCode.
                if (FileImportContextHelper.IsImportContextActive) { return; }
                if (value?.FlowSubcategory?.Direction == TrxDirection.Debit) { IsDebit = true; }
                if (value?.FlowSubcategory?.Direction == TrxDirection.Credit) { IsDebit = false; }
            }
        }

        public virtual bool IsDebit { get; set; }

        [AmountForCurrency("Currency")]
        public virtual decimal Amount { get; set; }

        /// <summary>
        /// Not stored: follows the account's master, and is null when there is no account or
        /// master.
        /// </summary>
        public virtual Currency Currency => Account?.Master?.Currency;
        public virtual Currency TrnCurrency { get; set; }
        /// <summary>
        /// Non-generic interface view of TrnCurrency; the cast throws InvalidCastException for any
        /// non-null object that is not a Currency.
        /// </summary>
        object IRcnStatement.TrnCurrency { get { return TrnCurrency; } set { TrnCurrency = (Currency)value; } }


        [AmountForCurrency("TrnCurrency")]
        public virtual decimal TrnAmount { get; set; }

        public virtual QuotationPlace QuotationPlace { get; set; }

        public virtual DateTime? RateDate { get; set; }

        public virtual string Description { get; set; }

        public virtual string Reference { get; set; }

        public virtual bool Interco { get; set; }

        [Display(Name = "CashFlowExternalRef", ResourceType = typeof(SR)), PropertyHint("CashFlow_ExternalRef_Hint", typeof(SR))]
        public virtual string ExternalRef { get; set; }

        private ISet<RcnBnkFlow2Flow> _results;
        private EventedSetWrapper<RcnBnkFlow2Flow> _wrapedResults;
        public virtual ISet<RcnBnkFlow2Flow> Results
        {
            get
            {
                // The two callbacks set each item's Ent to this flow or clear it, so a result's
                // back-reference follows its membership in the set.
                return EventedCollectionExtensions.ConfigureRelation<RcnBnkFlow2Flow, CashFlow>(ref _results, ref _wrapedResults,
                    (x, _) => x.Ent = this,
                    (x, _) => x.Ent = null);
            }
            protected set => EventedCollectionExtensions.SetContainer(ref _results, ref _wrapedResults, value, this);
        }

        private ISet<CashFlow> _fees;
        private EventedSetWrapper<CashFlow> _wrappedFees;
        [Display(Name = "RelatedFlows", ResourceType = typeof(SR))]
        public virtual ISet<CashFlow> Fees
        {
            get
            {
                // Same wiring as Results, but through ParentFlow, so a fee flow always points to
                // the flow whose Fees set holds it.
                return EventedCollectionExtensions.ConfigureRelation<CashFlow, CashFlow>(ref _fees, ref _wrappedFees,
                    (x, _) => x.ParentFlow = this,
                    (x, _) => x.ParentFlow = null);
            }
            set => EventedCollectionExtensions.SetContainer(ref _fees, ref _wrappedFees, value, this);
        }

        public virtual CashFlow ParentFlow { get; set; }

        [SkipXEYeValidation, SkipDirtyStateCheck]
        [Display(Name = "CashFlow_Generator", ResourceType = typeof(SR))]
        public virtual CashFlowsGenerator Generator { get; set; }

        [Display(Name = "RecState", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual ReconciledEntityState RecState { get; set; }

        public static CashFlowStatus DefaultStatus => CashFlowStatus.Confirmed;

        /// <summary>
        /// New flows start as manually created until an importer or generator replaces the origin.
        /// </summary>
        private CashFlowOrigin _cashFlowOrigin = new CashFlowOrigin(StatementOriginCash.ManualCreated);

        public virtual CashFlowOrigin Origin
        {
            get => _cashFlowOrigin;
            set => _cashFlowOrigin = value;
        }

        private OriginFlags _originFlags = OriginFlags.NotEdited;

        [Display(Name = "OriginFlags", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual OriginFlags OriginFlags
        {
            get => _originFlags;
            set => _originFlags = value;
        }

        private CashFlowStatus _status = DefaultStatus;

        public virtual CashFlowStatus Status
        {
            get => _status;
            set => _status = value;
        }

        /// <summary>
        /// ValueDate and TrnDate each default to the current UTC time when the instance is built;
        /// an unset date is therefore "now", not DateTime.MinValue.
        /// </summary>
        private DateTime _valueDate = DateTimeHelper.UtcNow;

        public virtual DateTime ValueDate
        {
            get => _valueDate;
            set => _valueDate = value;
        }

        private DateTime _trnDate = DateTimeHelper.UtcNow;

        public virtual DateTime TrnDate
        {
            get => _trnDate;
            set => _trnDate = value;
        }

        /// <summary>
        /// Starts at 1 for every new flow.
        /// </summary>
        private int _number = 1;

        [PropertyHint("CashFlow_Number_Hint", typeof(SR))]
        public virtual int Number
        {
            get => _number;
            set => _number = value;
        }

        private bool _useInBalanceVal = true;

        [Display(Name = "UseInBalanceVal", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual bool UseInBalanceVal
        {
            get => _useInBalanceVal;
            set => _useInBalanceVal = value;
        }

        private bool _useInBalanceTrn = true;

        [Display(Name = "UseInBalanceTrn", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual bool UseInBalanceTrn
        {
            get => _useInBalanceTrn;
            set => _useInBalanceTrn = value;
        }

        /// <summary>
        /// Caches for the lazily derived intercompany values; a null field means "derive on next
        /// read", so a derivation that yields null is repeated on every read.
        /// </summary>
        private Account2Cash _iAcc;
        private Account2Cash _iCntpAcc;
        private Company _iCntpCmp;
        private FlowCode _iDbCode;
        private FlowCode _iCrCode;

        [Display(Name = "IntercoAccount", ResourceType = typeof(SR))]
        public virtual Account2Cash IAcc
        {
            // The first non-null result is cached and no longer follows later changes to Fees;
            // assigning the property replaces the cache.
            get => _iAcc ?? (_iAcc = GetIntercoAcc(this));
            set => _iAcc = value;
        }

        [Display(Name = "IntercoCntrpAccount", ResourceType = typeof(SR))]
        public virtual Account2Cash ICntpAcc
        {
            get => _iCntpAcc ?? (_iCntpAcc = GetIntercoCntrpAcc(this));
            set => _iCntpAcc = value;
        }

        [Display(Name = "IntercoCntrpCmp", ResourceType = typeof(SR))]
        public virtual Company ICntpCmp
        {
            get => _iCntpCmp ?? (_iCntpCmp = GetIntercoCntrpCmp(this));
            set => _iCntpCmp = value;
        }

        [Display(Name = "DebitFlowCode", ResourceType = typeof(SR))]
        public virtual FlowCode IDbCode
        {
            get => _iDbCode ?? (_iDbCode = GetIntercoDebitFlowCode(this));
            set => _iDbCode = value;
        }

        [Display(Name = "CreditFlowCode", ResourceType = typeof(SR))]
        public virtual FlowCode ICrCode
        {
            get => _iCrCode ?? (_iCrCode = GetIntercoCreditFlowCode(this));
            set => _iCrCode = value;
        }

        [PropertyHint("CashFlow_Route_Hint", typeof(SR))]
        public virtual string Route { get; set; }

        public virtual string VirtualRoute { get; set; }

        [Display(Name = "IntercoUseChart", ResourceType = typeof(SR))]
        public virtual bool UseIntercoChart { get; set; }

        /// <summary>
        /// The balance flags belong to the balance engine once the flow lies on or before its account's initial
        /// balance (in either date dimension): the initial balance has set them.
        /// </summary>
        public virtual bool IsBalanceFlagsReadOnly()
        {
            // With no account there is no initial balance to compare with, so the flags stay
            // editable.
            if (Account == null) return false;
            var balanceRepo = IocContainer.Get<IAccountCfBalanceRepository>();
            var ibTrnDate = balanceRepo.GetInitialBalanceDate(Account.Id);
            var ibValueDate = balanceRepo.GetInitialBalanceDate(Account.Id, true);
            // Either date dimension is enough: a flow whose TrnDate is after the transaction
            // initial-balance date but whose ValueDate equals the value initial-balance date still
            // gets true.
            return TrnDate <= ibTrnDate || ValueDate <= ibValueDate;
        }

        private static Account2Cash GetIntercoAcc(CashFlow src)
        {
            // Null when the flow has no account; a null id then matches no fee owner.
            var mainCompanyId = src.Account?.Master.AccOwner.Id;
            // Flows that use the intercompany chart or came from a generator get no account from
            // their fees.
            if (src.UseIntercoChart || (src.Generator != null))
            {
                return null;
            }

            // Picks the first fee booked by the flow's own company on an intercompany account;
            // with no such fee the result is null.
            return src.Fees.FirstOrDefault(x => x.Account.Master.AccOwner.Id == mainCompanyId && x.Account.IsIntercoAccount())?.Account;
        }

        private static Account2Cash GetIntercoCntrpAcc(CashFlow src)
        {
            var mainCompanyId = src.Account?.Master.AccOwner.Id;
            if (src.UseIntercoChart || (src.Generator != null))
            {
                return null;
            }

            // Mirror of GetIntercoAcc: the first intercompany fee account owned by any other
            // company.
            return src.Fees.FirstOrDefault(x => x.Account.Master.AccOwner.Id != mainCompanyId && x.Account.IsIntercoAccount())?.Account;
        }

        private static Company GetIntercoCntrpCmp(CashFlow src)
        {
            var mainCompanyId = src.Account?.Master.AccOwner.Id;
            if (src.UseIntercoChart || (src.Generator != null))
            {
                if (String.IsNullOrEmpty(src.Route)) {return null;}
                // Route is read as integer company ids split on commas or semicolons; for example
                // "3;7,9" gives [3, 7, 9], and an entry that is not an integer makes the
                // conversion throw.
                var cmpIds = src.Route
                    .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromInvariantString(s.Trim()))
                    .ToArray();

                // Only the route's first and last ids count: with [3, 7, 9], a fee owned by
                // company 3 or 9 (and not by the flow's own company) qualifies, one owned by 7
                // does not.
                return src.Fees
                    .FirstOrDefault(x => x.Account.Master.AccOwner.Id != mainCompanyId && (x.Account.Master.AccOwner.Id == cmpIds[0]||
                                                                                           x.Account.Master.AccOwner.Id == cmpIds[cmpIds.Length-1]))?.
                    Account.GetIntercoAccount()?.AccOwner;
            }
            // Without chart or generator, any fee of another company is used, whether or not its
            // account is intercompany; the company returned is the owner of that account's linked
            // intercompany account.
            return src.Fees.FirstOrDefault(x => x.Account.Master.AccOwner.Id != mainCompanyId)?.Account.GetIntercoAccount()?.AccOwner;
        }

        private static FlowCode GetIntercoDebitFlowCode(CashFlow src)
        {
            // Returns the first intercompany fee's own code among fees with IsDebit set; fees are
            // not filtered by company.
            return src.Fees.FirstOrDefault(x => x.Account.IsIntercoAccount() && x.IsDebit)?.FlowCode;
        }
        private static FlowCode GetIntercoCreditFlowCode(CashFlow src)
        {
            // Same search for credit fees, i.e. IsDebit false.
            return src.Fees.FirstOrDefault(x => x.Account.IsIntercoAccount() && !x.IsDebit)?.FlowCode;
        }
    }
    /// <summary>
    /// Rights for Cash flow.
    /// </summary>
    [ClassId("5E663F28-CE6A-4245-9FC4-59DCBEC8A21F")]
    public class CashFlowRights : MiroLin.Tech.BL.Security.Rights.CrudRights<CashFlow>
    {
        /// <inheritdoc />
        public override string NodeName => SR.CashFlowEntry;
    }
}
