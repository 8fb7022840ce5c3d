namespace MiroLin.Tech.BL.Security.Rights
{
    /// <summary>Marks a rights container whose entities carry comments; the comments screens require it.</summary>
    public interface ICommentsRights { }

    /// <summary>Marks a rights container whose entities are imported and exported by structures.</summary>
    public interface IStructureImportExportRights { }

    /// <summary>Marks a rights container whose entities take part in the technological (JSON) import and export.</summary>
    public interface ITechnologicalImportExportRights { }
}
