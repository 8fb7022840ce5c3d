/*
 * Billing charge method codes numbered 1 to 20; 0 is not a member, so a default value falls
 * outside the set.
 */
namespace MiroLin.Tech.BL.ExportImport;

public enum BillingChargeMethod
{
	UPRC = 1,
	STAM = 2,
	BCHG = 3,
	DPRC = 4,
	FCHG = 5,
	LPRC = 6,
	MCHG = 7,
	MXRD = 8,
	TIR1 = 9,
	TIR2 = 10,
	TIR3 = 11,
	TIR4 = 12,
	TIR5 = 13,
	TIR6 = 14,
	TIR7 = 15,
	TIR8 = 16,
	TIR9 = 17,
	TPRC = 18,
	ZPRC = 19,
	BBSE = 20
}
