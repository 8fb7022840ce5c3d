using System.Collections.Generic;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Security.Rights
{
    public interface IReadRights { }
    public interface ICRUDRights : IReadRights { }

    /// <summary>Read, create, update and delete rights of TEntity, managed by user, with its print, its export and import by
    /// structure and its technological (JSON) export and import; its entities carry no comments.</summary>
    public abstract class CrudRightsWOComments<TEntity> : FunctionalRightsContainer<TEntity>, ICRUDRights, IPrintRights,
        IStructureImportExportRights, ITechnologicalImportExportRights
    {
        private static readonly IReadOnlyCollection<ISimpleRight> _manage = new ISimpleRight[]
        {
            SimpleRight<ReadRight>.Inst, SimpleRight<CreateRight>.Inst, SimpleRight<UpdateRight>.Inst, SimpleRight<DeleteRight>.Inst,
            SimpleRight<PrintRight>.Inst, SimpleRight<ExportImport.RunExportRight>.Inst, SimpleRight<ExportImport.RunImportRight>.Inst,
            SimpleRight<ExportImport.RunTechnologicalExportRight>.Inst, SimpleRight<ExportImport.RunTechnologicalImportRight>.Inst
        };

        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => _manage;
    }

    /// <summary>The rights of CrudRightsWOComments; its entities carry comments.</summary>
    public abstract class CrudRights<TEntity> : CrudRightsWOComments<TEntity>, ICommentsRights
    {
    }

    /// <summary>Only a read right, managed by user.</summary>
    public abstract class ReadEntityRights<TEntity> : FunctionalRightsContainer<TEntity>, IReadRights
    {
        private static readonly IReadOnlyCollection<ISimpleRight> _manage = new ISimpleRight[] { SimpleRight<ReadRight>.Inst };

        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => _manage;
    }
}

namespace MiroLin.Tech.BL.Security.Rights
{
    /// <summary>Rights of a portlet's saved filters (TFilter).</summary>
    public abstract class BasePortletRights<TFilter> : CrudRights<TFilter>
    {
    }

    /// <summary>Rights of a report's saved filters (TFilter).</summary>
    public abstract class BaseReportRights<TFilter> : CrudRights<TFilter>
    {
    }

    /// <summary>Rights that are always granted: for screens nobody is kept from.</summary>
    [MiroLin.Tools.ClassId("9B5E3D27-C4A8-4F16-8E02-7D1A6B3F9C45")]
    public class AllRights : FunctionalRightsContainer<object>, ICRUDRights, IPrintRights, ITechnologicalImportExportRights
    {
        private static readonly IReadOnlyCollection<ISimpleRight> _all = new ISimpleRight[]
        {
            SimpleRight<ReadRight>.Inst, SimpleRight<CreateRight>.Inst, SimpleRight<UpdateRight>.Inst, SimpleRight<DeleteRight>.Inst,
            SimpleRight<PrintRight>.Inst, SimpleRight<ExportImport.RunTechnologicalExportRight>.Inst, SimpleRight<ExportImport.RunTechnologicalImportRight>.Inst
        };

        public override string NodeName => nameof(AllRights);
        public override IReadOnlyCollection<ISimpleRight> AlwaysAllowedRights => _all;
    }
}
