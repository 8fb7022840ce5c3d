using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using Castle.Core.Logging;
using MiroLin.BL;
using MiroLin.BL.Logging;
using MiroLin.Tech.BL.BatchTasks;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>File import and export by structure.</summary>
    public static partial class FileImportHelper
    {
        private static readonly Lazy<ILogger> _log = new Lazy<ILogger>(() => LogTools.GetLogger(typeof(FileImportHelper)));

        public static ILogger Log => _log.Value;

        /// <summary>Grants the rights on import rejects until disposed, so an import writes and re-imports its rejects whoever runs it.</summary>
        public static IDisposable RejectsRightsON() =>
            IocContainer.Get<Security.IFunctionalRightProcessor>().TemporaryEnableRightsFor<ImportReject>(Security.Rights.SimpleRight<Security.Rights.ReadRight>.Inst,
                Security.Rights.SimpleRight<Security.Rights.CreateRight>.Inst, Security.Rights.SimpleRight<Security.Rights.UpdateRight>.Inst, Security.Rights.SimpleRight<Security.Rights.DeleteRight>.Inst);

        /// <summary>
        /// Writes the entities as text in the layout of the structure: one line per entity, its fields in Order separated by
        /// ';'. A Property field gives the value of its Path, any other field its Path text. Without entities the result is
        /// null (resultString says why) unless createOutFile asks for the file anyway.
        /// </summary>
        public static byte[] ExportEntities(IEnumerable entities, Structure structure, bool createOutFile, BaseEndpoint endpoint,
            out string fileName, out string resultString, HeavyJob job)
        {
            fileName = structure.Code + "_" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + ".txt";
            var fields = structure.Fields.OrderBy(f => f.Order).ToList();
            var sb = new StringBuilder();
            int count = 0;
            foreach (var entity in entities)
            {
                sb.AppendLine(string.Join(";", fields.Select(f => f.FieldType != StructureFieldType.Property ? f.Path
                    : Convert.ToString(new PropertyPathInfo(structure.EntityType, f.Path).GetPropertyValueForEntityObject(entity), CultureInfo.InvariantCulture))));
                count++;
            }
            resultString = "Exported: " + count.ToString(CultureInfo.InvariantCulture);
            Log.Info($"Export by structure {structure.Code} to {endpoint?.Code ?? fileName}: {resultString}");
            if (count == 0 && !createOutFile)
                return null;
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }
}
