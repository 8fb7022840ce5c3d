/*
 * Defines a predefined view of Company2Auth records that lists each master company's code and
 * description with a count of its presidents. It also attaches the president list as detail rows.
 */
namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
	using BRADEREX.AccAuthorization.BL.Setup;
	using MiroLin.BL;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using System;

	[ViewApplicability(Id = "1")]
	public class ViewCompany2AuthDelegatee4Companies: BasePredefinedView<Company2Auth, EntityViewParameters>
	{
		public ViewCompany2AuthDelegatee4Companies(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		protected override string Code => "Delegatee for companies";

		/// <summary>
		/// A null parametersView is rejected at once; calcFieldsConfig is not read.
		/// </summary>
		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
				throw new ArgumentNullException(nameof(parametersView));

			parametersView.AddColumn<Company2Auth, int>(entity => entity.Master.Code);
            parametersView.AddColumn<Company2Auth, int>(entity => entity.Master.Description);

            // Counts the Id values in PresidentList and titles the column "Presidents Count", so a
            // company with three presidents shows 3.
            parametersView.AddColumnDetailAggregate<Company2Auth, int, Employee2Auth, int>(entity => entity.PresidentList, detail => detail.Id, "Presidents Count", AggregateFunction.Count);
			// Adds the same president list as a detail of the view, alongside the count column
			// above.
			parametersView.AddDetail<Company2Auth, int>(entity => entity.PresidentList);
		}
	}
}
