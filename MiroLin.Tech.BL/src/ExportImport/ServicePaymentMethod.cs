/*
 * Payment methods of a service as codes 1 to 6; the value 0 names none.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum ServicePaymentMethod
{
	BCMP = 1,
	FLAT = 2,
	PVCH = 3,
	INVS = 4,
	WVED = 5,
	FREE = 6
}
