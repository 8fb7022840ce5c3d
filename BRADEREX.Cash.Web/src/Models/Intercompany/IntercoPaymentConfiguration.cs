/*
 * Entity configuration for the intercompany payment view model that also reports which properties
 * feed cash-flow generation: the payment type, the from and to accounts, and the transaction
 * amount, currency and date.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    public class IntercoPaymentConfiguration : EntityConfiguration<IntercoPaymentVM>, ICashFlowsGeneratorConfiguration<IntercoPaymentVM>
    {
        /// <summary>
        /// Built once per type; readonly guards only the field, so writing into the returned array
        /// changes it for every caller.
        /// </summary>
        private static readonly Expression<Func<IntercoPaymentVM, object>>[] _propsUsedInGeneration = new Expression<Func<IntercoPaymentVM, object>>[]{
            t => t.GeneralInfo.Type,

            t => t.Participants.AcFrom,
            t => t.Participants.AcTo,

            t => t.Properties.TrnAmount,
            t => t.Properties.TrnCcy,
            t => t.Properties.TrnDate,
        };

        /// <summary>
        /// Virtual, so a derived configuration can report a different property set.
        /// </summary>
        public virtual Expression<Func<IntercoPaymentVM, object>>[] GetPropsUsedInGeneration()
        {
            return _propsUsedInGeneration;
        }
    }
}
