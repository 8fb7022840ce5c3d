/*
 * Declares the CRUD right sets for incoming files and import rejects and two download rights with
 * their own names and values. The incoming-file set also carries the import download right.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.ExportImport
{
    [MiroLin.Tools.ClassId("AD88B7BA-8CD4-4F6A-B694-DA73D5913968")]
    public class IncomingFileRights : CrudRights<IncomingFile>
    {
        public override string NodeName => SR.EntityName_IncomingFile;
        /// <summary>
        /// The manage-by-user set is the base CRUD set plus DownloadImportFileRight, passed in as
        /// its single shared instance.
        /// </summary>
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => InitRightsCol(() => base.ManageByUserRights, SimpleRight<DownloadImportFileRight>.Inst);
    }

    [MiroLin.Tools.ClassId("B5999324-3FCC-4488-A372-46F9ED856209")]
    public class ImportRejectRights : CrudRights<ImportReject>
    {
        public override string NodeName => SR.EntityName_ImportReject;
    }

    /// <summary>Downloading the content of an imported file.</summary>
    public class DownloadImportFileRight : SimpleRight<DownloadImportFileRight>
    {
        public override string Name => "R_DownloadImportFile";
        public override string LocalizedName => SR.FR_DownloadContent;
        public override short Value => 109;
    }

    /// <summary>Downloading the content of an exported file.</summary>
    public class DownloadExportFileRight : SimpleRight<DownloadExportFileRight>
    {
        public override string Name => "R_DownloadExportFile";
        /// <summary>
        /// Both download rights share one localized name and are told apart by Name and Value.
        /// </summary>
        public override string LocalizedName => SR.FR_DownloadContent;
        public override short Value => 110;
    }
}
