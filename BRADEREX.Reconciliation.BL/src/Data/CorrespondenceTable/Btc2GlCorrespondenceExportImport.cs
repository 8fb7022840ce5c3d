/*
 * Sets up JSON export and import for Btc2GlCorrespondence. The configuration class makes both
 * directions available. During import the processor walks every correspondence row and clears its
 * id. It then relinks the row's currency to an entity matched by Id, and its left and right map
 * items to entities matched by Code, all through the shared import context.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;
using System;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
	/// <summary>
	/// Btc2GlCorrespondence exp/imp processor
	/// </summary>
	public class Btc2GlCorrespondenceJSONImportExportProcessor : JSONImportExportProcessor<Btc2GlCorrespondence, long>
	{

        /// <summary>
        /// Runs once per imported correspondence and changes its rows in place, so later import
        /// steps see the relinked references.
        /// </summary>
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<Btc2GlCorrespondence, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // A missing import context is a caller error, while a missing wrapper or entity just
            // leaves nothing to relink.
            if (importContext == null)
            {
                throw new ArgumentNullException(nameof(importContext));
            }

            var entity = entityWithExtenders?.Entity;
            if (entity == null)
            {
                return;
            }

            entity.Correspondences.ForEach(c =>
            {
                // Zeroing the id keeps an imported row from carrying the id it had in the system
                // it was exported from.
                c.Id = 0;
                // The currency is matched by Id, unlike the map items below, which are matched by
                // Code.
                c.DiscrCurrency = importContext.ResolveEntity(c.DiscrCurrency, cc => cc.Id, true);
                // LeftMap items are resolved by Code inside the context; RightMap gets the same
                // treatment next.
                importContext.ResolveCollection(c
                    , cc => cc.LeftMap
                    , cc => cc.Code
                    , null);
                importContext.ResolveCollection(c
                    , cc => cc.RightMap
                    , cc => cc.Code
                    , null);
            });
        }
        

    }

	/// <summary>
	/// Registers Btc2GlCorrespondence for JSON exchange, which the processor above then serves.
	/// </summary>
	public class Btc2GlCorrespondenceSONExportImportConfiguration : JSONExportImportConfiguration<Btc2GlCorrespondence>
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
