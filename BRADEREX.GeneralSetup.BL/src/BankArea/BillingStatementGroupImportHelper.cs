/*
 * Imports one billing statement group from a parsed DTS root object into the repository, then its
 * billing statements in batches, and records which file and run produced the group. The caller
 * learns how many groups exist from Get1stLevelDTSEntitiesCount and then calls
 * Import1stLevelDTSEntity with an index into that list. Each call maps the group, saves it, hands
 * its statements to ImportEntries, and saves an EntityFileLink keyed by the group's Id.
 * ImportEntries sets the same group object as ParentStatementGroup on every statement it creates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
#pragma warning disable CS1591
	public class BillingStatementGroupImportHelper : IDTSImportHelper<BillingStatementGroup>
	{
		public int? Get1stLevelDTSEntitiesCount(DTSRootObject dtsRoot)
		{
			if (dtsRoot == null)
				throw new ArgumentNullException(nameof(dtsRoot));
			// Returns null rather than zero when the root has no group list.
			return dtsRoot.BillingStatementGroup?.Count;
		}
		
		public long Import1stLevelDTSEntity(IncomingFile inFile, DTSRootObject dtsRoot, int dtsEntityNmbr,
			int batchSize, OperationRegistry run, int structRev)
		{
			if (inFile == null)
				throw new ArgumentNullException(nameof(inFile));
			if (dtsRoot == null)
				throw new ArgumentNullException(nameof(dtsRoot));

			// The stopwatch runs only when debug logging is on, but DebugFormatWatched receives it
			// either way.
			Stopwatch sw = new Stopwatch();
			if (FileImportHelper.Log.IsDebugEnabled)
				sw.Start();

			var repoBillStGrp = IocContainer.Get<IRepository<BillingStatementGroup, long>>();
			var repoEntityFileLink = IocContainer.Get<IRepository<EntityFileLink, long>>();
			// dtsEntityNmbr must be a valid index into the list counted by
			// Get1stLevelDTSEntitiesCount.
			DTSBillingStatementGroup dtsBillStGrp = dtsRoot.BillingStatementGroup[dtsEntityNmbr];
			var item = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<DTSBillingStatementGroup, BillingStatementGroup>(dtsBillStGrp);

			item.ParentFile = inFile;
			item.ReportIdentification = dtsRoot.ReportIdentification;
			item.SourceType = dtsRoot.SourceType;

			// The group is saved before ImportEntries runs, and the link below reads item.Id after
			// this call.
			repoBillStGrp.Update(item);


			ImportEntries(item, dtsBillStGrp.BillingStatement, batchSize);


			// Links the group to its source file and run, with version 0 and the structure and
			// revision used to read the file.
			var entityFileLink = new EntityFileLink
			                     {
				                     EntityType = typeof(BillingStatementGroup),
				                     EntityId = item.Id.ToStringInvariant(),
				                     File = inFile,
				                     Run = run,
				                     EntityVer = 0,
				                     UsedStructure = inFile?.ImportStructure,
				                     UsedStructRev = structRev
			                     };

			repoEntityFileLink.Update(entityFileLink);

			FileImportHelper.Log.DebugFormatWatched(sw,
				"StatementGroup (GroupIdentification:'{0}', File:'{1}') imported",
				item.GroupIdentification, inFile.FileStore.Name);

			return item.Id;
		}


		private static int ImportEntries(BillingStatementGroup billStGrp, IList<DTSBillingStatement> dtsBillStms,
			int batchSize)
		{
			// Nothing is imported when the group is null or there are no statements.
			if (billStGrp == null || dtsBillStms == null || dtsBillStms.Count == 0)
				return 0;

			var ses = IocContainer.Get<ISessionHelper>();
			var repoBillStm = IocContainer.Get<IRepository<BillingStatement, long>>();

			IMapper mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

			var list = new List<BillingStatement>();
			for (int i = 0; i < dtsBillStms.Count; i++)
			{
				var billStm = new BillingStatement {ParentStatementGroup = billStGrp};
				mapper.Map(dtsBillStms[i], billStm);
				list.Add(billStm);

				// Flushes when i is a nonzero multiple of batchSize or is the last index. With
				// batchSize 100 and 250 statements, the batches hold 101 (i = 0..100), 100
				// (101..200) and 49 items. batchSize must be nonzero once there are two or more
				// statements, because i % batchSize is then evaluated.
				if ((i != 0 && i % batchSize == 0)
				    || i == dtsBillStms.Count - 1)
				{
					repoBillStm.Update(list);
					ses.Flush();
					list.Clear();

					// Statements and their child types are removed from the session's first-level
					// cache after each flush, so the session does not hold every row imported so
					// far.
					ses.Evict1stLevelCacheByType<BillingStatementServiceTaxIdentification>();
					ses.Evict1stLevelCacheByType<BillingStatementService>();
					ses.Evict1stLevelCacheByType<BillingStatementCurrencyExchange>();
					ses.Evict1stLevelCacheByType<BillingStatementCompensation>();
					ses.Evict1stLevelCacheByType<BillingStatement>();
				}
			}

			return 0;
		}
	}
#pragma warning restore CS1591
}
