using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Tools;

namespace MiroLin.Web.Logging
{
    /// <summary>
    /// Представляет базовый класс для реализации активности логгирования в Контроллере
    /// </summary>
    public class ControllerLogger : IControllerLogger
    {
        /// <summary>
        /// Each flag makes its timing call take effect only once. A repeated call keeps the first
        /// timestamp.
        /// </summary>
        private bool _isStarted;
        private bool _isStopped;
        private DateTime _startDateTime;
        private DateTime _endDateTime;

        /// <summary>
        /// Messages and extra data are joined with "&lt;br&gt;" when the action is logged.
        /// </summary>
        private readonly IList<string> _loggedMessage = new List<string>();

        private readonly IList<string> _extraData = new List<string>();

        /// <summary>
        /// Начинает выполнение счетсчика записи логов
        /// </summary>
        public void StartCountdown()
        {
            // A second start keeps the original time, so the duration covers the whole request.
            if (_isStarted)
                return;

            _startDateTime = DateTimeHelper.Now;
            _isStarted = true;
        }

        /// <summary>
        /// Останавливает счетчик записи логов
        /// </summary>
        internal void StopCountdown()
        {
            if (_isStopped)
                return;

            _endDateTime = DateTimeHelper.Now;
            _isStopped = true;
        }

        /// <summary>
        /// Записывает логи согласно установленным в конфигурации действиям для заполнения лога
        /// </summary>
        /// <param name="filterContext"></param>
        public void Log(ActionExecutedContext filterContext)
        {
            if (filterContext == null)
                throw new ArgumentNullException(nameof(filterContext));

            // Stops the timer before the duration is computed. A later stop changes nothing.
            StopCountdown();
            // Attributes on the action take priority over attributes on the controller. When
            // neither is present, the attribute's defaults are used.
            UserActivityLogger.Log(new UserActivityLoggerModel
            {
                Event = string.Join("<br>", _loggedMessage),
                AdditionalData = string.Join("<br>", _extraData),
                EventDuration = _endDateTime - _startDateTime,
                UserId = IocContainer.Get<Tech.BL.Users.IUserSession>().CurrentUser?.Entity.Id,
                UserIP = filterContext.HttpContext.Request.UserHostAddress,
                RequestUrl = filterContext.HttpContext.Request.Path,
                RequestParams = GetParamsAsString(filterContext.HttpContext.Request),
                Exception = filterContext.Exception,
                IgnoreLogLevel = GetAttribute<IgnoreActivityLogAttribute>(filterContext).IgnoreLevel,
                ActionType = GetAttribute<ActionTypeActivityLogAttribute>(filterContext).Action,
            });
        }

        /// <summary>
        /// Отправляет запись в операционный журнал, если в результате действия наблюдается исключение
        /// с заранее определенными параметрами
        /// </summary>
        /// <param name="filterContext">Контекст контроллера</param>
        public void Log(ResultExecutedContext filterContext)
        {
            if (filterContext == null)
                throw new ArgumentNullException(nameof(filterContext));

            // Result-stage entries are only written when rendering threw.
            if (filterContext.Exception == null)
                return;

            // Cyclic references are skipped so that a model with back references can still be
            // serialized.
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new JsonIgnoreAttributeIgnorerContractResolver(),
                //Если при сериализации возникает цикличная ссылка, то пропускает её
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Converters = new List<JsonConverter>()
                {
                    new JsonIgnoreINHibernateProxyConverter()
                }
            };

            // "Unknown" remains when the result is neither of the two view result types.
            var model = "Unknown";
            var viewName = "Unknown";

            var viewResult = filterContext.Result as IxnedorViewResultFasade;
            if (viewResult != null)
            {
                // A serialization failure is logged as text so that it does not hide the original
                // exception.
                try
                {
                    model = "Model: " + JSON.SerializeObject(viewResult.Model, jsonSerializerSettings);
                }
                catch (Exception e)
                {
                    model = "Model: Serialization Error: " + e.Message;
                }

                viewName = viewResult.ViewName;
            }

            var partialViewResult = filterContext.Result as IxnedorPartialViewResultFasade;
            if (partialViewResult != null)
            {
                try
                {
                    model = "Model: " + JSON.SerializeObject(partialViewResult.Model, jsonSerializerSettings);
                }
                catch (Exception e)
                {
                    model = "Model: Serialization Error: " + e.Message;
                }

                viewName = partialViewResult.ViewName;
            }


            // The duration reuses the values taken at the action stage; it is zero if the timer
            // was never started or stopped.
            UserActivityLogger.Log(new UserActivityLoggerModel
            {
                Event = "Open " + viewName,
                AdditionalData = model,
                EventDuration = _endDateTime - _startDateTime,
                UserId = IocContainer.Get<Tech.BL.Users.IUserSession>().CurrentUser?.Entity.Id,
                UserIP = filterContext.HttpContext.Request.UserHostAddress,
                RequestUrl = filterContext.HttpContext.Request.Path,
                RequestParams = GetParamsAsString(filterContext.HttpContext.Request),
                Exception = filterContext.Exception,
                IgnoreLogLevel = IgnoreLogLevel.EntirelyIgnore,
                ActionType = ActionType.System,
            });
        }

