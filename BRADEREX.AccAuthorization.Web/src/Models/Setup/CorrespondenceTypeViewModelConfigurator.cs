/*
 * Configures how correspondence types, keyed by short, are shown: the caption comes from the
 * entity's Code, and Code and Description are placed first and second.
 */
namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
	using BRADEREX.AccAuthorization.BL.Setup;
	using MiroLin.BL;
	using MiroLin.Web.ViewModelConfiguration;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

	public class CorrespondenceTypeViewModelConfigurator : ViewModelConfigurator<CorrespondenceType, short>
	{
		public override string GetCaptionId(object entity)
		{
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		protected override void InitializeCustomDisplay()
		{
			// The base setup runs first, so the two orders set below override any that it assigns.
			base.InitializeCustomDisplay();

			Define(e => e.Entity.Code).SetPropertyOrder(0);
			Define(e => e.Entity.Description).SetPropertyOrder(1);
		}
	}
}
