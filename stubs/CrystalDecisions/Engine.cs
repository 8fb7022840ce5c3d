// Stand-in for CrystalDecisions.CrystalReports.Engine: a report document that loads its template, takes the bound rows
// and parameter values, and exports them as a plain document (see ReportWriter); it does not read the template layout.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Section { }

    public class ParameterFieldDefinition : IParameterField
    {
        public string Name { get; internal set; }
        internal object Value;
    }

    public class ReportDefinition { public List<Section> Sections { get; } = new List<Section>(); }

    public class DataDefinition { public List<ParameterFieldDefinition> ParameterFields { get; } = new List<ParameterFieldDefinition>(); }

    public class ReportDocument : Component
    {
        readonly ReportDefinition reportDefinition = new ReportDefinition();
        readonly DataDefinition dataDefinition = new DataDefinition();
        object dataSource;

        public string FileName { get; private set; }
        public ReportDefinition ReportDefinition { get { EnsureLoaded(); return reportDefinition; } }
        public DataDefinition DataDefinition { get { EnsureLoaded(); return dataDefinition; } }

        public virtual void Load(string filename)
        {
            // A missing file throws FileNotFoundException here, where Crystal Reports throws its
            // own LoadSaveReportException.
            if (!File.Exists(filename)) throw new FileNotFoundException("Load report failed.", filename);
            FileName = filename;
        }

        protected virtual void EnsureLoaded()
        {
            if (FileName == null) throw new InvalidOperationException("Load report failed: no report is loaded.");
        }

        public void SetDataSource(object dataSource) { EnsureLoaded(); this.dataSource = dataSource; }

        public void SetParameterValue(string name, object val)
        {
            var field = DataDefinition.ParameterFields.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            // A name with no matching parameter field adds a new field here; Crystal Reports
            // throws instead, because its fields come only from the report template.
            if (field == null) DataDefinition.ParameterFields.Add(field = new ParameterFieldDefinition { Name = name });
            field.Value = val;
        }

        public Stream ExportToStream(ExportFormatType formatType) => new MemoryStream(Export(formatType));

        public void ExportToDisk(ExportFormatType formatType, string fileName) => File.WriteAllBytes(fileName, Export(formatType));

        byte[] Export(ExportFormatType formatType)
        {
            EnsureLoaded();
            var title = Path.GetFileNameWithoutExtension(this is ReportClass rc ? rc.ResourceName : FileName);
            return ReportWriter.Write(formatType, title, dataDefinition.ParameterFields.ConvertAll(p => new KeyValuePair<string, object>(p.Name, p.Value)), dataSource);
        }

        public void Close() { dataSource = null; FileName = null; }
    }

    /// <summary>Strongly typed report: the template is the resource FullResourceName embedded in the subclass's assembly.</summary>
    public class ReportClass : ReportDocument
    {
        bool loaded;
        public virtual string ResourceName { get; set; }
        public virtual bool NewGenerator { get; set; }
        public virtual string FullResourceName { get; set; }

        protected override void EnsureLoaded()
        {
            if (loaded) return;
            using (var s = GetType().Assembly.GetManifestResourceStream(FullResourceName))
                if (s == null) throw new InvalidOperationException("Load report failed: no embedded resource " + FullResourceName);
            loaded = true;
        }
    }
}
