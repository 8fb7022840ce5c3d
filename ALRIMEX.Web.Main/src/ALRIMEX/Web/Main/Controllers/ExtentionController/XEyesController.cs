/*
 * Reports X Eye process state for entities of this controller's type as JSON. GetLastXEyeStatuses
 * gives, for each requested id, the status of its newest ticket as an integer, or the integer of
 * None when the id has no ticket. GetActiveProcessDescription describes the active ticket's
 * process definition for one entity, or gives a fixed message when there is none.
 */
using MiroLin.BL;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;
using MiroLin.Web.ActionFilters;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using MiroLin.BL.Serialization;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
    public class XEyesController<TEntity, TId, TFRContainer, TModel, TCardModel> : BaseExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel>, IXEyesController<TId>
        where TEntity : Entity<TId>, IEntityWithXEye, new()
        where TId : IEquatable<TId>
        where TFRContainer : MiroLin.Tech.BL.Security.FunctionalRightsContainer, IReadRights
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TCardModel : DefaultCardModel, new()
    {
        /// <summary>
        /// Получить последние статусы X Eye для определенной сущности.
        /// </summary>
        /// <param name="ids">Идентификаторы сущностей.</param>
        /// <returns>Статусы по идентификаторам в JSON.</returns>
        [ReadOnlyContext]
        public ActionResult GetLastXEyeStatuses(TId[] ids)
        {
            // Distinct is needed because the dictionary below is filled with Add, which throws on
            // a repeated key. Ids are compared as their ToString text against each ticket's
            // EntityId.
            List<string> idsList = ids.Distinct().Select(x => x.ToString()).ToList();
            Guid classId = ClassesByIdRegistry.GetIdByTypeAsGuid(EntityType);

            // Only tickets of this entity class and the requested ids are loaded, then grouped in
            // memory.
            List<XEyeTicket> xEyeTickets = IocContainer.Get<IXEyeTicketRepository>().Queryable
                .Where(x => x.ClassId == classId)
                .Where(x => idsList.Contains(x.EntityId))
                .ToList();
            var result = new Dictionary<string, int>();

            // Every requested id starts at None, so ids without tickets still appear in the
            // result.
            foreach (string id in idsList)
            {
                result.Add(id, (int)XEyeTicketStatus.None);
            }
            foreach (var group in xEyeTickets
                .GroupBy(x => x.EntityId)
                .Where(x => x.Any()))
            {
                // The newest ticket by CreationDateTime decides the status. For example, if id "3"
                // has tickets with status A earlier and B later and id "5" has none, the result is
                // {"3": B, "5": None}, written as integers.
                result[group.Key] = (int)group
                    .OrderByDescending(x => x.CreationDateTime)
                    .First().Status;
            }

            return Content(JSON.SerializeObject(result), "application/json");
        }

        /// <summary>
        /// Получить наименование последнего актуального процесса.
        /// </summary>
        [ReadOnlyContext]
        public ActionResult GetActiveProcessDescription(TId id)
        {
            XEyeTicket activeTicket = IocContainer.Get<IXEyeTicketRepository>().GetActiveTicket(EntityType, id.ToString());
            object processStates;

            // Without an active ticket only "message" is present, so a client cannot rely on
            // "code" or "description" being there.
            if (activeTicket == null)
            {
                processStates = new { message = "No active X Eye process" };
            }
            else
            {
                XEyeProcessDefinition process = activeTicket.Definition;
                // "message" joins the code and description as "Code - Description", and both
                // values are also given as separate fields.
                processStates = new { message = process.Code + " - " + process.Description, code = process.Code, description = process.Description };
            }

            string message = JSON.SerializeObject(processStates, new JsonConverter[] { new StringEnumConverter() });

            return Content(message, "application/json");
        }
    }
}
