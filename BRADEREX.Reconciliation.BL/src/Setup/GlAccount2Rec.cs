using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;



namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Расширенние Счета ДЕБЕТОР/КРЕДИТОР
	/// </summary>
	[ClassId("19A82942-9A75-4F37-941B-B147889AB96B")]
	[EntityCategory(typeof(SetupModuleSpecificCategoryRec), EntityUsage.AllPossible, false, 12)]
	[LookupEntity(false)]
	[DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
	[DisplayEntityName(nameof(SR.GlAccount2Rec), typeof(SR))]
	public class GlAccount2Rec : EntityExtender<GlAccount, long>
	{
		#region Свойства

		/// <summary>
		/// 2ой Счет
		/// </summary>
		public virtual Account2Rec Account { get; set; }

		/// <summary>
		/// Дополнительная информация
		/// </summary>
		public virtual string Notes { get; set; }

		#endregion
	}
}
