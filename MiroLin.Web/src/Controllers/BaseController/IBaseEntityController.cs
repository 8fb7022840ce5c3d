using System;
using MiroLin.BL;

namespace MiroLin.Web.Controllers.BaseController
{
    /// <summary>
    /// Ties a controller to the entity type and key type it handles.
    /// </summary>
    public interface IBaseEntityController<T, in TId> 
        where T : IEntity<TId>
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Возвращает тип обрабатываемой контроллером сущности
        /// </summary>
        /// <returns></returns>
		Type GetEntityTp();
    }
}
