using System.Collections.Generic;

namespace ALRIMEX.Web.Main.Models
{
    /// <summary>
    /// Элемент списка оповещений
    /// </summary>
    public class AlertItem
    {
        /// <summary>
        /// Заголовок оповещения
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Текст оповещения
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Идентификатор запроса
        /// </summary>
        public string RequestId { get; set; }

        /// <summary>
        /// Url для перехода из оповещения
        /// </summary>
        public string UrlBack { get; set; }
    }

    /// <summary>
    /// Модель для списка оповещений
    /// </summary>
    public class AlertModel
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public AlertModel()
        {
            // Starts empty so views can enumerate without a null check; the setter still allows
            // null to be assigned.
            Messages = new List<AlertItem>();
        }

        /// <summary>
        /// Идентификатор оповещения
        /// </summary>
        public int AlertID { get; set; }

        /// <summary>
        /// Коллекция оповещений
        /// </summary>
        public List<AlertItem> Messages { get; set; }

        /// <summary>
        /// Оповещение "Нет уведомлений"
        /// </summary>
        public AlertItem NoAlertsMessage { get; set; }
    }
}
