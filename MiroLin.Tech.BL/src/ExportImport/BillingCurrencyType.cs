/*
 * Billing currency type codes numbered 1 to 4; 0 names no member.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum BillingCurrencyType
{
	ACCT = 1,
	STLM = 2,
	PRCG = 3,
	HOST = 4
}
