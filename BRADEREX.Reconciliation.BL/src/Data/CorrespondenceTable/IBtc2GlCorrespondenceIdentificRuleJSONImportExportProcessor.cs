/*
 * Sets up JSON export and import for identification rules, with both directions made available.
 * During import the processor replaces each reference on the rule with an entity resolved through
 * the import context. The account is found through its master's code, the bank, branch and
 * correspondence by Code, and the country by Id. A null import context throws. A missing entity is
 * left untouched.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using System;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
	/// <summary>
	/// IBtc2GlCorrespondenceIdentificRule exp/imp processor
	/// </summary>
	public class Btc2GlCorrespondenceIdentificRuleJSONImportExportProcessor : JSONImportExportProcessor<Btc2GlCorrespondenceIdentificRule, long>
	{

        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<Btc2GlCorrespondenceIdentificRule, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            if (importContext == null)
            {
                throw new ArgumentNullException(nameof(importContext));
            }

            // A null wrapper or entity leaves nothing to resolve, so the method returns without
            // changes.
            var entity = entityWithExtenders?.Entity;
            if (entity == null)
            {
                return;
            }

            // Unlike the other references, the account is matched by its Master's Code rather than
            // a key of its own, with MasterCode as the second selector.
            entity.Account = importContext.ResolveEntity(entity.Account, c => c.Master.Code, c => c.MasterCode);
            entity.Bank = importContext.ResolveEntity(entity.Bank, c => c.Code, true);
            entity.BankBranch = importContext.ResolveEntity(entity.BankBranch, c => c.Code, true);
            // The correspondence is found by its Code, which Btc2GlCorrespondenceValidator keeps
            // unique.
            entity.Correspondence = importContext.ResolveEntity(entity.Correspondence, c => c.Code, true);
            // Country is matched by Id, the same way as the currency on correspondence rows.
            entity.Country = importContext.ResolveEntity(entity.Country, c => c.Id, true);
        }
        
    }
	/// <summary>
	/// Registers identification rules for JSON exchange, which the processor above then serves.
	/// </summary>
	public class Btc2GlCorrespondenceIdentificRuleJSONExportImportConfiguration : JSONExportImportConfiguration<Btc2GlCorrespondenceIdentificRule>
	{


		/// <summary>
		/// Инициализация.
		/// </summary>
		public override void Init()
		{
			SetExportAvailability(JSONExportImportAvailability.Available);
			SetImportAvailability(JSONExportImportAvailability.Available);
		}

		
	}

}
