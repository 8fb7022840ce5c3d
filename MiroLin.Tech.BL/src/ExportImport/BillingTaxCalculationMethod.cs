/*
 * Tax calculation method codes numbered 1 to 6; 0 is unassigned.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum BillingTaxCalculationMethod
{
	NTAX = 1,
	MTDA = 2,
	MTDB = 3,
	MTDC = 4,
	MTDD = 5,
	UDFD = 6
}
