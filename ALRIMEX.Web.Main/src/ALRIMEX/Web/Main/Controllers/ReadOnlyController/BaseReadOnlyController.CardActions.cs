using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Extenders;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
    // card actions and warnings shown over the ledger
    public partial class BaseReadOnlyController<TEntity, TId, TModel, TCardModel, TFRContainer>
    {
        /// <summary>The request parameter (and view data entry) with the address to return to.</summary>
        protected const string RedirectUrl = RedirectionHelper.RET_REQUEST_PARAM_NAME;

        /// <summary>The entities an action was refused for, grouped by the reason.</summary>
        protected static IEnumerable<object> GetGroupedMessagesFrom(IDictionary<TId, string> errors) =>
            errors.GroupBy(e => e.Value).Select(g => (object)new { Message = g.Key, Ids = g.Select(e => e.Key).ToList() }).ToList();

        /// <summary>
        /// Runs a card action: redirects first when the card must come back to where it was opened
        /// from, initializes the form, takes the entity (the given one or a new one), and builds the
        /// card's view model and view; with exception handling, an error is shown on the card.
        /// </summary>
        protected ActionResult BaseCardActionBuilder<TIdParam>(
            MethodBase currentMethod,
            Action initialize,
            Func<object> getNewEntity,
            Func<TIdParam, object> getEntity,
            Func<TCardModel, object, ActionResult> getActionResult,
            Func<TCardModel, object, string, ActionResult> getResult,
            object[] parameters,
            bool isForInsert,
            Type vmConfiguratorType,
            string cardName = null,
            bool isDoExceptionHandling = false)
        {
            if (TryAddRedirection(currentMethod, parameters, out RedirectResult redirect))
                return redirect;

            initialize?.Invoke();
            var entity = getEntity != null ? getEntity((TIdParam)parameters[0]) : getNewEntity?.Invoke();

            ActionResult Build()
            {
                SetActionsAvailability(entity);
                var cardModel = CreateCardViewModel(isForInsert, vmConfiguratorType);
                return getActionResult != null ? getActionResult(cardModel, entity) : getResult(cardModel, entity, cardName);
            }

            return isDoExceptionHandling ? DoActionWithExceptionsHandling(Build, () => (IEntityWithExtenders)entity) : Build();
        }

        /// <summary>
        /// Back to the ledger, with the reasons the action was refused for some entities shown over
        /// it and a button back to where the action was started.
        /// </summary>
        protected ActionResult GetWarningsForLedger(IDictionary<TId, string> errors, string redirectUrl, string message = null)
        {
            if (errors != null && errors.Count > 0)
            {
                TempData["warning"] = (string.IsNullOrEmpty(message) ? string.Empty : HttpUtility.HtmlEncode(message) + "<br/>")
                                      + string.Join("<br/>", errors.Select(e => HttpUtility.HtmlEncode(e.Key + ": " + e.Value)));
                TempData["warningUrl"] = GetWarningButtons(redirectUrl);
            }
            return RedirectTo(redirectUrl);
        }

        /// <summary>The buttons under a warning: address and caption.</summary>
        protected IDictionary<string, string> GetWarningButtons(string redirectUrl)
        {
            var url = redirectUrl ?? GetRedirect();
            return string.IsNullOrEmpty(url)
                ? new Dictionary<string, string>()
                : new Dictionary<string, string> { { url, MiroLin.Web.SR.GoBack } };
        }
    }
}
