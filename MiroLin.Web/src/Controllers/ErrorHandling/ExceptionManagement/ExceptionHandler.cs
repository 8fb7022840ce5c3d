using System;
using System.Web.Mvc;
using MiroLin.BL;

namespace MiroLin.Web.Controllers.ErrorHandling.ExceptionManagement
{
    /// <summary>
    /// Базовый класс обработчика исключений.
    /// </summary>
    /// <typeparam name="TException"></typeparam>
    public abstract class ExceptionHandler<TException> : IExceptionHandler<TException>
        where TException : Exception
    {
        #region Поля/константы

        /// <summary>
        /// Контекст обработки.
        /// </summary>
        private readonly ExceptionContext _filterContext;
        protected const string ENTITY_NAME = "Entity";

        #endregion

        #region Конструкторы

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ExceptionHandler{TException}"/>.
        /// </summary>
        /// <param name="exception">Исключение.</param>
        /// <param name="filterContext">Контекст обработки исключения.</param>
        protected ExceptionHandler(TException exception, ExceptionContext filterContext)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            Exception = exception;
            _filterContext = filterContext ?? throw new ArgumentNullException("filterContext");
        }

        #endregion

        #region Методы

        /// <summary>
        /// Обработать исключение.
        /// </summary>
        public virtual void HandleException()
        {
            try
            {
                // A transaction that was rolled back because commit failed is cleared, so the
                // session is not left in that state. Having no session at all is not an error.
                var txHelper = RepositoryHelper.GetSession().GetTransactionHelper();
                if (txHelper.IsRolbackedByExceptionOnCommit)
                    txHelper.Clear();
            }
            catch (NoSessionException)
            { }
            _filterContext.Result = new JsonResult()
            {
                Data = GetExceptionData(Exception)
            };

            // Status 400 with TrySkipIisCustomErrors lets the JSON body reach the client instead
            // of an IIS error page.
            _filterContext.HttpContext.Response.StatusCode = 400;
            _filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;
            // Marks the exception as handled so MVC does not rethrow it or show the default error
            // page.
            _filterContext.ExceptionHandled = true;
        }

        /// <summary>
        /// Получить объект содержащий информацию об исключении.
        /// </summary>
        /// <param name="exception">Исключение.</param>
        /// <returns>Объект, содержаний данные об исключении.</returns>
        protected virtual object GetExceptionData(TException exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            // Errors go out as an array of Field/Message pairs, with "Entity" as the field when
            // the error is not tied to a specific property.
            return new[]
                   {
                       new { Field = ENTITY_NAME, Message = exception.Message }
                   };
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Получить исключение.
        /// </summary>
        /// <value>Исключение.</value>
        public TException Exception { get; }

        /// <summary>
        /// Получить контекст обработки исключения.
        /// </summary>
        /// <value>Контекст обработки исключения.</value>
        protected ExceptionContext FilterContext => _filterContext;

        #endregion
    }
}
