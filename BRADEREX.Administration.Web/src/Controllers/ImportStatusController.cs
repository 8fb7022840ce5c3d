/*
 * Backs the import status portlet, which lists incoming import files with their counts and state.
 * ImportStatusPortletModel is the row shape: stored counters, two derived totals, and four link
 * properties that turn a stored class id into a list-task link through ClassesByIdRegistry and
 * ControllerTools. ImportStatusController hands its filter helper, repositories and data loader to
 * the generic portlet base class. It overrides only the page scripts, the ledger model and the
 * related links shown beside the grid.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using BRADEREX.Administration.Web.Models.ImportStatusPortlet;
using Controller = System.Web.Mvc.Controller;

namespace BRADEREX.Administration.Web.Controllers
{
    public class ImportStatusPortletModel
    {
        public string FileId { get; set; }
        public string FilePath { get; set; }
        public string ImportedEntityPath { get; set; }
        public IncomingFileState Status { get; set; }

        /// <summary>
        /// Holds display text for Status alongside the raw enum value; nothing in this class fills
        /// it.
        /// </summary>
        public string StatusLocalized { get; set; }

        public virtual DateTime CreationDateTime { get; set; }

        public virtual DateTime ModificationDateTime { get; set; }

        public long ImportedCount { get; set; }

        public long RejectedCount { get; set; }

        public long UpdatedCount { get; set; }

        public long IgnoredCount { get; set; }


        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public string ImportedBankEntryPath { get; set; }
        public string ImportedBankEntry2FilePath { get; set; }
        public long ImportedBankEntryCount { get; set; }

        public string PostedToCashEntryPath { get; set; }
        public string PostedToCashEntry2FilePath { get; set; }
        public string PostedToCashStmntLink2StatePath { get; set; }
        public string PostedToCashEntryLink2StatePath { get; set; }
        public long PostedToCashCount { get; set; }
        public long PostedToCashRejectedStmntsCount { get; set; }
        public long PostedToCashIgnoredStmntsCount { get; set; }
        public long PostedToCashRejectedEntriesCount { get; set; }

        public string PostedToRecEntryPath { get; set; }
        public string PostedToRecEntry2FilePath { get; set; }
        public string PostedToRecStmntLink2StatePath { get; set; }
        public string PostedToRecEntryLink2StatePath { get; set; }
        public long PostedToRecCount { get; set; }
        public long PostedToRecRejectedStmntsCount { get; set; }
        public long PostedToRecIgnoredStmntsCount { get; set; }
        public long PostedToRecRejectedEntriesCount { get; set; }

        /// <summary>
        /// Counts the rows that were written: for example, 5 imported and 2 updated give 7.
        /// Rejected and ignored rows are left out.
        /// </summary>
        public long ImpUpdCount
        {
            get { return ImportedCount + UpdatedCount; }
        }

        /// <summary>
        /// Adds rejected rows to the written ones, so 5 imported, 2 updated and 1 rejected give 8;
        /// ignored rows are still excluded.
        /// </summary>
        public long ImpUpdRejCount
        {
            get { return ImportedCount + UpdatedCount + RejectedCount; }
        }

        /// <summary>
        /// Returns null when no class id is stored or when the registry knows no type for that id.
        /// Otherwise it returns the list-task link built from the type's full name.
        /// </summary>
        public string HandlerController
        {
            get
            {
                if (ImportedEntityPath == null)
                    return null;
                var type = ClassesByIdRegistry.GetTypeById(ImportedEntityPath);
                return type != null ? ControllerTools.GetListTaskLink(type.FullName) : null;
            }
        }

        /// <summary>
        /// Resolved the same way as HandlerController, starting from ImportedBankEntryPath.
        /// </summary>
        public string ImportedBankEntryController
        {
            get
            {
                if (ImportedBankEntryPath == null)
                    return null;
                var type = ClassesByIdRegistry.GetTypeById(ImportedBankEntryPath);
                return type != null ? ControllerTools.GetListTaskLink(type.FullName) : null;
            }
        }

        /// <summary>
        /// Same resolution, starting from PostedToCashEntryPath.
        /// </summary>
        public string PostedToCashController
        {
            get
            {
                if (PostedToCashEntryPath == null)
                    return null;
                var type = ClassesByIdRegistry.GetTypeById(PostedToCashEntryPath);
                return type != null ? ControllerTools.GetListTaskLink(type.FullName) : null;
            }
        }

        /// <summary>
        /// Same resolution, starting from PostedToRecEntryPath.
        /// </summary>
        public string PostedToRecController
        {
            get
            {
                if (PostedToRecEntryPath == null)
                    return null;
                var type = ClassesByIdRegistry.GetTypeById(PostedToRecEntryPath);
                return type != null ? ControllerTools.GetListTaskLink(type.FullName) : null;
            }
        }
    }

    [DisplayEntityName(nameof(MiroLin.Tech.BL.SR.EntityName_ImportStatusPortlet), typeof(MiroLin.Tech.BL.SR))]
    [ControllerTaskCategory(typeof(PortletCategoryAdm), EntityUsage.Portelt, false, null, "IMPORT_STATS_PT", 10)]
    public class ImportStatusController : BasePortletController<IncomingFile, long, ImportStatusDto, ImportStatusPortletModel, ImportStatusPortletFilter, ImportStatusPortletFilterModel, ImportStatusPortletStructure, ImportStatusPortletRights>
    {
        /// <summary>
        /// Every dependency stays lazy and is passed to the base class unchanged.
        /// </summary>
        public ImportStatusController(Lazy<IBaseFilterControllerHelper<IncomingFile, long, ImportStatusPortletFilter, ImportStatusPortletFilterModel>> filterControllerHelper,
                                      Lazy<IEntityProjectionSettingsRepository<ImportStatusPortletStructure>> structureRepo,
                                      Lazy<IEntityProjectionSettingsRepository<ImportStatusPortletFilter>> filterRepo,
                                      Lazy<IBaseDataLoader<ImportStatusPortletFilter, ImportStatusDto, ImportStatusPortletStructure>> dataLoader)
            : base(filterControllerHelper, structureRepo, filterRepo, dataLoader)
        {
        }

        /// <summary>
        /// The custom script carrying the import localization from IncomingFileController is added
        /// first, then the base scripts, then the portlet grid script. The registration order in
        /// ViewData is therefore custom, then base, then portlet.
        /// </summary>
        protected override void InitializeScriptForIndex()
        {
            JavascriptHelper.AddCustomGridScript(ViewData, "importIncomingFileGridScript", IncomingFileController.GetImportLocalizationScript());
            base.InitializeScriptForIndex();
            JavascriptHelper.AddGridScript(ViewData, "importStatusPortlet");
        }

        /// <summary>
        /// Supplies the portlet's own ledger model in place of the base one.
        /// </summary>
        protected override BaseSimpleGridLedgerModel CreateLedgerInstance()
        {
            return new ImportStatusPortletLedgerModel();
        }

        /// <summary>
        /// Builds four links in a fixed order. The structure and filter links take their captions
        /// from shared resource strings; the import folder and incoming file links use their
        /// controllers' captions.
        /// </summary>
        protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
        {
            return new List<LedgerRelatedLink>
               {
                    new LedgerRelatedLink(MiroLin.Web.SR.Structure.UpperFirst(), ControllerTools.GetListTaskLink(typeof(ImportStatusPortletStructureController))),
                    new LedgerRelatedLink(MiroLin.Web.SR.Filter.UpperFirst(), ControllerTools.GetListTaskLink(typeof(ImportStatusFilterController))),
                    new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(ImportFolderController)), ControllerTools.GetListTaskLink(typeof(ImportFolderController))),
                    new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(IncomingFileController)), ControllerTools.GetListTaskLink(typeof(IncomingFileController)))
               };
        }
    }
}
