using BRADEREX.GeneralSetup.BL;

using MiroLin.BL;
using NHibernate.Mapping.ByCode;



namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Маппинг расширения Счета ДЕБЕТОР/КРЕДИТОР
	/// </summary>
	public class GlAccount2RecNhibMap : EntityExtenderNhibMap<GlAccount2Rec, GlAccount, long>
	{
		#region Конструктор

		/// <summary>
		/// Создаёт экземпляр класса 
		/// </summary>
		public GlAccount2RecNhibMap()
		{
			// Создаваемая таблица
			this.TableName("RC2GLA");

			// Read-write second-level cache for the extension rows.
			Cache(c => c.Usage(CacheUsage.ReadWrite));
		}

		#endregion
	}
}
