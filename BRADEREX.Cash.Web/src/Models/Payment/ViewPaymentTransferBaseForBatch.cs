/*
 * Defines a predefined detail view of a payment transfer inside a banking batch, identified by the
 * batch detail-view code. FillView receives the view parameters and a calc-fields config, then
 * adds two entity columns and two calculated columns. It casts the config to the type that
 * CalcFieldsConfigType returns, so the two must stay in agreement.
 */
namespace BRADEREX.Cash.Web.Models.Payment
{
    using System;
    using BRADEREX.Cash.BL.Data.Payment;
    using MiroLin.Tech.BL.EntityProjectionSettings;

    /// <summary>
    /// Вид платежного поручения для банковского пакета
    /// </summary>
    /// <typeparam name="TPaymentTransfer">тип платежного поручения</typeparam>
    public class ViewPaymentTransferBaseForBatch<TPaymentTransfer, TParticipants, TProperties> : BasePredefinedView<TPaymentTransfer, EntityViewParameters> where TParticipants : PaymentTransferBaseParticipants, new() where TProperties : PaymentTransferBaseProperties, new()
        where TPaymentTransfer : PaymentTransferBase<TParticipants, TProperties>, BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages.IEntityLifecycle
    {
        #region Constructors

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="entityPathSuffix">Формирует URL вида base-url/payment/[entityPathSuffix], например для вида модели
        /// типа данных "TypedList" два основных запроса будут:
        /// base-url/payment/[entityPathSuffix]/Get  и base-url/payment/[entityPathSuffix]/Search </param>
        public ViewPaymentTransferBaseForBatch(string entityPathSuffix) : base(entityPathSuffix) { }

        #endregion

        /// <summary>
        /// Код вида
        /// </summary>
        protected override string Code => SR.DetailViewForBankingBatch;
        /// <summary>
        /// FillView casts its config argument to this same type, so changing one without the other
        /// makes that cast throw InvalidCastException.
        /// </summary>
        protected override Type CalcFieldsConfigType => typeof(PaymentCalcFieldsConfig<TPaymentTransfer>);

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            // Fails before any column is added.
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<TPaymentTransfer, long>(p => p.GeneralInfo.TrnNumber);

            // A config of another type throws InvalidCastException here, while a null config
            // passes through as null.
            var cfc = (PaymentCalcFieldsConfig<TPaymentTransfer>)calcFieldsConfig;

            parametersView.AddCalcColumn(cfc, c => c.BankingStatusLoc);

            // LifecycleStatus is available because TPaymentTransfer is constrained to
            // IEntityLifecycle.
            parametersView.AddColumn<TPaymentTransfer, long>(p => (object) p.LifecycleStatus);
            // Status notes come from the same cast config as the banking status.
            parametersView.AddCalcColumn(cfc, c => c.StatusNotes);
        }
    }
}
