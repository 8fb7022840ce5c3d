/*
 * Maps CmpFileStore through the base file-store map and sets its primary-key column name to
 * CMP_FILES_ID.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;

namespace BRADEREX.GeneralSetup.BL
{
	public class CompanyFileStoreNhibMap : BaseFileStoreNhibMap<CmpFileStore, Company>
	{
		public CompanyFileStoreNhibMap()
		{
			MappingConvention.TablePKColName(this, "CMP_FILES_ID");
		}
	}
}
