/*
 * Secures the BnkFileEntryLink2Rec repository with BnkFileStatementRights; the class adds no
 * members.
 */
using MiroLin.Tech.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class BnkFileEntryLink2RecRightDef :
		RepositoryFunctionalRightDef<BnkFileEntryLink2Rec, long, RepositorySecured<BnkFileEntryLink2Rec, long>,
			BnkFileStatementRights>
	{
	}
}
