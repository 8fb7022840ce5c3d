/*
 * Chooses an exception handler for an MVC exception filter. It unwraps TargetInvocationException
 * layers, builds IExceptionHandler closed over the exception's exact runtime type, asks the IoC
 * container whether it has an implementation, and creates an instance of the first one with the
 * exception and the filter context. When no implementation is registered it returns null.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using MiroLin.BL;

namespace MiroLin.Web.Controllers.ErrorHandling.ExceptionManagement
{
    /// <summary>
    /// Класс, который содержит алгоритм построения подходящего обработчика для исключения.
    /// </summary>
    public class ExceptionHandlerFactory : IExceptionHandlerFactory
    {
        #region Методы

        /// <summary>
        /// Метод GetHandler.
        /// </summary>
        /// <param name="filterContext">Контекст фильтра.</param>
        /// <returns>Обработчик исключения или null.</returns>
        public IExceptionHandler GetHandler(ExceptionContext filterContext)
        {
            if (filterContext == null)
            {
                throw new ArgumentNullException("filterContext");
            }

            // A null result can come from a wrapper without an inner exception, and it also means
            // no handler.
            Exception exception = GetRecursiveException(filterContext.Exception);
            if (exception == null)
            {
                return null;
            }
            // The exact runtime type is used, so a NoFunctionalRightException yields
            // IExceptionHandler<NoFunctionalRightException>.
            Type genericType = typeof(IExceptionHandler<>).MakeGenericType(exception.GetType());
            if (!IocContainer.HasImplementationFor(genericType))
            {
                return null;
            }

            var handler = IocContainer.GetAssignableHandlers(genericType).First();
            // The implementation is created with Activator rather than resolved from the
            // container, so it needs a constructor taking the exception and the filter context;
            // the as cast turns any other result into null.
            return Activator.CreateInstance(handler.ComponentModel.Implementation, exception, filterContext) as IExceptionHandler;
        }

        /// <summary>
        /// Get first exception without TargetInvocationException.
        /// </summary>
        /// <returns></returns>
        private Exception GetRecursiveException(Exception exception)
        {
            if (exception is TargetInvocationException == false)
            {
                return exception;
            }
            return GetRecursiveException(exception.InnerException);
        }

        #endregion
    }
}
