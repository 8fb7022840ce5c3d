/*
 * Maps BnkFileStatementLink2Rec to table BNKFLSTLNK, stores its ImportErrors set in
 * BNKFLSTLNK_ERRS, and registers the entity for auditing.
 */
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class BnkFileStatementLink2RecNhibMap :
		EntityExtenderNhibMap<BnkFileStatementLink2Rec, BnkFileStatement, long>
	{
		public BnkFileStatementLink2RecNhibMap()
		{
			this.TableName("BNKFLSTLNK");

			this.TableName(t => t.ImportErrors, "BNKFLSTLNK_ERRS");

			MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkFileStatementLink2Rec), false);
		}
	}
}
