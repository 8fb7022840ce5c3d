/*
 * Returns an entity's warnings as JSON: the warnings repository gives them as one string for the
 * entity type and id, and the action wraps it in an object whose single property is "warning".
 */
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Web.ActionFilters;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
    public class WarningsController<TEntity, TId, TFRContainer, TModel, TCardModel> : BaseExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel>, IWarningsController<TId>
        where TEntity : Entity<TId>, IEntityWithWarnings, new()
        where TId : System.IEquatable<TId>
        where TFRContainer : MiroLin.Tech.BL.Security.FunctionalRightsContainer, IReadRights
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TCardModel : DefaultCardModel, new()
    {
        /// <summary>
        /// Получить объект самого нового предупреждения.
        /// </summary>
        [ReadOnlyContext]
        public ActionResult GetLastWarning(TId id)
        {
            // The id is passed as its ToString text, and the enum converter writes any enum values
            // as names rather than numbers.
            string warning = JSON.SerializeObject(
                new { warning = IocContainer.Get<IEntityWarningsRepository>().GetWarningsForEntityAsString(EntityType, id.ToString()) },
                new JsonConverter[] { new StringEnumConverter() });

            return Content(warning, "application/json");
        }
    }
}
