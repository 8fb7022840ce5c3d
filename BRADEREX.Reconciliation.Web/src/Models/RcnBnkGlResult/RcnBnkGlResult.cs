/*
 * Defines the predefined column layouts (views) and one filter for bank-to-GL reconciliation
 * results. Each view class supplies a code from SR and the calc-field config type it expects. When
 * FillView is called, it adds columns to the given EntityViewParameters in a fixed order. The
 * classes carry ViewApplicability Id 42 or 43: the bank and GL detail views with description and
 * the result index with description use 43, and the other GL detail view and the result index use
 * 42. The two index views pass the same number to their base constructor, and the filter keeps
 * only results of the reconciliation-proposition type.
 */
namespace BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult
{
    using MiroLin.Tech.BL.EntityProjectionSettings;

    using ALRIMEX.Web.Main.Models.ReconciliationResult;

    using BRADEREX.Reconciliation.BL.Data;
    using System;
    using SR = BRADEREX.Reconciliation.Web.SR;

    /// <summary>
    /// Represents a View of <see cref="RcnBnkGl2Bnk"/>
    /// with the projection settings applied in regards to an external system
    /// with the usage of the predefined "BankProposal" settings.
    /// </summary>
    [ViewApplicability(Id = "43")]
    public class ViewRcnBnkGl2BnkDetailWirhDescProposal : BasePredefinedView<RcnBnkGl2Bnk, EntityViewParameters>
    {
        #region Constructors

        public ViewRcnBnkGl2BnkDetailWirhDescProposal(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        #endregion Constructors

        #region Protected properties
        /// <summary>
        /// Returns the SR string used as this view's code; the matching GL view returns the GL
        /// counterpart.
        /// </summary>
        protected override string Code
        {
            get { return SR.BnkProposalWithDescr; }
        }
        /// <summary>
        /// Names the calc-field config type; FillView casts the config it receives to this type
        /// with as, so the two must stay in step.
        /// </summary>
        protected override Type CalcFieldsConfigType
        {
            get { return typeof(RcnBnkGl2BnkFileConfig); }
        }

        #endregion Protected properties

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            // The argument is checked before any property is set, so a null argument changes
            // nothing.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // Each detail view turns paging off itself, while the two index views do not set it in
            // their FillView.
            parametersView.PagingDisabled = true;

            // Columns are added in this order: statement type code, transaction date, formatted
            // counter-value amount, description and the bank file entry instruction id.
            parametersView.AddColumn<RcnBnkGl2Bnk>(e => e.Ent.StatementTp.Code);
            parametersView.AddColumn<RcnBnkGl2Bnk>(e => e.Ent.TrnDate);
            // The as cast yields null when calcFieldsConfig is null or of another type, and that
            // null is what reaches AddCalcColumn.
            parametersView.AddCalcColumn<RcnBnkGl2BnkFileConfig>(calcFieldsConfig as RcnBnkGl2BnkFileConfig, b => b.CntrvAmountFormatted);
            parametersView.AddColumn<RcnBnkGl2Bnk>(e => e.Ent.Description);
            parametersView.AddColumn<RcnBnkGl2Bnk>(e => e.Ent.BnkFileEntryDetails.InstructionId);
        }
    }

    /// <summary>
    /// Represents a View of <see cref="RcnBnkGl2Gl"/>
    /// with the projection settings applied in regards to an external system
    /// with the usage of the predefined "GLProposal" settings
    /// </summary>
    [ViewApplicability(Id = "42")]
    public class ViewRcnBnkGl2GlDetailProposal : BasePredefinedView<RcnBnkGl2Gl, EntityViewParameters>
    {
        #region Constructors

        public ViewRcnBnkGl2GlDetailProposal(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        #endregion Constructors

        #region Protected properties
        protected override string Code
        {
            get { return SR.GlProposal; }
        }
        protected override Type CalcFieldsConfigType
        {
            get { return typeof(RcnBnkGl2GlFileConfig); }
        }

        #endregion Protected properties

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.PagingDisabled = true;

            // Unlike the bank view, the GL view shows the GL type code and, in the last column,
            // the voucher number; this variant has no description column.
            parametersView.AddColumn<RcnBnkGl2Gl>(e => e.Ent.GlTp.Code);
            parametersView.AddColumn<RcnBnkGl2Gl>(e => e.Ent.TrnDate);
            parametersView.AddCalcColumn<RcnBnkGl2GlFileConfig>(calcFieldsConfig as RcnBnkGl2GlFileConfig, b => b.CntrvAmountFormatted);
            parametersView.AddColumn<RcnBnkGl2Gl>(e => e.Ent.VoucherNB);
        }
    }

    /// <summary>
    /// Same layout as the Id 42 GL detail view, with Description added between the amount and the
    /// voucher number, under Id 43.
    /// </summary>
    [ViewApplicability(Id = "43")]
    public class ViewRcnBnkGl2GlDetailWithDescProposal : BasePredefinedView<RcnBnkGl2Gl, EntityViewParameters>
    {
        #region Constructors

