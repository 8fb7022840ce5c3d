/*
 * Loads one page of incoming files for the import status portlet, then fills in each row's
 * statement counts. The file query is narrowed by period, imported entity and folders, counted,
 * paged newest first and copied into DTOs. Afterwards every registered statement import helper
 * adds to each row its bank entry count. Through its entry helpers, split into the Cash and Rec
 * modules, it also adds the posted, rejected and ignored counts. Only the rows of the loaded page
 * are enriched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;

namespace MiroLin.Tech.BL.Dashboards.ImportStatusPortlet
{
    /// <summary>Rows of the import status portlet: the incoming files of the filter's period (from today, this week's Monday or
    /// this month's first day), imported entity and folders, with the counts of their import, newest first, and of their
    /// statements' bank entries and of those posted to Cash and to Reconciliation, rejected or ignored.</summary>
    public class ImportStatusPortletDataLoader : BasePortletDataLoader<ImportStatusPortletFilter, ImportStatusDto, ImportStatusPortletStructure>
    {
        public ImportStatusPortletDataLoader(ISessionHelper ses) : base(ses) { }

        protected override IReadOnlyCollection<ImportStatusDto> ReadData(ImportStatusPortletFilter filter, ImportStatusPortletStructure structure,
            IReadOnlyCollection<Expression<Func<ImportStatusDto, object>>> requiredFields, int page, int pageSize, out long count)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            var files = IocContainer.Get<IRepository<IncomingFile, long>>().Queryable;
            // The period is measured from the UTC date, so near midnight the local day and the
            // filter's day can differ.
            var today = DateTimeHelper.UtcToday;
            // (DayOfWeek + 6) % 7 is the number of days since Monday: on a Wednesday (3) it is 2,
            // on a Sunday (0) it is 6, so the bound is always that week's Monday. For ThisMonth on
            // the 17th, 1 - 17 = -16 days gives the 1st. Any other period gives null, so there is
            // no lower bound.
            DateTime? from = filter.Period == PortletPeriod.Today ? today
                : filter.Period == PortletPeriod.ThisWeek ? today.AddDays(-(((int)today.DayOfWeek + 6) % 7))
                : filter.Period == PortletPeriod.ThisMonth ? today.AddDays(1 - today.Day) : null;
            if (from != null) files = files.Where(f => f.CreationDateTime >= from.Value);
            if (!string.IsNullOrEmpty(filter.ImportedEntityPath)) files = files.Where(f => f.ImportStructure.EntityPath.ToLower() == filter.ImportedEntityPath.ToLowerInvariant()); // class ids, whatever their case
            // A null folder set counts as empty; with no ids, the next line adds no folder
            // condition.
            var folders = (filter.Folders ?? new HashSet<ImportFolder>()).Select(f => f.Id).ToArray();
            if (folders.Length > 0) files = files.Where(f => folders.Contains(f.ParentFolder.Id));
            count = files.Count();
            // The id breaks ties between files created at the same moment, so the pages stay
            // stable. The page is 1-based: page 3 of 20 skips 40 rows. FileStore and
            // ImportStructure are fetched with the page because the DTOs read their name and
            // entity path.
            var rows = files.OrderByDescending(f => f.CreationDateTime).ThenByDescending(f => f.Id).Skip((page - 1) * pageSize).Take(pageSize)
                .Fetch(f => f.FileStore).Fetch(f => f.ImportStructure).ToList()
                .Select(f => new ImportStatusDto
                {
                    FileId = f.Id, FilePath = f.FileStore?.Name, ImportedEntityPath = f.ImportStructure?.EntityPath, Status = f.FileState,
                    CreationDateTime = f.CreationDateTime, ModificationDateTime = f.ModificationDateTime ?? f.CreationDateTime,
                    ImportedCount = f.NumberOfEntitiesImported, RejectedCount = f.NumberOfEntitiesRejected, UpdatedCount = f.NumberOfEntitiesUpdated,
                    IgnoredCount = f.NumberOfEntitiesIgnored, ErrorMessage = f.ErrorMessage
                }).ToList();
            // The counts use += because every helper adds its own share to the same row, for
            // example 3 entries from one helper and 5 from another give 8.
            foreach (var hlp in IocContainer.GetAll<IFileStatementImportHelper>())
            {
                // The Cash and Rec entry helpers are picked once per helper and reused for every
                // row; an entry helper of any other module adds nothing.
                var cashHelpers = hlp.GetEntryHelpers().Where(h => h.ModuleID == ModuleID.Cash).ToList();
                var recHelpers = hlp.GetEntryHelpers().Where(h => h.ModuleID == ModuleID.Rec).ToList();
                foreach (var row in rows)
                {
                    row.ImportedBankEntryPath = hlp.EntryPath;
                    row.ImportedBankEntry2FilePath = hlp.Entry2FilePath;
                    // Every count is asked per file id, one call per row and helper, so the cost
                    // grows with the page size times the number of helpers.
                    row.ImportedBankEntryCount += hlp.GetTotalEntriesCountByFile(row.FileId);
                    foreach (var cash in cashHelpers)
                    {
                        row.PostedToCashEntryPath = cash.ImportedEntryPath;
                        row.PostedToCashEntry2FilePath = cash.ImportedEntry2FilePath;
                        row.PostedToCashStmntLink2StatePath = cash.StatementLink2StatePath;
                        row.PostedToCashEntryLink2StatePath = cash.EntryLink2StatePath;
                        row.PostedToCashCount += cash.GetImportedEntriesCountByFile(row.FileId);
                        row.PostedToCashRejectedStmntsCount += cash.GetRejectedStatementsCountByFile(row.FileId);
                        row.PostedToCashIgnoredStmntsCount += cash.GetIgnoredStatementsCountByFile(row.FileId);
                        row.PostedToCashRejectedEntriesCount += cash.GetRejectedEntriesCountByFile(row.FileId);
                    }
                    foreach (var rec in recHelpers)
                    {
                        row.PostedToRecEntryPath = rec.ImportedEntryPath;
                        row.PostedToRecEntry2FilePath = rec.ImportedEntry2FilePath;
                        row.PostedToRecStmntLink2StatePath = rec.StatementLink2StatePath;
                        row.PostedToRecEntryLink2StatePath = rec.EntryLink2StatePath;
                        row.PostedToRecCount += rec.GetImportedEntriesCountByFile(row.FileId);
                        row.PostedToRecRejectedStmntsCount += rec.GetRejectedStatementsCountByFile(row.FileId);
                        row.PostedToRecIgnoredStmntsCount += rec.GetIgnoredStatementsCountByFile(row.FileId);
                        row.PostedToRecRejectedEntriesCount += rec.GetRejectedEntriesCountByFile(row.FileId);
                    }
                }
            }
            return rows;
        }
    }
}
