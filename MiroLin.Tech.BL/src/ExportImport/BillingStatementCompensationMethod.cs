/*
 * Statement compensation method codes numbered 1 to 4; 0 is unassigned.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum BillingStatementCompensationMethod
{
	NOCP = 1,
	DBTD = 2,
	INVD = 3,
	DDBT = 4
}
