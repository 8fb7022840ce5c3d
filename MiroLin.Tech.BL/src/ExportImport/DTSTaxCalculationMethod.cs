/*
 * Tax calculation methods A, B and D, numbered consecutively 1 to 3.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum DTSTaxCalculationMethod
{
	A = 1,
	B = 2,
	D = 3
}
