/*
 * Statement account level codes numbered 1 to 3; 0 names no member.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum BillingStatementAccountLevel
{
	INTM = 1,
	SMRY = 2,
	DETL = 3
}
