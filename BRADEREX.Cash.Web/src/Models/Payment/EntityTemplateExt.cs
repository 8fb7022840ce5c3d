/*
 * Adds the template-identification fields to the view model of any entity that implements
 * IEntityCreatedByTemplateVM. All of them go into one untitled group laid out as a table. The
 * overwrite flag, Code and Description are required. IsPublic and IsDefault are optional. Every
 * field is forced editable, so it can be filled in even where the rest of the card is read-only.
 */
using System;
using System.Web.UI.WebControls;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.Payment
{
	public static class EntityTemplateExt
	{
		public static void SetTemplateDialogueProperties<T, TId>(this ViewModelConfigurator<T, TId> vmConfigurator) where T : class, IEntityCreatedByTemplateVM, IEntity<TId> where TId : IEquatable<TId>
		{
			// A null configurator fails at once instead of failing at the first Define call.
			if (vmConfigurator == null) throw new ArgumentNullException(nameof(vmConfigurator));
			
			// The group title factory returns null, so the group has no heading. The table layout
			// wraps a properties layout builder.
			PropertyGroup propertiesTemplateGroup = new PropertyGroup(() => null, new TableLayoutBuilder(new PropertiesLayoutBuilder(null)));

			// The identification object itself is placed first, at order 0, before its own fields
			// are defined.
			vmConfigurator.Define(e => e.Entity.EntityTemplateIdentification).SetPropertyOrder(0).SetGroup(propertiesTemplateGroup);
			
			// SetForceEditable is set on each field, so the template can still be saved when the
			// entity view is otherwise locked.
			vmConfigurator.Define(e => e.Entity.EntityTemplateIdentification.IsOverwriteExistingTemplate).SetDisplay().SetRequired().SetForceEditable().SetGroup(propertiesTemplateGroup);
			
			vmConfigurator.Define(e => e.Entity.EntityTemplateIdentification.Code).SetDisplay().SetRequired().SetForceEditable().SetGroup(propertiesTemplateGroup);
			
			vmConfigurator.Define(e => e.Entity.EntityTemplateIdentification.Description).SetDisplay().SetRequired().SetForceEditable().SetGroup(propertiesTemplateGroup);
			
			// IsPublic and IsDefault leave out SetRequired, so they may stay unset.
			vmConfigurator.Define(e => e.Entity.EntityTemplateIdentification.IsPublic).SetDisplay().SetForceEditable().SetGroup(propertiesTemplateGroup);
			
			vmConfigurator.Define(e => e.Entity.EntityTemplateIdentification.IsDefault).SetDisplay().SetForceEditable().SetGroup(propertiesTemplateGroup);
		}
	}
}
