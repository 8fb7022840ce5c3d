/*
 * Defines a predefined detail view of payment transfers for banking batches, marked by the
 * applicability attribute and named by a resource string. CalcFieldsConfigType names the
 * calculated-field config type that FillView expects to receive. FillView casts that config back
 * to this type and adds four columns, in the same order as the index model's predefined settings.
 */
namespace BRADEREX.Cash.Web.Models.Payment
{
    using System;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Data.Payment;
    using Web.Models;

    [ViewApplicability(Id = "1")]
    public class ViewPaymentTransferBaseForBankingBatch : BasePredefinedView<PaymentTransferBase, EntityViewParameters>
    {
        public ViewPaymentTransferBaseForBankingBatch(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return Web.SR.DetailViewForBankingBatch; }
        }

        protected override Type CalcFieldsConfigType
        {
            // FillView casts its calcFieldsConfig argument to this exact type, so the two must be
            // changed together.
            get { return typeof(PaymentCalcFieldsConfig<PaymentTransferBase>); }
        }

        /// <summary>
        /// Заполняет конфигурацию отображения в представлении.
        /// </summary>
        /// <param name="parametersView">параметоры для отображения столюцов в представлении.</param>
        /// <param name="calcFieldsConfig">Параметры рассчеиываемых полей</param>
        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<PaymentTransferBase, long>(t => t.GeneralInfo.TrnNumber);
            // This throws InvalidCastException if the supplied config is not the type returned by
            // CalcFieldsConfigType.
            var calcFieldsConfigTyped = (PaymentCalcFieldsConfig<PaymentTransferBase>)calcFieldsConfig; 
            parametersView.AddCalcColumn(calcFieldsConfigTyped, c => c.BankingStatusLoc);

            parametersView.AddColumn<PaymentTransferBase, long>(t => t.LifecycleStatus);
            parametersView.AddCalcColumn(calcFieldsConfigTyped, c => c.StatusNotes);
        }
    }
}
