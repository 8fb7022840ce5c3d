/*
 * Predefined GlStatement view with ViewApplicabilityAttribute Id 3 and Code SR.EsDefView, whose
 * column setup is built entirely by PointpPredefinedViews.FillEsGlView.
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
	[ViewApplicabilityAttribute(Id = "3")]
	public class ViewGlStatementEsDefView : BasePredefinedView<GlStatement, EntityViewParameters>
	{
		public ViewGlStatementEsDefView(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		protected override string Code
		{
			get
			{
				return SR.EsDefView;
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
			// The config is cast to the type that CalcFieldsConfigType reports and handed on
			// together with the parameters. This method does no argument checks of its own before
			// the call.
			var c = calcFieldsConfig as GlStatementCalcFieldsConfig<GlStatement>;
			PointpPredefinedViews.FillEsGlView(parametersView, c);
		}
	}
}
