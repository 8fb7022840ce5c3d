/*
 * Base entity for financial lines: a cash-flow generator with a code, description, an amount in a
 * currency, a validity window, and scoping flags paired with sets of transaction types, companies,
 * counterparty branches and accounts. Every collection and nested value is created lazily on first
 * read, so callers never get null back from a getter, while a setter simply replaces the backing
 * field. Details and Fees are routed through EventedCollectionExtensions, which hold a raw set and
 * an evented wrapper side by side; for Details the callbacks keep each detail's back-reference to
 * its line in step. Whether the line is linked to a transaction is worked out once and then
 * cached.
 */
using System;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.FinLine;
using RALRENEX.BL.Setup.FinLine.Fees;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using System.Collections.Generic;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security;
using BRADEREX.Cash.BL.Data;
using RALRENEX.BL.Data;
using MiroLin.Tech.BL.RecEngine;

namespace RALRENEX.BL.Setup
{
    [DisplayResource(typeof(SR))]
    [ClassId("42378FB5-B87E-45A6-9F65-D2F630C59797")]
    [LookupEntity(false)]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.AllPossible, false, 100)]
    public class BaseFinancialLine : CashFlowsGenerator, IEntityWithCode {

        /// <summary>
        /// Virtual with a protected setter so a subclass can fix its own default, as
        /// AuthorizationLine does with Investment.
        /// </summary>
        public virtual DITransactionCategory Category { get; protected set; }
        public virtual string Code { get; set;}
        public virtual string Description { get; set;}

        /// <summary>
        /// The attribute names the Currency property below as the currency that Amount is expressed
        /// in.
        /// </summary>
        [AmountForCurrency("Currency")]
        public virtual decimal Amount { get; set;}
     
        public virtual Currency Currency { get; set; }

        /// <summary>
        /// Both defaults read the UTC clock separately at construction; AddMonths clamps to the
        /// last valid day, so a line created on the 31st of a month followed by a 30-day month ends
        /// on the 30th.
        /// </summary>
        public virtual DateTime ValidityFrom { get; set; } = DateTimeHelper.UtcNow;
        public virtual DateTime ValidityTo { get; set; } = DateTimeHelper.UtcNow.AddMonths(1);

        public virtual bool GlobalLimit { get; set; }

        public virtual bool AllTrnTypes { get; set; }

        private ISet<DITransactionType> _trnTypes;
        public virtual ISet<DITransactionType> TrnTypes {
            // Assigning null does not stick: the next read creates a fresh empty set. The same
            // pattern holds for Companies, CounterpartyBranches, Accounts, MaturityDates and
            // Rates.
            get => _trnTypes ?? (_trnTypes = new HashSet<DITransactionType>());
            set => _trnTypes = value;
        }

        public virtual bool AllCompanies { get; set; }
        private ISet<Company2DI> _companies;
        public virtual ISet<Company2DI> Companies {
            get => _companies ?? (_companies = new HashSet<Company2DI>());
            set => _companies = value;
        }

        public virtual Bank2DI CounterpartyBank { get; set; }

        public virtual bool AllCounterparties { get; set; }
        private ISet<BankBranch2DI> _counterpartyBranches;
        public virtual ISet<BankBranch2DI> CounterpartyBranches {
            get => _counterpartyBranches ?? (_counterpartyBranches = new HashSet<BankBranch2DI>());
            set => _counterpartyBranches = value;
        }

        public virtual bool AllAccounts { get; set; }
        private ISet<Account2DI> _accounts;
        public virtual ISet<Account2DI> Accounts {
            get => _accounts ?? (_accounts = new HashSet<Account2DI>());
            set => _accounts = value;
        }

        private TrnInterestMaturityDates _maturityDates;
        public virtual TrnInterestMaturityDates MaturityDates {
            // Like the sets, the maturity dates and rates objects are built with their
            // parameterless constructors on first read.
            get => _maturityDates ?? (_maturityDates = new TrnInterestMaturityDates());
            set => _maturityDates = value;
        }

        private TrnRates _rates;
        public virtual TrnRates Rates {
            get => _rates ?? (_rates = new TrnRates());
            set => _rates = value;
        }

        private ISet<FinancialLineDetail> _details;
        private EventedSetWrapper<FinancialLineDetail> _wrapedDetails;
        public virtual ISet<FinancialLineDetail> Details {
            get
            {
                // Passes both backing fields by ref so the helper can create or reuse the wrapper;
                // the first callback sets a detail's FinancialLine to this line and the second
                // resets it to null.
                return EventedCollectionExtensions.ConfigureRelation<FinancialLineDetail, BaseFinancialLine>(ref _details, ref _wrapedDetails,
                    (x, _) =>
                    {
                        x.FinancialLine = this;
                    },
                    (x, _) =>
                    {
                        x.FinancialLine = null;
                    });
            }
            set
            {
               // The setter goes through the same helper and the same two fields, so a replaced
               // set is wrapped again on the next get instead of being exposed raw.
               EventedCollectionExtensions.SetContainer(ref _details, ref _wrapedDetails, value, this);
            }
        }

        private ISet<FinLineFee> _fees;
        private EventedSetWrapper<FinLineFee> _wrapedFees;
        public virtual ISet<FinLineFee> Fees {
            // Fees use the master-detail variant keyed by long and pass no callbacks, so any
            // back-reference handling is left to that helper.
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<FinLineFee, long, BaseFinancialLine>(ref _fees, ref _wrapedFees, this);
            set => EventedCollectionExtensions.SetContainer(ref _fees, ref _wrapedFees, value, this);
        }

        private bool? _isLinkedToTrn;
        public virtual bool IsLinkedToTrn
        {
            // The first read calls FinLineExtentions.IsLinkedToTrn and stores the result; later
            // reads return the cached value even if links change. Assigning a value replaces the
            // cache, so the lookup is skipped entirely.
            get => (_isLinkedToTrn ?? (_isLinkedToTrn = FinLineExtentions.IsLinkedToTrn(this))).Value;
            set => _isLinkedToTrn = value;
        }
    }
}
