/*
 * Holds the form state for a spot currency exchange: it extends the SpotExchange entity with the
 * amounts, directions, currencies and accounts of both legs, mirror and intercompany accounts,
 * rate details and the generated cash flows. Initialize pulls an entity's values onto this
 * instance through the shared mapper, and MapToModel pushes them back onto Owner. Owner must
 * therefore hold the SpotExchange being edited before MapToModel runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Exchange;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.BL;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Helpers;
using AutoMapper;
using SR = BRADEREX.Cash.BL.SR;

namespace BRADEREX.Cash.Web.Models.Exchange
{
    [DisplayResource(typeof(SR), typeof(GeneralSetup.BL.SR))]
    [DisplayEntityName("SpotExchange", typeof(SR))]
    public class SpotExchangeVM : SpotExchange, IViewModel<SpotExchange>,
        ICashFlowsGeneratorVM<SpotExchangeVM>, IEntityWithCurrencyConversionVM
    {
        public bool UseVMValidationOnModelBind { get; set; }
        
        public IEntity Owner
        {
            get;
            set;
        }

        /// <summary>
        /// Cash flows generated for this exchange; because this is a HashSet, an item equal to one
        /// already present is not added a second time.
        /// </summary>
        public HashSet<TrnCashFlowVM<SpotExchangeVM>> TrnCashFlows { get; set; }

        /// <summary>
        /// Returns true once any generated flow has Actual status and false for an empty set;
        /// TrnCashFlows must be assigned first, since Any throws on a null collection.
        /// </summary>
        public bool HasActuals()
        {
            return TrnCashFlows.Any(x => x.Status == CashFlowStatus.Actual);
        }

        public string SideBPartyType { get; set; }

        public decimal TrnAmount { get; set; }

        public decimal CntrvAmount { get; set; }

        public TrxDirection TrnDirection { get; set; }

        public bool CntrvIsDebit { get; set; }

        public TrxDirection CntrvDirection { get; set; }

        public string Category { get; set; }

        public string CntrvCcy { get; set; }

        public string TrnNumber { get; set; }

        [Display(Name = "TrnCode", ResourceType = typeof(BRADEREX.Cash.BL.SR))]
        public CashTransactionType Type { get; set; }

        public string Description { get; set; }

        public Portfolio Portfolio { get; set; }

        public Folder Folder { get; set; }

        public string Reference { get; set; }

        public Company Company { get; set; }

        public PartyBase Counterparty { get; set; }

        public Account2Cash InitialAccount { get; set; }

        public Account2Cash CntrvAccount { get; set; }

        /// <summary>
        /// Default and WithExtenders start as true on a fresh instance, and Initialize or model
        /// binding may overwrite them.
        /// </summary>
        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;

        public Account2Cash MirrorInitialAccount { get; set; }

        public Account2Cash MirrorCntrvAccount { get; set; }

        public DateTime TrnDate { get; set; }

        public DateTime DeliveryDate { get; set; }

        public Currency TrnCcy { get; set; }

        public decimal AppliedRate { get; set; }

        public QuotationPlace QP { get; set; }

        public DateTime? RateDate { get; set; }

        public decimal Margin { get; set; }

        public bool Mirror { get; set; }

        public bool IntercoAccounts { get; set; }

        [Display(Name = "IntercoFlowsFor", ResourceType = typeof(BRADEREX.Cash.BL.SR))]
        public IntercoFlowsType IntercoFlowsType { get; set; }

        public IntercoFlowsCurrenciesType IntercoCcyType { get; set; }

        /// <summary>
        /// Starts as true, so the transaction leg counts as a debit until binding or mapping sets
        /// it otherwise.
        /// </summary>
        public bool TrnIsDebit { get; set; } = true;

        public Account2Cash IntercoInitialAccountCmp { get; set; }

        public Account2Cash IntercoInitialAccountCntrp { get; set; }

        public Account2Cash IntercoCntrvAccountCmp { get; set; }

        public Account2Cash IntercoCntrvAccountCntrp { get; set; }

        public void Initialize(IEntity entity)
        {
            // Map with a destination argument fills this existing instance in place rather than
            // returning a new view model.
            ViewModelHelper.Mapper.Map<SpotExchange, SpotExchangeVM>(entity as SpotExchange, this);
        }

        public void MapToModel()
        {
            // Reverse of Initialize: it copies this view model's values onto the Owner object in
            // place, so edits reach the entity only when this is called.
            ViewModelHelper.Mapper.Map(this, Owner as SpotExchange);
        }
    }
}
