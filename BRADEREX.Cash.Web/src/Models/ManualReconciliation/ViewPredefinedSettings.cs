/*
 * Declares predefined grid layouts for manual reconciliation, each a BasePredefinedView bound to
 * one entity type and tagged with a ViewApplicability id. Every view names itself through Code and
 * fills an EntityViewParameters in FillView. Most also name a calculated-fields config type, and
 * their FillView casts the incoming calcFieldsConfig to that type before adding formatted amount
 * columns. The two Entity views repeat the property-grid columns of the index models, the popup
 * lists result accounts, and the three proposal views turn paging off and add a value date plus an
 * instruction id or reference.
 */
using System;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    /// <summary>
    /// This bank-side entity view adds the same columns in the same order as
    /// RcnBnkFlow2BnkIndexModel's property grid, so the two lists have to be edited together to
    /// stay alike.
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class ViewRcnBnkFlow2BnkEntity : BasePredefinedView<RcnBnkFlow2Bnk, EntityViewParameters>
    {
        public ViewRcnBnkFlow2BnkEntity(string entityPathSuffix) : base(entityPathSuffix)
        {

        }

        protected override string Code
        {
            get { return SR.Entity; }
        }

        protected override Type CalcFieldsConfigType
        {
            get { return typeof(RcnBnkFlow2BnkFileConfig); }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            // The cast yields null unless the caller passes an instance of the type returned by
            // CalcFieldsConfigType; the two AddCalcColumn calls below receive that value.
            var calc = calcFieldsConfig as RcnBnkFlow2BnkFileConfig;

            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(entity => entity.Ent.BTC.Code);
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(entity => entity.Ent.TrnDate);
            parametersView.AddCalcColumn(calc, b => b.CntrvAmountFormatted);
            parametersView.AddCalcColumn(calc, b => b.TrnAmountFormatted);
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(entity => entity.Ent.Description);
        }
    }

    /// <summary>
    /// This is the flow-side counterpart of the view above: FlowCode.Code replaces BTC.Code and
    /// Number is appended, matching RcnBnkFlow2FlowIndexModel's property grid.
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class ViewRcnBnkFlow2FlowEntity : BasePredefinedView<RcnBnkFlow2Flow, EntityViewParameters>
    {
        public ViewRcnBnkFlow2FlowEntity(string entityPathSuffix) : base(entityPathSuffix)
        {

        }

        protected override string Code
        {
            get { return SR.Entity; }
        }

        protected override Type CalcFieldsConfigType
        {
            get { return typeof(RcnBnkFlow2FlowFileConfig); }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            var calc = calcFieldsConfig as RcnBnkFlow2FlowFileConfig;

            parametersView.AddColumn<RcnBnkFlow2Flow, long>(entity => entity.Ent.FlowCode.Code);
            parametersView.AddColumn<RcnBnkFlow2Flow, long>(entity => entity.Ent.TrnDate);
            parametersView.AddCalcColumn(calc, b => b.CntrvAmountFormatted);
            parametersView.AddCalcColumn(calc, b => b.TrnAmountFormatted);
            parametersView.AddColumn<RcnBnkFlow2Flow, long>(entity => entity.Ent.Description);
            parametersView.AddColumn<RcnBnkFlow2Flow, long>(entity => entity.Ent.Number);
        }
    }

    /// <summary>
    /// This account popup over RcnBnkFlowResult overrides no CalcFieldsConfigType, so the base
    /// class decides that value, and its FillView never reads calcFieldsConfig.
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class ViewRcnBnkGlResultAccsPopup : BasePredefinedView<RcnBnkFlowResult, MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters>
    {
        public ViewRcnBnkGlResultAccsPopup(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            // Unlike every other view in this file, the code here is a fixed literal, not an SR
            // resource.
            get { return "Rcn result"; }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.ForeverScroll = true;
            parametersView.PagingDisabled = true;

            // The master account Id is added as a hidden column next to the visible account and
            // owner codes, and rows are sorted by the same account Code that is shown.
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Account.Master.Id, hidden: true);
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Account.Master.AccOwner.Code);
            parametersView.AddSorting<RcnBnkFlowResult, long>(entity => entity.Account.Master.Code);
        }
    }

    /// <summary>
    /// This bank proposal layout shares applicability id 42 with the flow proposal view further
    /// down. It shows only CntrvAmountFormatted, not TrnAmountFormatted, between ValueDate and the
    /// instruction id.
    /// </summary>
    [ViewApplicability(Id = "42")]
    public class ViewRcnBnkFlow2BnkDetailProposal : BasePredefinedView<RcnBnkFlow2Bnk, MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters>
    {
        public ViewRcnBnkFlow2BnkDetailProposal(string entityPathSuffix) : base(entityPathSuffix)
        {

        }

        protected override string Code
        {
            get { return SR.BnkProposal; }
        }

        protected override Type CalcFieldsConfigType
        {
            get { return typeof(RcnBnkFlow2BnkFileConfig); }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            var calc = calcFieldsConfig as RcnBnkFlow2BnkFileConfig;

            // Paging is turned off before any column is added, as in every proposal view in this
            // file.
            parametersView.PagingDisabled = true;
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(e => e.Ent.BTC.Code);
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(e => e.Ent.TrnDate);
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(e => e.Ent.ValueDate);
            parametersView.AddCalcColumn(calc, b => b.CntrvAmountFormatted);
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(e => e.Ent.BnkFileEntryDetails.InstructionId);
        }
    }

    /// <summary>
    /// This variant keeps the id-42 bank proposal columns and inserts Ent.Description just before
    /// InstructionId, under its own id 43 and the SR.BnkProposalWithDescr code.
    /// </summary>
    [ViewApplicability(Id = "43")]
    public class ViewRcnBnkFlow2BnkDetailWirhDescProposal : BasePredefinedView<RcnBnkFlow2Bnk, MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters>
    {
        public ViewRcnBnkFlow2BnkDetailWirhDescProposal(string entityPathSuffix) : base(entityPathSuffix)
        {

        }

        protected override string Code
        {
            get { return SR.BnkProposalWithDescr; }
        }

        protected override Type CalcFieldsConfigType
        {
            get { return typeof(RcnBnkFlow2BnkFileConfig); }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            // As in the other views, this cast is null when the passed config is not an
            // RcnBnkFlow2BnkFileConfig.
            var calc = calcFieldsConfig as RcnBnkFlow2BnkFileConfig;

            parametersView.PagingDisabled = true;
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(e => e.Ent.BTC.Code);
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(e => e.Ent.TrnDate);
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(e => e.Ent.ValueDate);
            parametersView.AddCalcColumn(calc, b => b.CntrvAmountFormatted);
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(e => e.Ent.Description);
            parametersView.AddColumn<RcnBnkFlow2Bnk, long>(e => e.Ent.BnkFileEntryDetails.InstructionId);
        }
    }

    /// <summary>
    /// This flow-side proposal also uses id 42, with the SR.CashProposal code. It puts
    /// FlowCode.Code in place of BTC.Code and Ent.Reference in place of InstructionId, with paging
    /// off like the bank proposals.
    /// </summary>
    [ViewApplicability(Id = "42")]
    public class ViewRcnBnkFlow2FlowDetailProposal : BasePredefinedView<RcnBnkFlow2Flow, MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters>
    {
        public ViewRcnBnkFlow2FlowDetailProposal(string entityPathSuffix) : base(entityPathSuffix)
        {

        }

        protected override string Code
        {
            get { return SR.CashProposal; }
        }

        protected override Type CalcFieldsConfigType
        {
            get { return typeof(RcnBnkFlow2FlowFileConfig); }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            var calc = calcFieldsConfig as RcnBnkFlow2FlowFileConfig;

            parametersView.PagingDisabled = true;
            parametersView.AddColumn<RcnBnkFlow2Flow, long>(e => e.Ent.FlowCode.Code);
            parametersView.AddColumn<RcnBnkFlow2Flow, long>(e => e.Ent.TrnDate);
            parametersView.AddColumn<RcnBnkFlow2Flow, long>(e => e.Ent.ValueDate);
            parametersView.AddCalcColumn(calc, b => b.CntrvAmountFormatted);
            // Reference ends the flow proposal row, where both bank proposals end with
            // BnkFileEntryDetails.InstructionId.
            parametersView.AddColumn<RcnBnkFlow2Flow, long>(e => e.Ent.Reference);
        }
    }
}
