/*
 * Configures the report card view model. Properties go into one untitled table group with
 * increasing order, attachments follow them, and the Id is hidden. The caption comes from the
 * report Code, and a static helper builds batch-update identifiers from a fixed property map.
 */
namespace BRADEREX.Reconciliation.Web.Models.Reports
{
	using BRADEREX.Reconciliation.BL.Reporting;
	using MiroLin.Web.Controllers.AttachmentController;
	using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
	using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
	using ALRIMEX.Web.Main.Models.ReportModel;
	using System.Collections.Generic;
	using System.Linq.Expressions;

	public class RcnBsdReportsViewModelConfigurator : BaseBsdReportViewModelConfigurator<RcnBsdReport, long>
	{
		/// <summary>
		/// Gets identifier of the entity instance.
		/// </summary>
		/// <param name="entity">Entity instance.</param>
		/// <returns>Entity identifier.</returns>
		public override string GetCaptionId(object entity)
		{
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			// Post-increment gives Code 0, Description 1, MainEntity 2 and ChildEntity 3, which
			// leaves 4 for the attachment section so it comes after them. Adding a property here
			// shifts that number.
			int order = 0;
			var propGroup = new PropertyGroup(() => string.Empty, new TableLayoutBuilder(
				new PropertiesLayoutBuilder(helper: null)) as IGeneralLayoutBuilder);

			Define(m => m.Entity.Code)
					.SetPropertyOrder(order++)
					.SetGroup(propGroup);

			Define(m => m.Entity.Description)
					.SetPropertyOrder(order++)
					.SetGroup(propGroup);

			Define(m => m.Entity.MainEntity)
					.SetPropertyOrder(order++)
					.SetGroup(propGroup);

			Define(m => m.Entity.ChildEntity)
					.SetPropertyOrder(order++)
					.SetGroup(propGroup);

			this.ConfigureAttachment(e => e.Entity.Files, order);

			this.Define(m => m.Entity.Id).SetHiddenInput(displayValue: false, isToHide: true);
		}

		public static IDictionary<string, string> GetIdentifierForBatchUpdate()
		{
			// Id is labelled with BL.SR.Id, while Description is given a null label. The whole map
			// is handed to the base helper in one call.
			var configDescriptors = new Dictionary<Expression<PropertyFunc>, string>
			{
				{ e => e.Entity.Id, BL.SR.Id },
				{ e => e.Entity.Description, null }
			};
			return GetIdentifierForBatchUpdate(configDescriptors);
		}
	}
}
