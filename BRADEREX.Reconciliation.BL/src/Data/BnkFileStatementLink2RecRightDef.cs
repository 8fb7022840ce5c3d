/*
 * Secures the BnkFileStatementLink2Rec repository with BnkFileStatementRights; the class adds no
 * members.
 */
using MiroLin.Tech.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class BnkFileStatementLink2RecRightDef :
		RepositoryFunctionalRightDef<BnkFileStatementLink2Rec, long, RepositorySecured<BnkFileStatementLink2Rec, long>,
			BnkFileStatementRights>
	{
	}
}
