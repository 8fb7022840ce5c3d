/*
 * Closes the generic payment-transfer index model over concrete transfer, view-model, participant,
 * property, counterparty and bank-identifier types, adding only display attributes and a
 * constructor.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup.Accounts;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModels;
using MiroLin.Web;


namespace BRADEREX.Cash.Web.Models.Payment {
    /// <summary>
    /// Display text resolves from BRADEREX.Cash.BL.SR; the entity name is looked up under the key
    /// "PaymentTransfer".
    /// </summary>
    [DisplayResource(typeof(BRADEREX.Cash.BL.SR))]
    [DisplayEntityName(nameof(PaymentTransfer), typeof(BRADEREX.Cash.BL.SR))]
    public class PaymentTransferIndexModel : PaymentTransferBaseIndexModel<PaymentTransfer, PaymentTransferVM, PaymentTransferParticipants, PaymentTransferProperties, CounterPartyAccount, AccountCounterParty2Cash, BankAccountIdentifierCP> {
        /// <summary>
        /// Passes both arguments to the base model unchanged.
        /// </summary>
        public PaymentTransferIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) {}
    }
}
