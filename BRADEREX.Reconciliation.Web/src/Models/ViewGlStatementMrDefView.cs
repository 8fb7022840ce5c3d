/*
 * Predefined GlStatement view with ViewApplicabilityAttribute Id 2 and Code SR.MrDefView, whose
 * FillView hands all column setup to PointpPredefinedViews.FillManualRcnGlView.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models
{
	[ViewApplicabilityAttribute(Id = "2")]
	public class ViewGlStatementMrDefView : BasePredefinedView<GlStatement, EntityViewParameters>
	{
		public ViewGlStatementMrDefView(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		protected override string Code
		{
			get
			{
				return SR.MrDefView;
			}
		}

		protected override Type CalcFieldsConfigType
		{
			get
			{
				return typeof(GlStatementCalcFieldsConfig<GlStatement>);
			}
		}

		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			// Mirrors ViewGlStatementEsDefView but calls FillManualRcnGlView with the cast config
			// and the parameters. Neither argument is checked here before the call.
			var c = calcFieldsConfig as GlStatementCalcFieldsConfig<GlStatement>;
			PointpPredefinedViews.FillManualRcnGlView(parametersView, c);
		}
	}
}
