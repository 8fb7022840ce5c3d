/*
 * Defines two computed display columns for entry-link import errors: DescriptionDisplay and
 * PropertyNameDisplay. Each reads one stored string and tries to localize it. If localization
 * throws, the stored text is shown instead, so a bad value does not break the column. The property
 * name is also passed through EntityViewParameters.GetJsonValue. Both columns are sortable.
 * AllConfigs exposes them in a list that is created once and reused.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL.Localization;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class BnkFileEntryLink2RecImportErrorCalcConfig :
		BaseCalcFieldsConfig<BnkFileEntryLink2RecImportError, long, object>
	{
		public IEntityViewColumnConfig Description { get; private set; }
		public IEntityViewColumnConfig PropertyName { get; private set; }

		public BnkFileEntryLink2RecImportErrorCalcConfig()
		{
			InitFields();
		}

		private void InitFields()
		{
			Description = CalculatedColumnConfig<BnkFileEntryLink2RecImportError, long, object>.Create(
					new[] {new SubPropertyConfig<BnkFileEntryLink2RecImportError>(t => t.Description, true)},
					(p, _) =>
					{
						// p[0] is the only sub-property asked for, and as string gives null when
						// the value is not a string.
						string description = p[0] as string;
						try
						{
							return (object) LocalizationHelper.CalculatedLocalizedString.TryLocalize(description);
						}
						catch (Exception)
						{
							// The raw description is returned unchanged if localization fails.
							return description;
						}
					},
					"DescriptionDisplay", SR.Description, typeof(string), null, null, null, 0, false, false, 0)
				.SetIsSortable();

			PropertyName = CalculatedColumnConfig<BnkFileEntryLink2RecImportError, long, object>.Create(
					new[] {new SubPropertyConfig<BnkFileEntryLink2RecImportError>(t => t.PropertyName, true)},
					(p, _) =>
					{
						string prop = p[0] as string;
						// This starting value is always overwritten, by either the try or the
						// catch branch.
						string propName = "";
						try
						{
							propName = LocalizationHelper.CalculatedLocalizedString.TryLocalize(prop);
						}
						catch
						{
							propName = prop;
						}
						// The localized or raw name is passed to GetJsonValue both as the value
						// and as the only element of the array.
						return (object) EntityViewParameters.GetJsonValue(propName, new[] {propName});
					},
					"PropertyNameDisplay", SR.PropertyName, typeof(string), null, null, null, 0, false, false, 0)
				.SetIsSortable();
		}

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs
		{
			// The list is built on first access from the columns set in the constructor, and the
			// same list is returned after that.
			get { return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> {Description, PropertyName}); }
		}

		private IEnumerable<IEntityViewColumnConfig> _allConfigs;
	}
}
