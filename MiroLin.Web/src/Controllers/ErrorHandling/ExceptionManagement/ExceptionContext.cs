/*
 * Exception handling contracts. A factory picks an IExceptionHandler for an MVC ExceptionContext.
 * HandleException takes no arguments, so any data it needs must come from the handler itself.
 */
using System.Web.Mvc;

namespace MiroLin.Web.Controllers.ErrorHandling.ExceptionManagement
{
    public interface IExceptionHandler
    {
        void HandleException();
    }

    /// <summary>The handler of exceptions of type TException.</summary>
    public interface IExceptionHandler<TException> : IExceptionHandler where TException : System.Exception { }

    public interface IExceptionHandlerFactory
    {
        IExceptionHandler GetHandler(ExceptionContext filterContext);
    }
}
