using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>
    /// The report definitions of the modules, with their Crystal templates (.rpt) embedded in the report assemblies
    /// (*.Reporting.Crystal), and the IReportManager that renders them.
    /// </summary>
    public class CrystalReportManager : IReportManager
    {
        /// <summary>
        /// Stores the report under its Code with the template named templateFileName attached, unless a report with that
        /// Code is stored already (module initializers run on every upgrade). Without such a template the report is
        /// stored without a file.
        /// </summary>
        public static TBsdReport ReportStore<TBsdReport, TReportFile>(string templateFileName, TBsdReport report)
            where TBsdReport : class, IEntity<long>, IBsdReport<TReportFile>
            where TReportFile : class, IBsdReportFileStore, new()
        {
            var repo = IocContainer.Get<IRepository<TBsdReport, long>>();
            var code = report.Code;
            var stored = repo.Queryable.FirstOrDefault(r => r.Code == code);
            if (stored != null)
                return stored;

            var content = GetTemplate(templateFileName);
            if (content != null)
            {
                var types = IocContainer.Get<IRepository<Attachments.AttachmentType, short>>(); // the system's own files' type (the lists of the files join it)
                var file = new AttachedFileStore { Name = templateFileName, Description = report.Description, FileSize = content.Length, AttacheDateTime = DateTime.Now,
                    Type = types.Queryable.FirstOrDefault(t => t.Name == "INTERNAL") ?? types.Update(new Attachments.AttachmentType { Name = "INTERNAL", Description = "Internal", IsPredefined = true }) };
                file.SetContentWithoutEncryption(content);
                // The report's file store references the file without cascading: the file is saved first.
                IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(file);
                IocContainer.Get<ISessionHelper>().Flush(); // written: the module's next report, in its initializer's transaction, finds the type
                report.Files.Add(new TReportFile { FileStore = file });
            }
            return repo.Update(report);
        }

        /// <summary>The template embedded as "&lt;assembly&gt;.&lt;templateFileName&gt;" in a loaded or a *.Reporting.Crystal.dll assembly beside the program, or null.</summary>
        public static byte[] GetTemplate(string templateFileName)
        {
            foreach (var asm in ReportAssemblies())
            {
                var name = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + templateFileName, StringComparison.OrdinalIgnoreCase));
                if (name == null)
                    continue;
                using (var stream = asm.GetManifestResourceStream(name))
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
            return null;
        }

        private static System.Collections.Generic.IEnumerable<Assembly> ReportAssemblies()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Concat(
                Directory.Exists(dir) ? Directory.GetFiles(dir, "*.Reporting.Crystal.dll").Select(Assembly.LoadFrom) : Enumerable.Empty<Assembly>()).Distinct();
        }

        /// <summary>
        /// The report class (of a *.Reporting.Crystal assembly) whose template is the stored file of that name, else the
        /// template's content (a file store or its bytes) loaded as a report; filled with the model's rows and
        /// parameters and exported in the format.
        /// </summary>
        public object GetReport<TMasterSource, TMasterId, TMasterTarget, TBsdReport, TReportFile>(
            ReportModelHelper<TMasterSource, TMasterId, TMasterTarget, TBsdReport, TReportFile> model, OutputFormat format, object template)
            where TMasterSource : class, IEntity<TMasterId>
            where TMasterTarget : ReportModelMaster
            where TBsdReport : class, IEntity<long>, IBsdReport<TReportFile>
            where TReportFile : class, IBsdReportFileStore
        {
            var file = template as AttachedFileStore;
            ReportDocument report = file == null ? null : ReportAssemblies().Where(a => a.GetName().Name.EndsWith(".Reporting.Crystal", StringComparison.Ordinal))
                .SelectMany(a => a.GetTypes()).Where(t => typeof(ReportClass).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (ReportClass)Activator.CreateInstance(t))
                .FirstOrDefault(r => string.Equals(r.ResourceName, file.Name, StringComparison.OrdinalIgnoreCase));
            string path = null;
            if (report == null)
            {
                path = Path.GetTempFileName();
                File.WriteAllBytes(path, file != null ? file.GetContentPrepared() : (byte[])template);
                report = new ReportDocument();
                report.Load(path);
            }
            try
            {
                report.SetDataSource(model.GetMasterCollection().ToList());
                foreach (var parameter in model.Parameters)
                    report.SetParameterValue(parameter.Name, parameter.Value);
                return report.ExportToStream(ExportFormat(format));
            }
            finally
            {
                report.Close();
                if (path != null)
                    File.Delete(path);
            }
        }

        /// <summary>A report without template whose only row is the message, exported in the format.</summary>
        public static Stream GetMessageReport(string message, OutputFormat format)
        {
            var path = Path.GetTempFileName();
            var report = new ReportDocument();
            try
            {
                report.Load(path);
                report.SetDataSource(new[] { new { Message = message ?? string.Empty } });
                return report.ExportToStream(ExportFormat(format));
            }
            finally
            {
                report.Close();
                File.Delete(path);
            }
        }

        static ExportFormatType ExportFormat(OutputFormat format) => format == OutputFormat.Word ? ExportFormatType.WordForWindows
            : format == OutputFormat.RichText ? ExportFormatType.RichText
            : format == OutputFormat.Excel ? ExportFormatType.Excel : ExportFormatType.PortableDocFormat;

        /// <summary>The renderer (the CrystalDecisions stand-in) does not read a template's layout: no layout is given.</summary>
        public object GetReportDOM(object template) => null;
    }
}
