/*
 * Sets up the description variant of the reconciliation-result proposal view with applicability Id
 * 43. It is built on the same generic proposition index model over bank-flow results, links, bank
 * transactions and cash flows. It differs from the Id 42 view only in its resource title, and it
 * also adds the account master code column before the base fills the rest.
 */
using MiroLin.BL;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    using System;
    using BRADEREX.Cash.BL.Data;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models.ReconciliationResult;

    [ViewApplicability(Id = "43")]
    public class ViewRcnBnkFlow2BnkForProposalsWithDesc : BaseRcnResultPropositionIndexModel<
        RcnBnkFlowResult,
        RcnBnkFlow2Bnk,
        RcnBnkFlow2Flow,
        BankTransaction,
        CashFlow
    >
    {
        /// <summary>
        /// The literal 43 passed to the base matches the ViewApplicability Id above, so keep the
        /// two in step.
        /// </summary>
        public ViewRcnBnkFlow2BnkForProposalsWithDesc(string entityPathSuffix)
            : base(entityPathSuffix, 43)
        {
        }

        protected override string Code
        {
            get
            {
                return BRADEREX.Cash.Web.SR.RecResultWithDescr;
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
