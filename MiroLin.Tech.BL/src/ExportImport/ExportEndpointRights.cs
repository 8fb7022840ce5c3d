/*
 * Declares the rights and one setting of the export/import entities. Five CrudRights classes cover
 * ExportFolder, OutgoingMail, ImportFolder, EntityFileLink and Converter, each tagged with a fixed
 * class id and naming its node by the entity's localized name. RunExportRight is a standalone
 * right with a constant name, caption and value. ExportByFilterPrefixSetting holds the prefix of
 * files written by exports by filter.
 */
using System;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Settings;

namespace MiroLin.Tech.BL.ExportImport
{
    [MiroLin.Tools.ClassId("0B57DC3D-5720-4565-BF90-A4AE4D0ACF07")]
    public class ExportFolderRights : CrudRights<ExportFolder>
    {
        public override string NodeName => SR.EntityName_ExportFolder;
    }

    [MiroLin.Tools.ClassId("513E2271-E31E-470D-85D7-7CCD0B01A4D1")]
    public class OutgoingMailRights : CrudRights<OutgoingMail>
    {
        public override string NodeName => SR.EntityName_OutgoingMail;
    }

    [MiroLin.Tools.ClassId("BD8BD1C0-59E4-4613-9925-99F6E2A8C0E3")]
    public class ImportFolderRights : CrudRights<ImportFolder>
    {
        public override string NodeName => SR.EntityName_ImportFolder;
    }

    [MiroLin.Tools.ClassId("2A301F7E-CBD3-4162-954E-495002111C93")]
    public class EntityFileLinkRights : CrudRights<EntityFileLink>
    {
        public override string NodeName => SR.EntityName_EntityFileLink;
    }

    [MiroLin.Tools.ClassId("5BB784FE-51F3-4FA9-A7B9-287ABC46B241")]
    public class ConverterRights : CrudRights<Converter>
    {
        public override string NodeName => SR.EntityName_Converter;
    }

    /// <summary>
    /// A right that stands alone rather than CRUD on one entity type: Name and LocalizedName are
    /// constants, and Value is fixed at 11.
    /// </summary>
    public class RunExportRight : SimpleRight<RunExportRight>
    {
        public override string Name => "R_RunExport";
        public override string LocalizedName => SR.FR_RunExport;
        public override short Value => 11;
    }

    /// <summary>Prefix of the files written by exports by filter; empty: none.</summary>
    public class ExportByFilterPrefixSetting : BaseSetting<string>
    {
        public ExportByFilterPrefixSetting()
            : base(new Guid(@"5A1C7E93-8D24-4B6F-9E02-C3F6A8D1B745"), SettingDefLevel.Public, false, SR.Keys_SR.GetString, "", SR.Keys_SR.ExportByFilterPrefix)
        {
        }

        public override string DefaultValue => string.Empty;

        /// <summary>
        /// A null stored string reads as empty, the same as DefaultValue, so the prefix is never
        /// null; e.g. null gives "" while "EXP_" stays "EXP_".
        /// </summary>
        public override string ValueFromString(string str) => str ?? string.Empty;
    }
}
