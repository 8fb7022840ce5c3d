/*
 * Exposes imported files read-only through the generic DTO controller, keyed by long.
 */
using MiroLin.BL;
using MiroLin.OData.Controllers.Dto;
using MiroLin.OData.Controllers.Helpers;
using MiroLin.Tech.BL.ExportImport;

namespace MiroLin.Tech.BL.OData.Controllers
{
    /// <summary>
    /// Read-only OData endpoints over imported files, exposed as <see cref="IncomingFileDto"/>.
    /// </summary>
    public class IncomingFileODataController : NextODataReadonlyDtoController<IncomingFile, IncomingFileDto, long>
    {
        /// <summary>
        /// Passes the repository, mapper helper and extenders helper to the base class unchanged.
        /// </summary>
        public IncomingFileODataController(IRepository<IncomingFile, long> helper, IMapperHelper mapperHelper, IDtoEntityWithExtendersHelper<IncomingFile, IncomingFileDto, long> dtoWithExtendersHelper)
            : base(helper, mapperHelper, dtoWithExtendersHelper)
        {
        }
    }
}
