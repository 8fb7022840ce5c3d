/*
 * Tax designations of a service as codes 1 to 3; the value 0 names none.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum ServiceTaxDesignation
{
	XMPT = 1,
	ZERO = 2,
	TAXE = 3
}
