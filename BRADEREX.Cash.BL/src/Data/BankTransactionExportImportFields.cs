/*
 * Configures which BankTransaction fields take part in export and import. Origin, origin flags and
 * both balance flags become optional. Reconciliation state and bank file entry details are
 * excluded.
 */
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security.Rights;
using BRADEREX.Cash.BL.Modularity;
using NHibernate.Validator;
using NHibernate.Validator.Constraints;
using MiroLin.Tools;
using MiroLin.Tech.BL.Users;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup;
using MiroLin;
using MiroLin.BL.Localization;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Mapping.ByCode;

namespace BRADEREX.Cash.BL.Data
{
	public class BankTransactionExportImportFields : ExportImportFieldsConfig<BankTransaction>
	{
		public BankTransactionExportImportFields()
		{
			NotRequired(e => e.Origin);
			NotRequired(e => e.OriginFlags);
			Exclude(e => e.RecState);
			NotRequired(e => e.UseInBalanceVal);
			NotRequired(e => e.UseInBalanceTrn);
			Exclude(e => e.BnkFileEntryDetails);
			// The Imp value limits this exclusion to the import side, unlike the other Exclude
			// calls here, which pass no such value.
			Exclude(e => e.Processed, ImpExpPropExcuded.Imp);
		}
	}
}
