/*
 * Sets up the flow-detail proposal view for RcnBnkFlow2Flow rows with applicability Id 43, the
 * same Id used by ViewRcnBnkFlow2BnkForProposalsWithDesc. FillView turns off paging and adds six
 * columns. One of them is computed through the RcnBnkFlow2FlowFileConfig that CalcFieldsConfigType
 * names.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    using System;
    using BRADEREX.Cash.BL.Data;

    [ViewApplicability(Id = "43")]
    public class ViewRcnBnkFlow2FlowDetailWithDescProposal : BasePredefinedView<RcnBnkFlow2Flow, EntityViewParameters>
    {
        public ViewRcnBnkFlow2FlowDetailWithDescProposal(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return SR.CashProposalWithDescr; }
        }

        protected override Type CalcFieldsConfigType
        {
            get { return typeof (RcnBnkFlow2FlowFileConfig); }
        }


        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
           if (parametersView == null)
                throw new ArgumentNullException("parametersView");

           // The calculated-column call below needs the config typed as RcnBnkFlow2FlowFileConfig,
           // the type named by CalcFieldsConfigType.
           var config = calcFieldsConfig as RcnBnkFlow2FlowFileConfig;
           // Paging is switched off so the detail list is not split into pages.
           parametersView.PagingDisabled = true;

           // No base FillView call is made here, and the columns are added in the order listed
           // below.
           parametersView.AddColumn<RcnBnkFlow2Flow, long>(e => e.Ent.FlowCode.Code);
           parametersView.AddColumn<RcnBnkFlow2Flow, long>(e => e.Ent.TrnDate);
           parametersView.AddColumn<RcnBnkFlow2Flow, long>(e => e.Ent.ValueDate);
           parametersView.AddCalcColumn(config, b => b.CntrvAmountFormatted);
           parametersView.AddColumn<RcnBnkFlow2Flow, long>(e => e.Ent.Description);
           parametersView.AddColumn<RcnBnkFlow2Flow, long>(e => e.Ent.Reference);
        }
    }
}
