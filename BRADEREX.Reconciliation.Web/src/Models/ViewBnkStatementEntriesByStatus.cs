/*
 * Defines a predefined view over BnkStatement records that shows only the RecState column plus a
 * pie chart of how many records fall in each RecState. The base class takes the view code, the
 * calculated-field config type and the path suffix from this class, and FillView fills the view
 * parameters.
 */
namespace BRADEREX.Reconciliation.Web.Models
{
	using BRADEREX.Reconciliation.BL.Data;
	using MiroLin.BL;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using MiroLin.Tech.BL.CalcFields;
	using System;
	using SR = BRADEREX.Reconciliation.Web.SR;

	[ViewApplicability(Id = "2")]
	public class ViewBnkStatementEntriesByStatus : BasePredefinedView<BnkStatement, EntityViewParameters>
	{
		#region Overrided Calculated Properties

		/// <summary>
		/// Entity view code
		/// </summary>
		protected override string Code
		{
			get { return SR.EntriesByStatus; }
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

		public ViewBnkStatementEntriesByStatus(string entityPathSuffix) : base(entityPathSuffix) { }
		#endregion
		#region Overriden Methods

		/// <summary>
		/// View config. configurations
		/// </summary>
		/// <param name="parametersView">predefined view</param>
		/// <param name="calcFieldsConfig">calculated field configuration</param>
		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			// Only the parameters are checked; calcFieldsConfig is never used here, so a null
			// config is accepted.
			if (parametersView == null)
				throw new ArgumentNullException("parametersView");

			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.RecState);

			// The same RecState selector is given as both category and value with Count, so three
			// entries in one state and two in another give two slices sized 3 and 2.
			parametersView.AddChart<BnkStatement>(SeriaType.Pie, entity => entity.RecState, entity => entity.RecState, null, AggregateFunction.Count);
		}
		#endregion
	}
}
