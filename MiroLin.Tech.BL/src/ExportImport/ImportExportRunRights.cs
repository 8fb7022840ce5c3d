using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>Right to import entities by an import structure.</summary>
    public class RunImportRight : SimpleRight<RunImportRight>
    {
        public override string Name => "R_RunImport";
        public override string LocalizedName => SR.FR_RunImport;
        public override short Value => 14;
    }

    /// <summary>Right to export entities as JSON (technological export).</summary>
    public class RunTechnologicalExportRight : SimpleRight<RunTechnologicalExportRight>
    {
        public override string Name => "R_RunTechnologicalExport";
        public override string LocalizedName => SR.FR_RunTechnologicalExport;
        public override short Value => 15;
    }

    /// <summary>Right to import entities from JSON (technological import).</summary>
    public class RunTechnologicalImportRight : SimpleRight<RunTechnologicalImportRight>
    {
        public override string Name => "R_RunTechnologicalImport";
        public override string LocalizedName => SR.FR_RunTechnologicalImport;
        public override short Value => 16;
    }
}
