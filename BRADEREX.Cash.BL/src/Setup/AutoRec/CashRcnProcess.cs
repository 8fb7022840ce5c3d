/*
 * Defines the cash reconciliation process entity and its JSON export and import. Export loads the
 * requested processes together with their rule links, each link's rule and its actual parameter
 * values, then puts processes, links and rules into the storage and serialises it. Import can
 * replace the incoming process code with a new one from the import settings, then passes the
 * process to the shared reconciliation import helper with the chosen action. The configuration
 * class turns on both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	[EntityCategory(typeof(ManagementCategoryCash), EntityUsage.AllPossible, false, 10)]
	[DisplayResource(typeof(SR))]
	[DisplayEntityName(SR.Keys_SR.Process, typeof(SR))]
	[ClassId("B5EFAE14-A7FD-4146-98FB-DE4E18B1B6CC")]
	public class CashRcnProcess : RcnProcessBase<CashRcnProcess, CashRcnRule, CashRcnProcess2Rule>
	{}

	public class CashRcnProcessJSONImportExportProcessor : JSONImportExportProcessor<CashRcnProcess, long>
	{
		protected override string ExportCheckedImpl(IEnumerable<long> ids, JSONStorage storage)
		{
			if (storage == null) throw new ArgumentNullException(nameof(storage));

			// Rules is fetched twice because each ThenFetch or ThenFetchMany chain continues from
			// a single FetchMany: one chain loads the linked rule and the other loads the
			// parameter values.
			var processes = EagerFetch.FetchMany(
				IocContainer.Get<IRepository<CashRcnProcess, long>>().Queryable.Where(p => ids.Contains(p.Id)),
				p => p.Rules).ThenFetch(r => r.Rule).FetchMany(p => p.Rules).ThenFetchMany(r => r.ActualParamValues).ToList(); // the links' rules and parameter values written with them, not left out unloaded
			// Processes, their links and the linked rules are added as three separate groups, so
			// the storage holds each level as its own entity list.
			storage.AddMany<CashRcnProcess>(processes);
			storage.AddMany(processes.SelectMany(e => e.Rules));
			storage.AddMany(processes.SelectMany(e => e.Rules).Select(e => e.Rule));

			return JSON.ToJson(storage, true, true);
		}

		protected override object ImportEntityJSONImpl(object entity, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			if (importConfigItem == null) throw new ArgumentNullException(nameof(importConfigItem));

			var process = (CashRcnProcess) entity;
			// A null or empty NewCode keeps the code read from the JSON; otherwise the process is
			// imported under the new code.
			if (!string.IsNullOrEmpty(importConfigItem.NewCode)) process.Code = importConfigItem.NewCode;
			// The helper's return value, not the cast entity, is what this method hands back to
			// the import framework.
			return RcnJSONImportHelper.ImportProcessFromJSON<CashRcnRule, long, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule>(
				importContext,
				storage,
				process,
				importConfigItem.ActionForEntity);
		}
	}

	public class CashRcnProcessJSONExportImportConfiguration : JSONExportImportConfiguration<CashRcnProcess>
	{
		public override void Init()
		{
			SetExportAvailability(JSONExportImportAvailability.Available);
			SetImportAvailability(JSONExportImportAvailability.Available);
		}
	}
}
