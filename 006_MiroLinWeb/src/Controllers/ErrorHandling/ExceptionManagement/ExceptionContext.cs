using System.Web.Mvc;

namespace MiroLin.Web.Controllers.ErrorHandling.ExceptionManagement
{
    /// <summary>
    /// Each handler is produced for one exception context and then run.
    /// </summary>
    public interface IExceptionHandler
    {
        void HandleException();
    }

    public interface IExceptionHandlerFactory
    {
        IExceptionHandler GetHandler(ExceptionContext filterContext);
    }
}
