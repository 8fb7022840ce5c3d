/*
 * Defines two read-only index models that list the linked rows of a bank/GL reconciliation result:
 * one over RcnBnkGl2Bnk and one over RcnBnkGl2Gl. Each model names its calc-field config in
 * GetCalcFieldsConfigFactory. It builds its predefined grid in FillPredefinedSettingsView, reading
 * each value through the row's Ent and putting the CntrvAmountFormatted calc column from that
 * config fourth.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Tech.BL.CalcFields;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult
{
    public class RcnBnkGl2BnkIndexModel : BaseReadOnlyModel<RcnBnkGl2Bnk, long>
    {
        public RcnBnkGl2BnkIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #region Overrides

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // Returns a RcnBnkGl2BnkFileConfig, and FillPredefinedSettingsView casts
            // CalcFieldsConfig to this same type with 'as', which yields null for any other type.
            return GetCalcFieldsConfig<RcnBnkGl2BnkFileConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Fails with an ArgumentNullException that names the parameter, rather than a
            // NullReferenceException on the first AddColumn.
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            // Columns are added in display order, and each path goes through Ent and takes its
            // caption from the GeneralSetup SR resources.
            parametersView.AddColumn<RcnBnkGl2Bnk, long>(entity => entity.Ent.StatementTp.Code ,BRADEREX.GeneralSetup.BL.SR.BnkStatementType );
            parametersView.AddColumn<RcnBnkGl2Bnk, long>(entity => entity.Ent.TrnDate, BRADEREX.GeneralSetup.BL.SR.TransactionDate);
            parametersView.AddColumn<RcnBnkGl2Bnk, long>(entity => entity.Ent.ValueDate, BRADEREX.GeneralSetup.BL.SR.ValueDate);
            // The calc column sits between value date and description, and reads
            // CntrvAmountFormatted from the config cast here.
            parametersView.AddCalcColumn<RcnBnkGl2BnkFileConfig>(CalcFieldsConfig as RcnBnkGl2BnkFileConfig, b => b.CntrvAmountFormatted);
            parametersView.AddColumn<RcnBnkGl2Bnk, long>(entity => entity.Ent.Description, BRADEREX.GeneralSetup.BL.SR.Description);
            // A nested path through BnkFileEntryDetails, so the grid shows the instruction id of
            // the underlying bank file entry.
            parametersView.AddColumn<RcnBnkGl2Bnk, long>(entity => entity.Ent.BnkFileEntryDetails.InstructionId, BRADEREX.GeneralSetup.BL.SR.TransactionInstructionId);
        }

        #endregion
    }


    public class RcnBnkGl2GlIndexModel : BaseReadOnlyModel<RcnBnkGl2Gl, long>
    {
        public RcnBnkGl2GlIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #region Overrides

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // Mirrors the bank model with the GL config type, which the cast in
            // FillPredefinedSettingsView below also uses.
            return GetCalcFieldsConfig<RcnBnkGl2GlFileConfig, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            // The GL type code here and VoucherNB in the last column are added without a caption
            // resource, unlike the other columns.
            parametersView.AddColumn<RcnBnkGl2Gl, long>(entity => entity.Ent.GlTp.Code);
            parametersView.AddColumn<RcnBnkGl2Gl, long>(entity => entity.Ent.TrnDate, BRADEREX.GeneralSetup.BL.SR.TransactionDate);
            parametersView.AddColumn<RcnBnkGl2Gl, long>(entity => entity.Ent.ValueDate, BRADEREX.GeneralSetup.BL.SR.ValueDate);
            // The calc column has the same position as in the bank model, so both grids line up
            // column by column except the first and last.
            parametersView.AddCalcColumn<RcnBnkGl2GlFileConfig>(CalcFieldsConfig as RcnBnkGl2GlFileConfig, b => b.CntrvAmountFormatted);
            parametersView.AddColumn<RcnBnkGl2Gl, long>(entity => entity.Ent.Description, BRADEREX.GeneralSetup.BL.SR.Description);
            parametersView.AddColumn<RcnBnkGl2Gl, long>(entity => entity.Ent.VoucherNB);
        }

        #endregion
    }
}
