using MiroLin.Tools;
using System.Collections.Generic;
using System.Web.Routing;

namespace ALRIMEX.Web.Main.Models
{
    /// <summary>
    /// Мульти-действия селектор
    /// </summary>
    public class MultiActionsSelectorModel
    {
        /// <summary>Идентификаторы</summary>
        public IEnumerable<object> Ids { get; set; }

        /// <summary> ИД фильтра </summary>
        public string FilterId { get; set; }

        /// <summary> ИД представления </summary>
        public string ViewId { get; set; }

        /// <summary> Локализованное сообщение </summary>
        public string Message { get; set; }

        /// <summary> Название действия </summary>
        public string ActionName { get; set; }

        /// <summary>Название идентификатора действия</summary>
        public string ActionIdName { get; set; }

        /// <summary> Действия </summary>
        public Dictionary<object, string> Actions { get; set; }

        /// <summary>Создать словарь на основе идентификаторов по схеме ids[i]</summary>
        /// <returns>словарь</returns>
        public RouteValueDictionary GetIdsRouteValueDictionary()
        {
            var routeValueDictionary = new RouteValueDictionary();
            if (Ids != null)
            {
                var count = 0;
                foreach (var id in Ids)
                    routeValueDictionary.Add("ids[" + (count++).ToStringInvariant() + "]", id);
            }

            // Both keys are added together when either is set, so one may carry a null or empty
            // value; when both are empty neither key appears.
            if (!string.IsNullOrEmpty(FilterId) || !string.IsNullOrEmpty(ViewId))
            {
                routeValueDictionary.Add("filterId", FilterId);
                routeValueDictionary.Add("viewId", ViewId);
            }

            return routeValueDictionary;
        }
    }
}
