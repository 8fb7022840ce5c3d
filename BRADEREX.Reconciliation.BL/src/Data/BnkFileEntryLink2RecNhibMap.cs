/*
 * Maps BnkFileEntryLink2Rec to table BNKFLENTLNK, stores its ImportErrors set in BNKFLENTLNK_ERRS,
 * and registers the entity for auditing.
 */
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class BnkFileEntryLink2RecNhibMap :
		EntityExtenderNhibMap<BnkFileEntryLink2Rec, BnkFileStatementEntry, long>
	{
		public BnkFileEntryLink2RecNhibMap()
		{
			this.TableName("BNKFLENTLNK");

			this.TableName(t => t.ImportErrors, "BNKFLENTLNK_ERRS");

			MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkFileEntryLink2Rec), false);
		}
	}
}
