/*
 * Statement status codes numbered 1 to 3; 0 names no member.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum BillingStatementStatus
{
	ORGN = 1,
	RPLC = 2,
	TEST = 3
}
