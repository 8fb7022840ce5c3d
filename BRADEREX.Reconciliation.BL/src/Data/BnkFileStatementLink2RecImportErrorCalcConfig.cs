/*
 * Defines two computed, sortable display columns for statement-link import errors:
 * DescriptionDisplay and PropertyNameDisplay. Each reads one stored string and tries to localize
 * it, falling back to the stored text if localization throws. The description is returned as plain
 * text. The property name is passed through EntityViewParameters.GetJsonValue before it is
 * returned. AllConfigs builds the list of both columns on first access and caches it.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL.Localization;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class BnkFileStatementLink2RecImportErrorCalcConfig :
		BaseCalcFieldsConfig<BnkFileStatementLink2RecImportError, long, object>
	{
		public IEntityViewColumnConfig Description { get; private set; }
		public IEntityViewColumnConfig PropertyName { get; private set; }

		public BnkFileStatementLink2RecImportErrorCalcConfig()
		{
			InitFields();
		}

		private void InitFields()
		{
			Description = CalculatedColumnConfig<BnkFileStatementLink2RecImportError, long, object>.Create(
					new[] {new SubPropertyConfig<BnkFileStatementLink2RecImportError>(t => t.Description, true)},
					(p, _) =>
					{
						// p[0] is the single requested sub-property, and it becomes null if it is
						// not a string.
						string description = p[0] as string;
						// This empty starting value is always replaced, by the localized text or
						// by the raw description.
						string res = "";
						try
						{
							res = LocalizationHelper.CalculatedLocalizedString.TryLocalize(description);
						}
						catch (Exception)
						{
							// If localization fails, the raw description is shown, so one bad
							// value does not break the column.
							res = description;
						}
						return res;
					},
					"DescriptionDisplay", SR.Description, typeof(string), null, null, null, 0, false, false, 0)
				.SetIsSortable();

			PropertyName = CalculatedColumnConfig<BnkFileStatementLink2RecImportError, long, object>.Create(
					new[] {new SubPropertyConfig<BnkFileStatementLink2RecImportError>(t => t.PropertyName, true)},
					(p, _) =>
					{
						string prop = p[0] as string;
						// This starting value is always overwritten by one of the branches below.
						string propName = "";
						try
						{
							propName = LocalizationHelper.CalculatedLocalizedString.TryLocalize(prop);
						}
						catch
						{
							propName = prop;
						}
						// The resulting name is given to GetJsonValue both as the value and as the
						// only array element.
						return (object) EntityViewParameters.GetJsonValue(propName, new[] {propName});
					},
					"PropertyNameDisplay", SR.PropertyName, typeof(string), null, null, null, 0, false, false, 0)
				.SetIsSortable();
		}

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs
		{
			// The list is created from the constructor-set columns on the first read and reused
			// after that.
			get { return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> {Description, PropertyName}); }
		}

		private IEnumerable<IEntityViewColumnConfig> _allConfigs;
	}
}
