/*
 * Defines a predefined BnkStatement view whose layout is built entirely by
 * PointpPredefinedViews.FillEsBnkView. This class supplies only the view code, the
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

	[ViewApplicability(Id = "4")]
	public class ViewBnkStatementEsDefView : BasePredefinedView<BnkStatement, EntityViewParameters>
	{
		#region Overrided Calculated Properties

		/// <summary>
		/// Entity view code
		/// </summary>
		protected override string Code
		{
			get { return SR.EsDefView; }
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

		public ViewBnkStatementEsDefView(string entityPathSuffix) : base(entityPathSuffix) { }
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
			// type, and neither argument is checked here, so any null reaches FillEsBnkView
			// unchanged.
			var calcFieldsBnkView = calcFieldsConfig as BnkStatementCalcFieldsConfig<BnkStatement>;
			PointpPredefinedViews.FillEsBnkView<BnkStatement>(parametersView, calcFieldsBnkView);
		}
		#endregion
	}
}
