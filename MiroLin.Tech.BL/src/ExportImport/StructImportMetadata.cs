using System.Collections.Generic;
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport
{
    public enum StructImportResult : byte { ReadyForImport, Imported, Rejected, Ignored }

    /// <summary>One entity read from a structured file: the raw field values by property path and what became of it.</summary>
    public class StructImportMetadataContainer
    {
        public IEntityWithExtenders ImportedEntityWithExtenders { get; set; }
        public Dictionary<string, string> FieldValues { get; set; } = new Dictionary<string, string>();
        public StructImportResult ImportResult { get; set; }
        public IList<IImportError> Errors { get; set; } = new List<IImportError>();
    }

    /// <summary>Reads and writes entities in the file layout of a Structure.</summary>
    public partial class EngineConfigurator
    {
        /// <summary>State of one structured import: the structure, the file and the run it belongs to.</summary>
        public class StructImportContext
        {
            public Structure Structure { get; set; }
            public IncomingFile File { get; set; }
            public MiroLin.Tech.BL.RecEngine.OperationRegistry Run { get; set; }
        }
    }
}
