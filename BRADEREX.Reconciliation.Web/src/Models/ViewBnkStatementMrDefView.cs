/*
 * Defines a predefined BnkStatement view whose layout is built entirely by
 * PointpPredefinedViews.FillManualRcnBnkView. This class supplies only the view code, the
 * calculated-field config type and the constructor suffix to the base class.
 */
namespace BRADEREX.Reconciliation.Web.Models
{
	using BRADEREX.Reconciliation.BL.Data;
	using MiroLin.BL;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using MiroLin.Tech.BL.CalcFields;
	using System;
	using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;
	using SR = BRADEREX.Reconciliation.Web.SR;

	[ViewApplicability(Id = "3")]
	public class ViewBnkStatementMrDefView : BasePredefinedView<BnkStatement, EntityViewParameters>
	{
		#region Overrided Calculated Properties

		/// <summary>
		/// Entity view code
		/// </summary>
		protected override string Code
		{
			get { return SR.MrDefView; }
		}

		/// <summary>
		/// Calculated fields config type
		/// </summary>
		protected override Type CalcFieldsConfigType
		{
			get { return typeof(BnkStatementCalcFieldsConfig<BnkStatement>); }
		}
		#endregion
		#region Constructors

		public ViewBnkStatementMrDefView(string entityPathSuffix) : base(entityPathSuffix) { }
		#endregion
		#region Overriden Methods

		/// <summary>
		/// View config. configuration
		/// </summary>
		/// <param name="parametersView">predefined view</param>
		/// <param name="calcFieldsConfig">calculated field configuration</param>
		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			// The as conversion yields null rather than throwing when the config is of another
			// type, and neither argument is checked here, so any null reaches FillManualRcnBnkView
			// unchanged.
			var CalcFieldsBnkView = calcFieldsConfig as BnkStatementCalcFieldsConfig<BnkStatement>;
			PointpPredefinedViews.FillManualRcnBnkView<BnkStatement>(parametersView, CalcFieldsBnkView);
		}
		#endregion
	}
}
