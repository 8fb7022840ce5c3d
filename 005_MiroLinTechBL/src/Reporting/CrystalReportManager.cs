using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>The report definitions of the modules, with their Crystal templates (.rpt) embedded in the report assemblies (*.Reporting.Crystal).</summary>
    public static class CrystalReportManager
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
                var file = new AttachedFileStore { Name = templateFileName, Description = report.Description, FileSize = content.Length, AttacheDateTime = DateTime.Now };
                file.SetContentWithoutEncryption(content);
                report.Files.Add(new TReportFile { FileStore = file });
            }
            return repo.Update(report);
        }

        /// <summary>The template embedded as "&lt;assembly&gt;.&lt;templateFileName&gt;" in a loaded or a *.Reporting.Crystal.dll assembly beside the program, or null.</summary>
        public static byte[] GetTemplate(string templateFileName)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            var candidates = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Concat(
                Directory.Exists(dir) ? Directory.GetFiles(dir, "*.Reporting.Crystal.dll").Select(Assembly.LoadFrom) : Enumerable.Empty<Assembly>());
            foreach (var asm in candidates.Distinct())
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
    }
}
