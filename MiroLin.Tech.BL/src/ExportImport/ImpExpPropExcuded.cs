namespace MiroLin.Tech.BL.ExportImport;

/// <summary>
/// Imp = 0 is the default; Both covers import and export.
/// </summary>
public enum ImpExpPropExcuded
{
	Imp = 0,
	Exp = 1,
	Both = 2,
	Browsable = 3,
	/// <summary>Neither imported nor exported, but written into the import template as a control field.</summary>
	AddControlFieldToTemplate = 4
}
