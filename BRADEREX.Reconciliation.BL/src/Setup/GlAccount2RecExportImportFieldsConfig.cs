using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Конфигуратор Экспорта/Импорта для "Расширения Счета для сверки"
	/// </summary>
	public class GlAccount2RecExportImportFieldsConfig : ExportImportFieldsConfig<GlAccount2Rec>
	{
		/// <summary>
		/// Инициализация конфигуратора
		/// </summary>
		public GlAccount2RecExportImportFieldsConfig()
		{
			// The linked account is identified by its master's code in exchange files; each path
			// level must be included.
			Include(c => c.Account, ImpExpPropExcuded.Both);
			Include(c => c.Account.Master, ImpExpPropExcuded.Both);
			Include(c => c.Account.Master.Code, ImpExpPropExcuded.Both);
		}
	}
}
