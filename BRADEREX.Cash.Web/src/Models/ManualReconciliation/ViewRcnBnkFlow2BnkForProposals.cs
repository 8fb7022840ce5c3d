/*
 * Sets up the reconciliation-result proposal view with applicability Id 42. It uses the generic
 * proposition index model over bank-flow results, their bank and flow links, bank transactions and
 * cash flows. It gives a resource title and a calc-fields config type, and adds one column before
 * handing the rest to the base FillView.
 */
using MiroLin.BL;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    using System;
    using BRADEREX.Cash.BL.Data;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models.ReconciliationResult;

    [ViewApplicability(Id = "42")]
    public class ViewRcnBnkFlow2BnkForProposals : BaseRcnResultPropositionIndexModel<
        RcnBnkFlowResult,
        RcnBnkFlow2Bnk,
        RcnBnkFlow2Flow,
        BankTransaction,
        CashFlow
    >
    {
        /// <summary>
        /// The literal 42 passed to the base matches the ViewApplicability Id above, so keep the
        /// two in step.
        /// </summary>
        public ViewRcnBnkFlow2BnkForProposals(string entityPathSuffix)
            : base(entityPathSuffix, 42)
        {
        }

        protected override string Code
        {
            get
            {
                return BRADEREX.Cash.Web.SR.RecResult;
            }
        }

        protected override Type CalcFieldsConfigType
        {
            get
            {
                return typeof(RcnBnkFlow2BnkFileConfig);
            }
        }

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // This column is added before the base call, so it is registered ahead of any columns
            // the base adds.
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Account.Master.Code);

            base.FillView(parametersView, calcFieldsConfig);
        }
    }
}
