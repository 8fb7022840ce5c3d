/*
 * Sets the display of warning view models. Only the warning text is shown, and it is read-only.
 * The referenced entity, the class and type identifiers, the entity id and the view-model plumbing
 * properties are all left out of the card.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Administration.Web.ViewModels.Warnings
{
	public class EntityWarningsViewModelConfigurator : ViewModelConfigurator<EntityWarningsVM, long>
	{
		#region Overrides of ViewModelConfigurator<EntityWarningsVM,long>

		protected override void InitializeCustomDisplay()
		{
			// Base display settings are applied first, and the definitions below then override
			// them.
			base.InitializeCustomDisplay();

			Define(e => e.Entity.Warning).SetReadOnly(true);
			Define(e => e.Entity.Entity).SetToSkip();
			Define(e => e.Entity.ClassId).SetToSkip();
			Define(e => e.Entity.EntityType).SetToSkip();
			Define(e => e.Entity.EntityId).SetToSkip();
			// Owner, Default, WithExtenders and UseVMValidationOnModelBind belong to the
			// view-model interface and are hidden from the form.
			Define(e => e.Entity.Owner).SetToSkip();
			Define(e => e.Entity.Default).SetToSkip();
			Define(e => e.Entity.WithExtenders).SetToSkip();
			Define(e => e.Entity.UseVMValidationOnModelBind).SetToSkip();
		}

		#endregion Overrides of ViewModelConfigurator<EntityWarningsVM,long>
	}
}
