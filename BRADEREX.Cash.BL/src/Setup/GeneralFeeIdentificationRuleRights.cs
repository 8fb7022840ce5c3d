using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Права на доступ к объектам GeneralFeeIdentificationRule
	/// <para>Сгенерировано T4-шаблоном</para>
	/// </summary>
	[ClassId("4A469783-6895-499A-8F58-A2E7E472A65C")]
	public class GeneralFeeIdentificationRuleRights : CrudRights<GeneralFeeIdentificationRule>
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public GeneralFeeIdentificationRuleRights()
		{
		}

		/// <inheritdoc/>
		public override string NodeName => SR.GeneralFeeIdentificationRule;
	}
}
