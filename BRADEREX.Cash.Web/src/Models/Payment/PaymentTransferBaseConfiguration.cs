using System;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL.EntityConfiguration;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// Entity configuration shared by the payment transfer view models: the paths whose change
    /// regenerates the cash flows (as IntercoPaymentConfiguration) and those a batch update leaves alone.
    /// </summary>
    public class PaymentTransferBaseConfiguration<TEntity, TViewModel, TParticipants, TProperties> : EntityConfiguration<TViewModel>, ICashFlowsGeneratorConfiguration<TViewModel>
        where TEntity : PaymentTransferBase<TParticipants, TProperties>
        where TViewModel : TEntity, IViewModel<TEntity>
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        public virtual Expression<Func<TViewModel, object>>[] GetPropsUsedInGeneration()
        {
            return new Expression<Func<TViewModel, object>>[]
            {
                t => t.GeneralInfo.Type,
                t => t.Participants.AccToDb,
                t => t.Properties.TrnAmount,
                t => t.Properties.TrnCcy,
                t => t.Properties.TrnDate,
            };
        }

        /// <summary>
        /// The transfer number is each document's own: a batch update never copies it.
        /// </summary>
        public virtual Expression<Func<TViewModel, object>>[] GetPropsExcludedFromBatchUpdate()
        {
            return new Expression<Func<TViewModel, object>>[] { t => t.GeneralInfo.TrnNumber };
        }
    }
}
