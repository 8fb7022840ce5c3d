/*
 * Handles missing functional rights by running the base handling first and then replacing its JSON
 * result with the shared access-denied partial view, which is rendered with the exception as its
 * model.
 */
using System.Web.Mvc;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Web.Controllers.ErrorHandling.ExceptionManagement
{
    /// <summary>
    /// Обработчик исключений типа <see cref="NoFunctionalRightException"/>.
    /// </summary>
    public class NoFunctionalRightExceptionHandler : ExceptionHandler<NoFunctionalRightException>
    {
        #region Конструкторы

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="NoFunctionalRightExceptionHandler"/>.
        /// </summary>
        /// <param name="exception">Исключение.</param>
        /// <param name="filterContext">Контекст обработки.</param>
        public NoFunctionalRightExceptionHandler(NoFunctionalRightException exception, ExceptionContext filterContext)
            : base(exception, filterContext)
        {
        }

        #endregion

        #region Методы

        /// <summary>
        /// Обработать исключение.
        /// </summary>
        public override void HandleException()
        {
            // The base call must come first: it clears a transaction rolled back on commit, sets
            // status 400 and ExceptionHandled, and assigns a JSON result that the lines below
            // overwrite.
            base.HandleException();

            var partialViewResult = new PartialViewResult
            {
                ViewName = "~/Views/Shared/AccessDenied.cshtml",

                ViewData = new ViewDataDictionary(Exception)
            };
            // The Partial flag goes into view data for the view to read alongside the exception
            // model.
            partialViewResult.ViewData.Add("Partial", true);

            // This overwrites the base JSON result, so the client receives the access-denied
            // markup while keeping the 400 status.
            FilterContext.Result = partialViewResult;
        }

        #endregion
    }
}
