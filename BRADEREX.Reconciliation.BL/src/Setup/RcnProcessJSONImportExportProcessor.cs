/*
 * Exports and imports reconciliation processes as JSON. Export loads the chosen processes with
 * their rule links, adds the processes, the links and the rules they point to into the storage,
 * and serializes it. Import replaces the process code with the new code from the import settings
 * and hands the rest to the generic process import helper with this module's rule, parameter,
 * element, process and link types. The configuration enables both directions.
 */
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.ExportImport.Excel;
using System.Linq.Expressions;

namespace BRADEREX.Reconciliation.BL.Setup
{
	public class RcnProcessJSONImportExportProcessor : JSONImportExportProcessor<RcnProcess, long>
	{
		protected override string ExportCheckedImpl(IEnumerable<long> ids, JSONStorage storage)
		{
			if (storage == null) throw new ArgumentNullException(nameof(storage));

			// FetchMany loads the Rules collection in the same query, so the SelectMany calls
			// below work on links that are already loaded.
			var rcnProcessList = IocContainer.Get<IRepository<RcnProcess, long>>().Queryable
											 .Where(p => ids.Contains(p.Id)).FetchMany(p => p.Rules).ToList();

			storage.AddMany(rcnProcessList);

			storage.AddMany(rcnProcessList.SelectMany(e => e.Rules));
			storage.AddMany(rcnProcessList.SelectMany(e => e.Rules).Select(e => e.Rule));

			return JSONImportExportHelper.Serialize(storage);
		}

		protected override object ImportEntityJSONImpl(object entity, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			if (importConfigItem == null) throw new ArgumentNullException(nameof(importConfigItem));

			var rcnProcess = (RcnProcess)entity;

			rcnProcess.Code = importConfigItem.NewCode;

			return RcnJSONImportHelper.ImportProcessFromJSON<RcnRule, long, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule>(importContext, storage, rcnProcess, importConfigItem.ActionForEntity);
		}
	}

	public class RcnProcessJSONExportImportConfiguration : JSONExportImportConfiguration<RcnProcess>
	{
		public override void Init()
		{
			SetExportAvailability(JSONExportImportAvailability.Available);
			SetImportAvailability(JSONExportImportAvailability.Available);
		}
	}
}