        public ViewRcnBnkGl2GlDetailWithDescProposal(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        #endregion Constructors

        #region Protected properties
        protected override string Code
        {
            get { return SR.GlProposalWithDescr; }
        }
        protected override Type CalcFieldsConfigType
        {
            get { return typeof(RcnBnkGl2GlFileConfig); }
        }

        #endregion Protected properties

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            parametersView.PagingDisabled = true;

            parametersView.AddColumn<RcnBnkGl2Gl>(e => e.Ent.GlTp.Code);
            parametersView.AddColumn<RcnBnkGl2Gl>(e => e.Ent.TrnDate);
            parametersView.AddCalcColumn<RcnBnkGl2GlFileConfig>(calcFieldsConfig as RcnBnkGl2GlFileConfig, b => b.CntrvAmountFormatted);
            // Placing the description fourth keeps it in the same column position as in the bank
            // view with description, where the instruction id is last instead of the voucher
            // number.
            parametersView.AddColumn<RcnBnkGl2Gl>(e => e.Ent.Description);
            parametersView.AddColumn<RcnBnkGl2Gl>(e => e.Ent.VoucherNB);
        }
    }

    /// <summary>
    /// Represents an index view of <see cref="RcnBnkGlResult"/>
    /// with the projection settings applied in regards to an external system
    /// with the usage of the predefined reconciliation result settings.
    /// </summary>
    [ViewApplicability(Id = "42")]
    public class ViewRcnBnkFlow2BnkForProposals : BaseRcnResultPropositionIndexModel<RcnBnkGlResult, RcnBnkGl2Bnk, RcnBnkGl2Gl, BnkStatement, GlStatement>
    {
        /// <summary>
        /// The 42 passed to the base matches this class's ViewApplicability Id.
        /// </summary>
        public ViewRcnBnkFlow2BnkForProposals(string entityPathSuffix) :
            base(entityPathSuffix, 42)
        {
        }

        protected override string Code
        {
            get { return BRADEREX.Reconciliation.Web.SR.RecResult; }
        }

        protected override Type CalcFieldsConfigType
        {
            get { return typeof(RcnBnkGlResultFileConfig); }
        }

        /// <summary>
        /// Unlike the detail views, this method adds one column of its own and then hands the rest
        /// of the layout to the base implementation.
        /// </summary>
        protected override void FillView(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // The account master code is added before base.FillView runs, so it precedes any
            // columns the base adds.
            parametersView.AddColumn<RcnBnkGlResult>(entity => entity.Account.Master.Code);
            base.FillView(parametersView, calcFieldsConfig);
        }
    }

    /// <summary>
    /// Represents the same view as <see cref="ViewRcnBnkFlow2BnkForProposals"/>
    /// but with the predefined reconciliation result settings that include descriptions.
    /// </summary>
    [ViewApplicability(Id = "43")]
    public class ViewRcnBnkFlow2BnkForProposalsWithDesc : BaseRcnResultPropositionIndexModel<RcnBnkGlResult, RcnBnkGl2Bnk, RcnBnkGl2Gl, BnkStatement, GlStatement>
    {
        /// <summary>
        /// The 43 passed to the base matches this class's ViewApplicability Id; apart from that
        /// number and the code, it mirrors the Id 42 index view.
        /// </summary>
        public ViewRcnBnkFlow2BnkForProposalsWithDesc(string entityPathSuffix) :
            base(entityPathSuffix, 43)
        {
        }

        protected override string Code
        {
            get { return BRADEREX.Reconciliation.Web.SR.RecResultWithDescr; }
        }

        protected override Type CalcFieldsConfigType
        {
            get { return typeof(RcnBnkGlResultFileConfig); }
        }

        protected override void FillView(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // As in the Id 42 index view, the account master code is added ahead of whatever the
            // base adds.
            parametersView.AddColumn<RcnBnkGlResult>(entity => entity.Account.Master.Code);
            base.FillView(parametersView, calcFieldsConfig);
        }
    }

    /// <summary>
    /// Provides a filtering of results by the Detail and Without Detail result types.
    /// </summary>
    [FilterApplicability(Id = "1")]
    public class FilterRcnBnkGlResult : BasePredefinedFilter<RcnBnkGlResult, EntityFilterParameters>
    {
        public FilterRcnBnkGlResult(string entityPathSuffix) :
            base(entityPathSuffix)
        {
        }

        /// <summary>
        /// Sets the filter code and a single condition, so only results whose ResTp matches the
        /// listed value pass.
        /// </summary>
        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            parametersFilter.Code = SR.PreReconciled;

            // The enum value is cast to byte and formatted with the invariant culture, so the In
            // operand is plain decimal digits whatever the current culture is.
            parametersFilter.AddFilter<RcnBnkGlResult>(e => e.ResTp, MiroLin.BL.FilterOperator.In, ((byte)MiroLin.Tech.BL.RecEngine.RcnType.ReconProposition).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
