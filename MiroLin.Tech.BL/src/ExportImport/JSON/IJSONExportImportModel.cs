namespace MiroLin.Tech.BL.ExportImport.JSON
{
    /// <summary>A model that stands for a T in the JSON export and import, with hooks around the update of its entity.</summary>
    public interface IJSONExportImportModel<T>
    {
        void BeforeUpdate();
        void AfterUpdate();
    }
}
