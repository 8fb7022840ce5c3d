/*
 * Calculated-column config for entity templates with a single column, IsPublic, a sortable boolean
 * that is true when the value read from TemplateUser.Code is null, blank or not a string. The
 * column is built in the constructor, and AllConfigs caches a one-item list holding it on first
 * read.
 */
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityTemplates;
using System.Collections.Generic;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public class TemplateCalcFieldConfigBase<TTemplate> : BaseCalcFieldsConfig<TTemplate, int, object>
		where TTemplate : TemplateBase, IEntityTemplate
	{
		private IEnumerable<IEntityViewColumnConfig> _allConfigs;
		public IEntityViewColumnConfig IsPublic { get; private set; }

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs =>
			_allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
			{
				IsPublic
			});

		public TemplateCalcFieldConfigBase()
		{
			InitFields();
		}

		private void InitFields()
		{
			IsPublic = CalculatedColumnConfig<TTemplate, int, object>.Create(
				new[] { new SubPropertyConfig<TTemplate>(entity => entity.TemplateUser.Code, false) },
				(p, _) => string.IsNullOrWhiteSpace(p[0] as string), nameof(IsPublic), SR.IsPublic, typeof(bool)).SetIsSortable();
		}
	}
}