        /// <summary>
        /// Составляет сообщение для лога, содержащее только дополнительные данные
        /// </summary>
        /// <param name="dataMessage">Дополнительные данные</param>
        public void LogAdditionlData(string dataMessage)
        {
            _extraData.Add(dataMessage);
        }

        /// <summary>
        /// Составляет сообщение для лога, содержащее данные о просмотре методов
        /// </summary>
        /// <param name="message">Данные</param>
        public void LogMessage(string message)
        {
            _loggedMessage.Add(message);
        }

        /// <summary>
        /// Составляет сообщение для лога, содержащее данные о используемом методе фильтрации
        /// </summary>
        /// <param name="filterName">Имя фильтра</param>
        public string GetLogFilterMessage(string filterName)
        {
            return "Filter: " + filterName;
        }

        public string GetLogViewMessage(string viewName)
        {
            return "View: " + viewName;
        }

        /// <summary>
        /// Составляет сообщение для лога, содержащее данные о используемом методе фильтрации
        /// </summary>
        /// <param name="filterName">Имя фильтра</param>
        public void LogFilter(string filterName)
        {
            LogMessage(GetLogFilterMessage(filterName));
        }

        public void LogView(string viewName)
        {
            LogMessage(GetLogViewMessage(viewName));
        }

        /// <summary>
        /// Составляет сообщение для лога, содержащее данные об открытии
        /// </summary>
        /// <param name="message">Данные</param>
        public void LogOpenMessage(string message)
        {
            LogMessage("Open " + message);
        }

        /// <summary>
        /// Составляет сообщение для лога, содержащее данные о сохранении
        /// </summary>
        /// <param name="message">Данные</param>
        public void LogSaveMessage(string message)
        {
            LogMessage("Save " + message);
        }

        /// <summary>
        /// Составляет сообщение для лога, содержащее данные об обновлении
        /// </summary>
        /// <param name="message">Данные</param>
        public void LogUpdateMessage(string message)
        {
            LogMessage("Update " + message);
        }

        /// <summary>
        /// Составляет сообщение для лога, содержащее данные о создании
        /// </summary>
        /// <param name="message">Данные</param>
        public void LogCreateMessage(string message)
        {
            LogMessage("Create " + message);
        }

        /// <summary>
        /// Составляет сообщение для лога, содержащее данные об удалении
        /// </summary>
        /// <param name="message">Данные</param>
        public void LogDeleteMessage(string message)
        {
            LogMessage("Delete " + message);
        }

        /// <summary>
        /// Возвращает параметры запроса, произведенного пользователем
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private static string GetParamsAsString(System.Web.HttpRequestBase request)
        {
            // GET requests report query-string values. All other methods report form values.
            var paramsCollection = string.Equals(request.HttpMethod, HttpVerbs.Get.ToStringEnum(), StringComparison.CurrentCultureIgnoreCase) ? request.QueryString : request.Form;
            if (paramsCollection.AllKeys.Length == 0)
                return string.Empty;

            // The builder comes from a pool and is handed back by GetStringAndRelease.
            System.Text.StringBuilder paramsString = PooledLargeStringBuilder.Get(1024);
            foreach (var key in paramsCollection.AllKeys)
            {
                try
                {
                    // A parameter without a name still adds a line break to the output.
                    if (key != null)
                    {
                        var value = paramsCollection[key];
                        // Any key containing "password", in any case, has its value replaced by a
                        // localized placeholder.
                        if (key.IndexOf("password", StringComparison.InvariantCultureIgnoreCase) >= 0)
                            value = SR.PassNotLog;
                        paramsString.Append(key).Append('=').Append(value).Append(';');
                    }
                }
                catch (System.Web.HttpRequestValidationException e)
                {
                    // A value rejected by request validation is logged as the validation message
                    // instead of the raw input.
                    paramsString.Append(key).Append('=').Append(e.Message).Append(';');
                }
                paramsString.Append(Environment.NewLine);

            }
            return PooledLargeStringBuilder.GetStringAndRelease(paramsString);
        }

        /// <summary>
        /// Возвращает заданные атрибут игнорирования лога или создает новый по умолчанию
        /// </summary>
        /// <typeparam name="T">Атрибут</typeparam>
        /// <param name="filterContext"></param>
        /// <returns></returns>
        private static T GetAttribute<T>(ActionExecutedContext filterContext)
            where T : Attribute, new()
        {
            // The action is searched first, then the controller and its base classes. A new
            // default instance is used when neither has the attribute.
            var attr = filterContext.ActionDescriptor.GetCustomAttributes(typeof(T), false).FirstOrDefault() as T
            ?? filterContext.ActionDescriptor.ControllerDescriptor.GetCustomAttributes(typeof(T), true).FirstOrDefault() as T
            ?? new T();
            return attr;
        }
    }
}
