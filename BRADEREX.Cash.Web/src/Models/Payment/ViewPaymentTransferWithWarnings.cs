/*
 * Registers the detail view of payment transfers with warnings under applicability Id "1".
 * FillView adds the entity and calculated columns in the same order as the audit index, then adds
 * a count of warnings and the CashFlows detail collection.
 */
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Web.ViewModels;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Models.Payment
{
    [ViewApplicability(Id = "1")]
    public class ViewPaymentTransferWithWarnings : BasePredefinedView<PaymentTransfer, EntityViewParameters>
    {
        public ViewPaymentTransferWithWarnings(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        /// <summary>
        /// The view's code comes from the SR.DetailViewWithWarnings resource string.
        /// </summary>
        protected override string Code => SR.DetailViewWithWarnings;
        /// <summary>
        /// The config passed to FillView is cast to this type, so the two must stay in step.
        /// </summary>
        protected override System.Type CalcFieldsConfigType => typeof(PaymentCalcFieldsConfig<PaymentTransfer>);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new System.ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn((PaymentTransfer entity) => entity.GeneralInfo.TrnNumber);

            parametersView.AddColumn((PaymentTransfer entity) => entity.Properties.TrnDate);
            parametersView.AddColumn((PaymentTransfer entity) => entity.Participants.AccToDb.Master.Code);
            parametersView.AddColumn((PaymentTransfer entity) => entity.Participants.AccToCr.Master.Code);
            parametersView.AddColumn((PaymentTransfer entity) => entity.GeneralInfo.Description);
            parametersView.AddColumn((PaymentTransfer entity) => entity.Properties.TrnAmount);
            parametersView.AddColumn((PaymentTransfer entity) => entity.Properties.TrnCcy.Id);
            // An InvalidCastException is thrown here if the supplied config is not a
            // PaymentCalcFieldsConfig<PaymentTransfer>.
            var calcFieldsConfigCast = (PaymentCalcFieldsConfig<PaymentTransfer>) calcFieldsConfig;
            parametersView.AddCalcColumn(calcFieldsConfigCast, c => c.BankingStatusLoc);
            parametersView.AddColumn((PaymentTransfer entity) => entity.LifecycleStatus);
            parametersView.AddCalcColumn(calcFieldsConfigCast, c => c.StatusNotes);

            // Warning Ids are aggregated with Count, so the column shows how many warnings each
            // transfer has rather than the Ids themselves.
            parametersView.AddColumn((EntityWarning e) => e.Id, aggregateFunction: AggregateFunction.Count);

            // CashFlows is added as a detail collection of the transfer, keyed by long.
            parametersView.AddDetail<PaymentTransfer, long>(entity => entity.CashFlows, 0);
        }
    }
}
