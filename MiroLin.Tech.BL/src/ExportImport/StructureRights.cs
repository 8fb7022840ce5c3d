/*
 * Rights on the import and export structures, as CrudRights of Structure, with its node named
 * after the Structure entity.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>Rights on the import/export structures, and to run exports and imports by them.</summary>
    [MiroLin.Tools.ClassId("A6E49089-350F-496C-8F10-12C65B1510E1")]
    public class StructureRights : CrudRights<Structure>
    {
        /// <summary>
        /// The six rights a user can be given to manage structures: read, create, update and
        /// delete, plus running exports and imports, built once and shared.
        /// </summary>
        private static readonly IReadOnlyCollection<ISimpleRight> _manage = new ISimpleRight[]
        {
            SimpleRight<ReadRight>.Inst, SimpleRight<CreateRight>.Inst, SimpleRight<UpdateRight>.Inst, SimpleRight<DeleteRight>.Inst,
            SimpleRight<RunExportRight>.Inst, SimpleRight<RunImportRight>.Inst
        };

        public override string NodeName => SR.EntityName_Structure;
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => _manage;
    }
}
