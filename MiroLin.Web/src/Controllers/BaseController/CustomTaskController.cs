/*
 * Base controller that builds per-user action models from overridable fill hooks, turns a set of
 * business exceptions from string-returning actions into a JSON "failed" payload, and returns
 * errors as JSON with HTTP 400. Subclasses override FillActions and FillActionsLookup to add
 * actions, and GetUserActionsModel and GetUserActionsModelLookup hand those hooks to
 * ActionsFactory.CreateUserActionsModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.Models;
using NHibernate;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MiroLin.Web.Controllers.BaseController
{
    /// <summary>
    /// Базовый класс для контроллеров, работающих на основе шаблонного класса CustomTask.
    /// </summary>
    public abstract class CustomTaskController : IxnedorBaseController
    {
        /// <summary>
        /// Возвращает UserActionsModel для текущего пользователя.
        /// </summary>
        /// <returns>UserActionsModel для данного контроллера и текущего пользователя.</returns>
        protected UserActionsModel GetUserActionsModel()
        {
            return ActionsFactory.CreateUserActionsModel(FillActions);
        }

        protected UserActionsModel GetUserActionsModelLookup()
        {
            return ActionsFactory.CreateUserActionsModel(FillActionsLookup);
        }

        /// <summary>
        /// Public wrapper so code outside the class hierarchy can run the protected FillActions
        /// hook; NonAction keeps MVC from routing requests to it.
        /// </summary>
        [NonAction]
        public void FillActionsPublic(UserActionsModel model) { FillActions(model); }

        /// <summary>
        /// Добавляет действия в список, который будет использоваться для получения экземпляра UserActionsModel.
        /// </summary>
        /// <param name="model">Модель UserActionsModel.</param>
        protected virtual void FillActions(UserActionsModel model)
        {
        }

        protected virtual void FillActionsLookup(UserActionsModel model)
        {
        }

        protected static string DoActionWithJsonStatus(Func<string> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            string result;
            try
            {
                result = action();
            }
            catch (Exception ex)
            {
                string errorMessage = null;
                // Validation and stale-object errors use GetMessageToDisplay, while lock and
                // functional-right failures use the raw Message; any other exception leaves
                // errorMessage null and is rethrown.
                if (ex is ValidationException || ex is StaleObjectStateException)
                {
                    errorMessage = ex.GetMessageToDisplay();
                }
                else if (ex is LockFailedException || ex is NoFunctionalRightException)
                {
                    errorMessage = ex.Message;
                }
                if (errorMessage != null)
                {
                    // Matched failures are reported as a JSON object with a single failed
                    // property, so the caller receives an ordinary string result instead of an
                    // exception.
                    return JSON.SerializeObject(new { failed = errorMessage }, new StringEnumConverter());
                }
                // A bare throw rethrows unmatched exceptions with their original stack trace.
                throw;
            }
            return result;
        }

        protected JsonResult JsonWithErrors()
        {
            return JsonWithErrors(GetErrorsFromModelState());
        }

        protected JsonResult JsonWithErrors(IEnumerable<object> errors)
        {
            // Status 400 marks the JSON as an error response; TrySkipIisCustomErrors keeps IIS
            // from replacing the body with its own error page.
            Response.StatusCode = 400;
            Response.TrySkipIisCustomErrors = true;
            return Json(errors);
        }

        protected virtual IEnumerable<Models.LedgerRelatedLink> GetRelatedLinks()
        {
            // By default there are no related links; subclasses override this to supply them.
            return Enumerable.Empty<Models.LedgerRelatedLink>();
        }
    }
}
