/*
 * Fixes up references for index rates read from JSON. It first checks that the entity, its config
 * item and the import context are given, throwing ArgumentNullException otherwise. It then
 * replaces the entity's currency with the one the import context resolves, using the currency's Id
 * as the match key.
 */
using System;
using MiroLin.BL.Serialization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;

namespace BRADEREX.GeneralSetup.BL
{
	public class IndexRateJSONImportExportProcessor: JSONImportExportProcessor<IndexRate, int>
	{
		protected override void ResolveOrCreateReferencedEntitiesForImport(MiroLin.BL.EntityWithExtenders<IndexRate, int> entityWithExtenders, 
			JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
		{
			if (null == entityWithExtenders)
			{
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}

			if (null == importConfigItem)
			{
				throw new ArgumentNullException(nameof(importConfigItem));
			}
			if (null == importContext)
			{
				throw new ArgumentNullException(nameof(importContext));
			}

			entityWithExtenders.Entity.Currency = 
				importContext.ResolveEntity(entityWithExtenders.Entity.Currency, e => e.Id);
		}
	}
}
