/*
 * Export settings that can return their defaults and optionally use a template identified by a
 * nullable TemplateId.
 */
namespace MiroLin.Tech.BL.ExportImport;

public interface IBaseExportSettings<TSettings>
{
	TSettings GetDefaultSettings();

	long? TemplateId { get; set; }

	bool UseTemplate { get; set; }
}
